/*
 * Stores log entries and reads them by type, by date range or by identifier. The list readers run
 * one query for each requested type into a single DataTable, then map every row through
 * DatarowInLogEntryClass into one reused LogEntry and keep its Copy. Dates are compared as Windows
 * file times from ToFileTimeUtc, the same form SaveLogEntry writes.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations
    {
        /// <summary>
        /// Expects an allocated entry. LogLevel and LogType are unboxed from the row, so their
        /// columns must hold the enums' underlying integer type.
        /// </summary>
        private void DatarowInLogEntryClass(ref LogEntry LogClass, DataRow FilledRow)
        {
            LogClass.Clear();

            LogClass.Logged = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Logged"].ToString());
            LogClass.LoggedBy = FilledRow["LoggedBy"].ToString();

            LogClass.EntryIdentifier = FilledRow["LogIdentifier"].ToString();
            LogClass.EntryKey = FilledRow["EntryKey"].ToString();
            LogClass.EntryParameter = FilledRow["EntryParameter"].ToString();
            LogClass.LogLevel = (LogEntry.LogLevels)FilledRow["LogLevel"];
            LogClass.LogType = (LogEntry.LogTypes)FilledRow["LogType"];
        }

        #region IDataOperations Members

        /// <summary>
        /// A DaysAgo of 0 deletes nothing and returns true. Otherwise the cutoff is local midnight
        /// DaysAgo days back: with DaysAgo 30 the procedure receives midnight thirty days before
        /// today, and a negative value moves the cutoff into the future.
        /// </summary>
        public bool DeleteLogEntries(int DaysAgo)
        {
            if (DaysAgo == 0)
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteLogEntries", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // ToFileTimeUtc converts that local midnight to UTC file-time ticks.
                cmd.Parameters.AddWithValue("@Date", DateTime.Today.AddDays(DaysAgo * -1).ToFileTimeUtc());
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Wraps the type in a one-item list for the list overload.
        /// </summary>
        public List<LogEntry> GetAllLogs(LogEntry.LogTypes LogType)
        {
            List<LogEntry.LogTypes> types = new List<LogEntry.LogTypes>();
            types.Add(LogType);
            return this.GetAllLogs(types);
        }

        public List<LogEntry> GetAllLogs(List<LogEntry.LogTypes> LogTypes)
        {
            List<LogEntry> logs = new List<LogEntry>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLogsByType", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.Add("@Type", SqlDbType.Int);
                DataTable results = new DataTable();
                foreach (LogEntry.LogTypes logType in LogTypes)
                {
                    adapter.SelectCommand.Parameters["@Type"].Value = logType;
                    adapter.Fill(results);
                }
                
                if (results != null)
                {
                    LogEntry log = new LogEntry();
                    foreach (DataRow dr in results.Rows)
                    {
                        log.Clear();
                        this.DatarowInLogEntryClass(ref log, dr);
                        logs.Add(log.Copy());
                    }
                }
            }

            return logs;
        }

        /// <summary>
        /// Non-numeric input gives null, and "0" or an unknown number gives an empty LogEntry. The
        /// identifier goes to the procedure as text.
        /// </summary>
        public LogEntry GetLogEntry(string EntryIdentifier)
        {
            int ident = 0;
            if (string.IsNullOrEmpty(EntryIdentifier) || !int.TryParse(EntryIdentifier, out ident))
                return null;

            LogEntry log = new LogEntry();
            if (ident != 0)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetLogEntry", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", EntryIdentifier);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                        this.DatarowInLogEntryClass(ref log, results.Rows[0]);
                }
            }

            return log;
        }

        /// <summary>
        /// Wraps the type in a one-item list; convDate is the same date.
        /// </summary>
        public List<LogEntry> GetLogsFromDateTime(DateTime FromDate, LogEntry.LogTypes LogType)
        {
            DateTime convDate = FromDate;
            List<LogEntry.LogTypes> types = new List<LogEntry.LogTypes>();
            types.Add(LogType);
            return this.GetLogsFromDateTime(convDate, types);
        }

        public List<LogEntry> GetLogsFromDateTime(DateTime FromDate, List<LogEntry.LogTypes> LogTypes)
        {
            List<LogEntry> logs = new List<LogEntry>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLogsFromDate", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.Add("@Type", SqlDbType.Int);
                adapter.SelectCommand.Parameters.AddWithValue("@Date", FromDate.ToFileTimeUtc());
                DataTable results = new DataTable();
                foreach (LogEntry.LogTypes logType in LogTypes)
                {
                    adapter.SelectCommand.Parameters["@Type"].Value = logType;
                    adapter.Fill(results);
                }

                if (results != null)
                {
                    LogEntry log = new LogEntry();
                    foreach (DataRow dr in results.Rows)
                    {
                        log.Clear();
                        this.DatarowInLogEntryClass(ref log, dr);
                        logs.Add(log.Copy());
                    }
                }
            }
            
            return logs;
        }

        public List<LogEntry> GetLogsToDateTime(DateTime ToDate, LogEntry.LogTypes LogType)
        {
            DateTime convDate = ToDate;
            List<LogEntry.LogTypes> types = new List<LogEntry.LogTypes>();
            types.Add(LogType);
            return this.GetLogsToDateTime(convDate, types);
        }

        /// <summary>
        /// Mirror of the from-date reader, using GetLogsToDate and ToDate.
        /// </summary>
        public List<LogEntry> GetLogsToDateTime(DateTime ToDate, List<LogEntry.LogTypes> LogTypes)
        {
            List<LogEntry> logs = new List<LogEntry>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLogsToDate", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.Add("@Type", SqlDbType.Int);
                adapter.SelectCommand.Parameters.AddWithValue("@Date", ToDate.ToFileTimeUtc());
                DataTable results = new DataTable();
                foreach (LogEntry.LogTypes logType in LogTypes)
                {
                    adapter.SelectCommand.Parameters["@Type"].Value = logType;
                    adapter.Fill(results);
                }

                if (results != null)
                {
                    LogEntry log = new LogEntry();
                    foreach (DataRow dr in results.Rows)
                    {
                        log.Clear();
                        this.DatarowInLogEntryClass(ref log, dr);
                        logs.Add(log.Copy());
                    }
                }
            }

            return logs;
        }

        /// <summary>
        /// Upserts by EntryIdentifier, and a new row gets a negative key from TickCount. Logged is
        /// set to the current time on every save, even for an entry that exists, so the caller's
        /// Logged value is not stored. LoggedBy falls back to the current user.
        /// </summary>
        public bool SaveLogEntry(LogEntry Log)
        {
            bool result = false;

            if (string.IsNullOrEmpty(Log.LoggedBy))
                Log.LoggedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLogEntry", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", Log.EntryIdentifier);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        // Example: TickCount 7000 gives the new row LogIdentifier -7000.
                        newRow["LogIdentifier"] = Environment.TickCount * -1;
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["Logged"] = DateTime.Now.ToFileTimeUtc();
                    newRow["LoggedBy"] = Log.LoggedBy;

                    // Type and level go in as their numbers through ToString("d"), matching the
                    // integer unboxing in DatarowInLogEntryClass.
                    newRow["LogType"] = Log.LogType.ToString("d");
                    newRow["LogLevel"] = Log.LogLevel.ToString("d");

                    newRow["EntryKey"] = Log.EntryKey;
                    newRow["EntryParameter"] = Log.EntryParameter;

                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    result = true;
                }
            }
            return result;
        }

        #endregion
    }
}
