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
                if (this._sqlConnection == null)
                    this._sqlConnection = new SqlConnection(this._conString);
                return this._sqlConnection;
            }
            set
            {
                this._sqlConnection = value;
            }
        }
        private SqlConnection _sqlConnection;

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
                this._sqlConnection = new SqlConnection(ConnectionString);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (this._sqlConnection != null)
            {
                if (this._sqlConnection.State == System.Data.ConnectionState.Open)
                    this._sqlConnection.Close();
                this._sqlConnection.Dispose();
            }
        }

        #endregion
    }
}
