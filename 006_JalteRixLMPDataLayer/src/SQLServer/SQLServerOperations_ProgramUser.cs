/*
 * Reads and stores program users through the ListOwner procedures; users are keyed by a GUID
 * UserID and can also be found by name and domain. It also answers which printer IDs a user may
 * print to, either directly as an AD user or through the user's AD groups. The group variant
 * writes the groups as temp items under the user's key with SetTempItem, runs its query, then
 * deletes them with DeleteTempItems, in the same order as GetPrinters4DepartmentMembership.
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
        #region IDataOperations Members

        /// <summary>
        /// Empty input returns true with no call; a non-GUID identifier throws.
        /// </summary>
        public bool DeleteProgramUser(string UserIdentifier)
        {
            if (string.IsNullOrEmpty(UserIdentifier))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteListOwner", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", new Guid(UserIdentifier));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Every row is mapped through one working user; an empty table gives an empty list.
        /// </summary>
        public List<ProgramUser> GetAllProgramUsers()
        {
            List<ProgramUser> users = new List<ProgramUser>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllListOwner", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                adapter.Fill(results);
                if (results != null)
                {
                    ProgramUser user = new ProgramUser();
                    foreach (DataRow dr in results.Rows)
                    {
                        user.Clear();
                        this.DatarowInProgramUserClass(ref user, dr);
                        users.Add(user.Copy());
                    }
                }
            }

            return users;
        }

        /// <summary>
        /// Same lookup as GetProgramUserIdentifier.
        /// </summary>
        public string GetCurrentProgramUserIdentifier(string Username, string Domain)
        {
            return this.GetProgramUserIdentifier(Username, Domain);
        }

        public List<string> GetCanPrintPrinterIDs4Groups(List<ADGroup> ADGroups, ProgramUser User)
        {
            long stamp = DateTime.Now.ToFileTimeUtc();
            Guid id = new Guid(User.UserID);
            foreach (ADGroup group in ADGroups)
            {
                this.SetTempItem(id, group.Domain, group.ItemName, stamp);
            }

            List<string> ids = new List<string>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetCanPrintPrinterIDs4Groups", this.CurrentConnection))
            {
                try
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@UserKey", id);
                    adapter.SelectCommand.Parameters.AddWithValue("@ItemType", ItemTypes.ADGroup);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        foreach (DataRow dr in results.Rows)
                        {
                            // dr[0] is the first column, whatever its name; its text is the
                            // printer ID returned.
                            ids.Add(dr[0].ToString());
                        }
                    }
                }
                finally
                {
                    if (adapter != null)
                        adapter.Dispose();
                }

                // Runs only after the query has finished and the adapter is disposed, removing
                // every temp row under this key.
                this.DeleteTempItems(id);
                return ids;
            }
        }

        /// <summary>
        /// Passes the user name, the domain and ItemTypes.ADUser, and returns the first column of
        /// each row as text; no match gives an empty list.
        /// </summary>
        public List<string> GetCanPrintPrinterIDs4Users(string Domain, string Username)
        {
            List<string> ids = new List<string>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetCanPrintPrinterIDs4User", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@UserName", Username);
                adapter.SelectCommand.Parameters.AddWithValue("@Domain", Domain);
                adapter.SelectCommand.Parameters.AddWithValue("@ItemType", ItemTypes.ADUser);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    foreach (DataRow dr in results.Rows)
                    {
                        ids.Add(dr[0].ToString());
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// Maps every printer row that GetPrinters returns, refilling one working printer for each
        /// row; each non-local printer with a print server costs its own server lookup.
        /// </summary>
        public List<PrinterObject> GetPrinters4User(string UserIdentifier)
        {
            List<PrinterObject> printers = new List<PrinterObject>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinters", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                adapter.Fill(results);
                if (results != null)
                {
                    PrinterObject printer = new PrinterObject();
                    foreach (DataRow dr in results.Rows)
                    {
                        printer.Clear();
                        this.DatarowInPrinterObjectClass(ref printer, dr, null);
                        printers.Add(printer.Copy());
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Null for an empty identifier or when no row comes back; otherwise the identifier must be
        /// a GUID.
        /// </summary>
        public ProgramUser GetProgramUser(string UserIdentifier)
        {
            ProgramUser user = null;

            if (!string.IsNullOrEmpty(UserIdentifier))
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetListOwner", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", new Guid(UserIdentifier));
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                        this.DatarowInProgramUserClass(ref user, results.Rows[0]);
                }
            }

            return user;
        }

        /// <summary>
        /// Resolves the identifier by name and domain first. No match gives "", for which
        /// GetProgramUser returns null without a query.
        /// </summary>
        public ProgramUser GetProgramUser(string Username, string Domain)
        {
            return this.GetProgramUser( this.GetProgramUserIdentifier(Username, Domain));
        }

        /// <summary>
        /// Returns 0 when the scalar is null; otherwise the count converted to int.
        /// </summary>
        public int GetProgramUsersCount()
        {
            using (SqlCommand cmd = new SqlCommand("GetListOwnerCount", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object count = cmd.ExecuteScalar();
                if (count != null)
                    return Convert.ToInt32(count);
            }
            return 0;
        }

        /// <summary>
        /// Returns "" when no row matches or the value is DBNull.
        /// </summary>
        public string GetProgramUserIdentifier(string Username, string Domain)
        {
            string ident = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetListOwnerIdentifier", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Name", Username);
                cmd.Parameters.AddWithValue("@Domain", Domain);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object filled = cmd.ExecuteScalar();
                if (filled != null)
                    ident = filled.ToString();
            }
            return ident;
        }

        /// <summary>
        /// Upserts by the GUID UserID, which also becomes the key of a new row. For an existing row
        /// a blank UserName keeps the stored name and copies it back into the object.
        /// </summary>
        public bool SaveProgramUser(ProgramUser UserSettings)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(UserSettings.ModifiedBy))
                UserSettings.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetListOwner", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", new Guid(UserSettings.UserID));
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["UserID"] = new Guid(UserSettings.UserID);
                        newRow["UserName"] = UserSettings.UserName;
                    }
                    else
                    {
                        newRow = results.Rows[0];

                        if (string.IsNullOrWhiteSpace(UserSettings.UserName))
                            UserSettings.UserName = newRow["UserName"].ToString();
                        else
                            newRow["UserName"] = UserSettings.UserName;
                    }


                    int intID;
                    // InstallAccountID is stored as its int value, and 0 when it doesn't parse;
                    // Domain is always written, even when blank.
                    int.TryParse(UserSettings.InstallAccountID, out intID);
                    newRow["AccountID"] = intID;
                    newRow["UserDomain"] = UserSettings.Domain;


                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = UserSettings.ModifiedBy;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same save as SaveProgramUser.
        /// </summary>
        public bool SaveCurrentProgramUser(ProgramUser UserSettings)
        {
            return this.SaveProgramUser(UserSettings);
        }

        /// <summary>
        /// The database has no list save: a NotImplementedException makes the API save or delete
        /// each program user.
        /// </summary>
        public bool SaveProgramUsersList(List<ProgramUser> Users)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
