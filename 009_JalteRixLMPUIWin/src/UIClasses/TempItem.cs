/*
 * Wraps a string with its creation time; PrinterPermissions drops a printer's list once its first
 * item stops being valid.
 */
using System;

namespace JalteRix.LMP.UI.Win.UIClasses
{
    class TempItem
    {
        private string _value = null;
        private long _stamp = 0;
        private int OutOfDateSpanMin = 60;

        internal TempItem(string Value)
        {
            _value = Value;
            _stamp = DateTime.Now.ToFileTimeUtc();
        }

        internal bool IsValid()
        {
            DateTime dt = DateTime.Now;
            // With 60, an item stays valid for 60 minutes after creation.
            DateTime dt2 = dt.AddMinutes(OutOfDateSpanMin * -1);
            // Valid while the creation stamp is newer than the current time minus the span.
            return dt2.ToFileTimeUtc() < _stamp;
        }
        internal string Entry
        {
            get
            {
                return this._value;
            }
        }
    }
}
