/*
 * Reads and stores access accounts, whose keys are integers held as strings. Each public method
 * that takes an identifier first checks that it parses as an int: a bad identifier makes delete
 * report success and get return null, with no query. Saves follow the select-change-update pattern
 * with a SqlCommandBuilder, and GetAccessAccounts reuses one working object through
 * DatarowInAccessAccountClass.
 */
namespace JalteRix.LMP.DataLayer.SQLServer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;

    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;

    partial class SQLServerOperations : IDataOperations
    {
        /// <summary>
        /// Creates the account when null, clears it, and fills it only when AccountID converts to a
        /// value other than 0. Pwd is copied as the stored text.
        /// </summary>
        private void DatarowInAccessAccountClass(ref AccessAccount AccountClass, DataRow FilledRow)
        {
            if (AccountClass == null)
                AccountClass = new AccessAccount();
            AccountClass.Clear();

            if (Convert.ToInt32(FilledRow["AccountID"]) != 0)
            {
                AccountClass.Identifier = FilledRow["AccountID"].ToString();
                AccountClass.ItemName = FilledRow["DisplayName"].ToString();

                AccountClass.Domain = FilledRow["AccountDomain"].ToString();
                AccountClass.Username = FilledRow["AccountName"].ToString();
                AccountClass.Pwd = FilledRow["Pwd"].ToString();

                AccountClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
                AccountClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();
            }
        }

        #region IDataOperations Members

        public bool DeleteAccessAccount(string AccountIdentifier)
        {
            int accountId = 0;
            // Null, empty or non-numeric text returns true without a call. The parsed number only
            // guards the call; the procedure receives the original string.
            if (string.IsNullOrEmpty(AccountIdentifier) || !int.TryParse(AccountIdentifier, out accountId))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteAccessAccount", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", AccountIdentifier);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Delegates to the string overload; AccountObject must not be null, since its Identifier
        /// is read first.
        /// </summary>
        public bool DeleteAccessAccount(AccessAccount AccountObject)
        {
            return this.DeleteAccessAccount(AccountObject.Identifier);
        }

        public AccessAccount GetAccessAccount(string AccountIdentifier)
        {
            int accountId = 0;
            // Non-numeric input gives null. "0" also gives null, because the query is skipped and
            // account stays unassigned. An unknown number gives null as well, since
            // DatarowInAccessAccountClass is reached only when a row comes back.
            if (string.IsNullOrEmpty(AccountIdentifier) || !int.TryParse(AccountIdentifier, out accountId))
                return null;

            AccessAccount account = null;
            if (accountId != 0)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetAccessAccount", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", AccountIdentifier);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                        this.DatarowInAccessAccountClass(ref account, results.Rows[0]);
                }
            }

            return account;
        }

        public string GetAccessAccountIdentifierByName(string Name)
        {
            if (string.IsNullOrEmpty(Name))
                return string.Empty;

            string ident = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetAccessAccountIdentifierByName", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Name", Name);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                // Convert.ToString turns both a null result and DBNull into an empty string, so a
                // name with no match returns "".
                ident = Convert.ToString(cmd.ExecuteScalar());
            }
            return ident;
        }

        public List<AccessAccount> GetAccessAccounts()
        {
            List<AccessAccount> accounts = new List<AccessAccount>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllAccessAccounts", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    AccessAccount actClass = new AccessAccount();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInAccessAccountClass(ref actClass, dr);
                        accounts.Add(actClass.Copy());
                    }
                }
            }

            return accounts;
        }

        /// <summary>
        /// The row is looked up by Identifier. With none, a new row gets a negative AccountID
        /// computed from Environment.TickCount and takes DisplayName from ItemName. For an existing
        /// row a blank ItemName keeps the stored DisplayName and copies it back into AccountObject,
        /// so the caller's object matches what is stored. Domain, user name, password and the
        /// modification fields are written in both cases.
        /// </summary>
        public bool SaveAccessAccount(AccessAccount AccountObject)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(AccountObject.ModifiedBy))
                AccountObject.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAccessAccount", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", AccountObject.Identifier);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        // Example: TickCount 5000 gives AccountID -5000. Once TickCount has
                        // wrapped to a negative value, the product is positive.
                        newRow["AccountID"] = Environment.TickCount * -1;
                        newRow["DisplayName"] = AccountObject.ItemName;
                    }
                    else
                    {
                        newRow = results.Rows[0];

                        if (string.IsNullOrWhiteSpace(AccountObject.ItemName))
                            AccountObject.ItemName = newRow["DisplayName"].ToString();
                        else
                            newRow["DisplayName"] = AccountObject.ItemName;
                    }

                    newRow["AccountDomain"] = AccountObject.Domain;
                    newRow["AccountName"] = AccountObject.Username;
                    newRow["Pwd"] = AccountObject.Pwd;

                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = AccountObject.ModifiedBy;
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
