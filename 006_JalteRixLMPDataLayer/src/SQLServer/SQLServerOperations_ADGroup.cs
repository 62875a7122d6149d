/*
 * Maps Active Directory group rows and stores groups, users and department-group links through
 * stored procedures on the calling thread's connection from CurrentConnection. Reads fill a
 * DataTable with a SqlDataAdapter and copy each row into an object through DatarowInADGroupClass.
 * Saves select the existing row, change it or add a new one, and let a SqlCommandBuilder derive
 * the commands that adapter.Update runs. Commands open the connection when it is closed and leave
 * it open. Groups and users are matched by name and domain, while department links are matched by
 * the two GUIDs.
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
        /// Resets the target, creating it when null, and fills it only when GroupID holds text. A
        /// row whose GroupID is blank or DBNull leaves the object cleared, since DBNull.ToString()
        /// gives an empty string.
        /// </summary>
        private void DatarowInADGroupClass(ref ADGroup GroupClass, DataRow FilledRow)
        {
            if (GroupClass == null)
                GroupClass = new ADGroup();
            GroupClass.Clear();

            if (string.IsNullOrWhiteSpace(FilledRow["GroupID"].ToString()) == false)
            {
                GroupClass.Identifier = FilledRow["GroupID"].ToString();
                GroupClass.ItemName = FilledRow["GroupName"].ToString();

                GroupClass.Domain = FilledRow["Domain"].ToString();
                GroupClass.SID = FilledRow["GroupSID"].ToString();

                // The save methods write Modified as DateTime.Now.ToFileTimeUtc(), a count of
                // 100-nanosecond ticks since 1601 UTC; the text of that number is what
                // ConvertUTCToDateTime receives here.
                GroupClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
                GroupClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();
            }
        }

        #region IDataOperations Members

        public bool DeleteDepartmentGroup(string DepartmentID, string GroupID)
        {
            // Both identifiers become Guid values before the call, so text that is not a GUID
            // throws FormatException before anything reaches the database. The method returns true
            // whenever the procedure runs without an exception.
            using (SqlCommand cmd = new SqlCommand("DeleteDepartmentADGroup", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@GroupID", new Guid(GroupID));
                cmd.Parameters.AddWithValue("@DepartmentID", new Guid(DepartmentID));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Returns the GroupID of the first row that GetADGroup finds for the name and domain, or
        /// an empty string when none matches.
        /// </summary>
        public string GetADGroupIdentifier(string Domain, string GroupName)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetADGroup", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Name", GroupName);
                adapter.SelectCommand.Parameters.AddWithValue("@Domain", Domain);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    return results.Rows[0]["GroupID"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup for users, reading UserID from the first row that GetADUser returns.
        /// </summary>
        public string GetADUserIdentifier(string Domain, string UserName)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetADUser", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Name", UserName);
                adapter.SelectCommand.Parameters.AddWithValue("@Domain", Domain);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    return results.Rows[0]["UserID"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// An empty DepartmentID gives null rather than an empty list, and the identifier is passed
        /// as text. One working ADGroup is refilled for each row, and the list keeps its Copy.
        /// </summary>
        public List<ADGroup> GetDepartmentGroups(string DepartmentID)
        {
            if (string.IsNullOrEmpty(DepartmentID))
                return null;

            List<ADGroup> groups = new List<ADGroup>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetDepartmentADGroups", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@DepartmentID", DepartmentID);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    ADGroup grp = new ADGroup();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInADGroupClass(ref grp, dr);
                        groups.Add(grp.Copy());
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Upserts a group keyed by name and domain, not by Identifier. When a row exists its
        /// GroupID stays, and Group.Identifier is read only for a new row, where it must be a GUID.
        /// ModifiedBy falls back to CommonFunctions.CurrentUser, and Modified is always set to the
        /// save time.
        /// </summary>
        public bool SaveADGroup(ADGroup Group)
        {
            if (string.IsNullOrWhiteSpace(Group.ModifiedBy))
                Group.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetADGroup", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Name", Group.ItemName);
                    adapter.SelectCommand.Parameters.AddWithValue("@Domain", Group.Domain);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["GroupID"] = new Guid(Group.Identifier);
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["Domain"] = Group.Domain;
                    newRow["GroupName"] = Group.ItemName;
                    newRow["GroupSID"] = Group.SID;
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Group.ModifiedBy;
                    // A row from NewRow stays Detached until it is added, while a row from Fill is
                    // already in the table, so this check keeps a fetched row from being added
                    // twice.
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    return true;
                }
            }
        }

        /// <summary>
        /// Mirrors SaveADGroup for users: the row is matched by name and domain, UserID is set only
        /// on a new row, and UserName and UserSID come from ItemName and SID.
        /// </summary>
        public bool SaveADUser(ADUser User)
        {
            if (string.IsNullOrWhiteSpace(User.ModifiedBy))
                User.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetADUser", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Name", User.ItemName);
                    adapter.SelectCommand.Parameters.AddWithValue("@Domain", User.Domain);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["UserID"] = new Guid(User.Identifier);
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["Domain"] = User.Domain;
                    newRow["UserName"] = User.ItemName;
                    newRow["UserSID"] = User.SID;
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = User.ModifiedBy;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    return true;
                }
            }
        }

        /// <summary>
        /// Inserts the link only when CheckDepartmentADGroup returns no row, so repeated calls add
        /// it once. Created and CreatedBy are stamped at insert, and an existing link stays as it
        /// is. True comes back in both cases.
        /// </summary>
        public bool SaveDepartmentGroup(string DepartmentID, string GroupID)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter("CheckDepartmentADGroup", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@GroupID", new Guid(GroupID));
                    adapter.SelectCommand.Parameters.AddWithValue("@DepartmentID", new Guid(DepartmentID));

                    DataTable results = new DataTable();
                    if (adapter.Fill(results) == 0)
                    {
                        DataRow newRow = results.NewRow();
                        newRow["DepartmentID"] = new Guid(DepartmentID);
                        newRow["GroupID"] = new Guid(GroupID);
                        newRow["Created"] = DateTime.Now.ToFileTimeUtc();
                        newRow["CreatedBy"] = CommonFunctions.CurrentUser;

                        results.Rows.Add(newRow);
                        adapter.Update(results);
                    }
                    return true;
                }
            }
        }

        #endregion
    }
}
