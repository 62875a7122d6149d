/*
 * Checks, creates and updates the database backend and returns the error recorded by the last
 * operation this backend could not carry out.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System.Data;
    using System.Data.SqlClient;

    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations
    {
        #region IDataOperations Members

        /// <summary>
        /// Returns true once the thread's connection is open; a failing Open throws instead of
        /// returning false.
        /// </summary>
        public bool BackendExists(Configuration ConfigClass)
        {
            if (this.CurrentConnection.State != ConnectionState.Open)
                this.CurrentConnection.Open();
            return true;
        }

        /// <summary>
        /// Compares the result of GetBackendVersion with CurrentVersion as exact, case-sensitive
        /// text. With no row, version stays "" and the result is false unless CurrentVersion is
        /// also "".
        /// </summary>
        public bool BackendUpToDate(string CurrentVersion)
        {
            string version = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetBackendVersion", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object filled = cmd.ExecuteScalar();
                if (filled != null)
                    version = filled.ToString();
            }
            return version == CurrentVersion;
        }

        /// <summary>
        /// Returns true whenever CreateBackend runs without an exception.
        /// </summary>
        public bool CreateBackend()
        {
            using (SqlCommand cmd = new SqlCommand("CreateBackend", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Returns _LastError, which only the print server read methods replace.
        /// </summary>
        public FunctionResult GetLastError()
        {
            return this._LastError;
        }

        public bool UpdateBackend()
        {
            using (SqlCommand cmd = new SqlCommand("UpdateBackend", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        #endregion
    }
}
