/*
 * Public view of a Classes.InfrastructureObject that adds a description, a path, the object type,
 * parent name and identifier, and modification details to the base list item. The internal
 * constructor passes the source to the base class, resets every local field through ClearIt, and
 * then copies seven values when the source is not null. Description is the only one of these that
 * callers can set. The parent is reported only as a name and an identifier taken from the source.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;
    using System;

    public class InfrastructureObject : ListItemInfrastructureObject
    {
        private InfrastructureObject _parent;
        private ItemTypes _type;
        private string _pname;
        private string _pid;
        private string _path;
        private string _modifier;
        private DateTime _modified;
        private string _desc;

        public string Description
        {
            get
            {
                return this._desc;
            }
            set
            {
                this._desc = value;
            }
        }

        public string LastModified
        {
            get
            {
                // Formatted with the general "G" pattern, so the text depends on the current
                // culture.
                return this._modified.ToString("G");
            }
        }

        public string LastModifiedBy
        {
            get
            {
                return this._modifier;
            }
        }

        public string ObjectPath
        {
            get
            {
                return this._path;
            }
        }

        public ItemTypes ObjectType
        {
            get
            {
                return this._type;
            }
        }

        private InfrastructureObject ParentObject
        {
            get
            {
                return this._parent;
            }
        }

        public string ParentObjectIdentifier
        {
            get
            {
                return this._pid;
            }
        }

        public string ParentObjectName
        {
            get
            {
                return this._pname;
            }
        }

        public InfrastructureObject()
        {
            this.ClearIt();
        }

        internal InfrastructureObject(Classes.InfrastructureObject InfObject)
            : base(InfObject)
        {
            // ClearIt runs before the null check, so a null source still gives empty strings, the
            // current time and the -1 type marker.
            this.ClearIt();
            if (InfObject == null)
            {
                return;
            }
            this._desc = InfObject.Description;
            this._path = InfObject.Path;
            this._modified = InfObject.Modified;
            this._modifier = InfObject.ModifiedBy;
            this._type = InfObject.MyType;
            this._pname = InfObject.ParentName;
            // The parent is known only by the name and identifier copied here; no parent object is
            // built from them.
            this._pid = InfObject.ParentIdentifier;
        }

        internal void ClearIt()
        {
            this._parent = null;
            this._path = string.Empty;
            this._desc = string.Empty;
            this._modifier = string.Empty;
            this._pname = string.Empty;
            this._pid = string.Empty;
            this._modified = DateTime.Now;
            // ItemTypes is cast from -1, and ObjectType returns this value until a source object
            // supplies a real type.
            this._type = (ItemTypes)(-1);
        }
    }
}
