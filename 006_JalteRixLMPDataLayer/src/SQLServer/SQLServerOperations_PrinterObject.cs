/*
 * Reads, stores and deletes printers, whose int keys are held as strings, along with their
 * permissions, monitoring state, infrastructure placement and supported paper formats. Reads go
 * through DatarowInPrinterObjectClass, which runs its own lookups for each printer. SavePrinter
 * writes only the column groups that the PrinterSaveType selects. For a printer that had no row,
 * it then reads the stored key back by name and UNC path before adding any paper formats under
 * that key.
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
        #region IDataOperations Members

        /// <summary>
        /// The printer key must parse as an int and the object key as a GUID; otherwise false comes
        /// back with no call.
        /// </summary>
        public bool AssignPrinter2InfrastructureObject(string PrinterIdentifier, string ObjectIdentifier)
        {
            int printerID = 0;
            Guid infraID;

            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerID))
                return false;
            if (string.IsNullOrEmpty(ObjectIdentifier) || !Guid.TryParse(ObjectIdentifier, out infraID))
                return false;

            using (SqlCommand cmd = new SqlCommand("AssignPrinter2Infrastructure", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PrinterID", printerID);
                cmd.Parameters.AddWithValue("@InfrastructureID", infraID);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// A null printer gives false, unlike the string overload, which reports true for an
        /// identifier it cannot use.
        /// </summary>
        public bool DeletePrinter(PrinterObject Printer)
        {
            if (Printer == null)
                return false;

            return this.DeletePrinter(Printer.Identifier);
        }

        /// <summary>
        /// The int check guards the call, but the procedure receives the original string.
        /// </summary>
        public bool DeletePrinter(string PrinterIdentifier)
        {
            int printerID = 0;
            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerID))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeletePrinter", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", PrinterIdentifier);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Only emptiness is checked; the identifier goes to the procedure as text.
        /// </summary>
        public bool DeletePrinterPermissions(string PrinterIdentifier)
        {
            if (string.IsNullOrEmpty(PrinterIdentifier))
                return true;

            using (SqlCommand cmd = new SqlCommand("DeletePrinterPermissions", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", PrinterIdentifier);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Returns null, not an empty list, when the user has no local printers; UserID must be a
        /// GUID. One working printer is refilled for each row, and the list keeps its Copy.
        /// </summary>
        public List<PrinterObject> GetLocalPrinter(string UserID)
        {
            List<PrinterObject> lPrinters = null;

            int userID = 0;
            int.TryParse(UserID, out userID);

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetLocalPrinter", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@UserID", new Guid(UserID));
                adapter.SelectCommand.Parameters.AddWithValue("@ListType", ListTypes.LocalList);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    lPrinters = new List<PrinterObject>();
                    PrinterObject printer = new PrinterObject();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInPrinterObjectClass(ref printer, dr, null);
                        lPrinters.Add(printer.Copy());
                    }
                }
            }

            return lPrinters;
        }

        /// <summary>
        /// Reads the printer without its paper formats.
        /// </summary>
        public PrinterObject GetPrinter(string PrinterIdentifier)
        {
            return this.GetPrinter(PrinterIdentifier, null);
        }

        public List<ADGroup> GetPrinterADGroups(string PrinterIdentifier)
        {
            List<ADGroup> groups = new List<ADGroup>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterADGroupsWithPrintPermission", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Identifier", PrinterIdentifier);
                adapter.SelectCommand.Parameters.AddWithValue("@Type", ItemTypes.ADGroup);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    ADGroup group = new ADGroup();
                    foreach (DataRow dr in results.Rows)
                    {
                        group.Clear();
                        this.DatarowInADGroupClass(ref group, dr);
                        groups.Add(group.Copy());
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Finds the key by name and UNC path, then reads the printer. No match makes ExecuteScalar
        /// return null, which Convert.ToInt32 turns into 0, and GetPrinter("0") returns an empty
        /// PrinterObject rather than null.
        /// </summary>
        public PrinterObject GetPrinterByNameUNCPath(string PrinterName, string UNCPath)
        {
            int ident = 0;

            using (SqlCommand cmd = new SqlCommand("GetSavedPrinterIdentifier", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Printername", PrinterName);
                cmd.Parameters.AddWithValue("@UNCPath", UNCPath);

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                ident = Convert.ToInt32(cmd.ExecuteScalar());
            }

            return this.GetPrinter(ident.ToString());
        }

        /// <summary>
        /// Non-numeric input gives null, and "0" or an unknown number gives an empty PrinterObject.
        /// Paper formats are read only when PaperResources is given.
        /// </summary>
        public PrinterObject GetPrinter(string PrinterIdentifier, System.Resources.ResourceManager PaperResources)
        {
            int intID = 0;
            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out intID))
                return null;

            PrinterObject printer = new PrinterObject();
            if (intID != 0)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinter", this.CurrentConnection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", PrinterIdentifier);
                    DataTable results = new DataTable();
                    if (adapter.Fill(results) > 0)
                    {
                        // The paper query reuses the same adapter and its @Identifier parameter;
                        // only CommandText changes.
                        adapter.SelectCommand.CommandText = "GetPrinterSupportedPaperFormats";
                        this.DatarowInPrinterObjectClass(ref printer, results.Rows[0], null);
                        if (PaperResources != null)
                        {
                            DataTable paperFormats = new DataTable();
                            adapter.Fill(paperFormats);

                            this.SetPaperFormatsInPrinterObject(ref printer, paperFormats, PaperResources);
                        }
                    }
                }
            }
            return printer;
        }

        /// <summary>
        /// An empty name or no match gives null; a driver that is found is created inside
        /// DatarowInPrinterDriverClass.
        /// </summary>
        public PrinterDriver GetPrinterDriverByName(string Drivername)
        {
            if (string.IsNullOrEmpty(Drivername))
                return null;

            PrinterDriver NewDriver = null;
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterDriverByName", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Name", Drivername);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    this.DatarowInPrinterDriverClass(ref NewDriver, results.Rows[0]);
            }

            return NewDriver;
        }

        public string GetPrinterIdentifierByName(string PrintserverIdentifier, string Name)
        {
            if (string.IsNullOrEmpty(Name))
                return string.Empty;

            string ident = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetPrinterIdentifierByName", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Name", Name);
                // A blank print server is sent as DBNull, which matches how SavePrinter stores a
                // printer without one; any other value must be a GUID.
                if (string.IsNullOrWhiteSpace(PrintserverIdentifier))
                    cmd.Parameters.AddWithValue("@PrintserverIdentifier", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@PrintserverIdentifier", new Guid(PrintserverIdentifier));

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object filled = cmd.ExecuteScalar();
                if (filled != null)
                    ident = filled.ToString();
            }
            return ident;
        }

        /// <summary>
        /// Upserts by Identifier, sent as text. A new row gets a negative key from TickCount and
        /// intID stays 0; for an existing row, intID takes the stored key.
        /// </summary>
        public bool SavePrinter(PrinterObject Printer, PrinterSaveType SaveType)
        {
            bool result = false;

            if (string.IsNullOrWhiteSpace(Printer.ModifiedBy))
                Printer.ModifiedBy = CommonFunctions.CurrentUser;

            int intID = 0;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinter", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", Printer.Identifier);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["PrinterIdentifier"] = Environment.TickCount * -1;
                    }
                    else
                    {
                        newRow = results.Rows[0];
                        intID = Convert.ToInt32(newRow["PrinterIdentifier"]);
                    }

                    // A missing driver is replaced by an empty one so that Driver.DriverID can be
                    // read below; this changes the caller's object.
                    if (Printer.Driver == null)
                        Printer.Driver = new PrinterDriver();

                    // These columns are written for every save type: the modification fields,
                    // name, description, custom fields, print server, infrastructure parent,
                    // printer type and IsRemoved.
                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Printer.ModifiedBy;
                    newRow["PrinterName"] = Printer.ItemName;

                    newRow["Description"] = Printer.Description;

                    newRow["Custom1"] = Printer.Custom1;
                    newRow["Custom2"] = Printer.Custom2;
                    newRow["Custom3"] = Printer.Custom3;
                    
                    // A blank print server or "0" is stored as DBNull; GetPrintersFromPrintserver
                    // treats the same "0" as no print server.
                    if (string.IsNullOrWhiteSpace(Printer.PrintserverIdentifier) || Printer.PrintserverIdentifier == "0")
                        newRow["PrintserverIdentifier"] = DBNull.Value;
                    else
                        newRow["PrintserverIdentifier"] = new Guid(Printer.PrintserverIdentifier);
                    if (string.IsNullOrWhiteSpace(Printer.InfrastructureParent))
                        newRow["InfrastructureIdentifier"] = DBNull.Value;
                    else
                        newRow["InfrastructureIdentifier"] = new Guid(Printer.InfrastructureParent);

                    newRow["PrinterType"] = Printer.PrinterType.ToString("d");
                    int driverID;
                    // Save types choose column groups. Complete writes all of them; LatestInfos
                    // adds driver, availability and state; ConnectData adds the UNC path, local
                    // flag, FQDN, web address and IP addresses; InventoryData adds the inventory
                    // fields; Coordinates adds the position; OnlyFeatures adds the feature flags.
                    // A block that does not name the save type leaves its columns as stored.
                    if (SaveType == PrinterSaveType.Complete || SaveType == PrinterSaveType.LatestInfos)
                    {
                        // A DriverID that doesn't parse is stored as 0.
                        int.TryParse(Printer.Driver.DriverID, out driverID);
                        newRow["DriverID"] = driverID;

                        newRow["Availability"] = Printer.PrinterAvailability;

                        newRow["State"] = Printer.PrinterState;
                    }
                    newRow["IsRemoved"] = Printer.IsRemoved;

                    // Dates from 1960 or earlier, such as an unset DateTime in year 1, are
                    // skipped; ToFileTimeUtc throws for dates before 1601. The value goes in as
                    // the text of the file time.
                    if(Printer.FirstImport.Year > 1960)
                        newRow["FirstImport"] = Printer.FirstImport.ToFileTimeUtc().ToString();

                    if (SaveType == PrinterSaveType.Complete || SaveType == PrinterSaveType.ConnectData)
                    {
                        newRow["UNCPath"] = Printer.UNCPath;
                        newRow["IsLocal"] = Printer.IsLocal;
                    }

                    if (SaveType == PrinterSaveType.Complete || SaveType == PrinterSaveType.InventoryData)
                    {
                        newRow["Manufactor"] = Printer.Manufacturer;
                        newRow["FaxNumber"] = Printer.FaxNumber;
                        newRow["ModelName"] = Printer.ModelName;
                        newRow["ModelNumber"] = Printer.ModelNumber;
                        newRow["SerialNumber"] = Printer.SerialNumber;
                        newRow["InventoryNumber"] = Printer.InventoryNumber;
                        if (Printer.DateOfPurchase.Year > 1960)
                            newRow["DateOfPurchase"] = Printer.DateOfPurchase.ToFileTimeUtc().ToString();
                    }
                    // This block writes UNCPath again, for the same save types as the block above,
                    // along with the FQDN, web address and addresses; a null address is stored as
                    // an empty string.
                    if (SaveType == PrinterSaveType.Complete || SaveType == PrinterSaveType.ConnectData)
                    {
                        newRow["UNCPath"] = Printer.UNCPath;
                        newRow["FQDN"] = Printer.FQDN;

                        newRow["WebInterfaceUrl"] = Printer.WebInterfaceUrl;
                        if (Printer.IPv4 != null)
                            newRow["IPv4"] = Printer.IPv4.ToString();
                        else
                            newRow["IPv4"] = string.Empty;
                        if (Printer.IPv6 != null)
                            newRow["IPv6"] = Printer.IPv6.ToString();
                        else
                            newRow["IPv6"] = string.Empty;
                    }
                    if (SaveType == PrinterSaveType.Complete || SaveType == PrinterSaveType.Coordinates)
                    {
                        newRow["CoordinateSystem"] = Printer.CoordinateSystem.ToString("d");
                        newRow["Latitude"] = Printer.Latitude;
                        newRow["Longitude"] = Printer.Longitude;
                    }
                    if (SaveType == PrinterSaveType.Complete || SaveType == PrinterSaveType.OnlyFeatures)
                    {
                        newRow["ColorFeature"] = Printer.FeatureColor;
                        newRow["CoverFeature"] = Printer.FeatureCover;
                        newRow["CopyFeature"] = Printer.FeatureCopy;
                        newRow["BindFeature"] = Printer.FeatureBind;
                        newRow["FaxFeature"] = Printer.FeatureFax;
                        newRow["StaplingFeature"] = Printer.FeatureStapling;
                        newRow["PunchFeature"] = Printer.FeaturePunch;
                        newRow["DuplexFeature"] = Printer.FeatureDuplex;

                        newRow["CollateFeature"] = Printer.FeatureCollate;
                        newRow["ScannerFeature"] = Printer.FeatureScanner;
                    }
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    // Update runs the builder's INSERT for a new row or its UPDATE for a changed
                    // one while the builder is still in scope.
                    adapter.Update(results);
                    result = true;
                }
            }

            // A printer that had no row gets its key read back by name and UNC path, because the
            // negative key written above is never assigned to intID; the paper formats below are
            // stored under this key.
            if (intID == 0)
            {
                using (SqlCommand cmd = new SqlCommand("GetSavedPrinterIdentifier", this.CurrentConnection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Printername", Printer.ItemName);
                    cmd.Parameters.AddWithValue("@UNCPath", Printer.UNCPath);

                    if (cmd.Connection.State != ConnectionState.Open)
                        cmd.Connection.Open();

                    intID = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }


            // A null SupportedPaperFormats ends the save with true and leaves the stored formats
            // alone.
            if (Printer.SupportedPaperFormats == null)
                return true;


            // Paper rows get keys that count down from TickCount negated, clamped to 0 when
            // positive and restarted at 0 on reaching int.MinValue, as in SaveFavoriteList.
            int fakeID = Environment.TickCount * -1;
            if (fakeID > 0)
                fakeID = 0;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterSupportedPaperFormats", this.CurrentConnection))
            {
                DataTable results = new DataTable();
                DataRow newRow;
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", intID);
                    adapter.Fill(results);

                    // Only the dictionary's values, the paper names, are compared with the stored
                    // PaperName; a missing name is added with PaperFormat Unknown. Stored formats
                    // that are not in the dictionary are kept, so this step only adds.
                    foreach (KeyValuePair<string, string> supportedPaper in Printer.SupportedPaperFormats)
                    {
                        // Quotes are doubled for the Select filter, so "Letter's" is searched as
                        // 'Letter''s'.
                        string paperName = supportedPaper.Value == null ? string.Empty : supportedPaper.Value.Replace("'", "''");
                        DataRow[] filled = results.Select("PaperName='" + paperName + "'");
                        if (filled== null || filled.Length == 0)
                        {
                            if (fakeID == int.MinValue)
                                fakeID = 0;
                            fakeID--;
                            newRow = results.NewRow();
                            newRow["Identifier"] = fakeID;
                            newRow["PaperFormat"] = PaperFormats.Unknown;
                            newRow["PrinterIdentifier"] = intID;
                            newRow["PaperName"] = supportedPaper.Value;
                            results.Rows.Add(newRow);
                        }
                    }

                    adapter.Update(results);
                }
            }

            return result;
        }

        public bool SavePrinterMonitoring(PrinterMonitoring PrinterStatus)
        {
            if (PrinterStatus != null && string.IsNullOrWhiteSpace(PrinterStatus.CheckedBy))
                PrinterStatus.CheckedBy = CommonFunctions.CurrentUser;

            int ident = 0;
            if (PrinterStatus == null || !int.TryParse(PrinterStatus.PrinterIdentifier, out ident))
                return false;

            using (SqlCommand cmd = new SqlCommand("SetPrinterMonitoring", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PrinterIdentifier", PrinterStatus.PrinterIdentifier);
                cmd.Parameters.AddWithValue("@Checked", DateTime.Now.ToFileTimeUtc());
                cmd.Parameters.AddWithValue("@CheckedBy", PrinterStatus.CheckedBy);

                cmd.Parameters.AddWithValue("@Availability", PrinterStatus.Availability);
                cmd.Parameters.AddWithValue("@State", PrinterStatus.PrinterState);
                cmd.Parameters.AddWithValue("@ErrorState", PrinterStatus.ErrorState);
                cmd.Parameters.AddWithValue("@ErrorDescription", PrinterStatus.ErrorDescription);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Upserts one permission row for the printer and the AD item of the given type. An empty
        /// printer identifier returns true with no query. A new row gets a fresh GUID as AssignID
        /// and needs ADItemIdentifier as a GUID, while an existing row only has its permission
        /// flags and modification fields replaced.
        /// </summary>
        public bool SavePrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier)
        {
            if (string.IsNullOrEmpty(PrinterIdentifier))
                return true;

            if (string.IsNullOrWhiteSpace(Modifier))
                Modifier = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetPrinterPermissions", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", PrinterIdentifier);
                    adapter.SelectCommand.Parameters.AddWithValue("@ADItem", ADItemIdentifier);
                    adapter.SelectCommand.Parameters.AddWithValue("@Type", ADItemType);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["AssignID"] = Guid.NewGuid();
                        newRow["ADItemID"] = new Guid(ADItemIdentifier);
                        newRow["ADItemType"] = ADItemType;
                        newRow["PrinterID"] = PrinterIdentifier;
                    }
                    else
                        newRow = results.Rows[0];

                    newRow["CanPrint"] = Permissions.CanPrint;
                    newRow["CanManage"] = Permissions.CanManage;
                    newRow["CanManageDocs"] = Permissions.CanManageDocs;
                    newRow["CanReadPermissions"] = Permissions.CanReadPermissions;
                    newRow["CanChangePermissions"] = Permissions.CanChangePermissions;
                    newRow["CanTakeOwnership"] = Permissions.CanTakeOwnership;

                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = Modifier;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                }
            }
            return true;
        }

        public bool UnAssignPrinterFromInfrastructureObject(string PrinterIdentifier)
        {
            int printerID = 0;
            if (string.IsNullOrEmpty(PrinterIdentifier) || !int.TryParse(PrinterIdentifier, out printerID))
                return true;

            using (SqlCommand cmd = new SqlCommand("AssignPrinter2Infrastructure", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PrinterID", printerID);
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        #endregion
    }
}
