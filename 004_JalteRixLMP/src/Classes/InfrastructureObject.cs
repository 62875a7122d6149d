/*
 * Represents a node in a tree of infrastructure items, holding its child nodes, its parent's
 * identifier and name, a pending new parent identifier, a path and the identifiers of its
 * printers. Clear sets empty defaults, while Clear4Update nulls values so FillEmptyProperties can
 * take them from a filled object. GetChangeType reports a move when the pending parent differs
 * from the current one. Copy duplicates the whole subtree, and ReadFromXml loads one node and
 * takes its parent from the enclosing XML element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
    [DataContract]
    public class InfrastructureObject : BaseObjectClass
    {
        private string _PIdentifier;
        private string _NewPIdentifier;
        private string _PName;
        private string _Path;

        /// <summary>
        /// Copy duplicates each child recursively, so a copied node owns a separate subtree.
        /// </summary>
        private List<JalteRix.LMP.Classes.InfrastructureObject> _childs = new List<JalteRix.LMP.Classes.InfrastructureObject>();

        [DataMember]
        public List<JalteRix.LMP.Classes.InfrastructureObject> Childs
        {
            get { return _childs; }
            set { _childs = value; }
        }

        /// <summary>
        /// This field has no DataMember attribute, so printer IDs are left out of the data
        /// contract; the getter replaces a null value with an empty list.
        /// </summary>
        private List<string> _printerIDs = new List<string>();

        [DataMember]
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        /// <summary>
        /// The identifier of the new parent
        /// </summary>
        [DataMember]
        public string NewParentIdentifier
        {
            get { return _NewPIdentifier; }
            set { _NewPIdentifier = value; }
        }

        /// <summary>
        /// The identifier of the parent
        /// </summary>
        [DataMember]
        public string ParentIdentifier
        {
            get { return this._PIdentifier; }
            set { this._PIdentifier = value; }
        }

        [DataMember]
        public string ParentName
        {
            get { return _PName; }
            set { _PName = value; }
        }

        public List<string> PrinterIDs
        {
            get 
            {
                if (_printerIDs == null)
                {
                    _printerIDs = new List<string>();
                }
                return _printerIDs; 
            }
            set { _printerIDs = value; }
        }

        /// <summary>
        /// Clear runs before CreateKey, so the node starts with no children and no printer IDs.
        /// </summary>
        public InfrastructureObject() 
        {
            this.Clear();
            this.CreateKey();
        }

        public override void Clear()
        {
            base.Clear();
            this.Childs.Clear();
            this.ParentName = string.Empty;
            this.ParentIdentifier = string.Empty;
            this.NewParentIdentifier = string.Empty;
            this.Path = string.Empty;
            this.PrinterIDs.Clear();
        }

        /// <summary>
        /// After Clear, the values are set to null and the type to NotSet, marking them as not
        /// supplied. NewParentIdentifier is nulled too but FillEmptyProperties never fills it, so
        /// GetChangeType sees no move.
        /// </summary>
        public void Clear4Update()
        {
            this.Clear();
            this.MyType = ItemTypes.NotSet;
            this.Description = null;
            this.ParentIdentifier = null;
            this.NewParentIdentifier = null;
            this.ParentName = null;
            this.Path = null;
        }

        public override object Clone()
        {
            return this.Copy();
        }

        public JalteRix.LMP.Classes.InfrastructureObject Copy()
        {
            InfrastructureObject item = new InfrastructureObject();
            item.CopyProperties(this);
            item.ParentIdentifier = this.ParentIdentifier;
            item.NewParentIdentifier = this.NewParentIdentifier;
            item.ParentName = this.ParentName;
            item.Path = this.Path;

            foreach (InfrastructureObject obj in this.Childs)
            {
                item.Childs.Add(obj.Copy());
            }

            foreach (string prinID in this.PrinterIDs)
            {
                item.PrinterIDs.Add(prinID);
            }
            return item;
        }

        /// <summary>
        /// Is used to Fill Empty properties with other filled Object
        /// </summary>
        /// <param name="FilledObject"></param>
        public void FillEmptyProperties(JalteRix.LMP.Classes.InfrastructureObject FilledObject)
        {
            if (string.IsNullOrWhiteSpace(ItemName))
            {
                ItemName = FilledObject.ItemName;
            }

            if (string.IsNullOrWhiteSpace(SavedName))
            {
                SavedName = FilledObject.ItemName;
            }

            // Description and ParentIdentifier are tested for null only, so an empty string set on
            // purpose is kept; ParentName and Path are also filled when they are blank.
            if (this.Description == null)
            {
                this.Description = FilledObject.Description;
            }

            // A type whose numeric value is zero or less counts as unset.
            if ((int)MyType <= 0)
            {
                MyType = FilledObject.MyType;
            }

            if (this.ParentIdentifier == null)
            {
                this.ParentIdentifier = FilledObject.ParentIdentifier;
            }

            if (string.IsNullOrWhiteSpace(this.ParentName))
            {
                this.ParentName = FilledObject.ParentName;
            }

            if (string.IsNullOrWhiteSpace(this.Path))
            {
                this.Path = FilledObject.Path;
            }
        }

        public override ChangeTypes GetChangeType()
        {
            ChangeTypes chType = base.GetChangeType();
            // Example: ParentIdentifier "A" with NewParentIdentifier "B" gives IsMoved, while a
            // blank NewParentIdentifier, or "A", keeps the base result.
            if (!string.IsNullOrWhiteSpace(this.NewParentIdentifier) && string.Compare(this.ParentIdentifier, this.NewParentIdentifier) != 0)
            {
                chType = ChangeTypes.IsMoved;
            }
            return chType;
        }

        public override bool IsValid()
        {
            // The type's numeric value must lie between 1 and 14 inclusive; a name of spaces
            // passes the name check.
            return !String.IsNullOrEmpty(this.ItemName)
                                && (int)this.MyType > 0
                                && (int)this.MyType < 15;
        }

        public void ReadFromXml(XmlNode InfObject)
        {
            // Every element read here must be present, or InnerText is read on null and a
            // NullReferenceException is thrown.
            Identifier = InfObject.SelectSingleNode("Identifier").InnerText;
            ItemName = InfObject.SelectSingleNode("Name").InnerText;
            Description = InfObject.SelectSingleNode("Description").InnerText;

            Modified = ConvertFunctions.ConvertUTCToDateTime(InfObject.SelectSingleNode("Modified").InnerText);
            ModifiedBy = InfObject.SelectSingleNode("ModifiedBy").InnerText;
            ItemTypes itemType;
            // Text that fails to parse leaves itemType at zero, which IsValid rejects and
            // FillEmptyProperties treats as unset.
            Enum.TryParse(InfObject.SelectSingleNode("Type").InnerText, out itemType);
            MyType = itemType;

            // Inside a Childs element, the parent identifier comes from the Identifier of the node
            // holding that Childs element; a top-level element keeps the current ParentIdentifier.
            if (InfObject.ParentNode != null && InfObject.ParentNode.Name == "Childs")
            {
                ParentIdentifier = InfObject.ParentNode.ParentNode.SelectSingleNode("Identifier").InnerText;
            }

            // PrinterObjects must exist. IDs are appended without clearing, so reading into a node
            // that already has printer IDs adds to them.
            if (InfObject.SelectSingleNode("PrinterObjects").ChildNodes.Count > 0)
            {
                foreach (XmlNode PrintserverInfo in InfObject.SelectNodes("PrinterObjects/Printer"))
                {
                    PrinterIDs.Add(PrintserverInfo.SelectSingleNode("PrinterIdentifier").InnerText);
                }
            }
            
        }
    }
}
