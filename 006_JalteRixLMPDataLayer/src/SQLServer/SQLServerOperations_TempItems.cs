/*
 * Keeps temporary rows, each holding a domain and an item name under a user key with a timestamp,
 * for other queries to read by that key. SetTempItem adds one row per call, GetTimeStampTempItems
 * reads a stamp back, and DeleteTempItems removes all rows of a key.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    using JalteRix.LMP.Classes;

    partial class SQLServerOperations : IDataOperations
    {
        #region IDataOperations Members

        public bool DeleteTempItems(Guid Key)
        {
            using (SqlCommand cmd = new SqlCommand("DeleteTempItems", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@UserKey", Key);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Returns the TimeStamp of the first row for the key, or 0 when there is none.
        /// </summary>
        public long GetTimeStampTempItems(Guid Key)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetTempItems", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@UserKey", Key);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    return Convert.ToInt64(results.Rows[0]["TimeStamp"]);
            }
            return 0;
        }

        /// <summary>
        /// Fills the key's current rows first so that the table has the columns NewRow needs, then
        /// adds one row with a fresh GUID as TempID. Existing rows are untouched, so calling twice
        /// with the same group adds it twice.
        /// </summary>
        public bool SetTempItem(Guid Key, string Domain, string ItemName, long TimeStamp)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetTempItems", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@UserKey", Key);

                    DataTable results = new DataTable();
                    adapter.Fill(results);

                    DataRow newRow = results.NewRow();
                    newRow["TempID"] = Guid.NewGuid();
                    newRow["UserID"] = Key;
                    newRow["Domain"] = Domain;
                    newRow["ItemName"] = ItemName;
                    newRow["TimeStamp"] = TimeStamp;

                    results.Rows.Add(newRow);
                    adapter.Update(results);
                }
            }
            return true;
        }

        #endregion
    }
}
