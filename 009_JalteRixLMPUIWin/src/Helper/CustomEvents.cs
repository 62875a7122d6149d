using System;
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Represents a BaseObjectClass Double Click Event Arguments.
    /// </summary>
    internal class BaseObjectDoubleClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor and have no setter, so every handler of one
        /// raised event sees the same pair.
        /// </summary>
        private BaseObjectClass _obj;
        private String _parent;

        /// <summary>
        /// Initialises an instance of BaseObjectDoubleClickedEventArgs.
        /// </summary>
        /// <param name="ParentIdentifier">The parent identifier.</param>
        /// <param name="BaseObject">BaseObject.</param>
        public BaseObjectDoubleClickedEventArgs(String ParentIdentifier, BaseObjectClass BaseObject)
        {
            // Neither argument is checked. A null identifier or object is stored as is and read
            // back as null, and nothing here ties the identifier to the object.
            this._parent = ParentIdentifier;
            this._obj = BaseObject;
        }

        /// <summary>
        /// Contains the Parent Identifier.
        /// </summary>
        public String ParentIdentifier
        {
            get { return this._parent; }
        }

        /// <summary>
        /// Contains the selected BaseObject.
        /// </summary>
        public BaseObjectClass SelectedObject
        {
            get { return this._obj; }
        }
    }

    /// <summary>
    /// Represents a Computer Double Click Event Arguments.
    /// </summary>
    internal class ComputerDoubleClickedEventArgs : EventArgs
    {

        private Computer _value;

        /// <summary>
        /// Initialises an instance of ComputerDoubleClickedEventArgs.
        /// </summary>
        /// <param name="Computer">The selected computer.</param>
        public ComputerDoubleClickedEventArgs(Computer Computer)
        {
            this._value = Computer;
        }

        /// <summary>
        /// Contains the selected Computer.
        /// </summary>
        public Computer SelectedComputer
        {
            get
            {
                return this._value;
            }
            // The same instance is passed to every handler of a multicast event, so a handler that
            // replaces the computer here changes what the handlers after it read.
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Represents a Department Collection Event Arguments.
    /// </summary>
    internal class DepartmentCollectionEventArgs : EventArgs
    {
        private List<Department> _value;

        /// <summary>
        /// Initialises an instance of DepartmentCollectionEventArgs.
        /// </summary>
        /// <param name="Departments">The department collection.</param>
        public DepartmentCollectionEventArgs(List<Department> Departments)
        {
            // The list is stored by reference, not copied, so a handler that adds or removes
            // departments changes the list the raiser holds. A null list is kept as null.
            this._value = Departments;
        }

        /// <summary>
        /// Contains the departemnt collection.
        /// </summary>
        public List<Department> DepartmentCollection
        {
            get
            {
                return this._value;
            }
            // Setting a new list only swaps the reference seen by handlers that run afterwards.
            // The list given to the constructor is not altered by the swap.
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Represents a Department Double Click Event Arguments.
    /// </summary>
    internal class DepartmentDoubleClickedEventArgs : EventArgs
    {
        private Department _obj;

        /// <summary>
        /// Initialises an instance of DepartmentDoubleClickedEventArgs.
        /// </summary>
        /// <param name="Department">The selected department.</param>
        public DepartmentDoubleClickedEventArgs(Department Department)
        {
            this._obj = Department;
        }

        /// <summary>
        /// Contains the selecteddepartment.
        /// </summary>
        public Department SelectedDepartment
        {
            get { return this._obj; }
        }
    }



    /// <summary>
    /// Represents a PrinterCollection event arguments.
    /// </summary>
    internal class PrinterCollectionEventArgs : EventArgs
    {

        private List<PrinterObject> _value;

        /// <summary>
        /// Initialises an instance of PrinterCollectionEventArgs.
        /// </summary>
        /// <param name="Printers">The printer collection.</param>
        public PrinterCollectionEventArgs(List<PrinterObject> Printers)
        {
            // As with the department arguments, the printer list is shared with the raiser rather
            // than copied, so edits made in a handler reach it.
            this._value = Printers;
        }

        /// <summary>
        /// Contains the printer collection.
        /// </summary>
        public List<PrinterObject> PrinterCollection
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }

    /// <summary>
    /// Represents a ProgramUserCollection Event Arguments.
    /// </summary>
    internal class ProgramUserCollectionEventArgs : EventArgs
    {

        private List<ProgramUser> _value;

        /// <summary>
        /// Initialises an instance of ProgramUserCollectionEventArgs.
        /// </summary>
        /// <param name="Users">The user collection.</param>
        public ProgramUserCollectionEventArgs(List<ProgramUser> Users)
        {
            // The user list is kept by reference. An empty list and null are both stored as given,
            // so a reader has to allow for either.
            this._value = Users;
        }

        /// <summary>
        /// Contains the user collection.
        /// </summary>
        public List<ProgramUser> UserCollection
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }



    /// <summary>
    /// Represents a boolean value changed event arguments.
    /// </summary>
    internal class BooleanValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Boolean is a value type, so the stored value is a copy and cannot change after the event
        /// is raised.
        /// </summary>
        private Boolean _value;

        /// <summary>
        /// Initialises an instance of BooleanValueChangedEventArgs.
        /// </summary>
        /// <param name="NewBoolValue">New boolean value</param>
        public BooleanValueChangedEventArgs(Boolean NewBoolValue)
        {
            this._value = NewBoolValue;
        }

        /// <summary>
        /// Contains the new boolean value.
        /// </summary>
        public Boolean NewValue
        {
            get { return this._value; }
        }
    }

    /// <summary>
    /// Represents a printer filter changed event argument.
    /// </summary>
    internal class PrinterFilterChangedEventArgs : EventArgs
    {
        private UI.Win.UIClasses.PrinterFilter _value;

        /// <summary>
        /// Initialises an instance of PrinterFilterChangedEventArgs.
        /// </summary>
        /// <param name="NewValue">The new printer filter.</param>
        public PrinterFilterChangedEventArgs(UI.Win.UIClasses.PrinterFilter NewValue)
        {
            // The filter is held as passed and exposed read-only, with no property to replace it
            // once the event is raised.
            this._value = NewValue;
        }

        /// <summary>
        /// Contains the current printer filter.
        /// </summary>
        public UI.Win.UIClasses.PrinterFilter CurrentPrinterFilter
        {
            get { return this._value; }
        }
    }

    /// <summary>
    /// Represents a printer object changed event argument.
    /// </summary>
    internal class PrinterObjectChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the identifier travels with this event, not the printer itself, so a handler that
        /// needs the printer must find it from the identifier. A null or empty identifier is passed
        /// through unchanged.
        /// </summary>
        private string _id;

        /// <summary>
        /// Initialises an instance of PrinterObjectChangedEventArgs.
        /// </summary>
        /// <param name="PrinterIdentifier">The printer identifier.</param>
        public PrinterObjectChangedEventArgs(string PrinterIdentifier)
        {
            this._id = PrinterIdentifier;
        }

        /// <summary>
        /// Contains the printer identifier.
        /// </summary>
        public string PrinterID
        {
            get { return this._id; }
        }

    }

    /// <summary>
    /// Represents a printer double click event arguments.
    /// </summary>
    internal class PrinterObjectDoubleClickedEventArgs : EventArgs
    {
        private PrinterObject _printer;
        private String _parent;

        /// <summary>
        /// Initialises an instance of PrinterObjectDoubleClickedEventArgs.
        /// </summary>
        /// <param name="ParentIdentifier">The parent identifier.</param>
        /// <param name="Printer">The printer object.</param>
        public PrinterObjectDoubleClickedEventArgs(String ParentIdentifier, PrinterObject Printer)
        {
            // As with the base object arguments, the parent identifier and the printer are stored
            // unchecked and independently of each other.
            this._parent = ParentIdentifier;
            this._printer = Printer;
        }

        /// <summary>
        /// Contains the parent identifier.
        /// </summary>
        public String ParentIdentifier
        {
            get { return this._parent; }
        }

        /// <summary>
        /// Contains the selected printer.
        /// </summary>
        public PrinterObject SelectedPrinter
        {
            get { return this._printer; }
        }
    }



    /// <summary>
    /// Represents a printserver edit event argument
    /// </summary>
    internal class PrintserverEditEventArgs : EventArgs
    {
        private String _Identifier;

        /// <summary>
        /// Initialises an instance of PrintserverEditEventArgs.
        /// </summary>
        /// <param name="PrintserverIdentifier">The printserver identifier.</param>
        public PrintserverEditEventArgs(String PrintserverIdentifier)
        {
            this._Identifier = PrintserverIdentifier;
        }

        /// <summary>
        /// Contains the printserver identifier.
        /// </summary>
        public String SelectedPrintserverID
        {
            get
            {
                return this._Identifier;
            }
            // Unlike the other identifier arguments, this one is writable, so a handler may
            // replace the printserver identifier that later handlers receive.
            set
            {
                this._Identifier = value;
            }
        }
    }

    /// <summary>
    /// Represents a printserver double click event arguments.
    /// </summary>
    internal class PrintserverObjectDoubleClickedEventArgs : EventArgs
    {

        private Printserver _printserver;

        /// <summary>
        /// Initialises an instance of PrintserverObjectDoubleClickedEventArgs.
        /// </summary>
        /// <param name="PrintServer">The printserver.</param>
        public PrintserverObjectDoubleClickedEventArgs(Printserver PrintServer)
        {
            this._printserver = PrintServer;
        }

        /// <summary>
        /// Contains the seceted printserver.
        /// </summary>
        public Printserver SelectedPrintserver
        {
            get { return this._printserver; }
        }
    }

    /// <summary>
    /// Represents a ProgramUser Double Click Event Arguments.
    /// </summary>
    internal class ProgramUserDoubleClickedEventArgs : EventArgs
    {
        private ProgramUser _user;

        /// <summary>
        /// Initialises an instance of ProgramUserDoubleClickedEventArgs.
        /// </summary>
        /// <param name="User">The selected program user.</param>
        public ProgramUserDoubleClickedEventArgs(ProgramUser User)
        {
            this._user = User;
        }

        /// <summary>
        /// Contains the selected pro gram user.
        /// </summary>
        public ProgramUser SelectedUser
        {
            get { return this._user; }
        }
    }



    /// <summary>
    /// Represents a string valu echanged event arguments.
    /// </summary>
    internal class StringValueChangedEventArgs : EventArgs
    {
        private String _value;

        /// <summary>
        /// Initialises an instance of StringValueChangedEventArgs.
        /// </summary>
        /// <param name="StringValue">The new string value.</param>
        public StringValueChangedEventArgs(String StringValue)
        {
            // Null and empty strings are stored as given. Only the new value is carried, so the
            // previous value is not available from these arguments.
            this._value = StringValue;
        }

        /// <summary>
        /// Contains the new string value.
        /// </summary>
        public String StringValue
        {
            get { return this._value; }
        }
    }
}
