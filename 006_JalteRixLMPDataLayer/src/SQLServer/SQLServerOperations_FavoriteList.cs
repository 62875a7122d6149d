/*
 * Stores favorite lists of printers and the list entries that tie a printer to a list; list and
 * printer keys are integers held as strings. A list read fills the list with
 * DatarowInFavoriteListClass and then its printers with GetFavoriteListPrinters, which makes one
 * GetPrinter call for each entry, so reading many lists costs several queries for each printer.
 * SaveFavoriteList writes the list row first, finds the list's stored key, then applies
 * RemovedPrinters and Printers to the entry table. The single-entry methods (assign, set default,
 * unassign) each work on one entry found by printer key and list key.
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
        /// Expects an allocated list, which it clears before filling. The owner's display name
        /// costs a GetProgramUser query for each row that has an OwnerID; a DBNull OwnerID leaves
        /// ListOwnerID as Clear left it. SavedName keeps the stored name next to ItemName.
        /// </summary>
        private void DatarowInFavoriteListClass(ref FavoriteList FavoriteListClass, DataRow FilledRow)
        {
            FavoriteListClass.Clear();

            FavoriteListClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
            FavoriteListClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();

            if (FilledRow["OwnerID"] != DBNull.Value)
                FavoriteListClass.ListOwnerID = FilledRow["OwnerID"].ToString();
            if (string.IsNullOrWhiteSpace(FavoriteListClass.ListOwnerID) == false)
            {
                ProgramUser owner = this.GetProgramUser(FavoriteListClass.ListOwnerID);
                if (owner != null)
                    FavoriteListClass.ListOwnerDisplayname = owner.LogName;
            }

            FavoriteListClass.Identifier = FilledRow["ListIdentifier"].ToString();
            FavoriteListClass.ItemName = FilledRow["ListName"].ToString();
            FavoriteListClass.SavedName = FilledRow["ListName"].ToString();
            FavoriteListClass.Description = FilledRow["Description"].ToString();
            bool isActive;
            // IsActive text other than True or False gives false. A ListType that Enum.TryParse
            // cannot read gives the default ListTypes value, the one numbered 0.
            bool.TryParse(FilledRow["IsActive"].ToString(), out isActive);
            FavoriteListClass.IsActive = isActive;
            ListTypes listType;
            Enum.TryParse<ListTypes>(FilledRow["ListType"].ToString(), out listType);
            FavoriteListClass.ListType = listType;
        }


        #region IDataOperations Members

        /// <summary>
        /// Both identifiers must parse as int, or false comes back with no query. An entry that
        /// already exists is left unchanged, and true comes back whether a row was added or not.
        /// </summary>
        public bool AssignPrinter2FavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            int printerID = 0;
            int listID = 0;
            string user = CommonFunctions.CurrentUser;

            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerID))
                return false;
            if (string.IsNullOrEmpty(ListIdentifier) || !int.TryParse(ListIdentifier, out listID))
                return false;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterFromFavoriteList", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@PrinterID", printerID);
                    adapter.SelectCommand.Parameters.AddWithValue("@ListID", listID);
                    DataTable results = new DataTable();
                    DataRow newRow;

                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        // The new entry's key is Environment.TickCount negated; for example,
                        // TickCount 5000 gives -5000.
                        newRow["Identifier"] = Environment.TickCount * -1;
                        newRow["ListIdentifier"] = listID;
                        newRow["PrinterIdentifier"] = printerID;
                        newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                        newRow["ModifiedBy"] = user;

                        if (newRow.RowState == DataRowState.Detached)
                            results.Rows.Add(newRow);
                        adapter.Update(results);
                    }
                }
            }

            return true;
        }

        public bool ClearDefaultPrinterInFavoriteList(string ListIdentifier)
        {
            int listID = 0;
            // A list identifier that is not an int returns true without a call.
            if (string.IsNullOrEmpty(ListIdentifier) || !int.TryParse(ListIdentifier, out listID))
                return true;

            using (SqlCommand cmd = new SqlCommand("ClearDefaultPrinterInFavoriteList", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ListID", listID);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        public bool DeleteFavoriteList(FavoriteList FavoriteListObject)
        {
            int listId = 0;
            // The identifier must parse as an int, but the procedure receives the original string.
            if (string.IsNullOrEmpty(FavoriteListObject.Identifier) || !int.TryParse(FavoriteListObject.Identifier, out listId))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteFavoriteList", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", FavoriteListObject.Identifier);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Both keys must parse, or true comes back and nothing is deleted. Unlike
        /// DeleteFavoriteList, this method sends the parsed ints.
        /// </summary>
        public bool DeleteFavoritePrinter(string FavoriteListIdentifier, string PrinterIdentifier)
        {
            int listId = 0;
            if (string.IsNullOrEmpty(FavoriteListIdentifier) || !int.TryParse(FavoriteListIdentifier, out listId))
                return true;
            int printerId = 0;
            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerId))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteFavoritePrinter", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ListIdentifier", listId);
                cmd.Parameters.AddWithValue("@PrinterIdentifier", printerId);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Only emptiness is checked; the identifier goes to the procedure as text.
        /// </summary>
        public bool DeleteFavoritePrinterInAllLists(string PrinterIdentifier)
        {
            if (string.IsNullOrEmpty(PrinterIdentifier))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeleteFavoritePrinterAllLists", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PrinterIdentifier", PrinterIdentifier);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        public List<FavoriteList> GetAllFavoriteLists(string UserID)
        {
            List<FavoriteList> lists = new List<FavoriteList>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetFavoriteLists", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                if (string.IsNullOrWhiteSpace(UserID) == false)
                    adapter.SelectCommand.Parameters.AddWithValue("@OwnerID", new Guid(UserID));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    FavoriteList list = new FavoriteList();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInFavoriteListClass(ref list, dr);
                        this.GetFavoriteListPrinters(ref list);
                        lists.Add(list.Copy());
                    }
                }
            }

            return lists;
        }

        /// <summary>
        /// Same as GetAllFavoriteLists, but it selects lists of type ListTypes.PublicList, with no
        /// owner filter.
        /// </summary>
        public List<FavoriteList> GetAllPublicFavoriteLists()
        {
            List<FavoriteList> lists = new List<FavoriteList>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllFavoriteListsByType", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Type", ListTypes.PublicList);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    FavoriteList list = new FavoriteList();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInFavoriteListClass(ref list, dr);
                        this.GetFavoriteListPrinters(ref list);
                        lists.Add(list.Copy());
                    }
                }
            }

            return lists;
        }

        /// <summary>
        /// Non-numeric input gives null, while "0" or an unknown number gives an empty
        /// FavoriteList, so a null check separates only the first case from the others.
        /// </summary>
        public FavoriteList GetFavoriteList(string FavoriteListIdentifier)
        {
            int listId = 0;
            if (string.IsNullOrEmpty(FavoriteListIdentifier) || !int.TryParse(FavoriteListIdentifier, out listId))
                return null;

            FavoriteList list = new FavoriteList();
            if (listId != 0)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetFavoriteList", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", FavoriteListIdentifier);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        this.DatarowInFavoriteListClass(ref list, results.Rows[0]);
                        this.GetFavoriteListPrinters(ref list);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// A blank UserID, or a user with no local list, yields an empty FavoriteList and never
        /// null. Only the first matching row is used.
        /// </summary>
        public FavoriteList GetLocalPrintersFavoriteList(string UserID)
        {
            FavoriteList lPrinters = new FavoriteList();

            if (string.IsNullOrEmpty(UserID) == false)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetFavoriteListLocalPrinter", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@UserIdentifier", new Guid(UserID));
                    adapter.SelectCommand.Parameters.AddWithValue("@ListType", ListTypes.LocalList);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        this.DatarowInFavoriteListClass(ref lPrinters, results.Rows[0]);
                        this.GetFavoriteListPrinters(ref lPrinters);
                    }
                }
            }

            return lPrinters;
        }

        /// <summary>
        /// Builds a list holding only the identifier and loads its printers, so no list row is read
        /// and the identifier is not checked.
        /// </summary>
        public List<FavoritePrinter> GetPrintersFromFavoriteList(string ListIdentifier)
        {
            FavoriteList list = new FavoriteList();
            list.Identifier = ListIdentifier;
            this.GetFavoriteListPrinters(ref list);
            return list.Printers;
        }

        /// <summary>
        /// Replaces Printers with the list's stored entries. Each entry's printer is read with
        /// GetPrinter(id, null), so paper formats are not loaded. An entry whose PrinterIdentifier
        /// is not numeric yields null there and is skipped.
        /// </summary>
        private void GetFavoriteListPrinters(ref FavoriteList FavoriteListObject)
        {
            if (FavoriteListObject.Printers == null)
                FavoriteListObject.Printers = new List<FavoritePrinter>();
            else
                FavoriteListObject.Printers.Clear();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetFavoriteListPrinters", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@ListIdentifier", FavoriteListObject.Identifier);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    foreach (DataRow dr in results.Rows)
                    {
                        PrinterObject printer = this.GetPrinter(dr["PrinterIdentifier"].ToString(), null);
                        if (printer != null)
                        {
                            FavoritePrinter favPrinter = printer.CopyTo();
                            if (string.IsNullOrWhiteSpace(favPrinter.Identifier))
                                favPrinter.Identifier = dr["PrinterIdentifier"].ToString();

                            // BackendIdentifier is the entry row's Identifier, the key that
                            // SaveFavoriteList later finds with Rows.Find so that it updates this
                            // entry instead of adding another.
                            favPrinter.BackendIdentifier = dr["Identifier"].ToString();
                            favPrinter.ListIdentifier = dr["ListIdentifier"].ToString();
                            favPrinter.IsAdded = false;
                            bool defPrinter = false;
                            bool.TryParse(dr["IsDefaultPrinter"].ToString(), out defPrinter);
                            favPrinter.IsDefaultPrinter = defPrinter;
                            FavoriteListObject.Printers.Add(favPrinter.Copy());
                            favPrinter.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty name gives "" without a query, and UserID must be a GUID. When no row matches,
        /// ExecuteScalar returns null, and DBNull becomes "" through ToString.
        /// </summary>
        public string GetListIdentifierByName(string ListName, string UserID)
        {
            if (string.IsNullOrEmpty(ListName))
                return string.Empty;

            string ident = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetFavoriteListIdentifierByName", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ListName", ListName);
                cmd.Parameters.AddWithValue("@OwnerID", new Guid(UserID));

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object filled = cmd.ExecuteScalar();
                if (filled != null)
                    ident = filled.ToString();
            }
            return ident;
        }

        /// <summary>
        /// Saves the list row and then its entries with one adapter. A list that Fill does not find
        /// gets a new row with a negative key, and listIdent stays 0. A found list sets listIdent
        /// from its Identifier and, when ItemName is blank, copies the stored name back into the
        /// object.
        /// </summary>
        public bool SaveFavoriteList(FavoriteList FavoriteListObject)
        {
            bool result = false;

            if (string.IsNullOrEmpty(FavoriteListObject.ModifiedBy))
                FavoriteListObject.ModifiedBy = CommonFunctions.CurrentUser;

            int listIdent = 0;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetFavoriteList", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", FavoriteListObject.Identifier);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["ListIdentifier"] = Environment.TickCount * -1;
                        newRow["ListName"] = FavoriteListObject.ItemName;
                    }
                    else
                    {
                        newRow = results.Rows[0];
                        listIdent = Convert.ToInt32(FavoriteListObject.Identifier);
                        if (string.IsNullOrWhiteSpace(FavoriteListObject.ItemName))
                            FavoriteListObject.ItemName = newRow["ListName"].ToString();
                        else
                            newRow["ListName"] = FavoriteListObject.ItemName;
                    }

                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = FavoriteListObject.ModifiedBy;
                    // A blank ListOwnerID leaves OwnerID untouched, and a null Description leaves
                    // Description untouched. IsActive and ListType are always written.
                    if (string.IsNullOrWhiteSpace(FavoriteListObject.ListOwnerID) == false)
                        newRow["OwnerID"] = new Guid(FavoriteListObject.ListOwnerID);
                    if (FavoriteListObject.Description != null)
                        newRow["Description"] = FavoriteListObject.Description;
                    newRow["IsActive"] = FavoriteListObject.IsActive;
                    newRow["ListType"] = FavoriteListObject.ListType;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    result = true;
                }
                // When neither Printers nor RemovedPrinters is set, the save ends after the list
                // row.
                if (FavoriteListObject.Printers == null && FavoriteListObject.RemovedPrinters == null)
                    return result;

                // The stored key of a new list is read back by name and owner, because the
                // negative key written above is never assigned to listIdent. An empty owner is
                // sent as DBNull, and Convert.ToInt32 of a null result gives 0.
                if (listIdent == 0)
                {
                    using (SqlCommand cmd = new SqlCommand("GetLastSavedFavoriteListIdentifier", this.CurrentConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Listname", FavoriteListObject.ItemName);
                        cmd.Parameters.AddWithValue("@OwnerID", string.IsNullOrWhiteSpace(FavoriteListObject.ListOwnerID) ? (object)DBNull.Value : new Guid(FavoriteListObject.ListOwnerID));

                        if (cmd.Connection.State != ConnectionState.Open)
                            cmd.Connection.Open();

                        listIdent = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                // Removals come before additions and use listIdent, so a list created in this call
                // can also drop entries. Each removed printer needs a numeric Identifier, or
                // DeleteFavoritePrinter skips it.
                if (FavoriteListObject.RemovedPrinters != null)
                {
                    foreach (FavoritePrinter fpRemoved in FavoriteListObject.RemovedPrinters)
                    {
                        this.DeleteFavoritePrinter(listIdent.ToString(), fpRemoved.Identifier);
                    }
                }

                if (FavoriteListObject.Printers != null)
                {
                    // New entry keys count down from TickCount negated, clamped to 0 when that is
                    // positive. At TickCount 5000 the entries get -5001, -5002 and so on; at
                    // TickCount -300 they get -1, -2. On reaching int.MinValue the counter
                    // restarts at 0 before the decrement, so it never wraps to a positive key.
                    int fakeCounter = Environment.TickCount * -1;
                    if (fakeCounter > 0)
                        fakeCounter = 0;

                    DataTable results = new DataTable();
                    DataRow newRow = null;
                    using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                    {
                        // The same adapter now reads the list's existing entries: CommandText and
                        // parameters are replaced, and the key is sent as the string of listIdent.
                        adapter.SelectCommand.CommandText = "GetFavoriteListPrinters";
                        adapter.SelectCommand.Parameters.Clear();
                        adapter.SelectCommand.Parameters.AddWithValue("@ListIdentifier", listIdent.ToString());
                        adapter.Fill(results);
                        // Making Identifier the primary key is what lets Rows.Find look entries up
                        // by BackendIdentifier below.
                        results.PrimaryKey = new DataColumn[] { results.Columns["Identifier"] };

                        foreach (FavoritePrinter favPrinter in FavoriteListObject.Printers)
                        {
                            bool isNew = true;

                            if (fakeCounter == int.MinValue)
                                fakeCounter = 0;
                            fakeCounter--;

                            // A printer with IsAdded true always gets a new entry, with no lookup.
                            // Other printers are found by BackendIdentifier; text that doesn't
                            // parse becomes 0, and when no entry has the key, a new entry is
                            // created as well.
                            if (!favPrinter.IsAdded)
                            {
                                int fpBackendIdent = 0;
                                int.TryParse(favPrinter.BackendIdentifier, out fpBackendIdent);
                                newRow = results.Rows.Find(fpBackendIdent);
                                isNew = newRow == null;
                            }

                            if (isNew)
                            {
                                newRow = results.NewRow();
                                newRow["Identifier"] = fakeCounter;
                                newRow["ListIdentifier"] = listIdent;
                                newRow["PrinterIdentifier"] = favPrinter.Identifier;
                                newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                                newRow["ModifiedBy"] = FavoriteListObject.ModifiedBy;
                            }

                            // IsDefaultPrinter is written for new and existing entries alike, so
                            // the caller's flags replace the stored ones. Entries in the table
                            // that are not in Printers are left as they are.
                            newRow["IsDefaultPrinter"] = favPrinter.IsDefaultPrinter;
                            if (newRow.RowState == DataRowState.Detached)
                                results.Rows.Add(newRow);
                        }

                        adapter.Update(results);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves each list in order and ignores each SaveFavoriteList result; a null argument gives
        /// false and any list gives true. An exception from one save stops the loop, and the lists
        /// saved before it stay saved.
        /// </summary>
        public bool SaveAllFavoriteList(List<FavoriteList> FavoriteListObjects)
        {
            if (FavoriteListObjects == null)
                return false;

            foreach (FavoriteList favList in FavoriteListObjects)
            {
                this.SaveFavoriteList(favList);
            }

            return true;
        }

        /// <summary>
        /// Public lists go through the same save path; each object keeps whatever list type it
        /// carries.
        /// </summary>
        public bool SaveAllPublicFavoriteList(List<FavoriteList> PublicFavoriteListObjects)
        {
            return this.SaveAllFavoriteList(PublicFavoriteListObjects);
        }

        /// <summary>
        /// Upserts one entry with IsDefaultPrinter true and changes no other entry of the list. A
        /// missing entry is created with a negative key from TickCount, so this call can also add
        /// the printer to the list.
        /// </summary>
        public bool SetPrinterToDefaultInFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            int printerID = 0;
            int listID = 0;
            string user = CommonFunctions.CurrentUser;

            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerID))
                return false;
            if (string.IsNullOrEmpty(ListIdentifier) || !int.TryParse(ListIdentifier, out listID))
                return false;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterFromFavoriteList", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@PrinterID", printerID);
                    adapter.SelectCommand.Parameters.AddWithValue("@ListID", listID);
                    DataTable results = new DataTable();
                    DataRow newRow;

                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["Identifier"] = Environment.TickCount * -1;
                        newRow["ListIdentifier"] = listID;
                        newRow["PrinterIdentifier"] = printerID;
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["IsDefaultPrinter"] = true;
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = user;

                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);
                    adapter.Update(results);
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes the first entry that matches the printer and the list through the builder's
        /// DELETE. With no match nothing happens and true comes back; non-numeric keys give false.
        /// </summary>
        public bool UnAssignPrinterFromFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            int printerID = 0;
            int listID = 0;

            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerID))
                return false;
            if (string.IsNullOrEmpty(ListIdentifier) || !int.TryParse(ListIdentifier, out listID))
                return false;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterFromFavoriteList", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@PrinterID", printerID);
                    adapter.SelectCommand.Parameters.AddWithValue("@ListID", listID);
                    DataTable results = new DataTable();

                    if (adapter.Fill(results) > 0)
                    {
                        results.Rows[0].Delete();
                        adapter.Update(results);
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
