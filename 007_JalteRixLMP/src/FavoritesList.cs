/*
 * Wraps a Classes.FavoriteList as a public list item and adds its identifier, modifier and
 * modification time. Both constructors start from ClearIt(false), which resets only this class's
 * fields. The internal constructor then copies the source values when the source is not null.
 * ClearIt(true) also calls Clear first, for callers that need the inherited state reset as well.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.Classes;
    using System;

    public class FavoritesList : ListItemFavoritesList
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

        public FavoritesList()
        {
            this.ClearIt(false);
        }

        internal FavoritesList(Classes.FavoriteList List)
            : base(List)
        {
            // Passing false leaves the state the base constructor built from List untouched.
            this.ClearIt(false);
            if (List == null)
            {
                return;
            }
            this._id = List.Identifier;
            this._modifier = List.ModifiedBy;
            this._modified = List.Modified;
        }

        internal void ClearIt(bool Complete)
        {
            // Clear is called before the local fields are reset, so with Complete true both layers
            // end up in their empty state.
            if (Complete)
            {
                this.Clear();
            }
            this._id = string.Empty;
            this._modifier = string.Empty;
            // DateTime.Now stands as the modified time until a source object supplies one.
            this._modified = DateTime.Now;
        }

        internal void SetModifier(string Name)
        {
            this._modifier = Name;
        }
    }
}
