/*
 * Wraps a Classes.ProgramUser as a public list item and adds a user identifier, an editable
 * Description and modification details. The internal constructor resets the local fields through
 * ClearIt and then copies the source values when the source is not null. SetModifier lets code in
 * the same assembly replace the modifier name afterwards.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.Classes;
    using System;

    public class ProgramUser : ListItemProgramUser
    {
        private string _id;
        private string _modifier;
        private string _install;
        private DateTime _modified;

        public string ID
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Description reads and writes the _install field, which the internal constructor fills
        /// from the source's InstallAccountID.
        /// </summary>
        public string Description
        {
            get
            {
                return this._install;
            }
            set
            {
                this._install = value;
            }
        }

        public string LastModified
        {
            get
            {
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

        public ProgramUser()
        {
            this.ClearIt();
        }

        internal ProgramUser(Classes.ProgramUser UserIn)
            : base(UserIn)
        {
            // Defaults come first, so a null source gives empty strings and the construction time
            // as the modified date.
            this.ClearIt();
            if (UserIn == null)
            {
                return;
            }
            // The identifier exposed as ID comes from UserID on the source.
            this._id = UserIn.UserID;
            this._install = UserIn.InstallAccountID;
            this._modified = UserIn.Modified;
            this._modifier = UserIn.ModifiedBy;
        }

        internal void ClearIt()
        {
            this._id = string.Empty;
            this._install = string.Empty;
            this._modifier = string.Empty;
            this._modified = DateTime.Now;
        }

        internal void SetModifier(string Name)
        {
            this._modifier = Name;
        }
    }
}
