/*
 * Wraps a Classes.Department record as a public list item and adds its identifier and
 * last-modification details. The internal constructor hands the record to the base class and
 * copies three of its fields. The public constructor keeps only the defaults that ClearIt sets.
 * SetModifier lets code in the same assembly replace the modifier name afterwards.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.Classes;
    using System;

    public class Department : ListItemDepartment
    {
        private string _id;
        private string _modifier;
        private DateTime _modified;

        public string ID
        {
            get
            {
                return this._id;
            }
        }

        public string LastModified
        {
            get
            {
                // The "G" pattern gives the short date followed by the long time, formatted for
                // the current culture.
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

        public Department()
        {
            this.ClearIt();
        }

        internal Department(Classes.Department DepartmentIn)
            : base(DepartmentIn)
        {
            // Defaults are set before the null check, so a null record gives empty strings and a
            // modified time equal to the moment of construction.
            this.ClearIt();
            if (DepartmentIn == null)
            {
                return;
            }
            this._id = DepartmentIn.Identifier;
            this._modified = DepartmentIn.Modified;
            this._modifier = DepartmentIn.ModifiedBy;
        }

        internal void ClearIt()
        {
            this._id = string.Empty;
            this._modifier = string.Empty;
            this._modified = DateTime.Now;
        }

        internal void SetModifier(string Name)
        {
            this._modifier = Name;
        }
    }
}
