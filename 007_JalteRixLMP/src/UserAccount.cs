/*
 * Wraps a stored AccessAccount in an object with a read-only ID, a write-only Password and
 * formatted modification details, built on the inherited ListItemUserAccount fields. The password
 * can be read back only through the internal GetPwd.
 */
#region Imports
using System;
using System.Management.Automation;
using JalteRix.LMP.Classes;
#endregion Imports

namespace JalteRix.LMP
{
    public class UserAccount : ListItemUserAccount
    {
        private string _id;
        private string _modifier;
        private string _pwd;
        private DateTime _modified;

        public string ID
        {
            get
            {
                return _id;
            }
        }

        public string Password
        {
            set
            {
                _pwd = value;
            }
        }

        public string LastModified
        {
            get
            {
                return _modified.ToString("G");
            }
        }

        public string LastModifiedBy
        {
            get
            {
                return _modifier;
            }
        }

        public UserAccount()
            : base()
        {
            ClearIt(false);
        }

        /// <summary>
        /// ClearIt(false) runs before the null check, so a null account leaves empty strings and
        /// the current time while keeping what the base constructor set.
        /// </summary>
        internal UserAccount(AccessAccount Account)
            : base(Account)
        {
            ClearIt(false);
            if (null == Account) return;

            _id = Account.Identifier;
            _pwd = Account.Pwd;
            _modifier = Account.ModifiedBy;
            _modified = Account.Modified;
        }

        /// <summary>
        /// Passing true also calls the inherited Clear before resetting this class's own fields.
        /// Both constructors pass false, so the base state they have just built is kept.
        /// </summary>
        internal void ClearIt(bool Complete)
        {
            if (Complete) Clear();
            _id = String.Empty;
            _pwd = String.Empty;
            _modifier = String.Empty;
            _modified = DateTime.Now;
        }

        internal void SetModifier(string Name)
        {
            _modifier = Name;
        }

        internal string GetPwd()
        {
            return _pwd;
        }
    }
}
