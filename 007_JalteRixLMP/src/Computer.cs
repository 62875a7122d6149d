/*
 * Wraps a stored Classes.Computer record in an object that has a read-only ID, an editable
 * Description and formatted modification details, on top of the inherited ListItemComputer fields.
 * The internal constructor copies the record's values. The cmdlets read them back through ID,
 * Description and the IPv4/IPv6 getters when they build a record to save.
 */
#region Imports
using System;
using System.Net;
using JalteRix.LMP.Classes;
#endregion Imports

namespace JalteRix.LMP
{
    public class Computer : ListItemComputer
    {
        private string _id;
        private string _modifier;
        private string _desc;
        private DateTime _modified;

        public string ID
        {
            get
            {
                return _id;
            }
        }

        public string Description
        {
            get
            {
                return _desc;
            }
            set
            {
                _desc = value;
            }
        }

        public string LastModified
        {
            get
            {
                // "G" gives the culture-dependent short date with long time, so this string can
                // differ between machines.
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

        public Computer()
            : base()
        {
            ClearIt();
        }

        /// <summary>
        /// ClearIt runs before the null check, so a null record leaves empty strings and the
        /// current time rather than nulls. The base constructor receives the same record, even when
        /// it is null.
        /// </summary>
        internal Computer(Classes.Computer ComputerIn)
            : base(ComputerIn)
        {
            ClearIt();
            if (null == ComputerIn) return;
            _id = ComputerIn.Identifier;
            _desc = ComputerIn.Description;
            _modified = ComputerIn.Modified;
            _modifier = ComputerIn.ModifiedBy;
        }

        internal void ClearIt()
        {
            _id = String.Empty;
            _desc = String.Empty;
            _modifier = String.Empty;
            _modified = DateTime.Now;
        }

        internal IPAddress GetIPv4()
        {
            return _ip4;
        }

        internal IPAddress GetIPv6()
        {
            return _ip6;
        }

        internal void SetModifier(string Name)
        {
            _modifier = Name;
        }
    }
}
