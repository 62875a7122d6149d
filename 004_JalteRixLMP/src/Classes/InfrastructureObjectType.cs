using System;
using System.Collections.Generic;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// Infrastructure object type class
    /// </summary>
    public class InfrastructureObjectType : ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// The name of the object.
        /// </value>
        public string ObjectName;
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is custom.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is custom; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustom;
        /// <summary>
        /// Gets or sets a value indicating whether this instance can contain printers.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can contain printers; otherwise, <c>false</c>.
        /// </value>
        public bool CanContainPrinters;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled;
        /// <summary>
        /// Gets or sets a value indicating whether [global unique name].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [global unique name]; otherwise, <c>false</c>.
        /// </value>
        public bool GlobalUniqueName;
        /// <summary>
        /// Gets or sets a value indicating whether [allow copy].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [allow copy]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowCopy;
        /// <summary>
        /// Gets or sets a value indicating whether this instance can contains computer.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can contains computer; otherwise, <c>false</c>.
        /// </value>
        public bool CanContainsComputer;
        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        public Common.ItemTypes ObjectType;
        /// <summary>
        /// Gets or sets the childs.
        /// </summary>
        /// <value>
        /// The childs.
        /// </value>
        public Dictionary<Common.ItemTypes, InfrastructureObjectType> Childs;
        /// <summary>
        /// Initializes a new instance of the <see cref="InfrastructureObjectType"/> class.
        /// </summary>
        public InfrastructureObjectType()
        {
            // Every field, including Childs, is set by Clear, so a new instance never holds a null
            // name or child dictionary. Copy relies on this when it adds entries to the new
            // object's Childs.
            this.Clear();
        }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.DisplayName = String.Empty;
            this.ObjectName = String.Empty;
            this.CanContainPrinters = false;
			this.CanContainsComputer = false;
			this.IsCustom = false;
            this.IsEnabled = false;
            this.GlobalUniqueName = false;
            this.AllowCopy = false;
            this.ObjectType = Common.ItemTypes.NotSet;
            // This assigns a new dictionary instead of emptying the old one. Any other reference
            // to the previous dictionary keeps its entries.
            this.Childs = new Dictionary<Common.ItemTypes, InfrastructureObjectType>();
        }

        /// <summary>
        /// Copies the specified info object.
        /// </summary>
        /// <returns></returns>
        public InfrastructureObjectType Copy()
        {
            // This is a deep copy: each child type is copied in turn, so changes to the copy's
            // tree leave the original alone. The tree must not contain cycles, or the recursion
            // never ends.
            InfrastructureObjectType InfoObject = new InfrastructureObjectType();
            InfoObject.CanContainPrinters = this.CanContainPrinters;
			InfoObject.CanContainsComputer = this.CanContainsComputer;
			InfoObject.DisplayName = this.DisplayName;
            InfoObject.IsCustom = this.IsCustom;
            InfoObject.IsEnabled = this.IsEnabled;
            InfoObject.GlobalUniqueName = this.GlobalUniqueName;
            InfoObject.AllowCopy = this.AllowCopy;
            InfoObject.ObjectName = this.ObjectName;
            InfoObject.ObjectType = this.ObjectType;
            // Keys come from a dictionary, so Add never sees a duplicate key here. A null child
            // value would throw when its Copy is called.
            foreach (KeyValuePair<Common.ItemTypes, InfrastructureObjectType> InfoObjInstance in this.Childs)
            {
                InfoObject.Childs.Add(InfoObjInstance.Key, InfoObjInstance.Value.Copy());
            }
            return InfoObject;
        }

        //*****************************************************************************************************************************
        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // This returns the same deep copy as Copy, typed as object for ICloneable callers.
            return this.Copy();
        }

        #endregion
    }
}
