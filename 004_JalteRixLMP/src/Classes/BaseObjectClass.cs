using System;
using System.Runtime.Serialization;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// BaseObjectClass is the basic class for main repository objects which will insert into the data storage
    /// </summary>
    [DataContract]
    public class BaseObjectClass : ICloneable
    {
        /// <summary>
        /// Identifier
        /// </summary>
        private String _Identifier;
        /// <summary>
        /// The item's name
        /// </summary>
        private String _ItemName;
        /// <summary>
        /// The original item's name
        /// </summary>
        private String _OrgName;
        /// <summary>
        /// The item's description
        /// </summary>
        private String _Description;
        /// <summary>
        /// The currently Logged On user
        /// </summary>
        private String _ModifiedBy;
        /// <summary>
        /// The item's type
        /// </summary>
        private ItemTypes _MyType;
        /// <summary>
        /// The item's modification date
        /// </summary>
        private DateTime _ModDate;

        /// <summary>
        /// The type of change
        /// </summary>
        private ChangeTypes _chType;

        /// <summary>
        /// Tag has no DataMember, so it is never serialized. Copy and CopyProperties share the same
        /// reference instead of duplicating it.
        /// </summary>
        private object _tag;

        /// <summary>
        /// These are public fields rather than properties, but DataContract still carries them.
        /// </summary>
        [DataMember]
        public Boolean IsChanged = false;
        [DataMember]
        public Boolean IsSelected = false;

        /// <summary>
        /// gets or sets the modified item's type of change
        /// </summary>
        [DataMember]
        public ChangeTypes TypeOfChange
        {
            get { return _chType; }
            set { _chType = value; }
        }

        /// <summary>
        /// get or sets the item's description
        /// </summary>
        [DataMember]
        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// get or sets the item's identifier
        /// </summary>
        [DataMember]
        public String Identifier
        {
            get { return _Identifier; }
            set { _Identifier = value; }
        }

        /// <summary>
        /// get or sets the item's item name
        /// </summary>
        [DataMember]
        public String ItemName
        {
            get
            {
                return _ItemName;
            }
            set { _ItemName = value; }
        }

        /// <summary>
        /// gets or sets the item's original saved name
        /// </summary>
        [DataMember]
        public String SavedName
        {
            get { return _OrgName; }
            set { _OrgName = value; }
        }

        /// <summary>
        /// get or sets the item's modification date
        /// </summary>
        [DataMember]
        public DateTime Modified
        {
            get { return _ModDate; }
            set { _ModDate = value; }
        }

        /// <summary>
        /// get or sets the user that modified the item
        /// </summary>
        [DataMember]
        public String ModifiedBy
        {
            get { return _ModifiedBy; }
            set { _ModifiedBy = value; }
        }

        /// <summary>
        /// gets or sets the item's type
        /// </summary>
        [DataMember]
        public ItemTypes MyType
        {
            get { return _MyType; }
            set { _MyType = value; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// the default constructor of the BaseObjectClass
        /// </summary>
        public BaseObjectClass()
        {
            // Clear is virtual, so a derived override runs here before the derived constructor
            // body. An override must not rely on state that its own constructor sets.
            Clear();
        }

        /// <summary>
        /// reset the class to the default values
        /// </summary>
        public virtual void Clear()
        {
            Identifier = String.Empty;
            ItemName = String.Empty;
            Description = String.Empty;
            MyType = ItemTypes.None;
            Modified = DateTime.MinValue;
            ModifiedBy = String.Empty;
            IsChanged = false;
            IsSelected = false;
            SavedName = String.Empty;
            TypeOfChange = ChangeTypes.UnChanged;
            Tag = null;
        }

        /// <summary>
        /// makes a clone of the complete class
        /// </summary>
        /// <returns>a clone of the complete class</returns>
        public virtual object Clone()
        {
            // Derived classes override Clone to return their own Copy. Here only the base fields
            // are copied.
            return Copy();
        }

        /// <summary>
        /// creates a new identifier for the Guid key
        /// </summary>
        public void CreateKey()
        {
            // Identifier becomes the default 36-character hyphenated Guid string.
            Identifier = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// copy the property from the source class
        /// </summary>
        /// <param name="SourceClass">the source class</param>
        public virtual void CopyProperties(BaseObjectClass SourceClass)
        {
            Identifier = SourceClass.Identifier;
            ItemName = SourceClass.ItemName;
            Description = SourceClass.Description;
            MyType = SourceClass.MyType;
            ModifiedBy = SourceClass.ModifiedBy;
            Modified = SourceClass.Modified;
            IsChanged = SourceClass.IsChanged;
            IsSelected = SourceClass.IsSelected;
            SavedName = SourceClass.SavedName;
            TypeOfChange = SourceClass.TypeOfChange;
            // A null source Tag leaves this object's Tag unchanged instead of clearing it.
            if (SourceClass.Tag != null)
            {
                Tag = SourceClass.Tag;
            }
        }

        /// <summary>
        /// makes a copy of the complete class
        /// </summary>
        /// <returns>copy of the complete class</returns>
        public virtual BaseObjectClass Copy()
        {
            BaseObjectClass Bobj = new BaseObjectClass();

            Bobj.Identifier = Identifier;
            Bobj.ItemName = ItemName;
            Bobj.Description = Description;
            Bobj.MyType = MyType;
            Bobj.ModifiedBy = ModifiedBy;
            Bobj.Modified = Modified;
            Bobj.IsChanged = IsChanged;
            Bobj.IsSelected = IsSelected;
            Bobj.SavedName = SavedName;
            Bobj.TypeOfChange = TypeOfChange;
            if (Tag != null)
            {
                Bobj.Tag = Tag;
            }
            return Bobj;
        }

        /// <summary>
        /// This method determinate the actual change operation acording to the status of the 
        /// current item
        /// </summary>
        /// <returns>the type of change</returns>
        public virtual ChangeTypes GetChangeType()
        {
            ChangeTypes chType = ChangeTypes.UnChanged;
            // Order matters: an explicit TypeOfChange wins, then an empty Identifier means new,
            // then a differing SavedName means renamed. The result is never UnChanged. Example:
            // Identifier set, SavedName "A", ItemName "B" gives IsRenamed; with a blank SavedName
            // it gives IsChanged. The comparison is case-sensitive, so "a" against "A" also counts
            // as a rename.
            if (TypeOfChange != ChangeTypes.UnChanged) chType = TypeOfChange;
            else if (String.IsNullOrEmpty(Identifier)) chType = ChangeTypes.IsNew;
            else if (!String.IsNullOrWhiteSpace(SavedName) && String.Compare(ItemName, SavedName) != 0)
                chType = ChangeTypes.IsRenamed;
            else chType = ChangeTypes.IsChanged;
            return chType;
        }

        /// <summary>
        /// Check if all requests properties are not set
        /// </summary>
        public virtual bool IsValid()
        {
            // The base type never validates; derived classes supply the actual checks.
            return false;
        }

    }
}
