using System;
using System.Linq;
using System.Runtime.Serialization;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// One journal entry, either a change with a resource key and parameters or an error with
    /// message and stack trace.
    /// </summary>
    [DataContract]
    public class LogEntry
    {
        /// <summary>
        /// Joins and separates the parameters in EntryParameter, so a parameter containing this
        /// character splits into two when read back.
        /// </summary>
        public const string PARAMETER_DELIMITER = "µ";

        /// <summary>
        /// The different log levels that can be filtered in views
        /// </summary>
        public enum LogLevels
        {
            None = 0,
            Detailed = 1
        }

        /// <summary>
        /// The different log types that are saved to the journal
        /// <br />Default = <c>LogTypes.None</c>
        /// </summary>
        public enum LogTypes
        {
            None = 0,
            ChangeLog = 1,
            ErrorLog = 2,
            WarningLog = 3,
            ServiceLog = 4,
            /// <summary>
            /// Set high so it stays above every real log type.
            /// </summary>
            All = 100000
        }

        [DataMember]
        public string EntryIdentifier;

        /// <summary>
        /// The text which is saved to the journal
        /// </summary>
        [DataMember]
        public string LogText;

        /// <summary>
        /// The person who saved the log
        /// </summary>
        [DataMember]
        public string LoggedBy;

        /// <summary>
        /// To allow the journal to detect the resource strings in each instance (or language, e.g.
        /// the received error messages may differ from the user's language) you should set the EntryKey
        /// to a string, which is not the same as in a resource file. After that your key value
        /// should be written to the resource file with the public name (enum) ChangeLogKeys (the 
        /// log text that is displayed in the journal).
        /// <br />Default is <c><see cref="System.String">String.Empty</see></c>
        /// </summary>
        [DataMember]
        public string EntryKey;

        /// <summary>
        /// The entry parameters that are used in the journal. To allow the journal to detect that
        /// there are different parameters each parameter is separated by <c>PARAMETER_DELIMITER</c>
        /// </summary>
        [DataMember]
        public string EntryParameter;

        /// <summary>
        /// The date and time at which the entry is saved in the journal
        /// <br />Default is <c><see cref="System.DateTime">DateTime.Now</see></c>
        /// </summary>
        [DataMember]
        public DateTime Logged;

        /// <summary>
        /// The log type of this entry, see also an <c>LogEntry.LogTypes</c>
        /// <br />Default = <c>LogEntry.LogTypes.None</c>
        /// </summary>
        [DataMember]
        public LogEntry.LogTypes LogType;

        /// <summary>
        /// The log level of the entry 
        /// <br />Default = <c>LogEntry.LogLevels.None</c>
        /// </summary>
        [DataMember]
        public LogEntry.LogLevels LogLevel;

        public LogEntry() 
        {
            this.Clear();
        }

        public virtual JalteRix.LMP.Classes.LogEntry Copy()
        {
            LogEntry item = new LogEntry();

            item.EntryIdentifier = this.EntryIdentifier;
            item.LoggedBy = this.LoggedBy;
            item.Logged = this.Logged;
            item.LogLevel = this.LogLevel;
            item.LogText = this.LogText;
            item.LogType = this.LogType;
            item.EntryKey = this.EntryKey;
            item.EntryParameter = this.EntryParameter;

            return item;
        }

        public virtual object Clone()
        {
            return this.Copy();
        }

        public virtual void Clear()
        {
            this.EntryIdentifier = String.Empty;
            this.LogText = String.Empty;
            this.LoggedBy = String.Empty;
            this.EntryKey = String.Empty;
            this.EntryParameter = String.Empty;
            // Logged is local time at the moment of clearing, so a new entry is stamped when it is
            // created, not when it is saved.
            this.Logged = DateTime.Now;
            this.LogType = LogEntry.LogTypes.None;
            this.LogLevel = LogEntry.LogLevels.None;
        }

        public virtual void InitChangeLog(ChangeLogKeys Key, string[] Parameters)
        {
            this.LogLevel = LogEntry.LogLevels.Detailed;
            this.LogType = LogEntry.LogTypes.ChangeLog;
            this.EntryKey = Key.ToString();
            // Parameters {"A","B"} become "AµB"; an empty array gives an empty string.
            this.EntryParameter = String.Join(LogEntry.PARAMETER_DELIMITER, Parameters);
        }

        public virtual void InitErrorLog(string Message, string StackTrace)
        {
            this.LogLevel = LogEntry.LogLevels.Detailed;
            this.LogType = LogEntry.LogTypes.ErrorLog;
            // For errors the raw message is stored in EntryKey and the stack trace in
            // EntryParameter, instead of a resource key and parameters.
            this.EntryKey = Message;
            this.EntryParameter = StackTrace;
        }
    }
}
