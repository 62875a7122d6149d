/*
 * Maps print server and driver rows, stores print servers, their access account and the start and
 * end of their analyses, and reads the printers that belong to a server. The printer readers run
 * two queries: one for the printers, then one for every paper format of the server at once, which
 * they split per printer with DataTable.Select instead of querying each printer. Printers are not
 * read from a live print server here; those two methods only record an error that GetLastError
 * returns. An analysis is opened with StartPrintserverAnalyse, which returns the new int key
 * through an output parameter, and closed by passing that key to EndPrintserverAnalyse.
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
        /// Creates the driver when null and clears it. The bit flags are read as True or False
        /// text, and anything else gives false; the name comes from the Drivername column.
        /// </summary>
        private void DatarowInPrinterDriverClass(ref PrinterDriver DriverClass, DataRow FilledRow)
        {
            if (DriverClass == null)
                DriverClass = new PrinterDriver();
            DriverClass.Clear();

            DriverClass.DriverID = FilledRow["DriverID"].ToString();
            DriverClass.DriverName = FilledRow["Drivername"].ToString();
            DriverClass.Version = FilledRow["DriverVersion"].ToString();
            bool flag;
            bool.TryParse(FilledRow["DriverIs32Bit"].ToString(), out flag);
            DriverClass.Is32BitDriver = flag;
            bool.TryParse(FilledRow["DriverIs64Bit"].ToString(), out flag);
            DriverClass.Is64BitDriver = flag;
        }

        /// <summary>
        /// Creates the server when null and clears it before copying the row; every column is read,
        /// with no identifier check.
        /// </summary>
        private void DatarowInPrintserverClass(ref Printserver PrintserverClass, DataRow FilledRow)
        {
            if (PrintserverClass == null)
                PrintserverClass = new Printserver();
            PrintserverClass.Clear();

            PrintserverClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
            PrintserverClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();

            PrintserverClass.Identifier = FilledRow["Identifier"].ToString();
            if(FilledRow["ParentID"] != null)
                PrintserverClass.ParentIdentifier = FilledRow["ParentID"].ToString();
            PrintserverClass.AccountID = FilledRow["AccountID"].ToString();
            // IsFolder and UseFQDN4ShareName use bool.Parse, so text other than True or False,
            // including the empty string from DBNull, throws FormatException and ends the read.
            PrintserverClass.IsFolder = bool.Parse(FilledRow["IsFolder"].ToString());
            PrintserverClass.UseFQDN4ShareName = bool.Parse(FilledRow["UseFQDN4ShareName"].ToString());

            PrintserverClass.ItemName = FilledRow["PrintserverName"].ToString();
            PrintserverClass.SavedName = FilledRow["PrintserverName"].ToString();
            PrintserverClass.FQDN = FilledRow["FQDN"].ToString();
            PrintserverClass.NetbiosName = FilledRow["NetbiosName"].ToString();

            PrintserverClass.Description = FilledRow["Description"].ToString();

            ConnectType connectWith;
            // A ConnectType that cannot be read leaves the enum's default value, the one numbered
            // 0.
            Enum.TryParse<ConnectType>(FilledRow["ConnectType"].ToString(), out connectWith);
            PrintserverClass.ConnectWith = connectWith;
            System.Net.IPAddress ip;
            // Address text that does not parse leaves both the address and its string unset.
            if (string.IsNullOrEmpty(FilledRow["IPv4"].ToString()) == false && System.Net.IPAddress.TryParse(FilledRow["IPv4"].ToString(), out ip))
            {
                PrintserverClass.IPv4Object = System.Net.IPAddress.Parse(FilledRow["IPv4"].ToString());
                PrintserverClass.IPv4String = FilledRow["IPv4"].ToString();
            }
            if (string.IsNullOrEmpty(FilledRow["IPv6"].ToString()) == false && System.Net.IPAddress.TryParse(FilledRow["IPv6"].ToString(), out ip))
            {
                PrintserverClass.IPv6Object = System.Net.IPAddress.Parse(FilledRow["IPv6"].ToString());
                PrintserverClass.IPv6String = FilledRow["IPv6"].ToString();
            }
        }

        #region IDataOperations Members

        /// <summary>
        /// Empty input returns true with no call; a non-GUID identifier throws.
        /// </summary>
        public bool DeletePrintserver(string PrintserverIdentifier)
        {
            if (string.IsNullOrEmpty(PrintserverIdentifier))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeletePrintserver", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", new Guid(PrintserverIdentifier));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// EntryIdentifier is the key that StartPrintserverAnalyse returned. The end time is the
        /// current file time, and Result and Info are stored as given; true comes back whenever the
        /// procedure runs.
        /// </summary>
        public bool EndPrintserverAnalyse(string EntryIdentifier, FunctionResults Result, string Info)
        {
            bool result = false;

            using (SqlCommand cmd = new SqlCommand("EndPrintserverAnalyse", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", EntryIdentifier);
                cmd.Parameters.AddWithValue("@EndDate", DateTime.Now.ToFileTimeUtc());
                cmd.Parameters.AddWithValue("@Result", Result);
                cmd.Parameters.AddWithValue("@Info", Info);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// One working Printserver is refilled for each row, and the list keeps its Copy.
        /// </summary>
        public List<Printserver> GetAllPrintserver()
        {
            List<Printserver> printservers = new List<Printserver>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllPrintserver", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    Printserver server = new Printserver();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInPrintserverClass(ref server, dr);
                        printservers.Add(server.Copy());
                    }
                }
            }

            return printservers;
        }

        public List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier)
        {
            return this.GetPrintersFromPrintserver(PrintserverIdentifier, null);
        }

        /// <summary>
        /// Resolves the server first. An unknown or empty identifier gives an empty list, since
        /// GetPrintserver returns null for both; a non-GUID identifier throws inside
        /// GetPrintserver.
        /// </summary>
        public List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier, System.Resources.ResourceManager PaperResource)
        {
            Printserver server = this.GetPrintserver(PrintserverIdentifier);
            if (server == null)
                return new List<PrinterObject>();
            return this.GetPrintersFromPrintserver(server, PaperResource);
        }

        public List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject)
        {
            return this.GetPrintersFromPrintserver(PrintserverObject, null);
        }

        /// <summary>
        /// Every printer row is mapped with the given server object, so no print server lookup is
        /// made for each printer.
        /// </summary>
        public List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject, System.Resources.ResourceManager PaperResource)
        {
            List<PrinterObject> printers = new List<PrinterObject>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllPrintersFromPrintserver", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                // The print server "0" is the UI's local print server: the printers saved without one.
                adapter.SelectCommand.Parameters.AddWithValue("@PrintserverIdentifier", PrintserverObject.Identifier == "0" ? (object)DBNull.Value : new Guid(PrintserverObject.Identifier));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    PrinterObject printer = new PrinterObject();
                    DataTable paperFormats = new DataTable();
                    // The paper query reuses the adapter and its @PrintserverIdentifier parameter,
                    // with only CommandText changed; it runs even when PaperResource is null.
                    adapter.SelectCommand.CommandText = "GetSupportedPaperFormatsForPrintserver";

                    adapter.Fill(paperFormats);

                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInPrinterObjectClass(ref printer, dr, PrintserverObject);
                        if (PaperResource != null)
                            this.SetPaperFormatsInPrinterObject(ref printer, paperFormats.Select("PrinterIdentifier=" + dr["PrinterIdentifier"].ToString()), PaperResource);
                        printers.Add(printer.Copy());
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Reads only the printers the procedure returns for the AD member; MemberID and the server
        /// identifier must be GUIDs. The parameters are cleared before the paper query because the
        /// first query takes different ones, and here a server identifier of "0" throws instead of
        /// meaning no server.
        /// </summary>
        public List<PrinterObject> GetPrinters4ADMemberFromPrintserver(Printserver PrintserverObject, System.Resources.ResourceManager PaperResource, string MemberID, ItemTypes MemberType)
        {
            List<PrinterObject> printers = new List<PrinterObject>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrintersFromPrintserver4User", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@ADItemID", new Guid(MemberID));
                adapter.SelectCommand.Parameters.AddWithValue("@ItemType", MemberType);
                adapter.SelectCommand.Parameters.AddWithValue("@PrintserverID", new Guid(PrintserverObject.Identifier));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    PrinterObject printer = new PrinterObject();
                    DataTable paperFormats = new DataTable();
                    adapter.SelectCommand.CommandText = "GetSupportedPaperFormatsForPrintserver";
                    adapter.SelectCommand.Parameters.Clear();
                    adapter.SelectCommand.Parameters.AddWithValue("@PrintserverIdentifier", new Guid(PrintserverObject.Identifier));

                    adapter.Fill(paperFormats);

                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInPrinterObjectClass(ref printer, dr, PrintserverObject);
                        if (PaperResource != null)
                            this.SetPaperFormatsInPrinterObject(ref printer, paperFormats.Select("PrinterIdentifier=" + dr["PrinterIdentifier"].ToString()), PaperResource);
                        printers.Add(printer.Copy());
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Same shape as GetPrinters4ADMemberFromPrintserver, but it reads by the user's UserID
        /// through GetPrintersFromPrintserverTemp.
        /// </summary>
        public List<PrinterObject> GetPrintersFromPrintserverTempTable(Printserver PrintserverObject, System.Resources.ResourceManager PaperResource, ProgramUser User)
        {
            List<PrinterObject> printers = new List<PrinterObject>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrintersFromPrintserverTemp", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@UserID", new Guid(User.UserID));
                adapter.SelectCommand.Parameters.AddWithValue("@PrintserverID", new Guid(PrintserverObject.Identifier));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    PrinterObject printer = new PrinterObject();
                    DataTable paperFormats = new DataTable();
                    adapter.SelectCommand.CommandText = "GetSupportedPaperFormatsForPrintserver";
                    adapter.SelectCommand.Parameters.Clear();
                    adapter.SelectCommand.Parameters.AddWithValue("@PrintserverIdentifier", new Guid(PrintserverObject.Identifier));

                    adapter.Fill(paperFormats);

                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInPrinterObjectClass(ref printer, dr, PrintserverObject);
                        if (PaperResource != null)
                            this.SetPaperFormatsInPrinterObject(ref printer, paperFormats.Select("PrinterIdentifier=" + dr["PrinterIdentifier"].ToString()), PaperResource);
                        printers.Add(printer.Copy());
                    }
                }
            }
            return printers;
        }

        /// <summary>
        /// Empty input or no row gives null; the identifier must be a GUID.
        /// </summary>
        public Printserver GetPrintserver(string PrintserverIdentifier)
        {
            if (string.IsNullOrEmpty(PrintserverIdentifier))
                return null;

            Printserver server = null;
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrintserver", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Identifier", new Guid(PrintserverIdentifier));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    this.DatarowInPrintserverClass(ref server, results.Rows[0]);
            }

            return server;
        }

        /// <summary>
        /// An empty name gives "" with no query; no row and DBNull give "" as well.
        /// </summary>
        public string GetPrintserverIdentifierByName(string Name)
        {
            if (string.IsNullOrEmpty(Name))
                return string.Empty;

            string ident = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetPrintserverIdentifierByName", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Name", Name);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object filled = cmd.ExecuteScalar();
                if (filled != null)
                    ident = filled.ToString();
            }
            return ident;
        }

        /// <summary>
        /// Sets _LastError and returns null, so callers learn the reason through GetLastError.
        /// </summary>
        public List<PrinterObject> ReadPrintersFromPrintserver(string PrintserverIdentifier, bool OverwriteProperties)
        {
            this.SetReadPrintersError();
            return null;
        }

        /// <summary>
        /// Same as the synchronous method, but returns false.
        /// </summary>
        public bool ReadPrintersFromPrintserverAsync(string PrintserverIdentifier, bool OverwriteProperties)
        {
            this.SetReadPrintersError();
            return false;
        }

        /// <summary>
        /// The printers of a print server are read over WMI by the API, which then saves them
        /// here; the database itself cannot read a print server.
        /// </summary>
        private void SetReadPrintersError()
        {
            // A new FunctionResult replaces the last one instead of changing the instance that an
            // earlier GetLastError call returned.
            this._LastError = new FunctionResult();
            this._LastError.Result = FunctionResults.ErrorOccurred;
            this._LastError.ErrorMessage = "The database backend cannot read the printers of a print server.";
        }

        /// <summary>
        /// Saves each printer with PrinterSaveType.Complete and ignores each result. The
        /// Printserver argument is not read, so each printer keeps its own PrintserverIdentifier; a
        /// null list gives false.
        /// </summary>
        public bool SavePrinterList(Printserver Printserver, List<PrinterObject> PrinterList)
        {
            if (PrinterList == null)
                return false;

            foreach (PrinterObject printer in PrinterList)
            {
                this.SavePrinter(printer, PrinterSaveType.Complete);
            }

            return true;
        }

        /// <summary>
        /// Upserts by GUID Identifier through GetPrintserver4Save. For an existing row a blank
        /// ItemName keeps the stored name and copies it back into the object. IsFolder,
        /// UseFQDN4ShareName, ConnectType and the modification fields are always written.
        /// </summary>
        public bool SavePrintserver(Printserver PrintserverObject)
        {
            bool result = false;

            if (string.IsNullOrWhiteSpace(PrintserverObject.ModifiedBy))
                PrintserverObject.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrintserver4Save", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", new Guid(PrintserverObject.Identifier));
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["Identifier"] = new Guid(PrintserverObject.Identifier);
                        newRow["PrintserverName"] = PrintserverObject.ItemName;
                    }
                    else
                    {
                        newRow = results.Rows[0];

                        if (string.IsNullOrWhiteSpace(PrintserverObject.ItemName))
                            PrintserverObject.ItemName = newRow["PrintserverName"].ToString();
                        else
                            newRow["PrintserverName"] = PrintserverObject.ItemName;
                    }

                    newRow["IsFolder"] = PrintserverObject.IsFolder;
                    newRow["UseFQDN4ShareName"] = PrintserverObject.UseFQDN4ShareName;
                    newRow["ConnectType"] = PrintserverObject.ConnectWith;

                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = PrintserverObject.ModifiedBy;
                    int accountID;
                    // The account is the int form of AssignedAccount.Identifier, and 0 when there
                    // is no account or the identifier doesn't parse.
                    if (PrintserverObject.AssignedAccount != null)
                    {
                        int.TryParse(PrintserverObject.AssignedAccount.Identifier, out accountID);
                        newRow["AccountID"] = accountID;
                    }
                    else
                        newRow["AccountID"] = 0;
                    // A blank ParentIdentifier leaves ParentID as stored; otherwise the text is
                    // written as given. A null NetbiosName, FQDN or Description is likewise left
                    // untouched, while an empty string replaces the stored value.
                    if(string.IsNullOrWhiteSpace(PrintserverObject.ParentIdentifier) == false)
                        newRow["ParentID"] = PrintserverObject.ParentIdentifier;

                    if (PrintserverObject.NetbiosName != null)
                        newRow["NetbiosName"] = PrintserverObject.NetbiosName;
                    if (PrintserverObject.FQDN != null)
                        newRow["FQDN"] = PrintserverObject.FQDN;

                    if (PrintserverObject.Description != null)
                        newRow["Description"] = PrintserverObject.Description;

                    // The string form is stored only when the parsed address object exists;
                    // otherwise the column gets an empty string.
                    if (PrintserverObject.IPv4Object != null)
                        newRow["IPv4"] = PrintserverObject.IPv4String;
                    else
                        newRow["IPv4"] = string.Empty;
                    if (PrintserverObject.IPv6Object != null)
                        newRow["IPv6"] = PrintserverObject.IPv6String;
                    else
                        newRow["IPv6"] = string.Empty;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Saves each server and ignores each result; a null list gives false.
        /// </summary>
        public bool SavePrintserverList(List<Printserver> PrintserverObjects)
        {
            if (PrintserverObjects == null)
                return false;

            foreach (Printserver printServer in PrintserverObjects)
            {
                this.SavePrintserver(printServer);
            }

            return true;
        }

        /// <summary>
        /// An empty server identifier gives false, and the account identifier goes to the procedure
        /// as text. True comes back whenever the call completes.
        /// </summary>
        public bool SetPrintserverAccount(string PrintserverIdentifier, string AccountIdentifier)
        {
            if (string.IsNullOrEmpty(PrintserverIdentifier))
                return false;

            bool result = false;
            using (SqlCommand cmd = new SqlCommand("SetPrintserverAccessAccount", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ServerID", new Guid(PrintserverIdentifier));
                cmd.Parameters.AddWithValue("@AccountID", AccountIdentifier);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                result = true;
            }
            return result;
        }

        public int StartPrintserverAnalyse(string PrintserverIdentifier, AnalyseTypes AnalyseType)
        {
            int newID = 0;
            string user = CommonFunctions.CurrentUser;
            using (SqlCommand cmd = new SqlCommand("StartPrintserverAnalyse", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Identifier", SqlDbType.Int);
                cmd.Parameters["@Identifier"].Direction = ParameterDirection.Output;
                cmd.Parameters.AddWithValue("@PrintserverIdentifier", new Guid(PrintserverIdentifier));
                cmd.Parameters.AddWithValue("@StartDate", DateTime.Now.ToFileTimeUtc());
                cmd.Parameters.AddWithValue("@StartedFrom", user);
                cmd.Parameters.AddWithValue("@Type", AnalyseType);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                newID = Convert.ToInt32(cmd.Parameters["@Identifier"].Value);
            }
            return newID;
        }

        #endregion
    }
}
