/*
 * Extends the printer object with an IsAdded flag and two identifiers for the list and the backend
 * control the printer belongs to. Clear resets them, with IsAdded defaulting to true. Copy builds
 * on the base CopyTo and then copies these three values.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
    public class FavoritePrinter : JalteRix.LMP.Classes.PrinterObject
    {
        private string _ListID;
        private string _TabID;

        /// <summary>
        /// The identifier of the "BackendControl"
        /// </summary>
        public string BackendIdentifier
        {
            get { return _TabID; }
            set { _TabID = value; }
        }

        /// <summary>
        /// Returns the identifier of the "List" in which the printer was inserted
        /// </summary>
        public string ListIdentifier
        {
            get { return _ListID; }
            set { _ListID = value; }
        }

        public bool IsAdded;


        public FavoritePrinter()
        {
            this.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            // A new or cleared favorite counts as added until a caller sets the flag to false.
            IsAdded = true;
            this.ListIdentifier = string.Empty;
            this.BackendIdentifier = string.Empty;            
        }

        public override object Clone()
        {
            return this.Copy();
        }

        public FavoritePrinter Copy()
        {
            // CopyTo supplies the inherited printer values; the three members set below are the
            // only ones this class adds.
            FavoritePrinter item = this.CopyTo();
            item.IsAdded = this.IsAdded;
            item.ListIdentifier = this.ListIdentifier;
            item.BackendIdentifier = this.BackendIdentifier;
            return item;
        }
    }
}
