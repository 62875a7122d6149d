namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Data.SqlClient;

    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations, IDisposable
    {
        private SqlConnection CurrentConnection
        {
            get
            {
                // Each thread gets its own connection on first use, built from the stored
                // connection string; the constructor only seeds the thread that constructs the
                // object.
                if (this._sqlConnection.Value == null)
                    this._sqlConnection.Value = new SqlConnection(this._conString);
                return this._sqlConnection.Value;
            }
            set
            {
                this._sqlConnection.Value = value;
            }
        }
        /// <summary>
        /// One connection per thread: the service's reading threads share one backend, and a
        /// SqlConnection serves one command at a time.
        /// </summary>
        private System.Threading.ThreadLocal<SqlConnection> _sqlConnection = new System.Threading.ThreadLocal<SqlConnection>();

        private string _conString = string.Empty;

        /// <summary>
        /// Holds the error of the last operation that this backend cannot carry out; the other
        /// operations let their exceptions reach the caller.
        /// </summary>
        private FunctionResult _LastError = new FunctionResult();

        public SQLServerOperations()
        {
        }

        public SQLServerOperations(string ConnectionString)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                this._conString = ConnectionString;
                // Seeds the constructing thread's connection. Other threads create theirs lazily
                // in CurrentConnection.
                this._sqlConnection.Value = new SqlConnection(ConnectionString);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the calling thread's connection only: a reading thread that a call started
        /// (ReadPrintserverPrintersAsync) goes on with its own after the call's backend is released.
        /// </summary>
        public void Dispose()
        {
            SqlConnection connection = this._sqlConnection.Value;
            if (connection != null)
            {
                if (connection.State == System.Data.ConnectionState.Open)
                    connection.Close();
                connection.Dispose();
                // Cleared so that a later call on this thread builds a new connection instead of
                // reusing the disposed one.
                this._sqlConnection.Value = null;
            }
        }

        #endregion
    }
}
