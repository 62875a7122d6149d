/*
 * Adds and removes the assignment of an object, identified by GUID and item type, to a favorite
 * list identified by an int. Both methods need a numeric ListID and a GUID ObjectID; otherwise
 * Convert.ToInt32 or the Guid constructor throws.
 */
using System;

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
        /// An empty ObjectID or ListID returns true with no call; other invalid text throws.
        /// </summary>
        public bool DeleteListAssignment(string ListID, ItemTypes ObjectType, string ObjectID)
        {
            if (string.IsNullOrEmpty(ObjectID) || string.IsNullOrEmpty(ListID))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteAutoConnectAssignment", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ObjectIdentifier", new Guid(ObjectID));
                cmd.Parameters.AddWithValue("@ListIdentifier", Convert.ToInt32(ListID));
                cmd.Parameters.AddWithValue("@ObjectType", ObjectType);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Inserts the assignment only when GetAutoConnectAssignment finds none, so a repeat call
        /// changes nothing, not even Assigned. The new row's AssignID is TickCount negated, and
        /// Modifier is stored as given, with no fallback to the current user. True comes back in
        /// both cases.
        /// </summary>
        public bool SaveListAssignment(string ListID, ItemTypes ObjectType, string ObjectID, string Modifier)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAutoConnectAssignment", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@ObjectIdentifier", new Guid(ObjectID));
                    adapter.SelectCommand.Parameters.AddWithValue("@ListIdentifier", Convert.ToInt32(ListID));
                    adapter.SelectCommand.Parameters.AddWithValue("@ObjectType", ObjectType);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) == 0)
                    {
                        DataRow newRow = results.NewRow();
                        newRow["AssignID"] = Environment.TickCount * -1;
                        newRow["ObjectType"] = ObjectType;
                        newRow["ObjectIdentifier"] = new Guid(ObjectID);
                        newRow["ListIdentifier"] = Convert.ToInt32(ListID);
                        newRow["Assigned"] = DateTime.Now.ToFileTimeUtc();
                        newRow["AssignedBy"] = Modifier;

                        results.Rows.Add(newRow);
                        adapter.Update(results);
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
