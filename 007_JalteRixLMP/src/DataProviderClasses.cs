using System;
using System.Collections.Generic;
using System.Text;
using System.Management.Automation;

//LMP Objects
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP
{    
    /// <summary>
    /// Infrastructure Object List Item (PowerShell DataProvider Class)
    /// </summary>
    public class ListItemInfrastructureObject
    {
        //These private variables contain the properties values

        private string _id;                     //Object ID
        private string _name;                   //Name
        private string _type;                   // Object type description (Printer, Thin Client, etc)

        //These properties retrieve the object property values
        /// <summary>
        /// Identifier
        /// </summary>
        public string ID { get { return _id; } }

        /// <summary>
        /// Name
        /// </summary>
        public string ObjectName
        {
            get { return _name; }

            set { _name = value; }
        }

        /// <summary>
        /// Object type description
        /// </summary>
        public string ObjectTypeName { get { return _type; } }

        //Default constructor required for use by PowerShell
        public ListItemInfrastructureObject()
        {
            // Starts every field as an empty string so a PowerShell-created item never exposes
            // null before any property is set.
            Clear();
        }

        //Constructor using an InfrastructureObject
        internal ListItemInfrastructureObject (Classes.InfrastructureObject InfObject)
        {
            //Always clear
            Clear();
            // A null source leaves the item with the empty values set by Clear instead of
            // throwing.
            if (InfObject == null) return;

            //Change the values
            _name = InfObject.ItemName;
            // ID and ObjectTypeName are read-only, so only this constructor fills them; a
            // default-constructed item keeps both as empty strings while ObjectName can still be
            // set.
            _id = InfObject.Identifier;
            // The type's enum member name is used as the resource key, so renaming a member
            // changes which display text is looked up for that type.
            _type = PSCmdLet.CmdLetHelper.ObjectTypesResources.GetString(InfObject.MyType.ToString());
        }

        //Clear all properties
        internal void Clear()
        {
            // Resets every field to its default; the constructors call this before copying so
            // fields the source does not supply stay empty rather than null.
            _id = string.Empty;
            _name = string.Empty;
            _type = string.Empty;
        }
    }


    /// <summary>
    /// Print Server List Item (PowerShell DataProvider Class)
    /// </summary>
    public class ListItemPrintServer
    {
        //These private variables contain the properties values

        private string _name;
        private string _fqdn;
        private bool _folder;

        /// <summary>
        /// Name
        /// </summary>
        public string ServerName
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// FQDN/Hostname
        /// </summary>
        public string FQDN
        {
            get { return _fqdn; }
            set { _fqdn = value; }
        }

        /// <summary>
        /// Is Folder
        /// </summary>
        public bool IsFolder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        //Default constructor required for use by PowerShell
        public ListItemPrintServer()
        {
            Clear();
        }
        //Constructor using a Printserver (Object Class)
        internal ListItemPrintServer(Printserver Server)
        {
            //Always clear
            Clear();
            // A null server yields an item with empty name and FQDN and IsFolder false.
            if (Server == null) return;

            //Change the values
            _name = Server.ItemName;
            _fqdn = Server.FQDN;
            _folder = Server.IsFolder;
            
        }
        //clears all data
        internal void Clear() {
            // Empty strings and false are the defaults shown for an item with no server behind it.
            _fqdn = string.Empty;
            _name = string.Empty;
            _folder = false;
        }
    }


    /// <summary>
    /// Program User List Item (PowerShell DataProvider Class)
    /// </summary>
    public class ListItemProgramUser
    {
        //Private Variables with Properties Values

        private string _name;
        private string _domain;

        /// <summary>
        /// Domain where the User Belongs
        /// </summary>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Username
        /// </summary>
        public string UserName
        {
            get { return _name; }
            set { _name = value; }
        }

        //Default constructor required for use by PowerShell
        public ListItemProgramUser()
        {
            Clear();
        }

        //Constructor with ProgramUser
        internal ListItemProgramUser (Classes.ProgramUser UserClass)
        {
            //Always clear values
            Clear();
            // A null user yields an item with empty domain and user name.
            if (UserClass == null) return;
            //Change values
            this._domain = UserClass.Domain;
            this._name = UserClass.UserName;
        }
        //Clears all values
        internal void Clear() {
            _name = string.Empty ;
            _domain = string.Empty;
            _name = string.Empty;
        }
    }


    /// <summary>
    /// Department Item (PowerShell DataProvider Class)
    /// </summary>
    public class ListItemDepartment
    {
        //Private Variables with Properties Values

        private string _name;
        private string _desc;

        /// <summary>
        /// Department Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Department Description
        /// </summary>
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        //Default constructor required for use by PowerShell
        public ListItemDepartment()
        {
            Clear();
        }

        //Constructor with Department
        internal ListItemDepartment(Classes.Department DepartmentClass)
        {
            //Always clear values
            Clear();
            // A null department yields an item with empty name and description.
            if (DepartmentClass == null) return;
            //Change values
            this._name = DepartmentClass.ItemName;
            this._desc = DepartmentClass.Description;
        }
        //Clears all values
        internal void Clear()
        {
            _desc = string.Empty;
            _name = string.Empty;
        }
    }


    /// <summary>
    /// Favorites List Item (PowerShell DataProvider Class)
    /// </summary>
    public class ListItemFavoritesList
    {
        //Private Variables with Properties Values

        private string _name;
        private string _desc;
        private bool _active;
        private bool _common;

        /// <summary>
        /// List Name
        /// </summary>
        public string ListName
        {
            get {return _name; }
            set {_name = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Is the current user's Active List?
        /// </summary>
        public bool IsActiveList
        {
            get { return _active; }
        }

        /// <summary>
        /// Is this a common list?
        /// </summary>
        public bool IsPublicList
        {
            get { return _common; }
            set { _common = value; }
        }

        //Default constructor required for use by PowerShell
        public ListItemFavoritesList()
        {
            Clear();
        }

        //Constructor with FavoriteList
        internal ListItemFavoritesList(FavoriteList List)
        {
            //Always clear values
            Clear();
            // A null list yields an item with empty texts and both flags false.
            if (List == null) return;
            //Change values
            this._name = List.ItemName;
            this._desc = List.Description;
            // Only the Common list type counts as public; every other list type maps to false.
            this._common = (List.ListType == ListTypes.PublicList);
            // IsActiveList has no setter, so this constructor is the only place it can become
            // true; items built by PowerShell through the default constructor always report false.
            this._active = List.IsActive;
        }
        //Clears all values
        internal void Clear()
        {
            _desc = string.Empty;
            _name = string.Empty;
            // Resets the active flag, which has no public setter to reset it otherwise.
            _active = false;
            _common = false;
        }
    }
}
