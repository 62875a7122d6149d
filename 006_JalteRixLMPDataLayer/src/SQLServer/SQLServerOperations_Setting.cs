namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System.Data.SqlClient;

    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations
    {
        #region IDataOperations Members

        public bool BackendExists(Configuration ConfigClass)
        {
            this.CurrentConnection.Open();
            return true;
        }

        #endregion
    }
}
