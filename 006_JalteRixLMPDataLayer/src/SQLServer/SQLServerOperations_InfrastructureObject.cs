/*
 * Maps rows of several kinds into objects and stores the infrastructure tree together with its
 * type configuration. The DatarowIn methods for infrastructure objects, printers, program users
 * and settings are the row readers that the other files call; the printer reader also runs further
 * queries for the print server, driver and infrastructure path of each printer. Infrastructure
 * objects are keyed by GUID and point to a parent through ParentID, which GetInfrastructurePath
 * follows upward to build a backslash path. The type configuration has two parts: one row for each
 * object type with its flags, and parent-child type pairs that say which type may sit below which.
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
        /// Copies every column without checking the identifier, and SavedName keeps the stored name
        /// next to ItemName. A DBNull ParentID becomes an empty string, which is what ends the walk
        /// in GetInfrastructurePath.
        /// </summary>
        private void DatarowInInfrastructureObjectClass(ref InfrastructureObject InfrastructureClass, DataRow FilledRow)
        {
            if (InfrastructureClass == null)
                InfrastructureClass = new InfrastructureObject();
            InfrastructureClass.Clear();

            InfrastructureClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
            InfrastructureClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();

            InfrastructureClass.Identifier = FilledRow["ObjectIdentifier"].ToString();
            InfrastructureClass.ItemName = FilledRow["ObjectName"].ToString();
            InfrastructureClass.SavedName = FilledRow["ObjectName"].ToString();

            if (FilledRow["ParentID"] != null)
                InfrastructureClass.ParentIdentifier = FilledRow["ParentID"].ToString();

            InfrastructureClass.Description = FilledRow["Description"].ToString();

            // The cast unboxes the column value, so it works only when the value is stored with
            // the enum's underlying integer type.
            InfrastructureClass.MyType = (ItemTypes)FilledRow["ObjectType"];
        }
        
        /// <summary>
        /// Expects an allocated printer and clears it. When a PrintserverObject is given, it
        /// supplies the server name and saves a lookup; callers that read many printers of one
        /// server pass it.
        /// </summary>
        private void DatarowInPrinterObjectClass(ref PrinterObject PrinterClass, DataRow FilledRow, Printserver PrintserverObject)
        {
            PrinterClass.Clear();

            PrinterClass.MyType = ItemTypes.Printer;
            PrinterClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
            PrinterClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();

            PrinterClass.Identifier = FilledRow["PrinterIdentifier"].ToString();
            PrinterClass.ItemName = FilledRow["PrinterName"].ToString();
            PrinterClass.SavedName = FilledRow["PrinterName"].ToString();
            PrinterClass.Description = FilledRow["Description"].ToString();

            // The enumeration columns go through Convert.ToInt32 before the cast, so any integral
            // column type works here.
            PrinterClass.PrinterType = (PrinterTypes)Convert.ToInt32(FilledRow["PrinterType"]);
            PrinterClass.PrinterAvailability = (PrinterAvailabilities)Convert.ToInt32(FilledRow["Availability"]);
            PrinterClass.PrinterState = (PrinterStatus)Convert.ToInt32(FilledRow["State"]);
            PrinterClass.CoordinateSystem = (CoordinateSystemTypes)Convert.ToInt32(FilledRow["CoordinateSystem"]);

            PrinterClass.FirstImport = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["FirstImport"].ToString());
            PrinterClass.DateOfPurchase = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["DateOfPurchase"].ToString());

            // A DBNull column's text is empty, so these identifiers end up blank rather than null.
            if (FilledRow["PrintserverIdentifier"] != null)
                PrinterClass.PrintserverIdentifier = FilledRow["PrintserverIdentifier"].ToString();
            if (PrintserverObject != null)
                PrinterClass.PrintserverName = PrintserverObject.ItemName;
            if (FilledRow["InfrastructureIdentifier"] != null)
                PrinterClass.InfrastructureParent = FilledRow["InfrastructureIdentifier"].ToString();

            PrinterClass.UNCPath = FilledRow["UNCPath"].ToString();
            
            PrinterClass.Manufacturer = FilledRow["Manufactor"].ToString();
            PrinterClass.FaxNumber = FilledRow["FaxNumber"].ToString();
            PrinterClass.ModelName = FilledRow["ModelName"].ToString();
            PrinterClass.ModelNumber = FilledRow["ModelNumber"].ToString();
            PrinterClass.SerialNumber = FilledRow["SerialNumber"].ToString();
            PrinterClass.InventoryNumber = FilledRow["InventoryNumber"].ToString();

            PrinterClass.WebInterfaceUrl = FilledRow["WebInterfaceUrl"].ToString();

            PrinterClass.Latitude = FilledRow["Latitude"].ToString();
            PrinterClass.Longitude = FilledRow["Longitude"].ToString();

            PrinterClass.Custom1 = FilledRow["Custom1"].ToString();
            PrinterClass.Custom2 = FilledRow["Custom2"].ToString();
            PrinterClass.Custom3 = FilledRow["Custom3"].ToString();
            PrinterClass.FQDN = FilledRow["FQDN"].ToString();
            System.Net.IPAddress ip;
            // Text that IPAddress.TryParse rejects leaves the address unset instead of throwing.
            if (string.IsNullOrEmpty(FilledRow["IPv4"].ToString()) == false && System.Net.IPAddress.TryParse(FilledRow["IPv4"].ToString(), out ip))
            {
                PrinterClass.IPv4 = System.Net.IPAddress.Parse(FilledRow["IPv4"].ToString());
                PrinterClass.IPv4String = FilledRow["IPv4"].ToString();
            }
            if (string.IsNullOrEmpty(FilledRow["IPv6"].ToString()) == false && System.Net.IPAddress.TryParse(FilledRow["IPv6"].ToString(), out ip))
            {
                PrinterClass.IPv6 = System.Net.IPAddress.Parse(FilledRow["IPv6"].ToString());
                PrinterClass.IPv6String = FilledRow["IPv6"].ToString();
            }
            bool flag;
            // Each flag is read as text: True or False parse, and anything else gives false. The
            // shared flag is reassigned by every TryParse, which sets it to false on failure, so
            // one column's value cannot carry over to the next.
            bool.TryParse(FilledRow["IsLocal"].ToString(), out flag);
            PrinterClass.IsLocal = flag;
            bool.TryParse(FilledRow["IsRemoved"].ToString(), out flag);
            PrinterClass.IsRemoved = flag;

            bool.TryParse(FilledRow["StaplingFeature"].ToString(), out flag);
            PrinterClass.FeatureStapling = flag;
            bool.TryParse(FilledRow["ScannerFeature"].ToString(), out flag);
            PrinterClass.FeatureScanner = flag;
            bool.TryParse(FilledRow["PunchFeature"].ToString(), out flag);
            PrinterClass.FeaturePunch = flag;
            bool.TryParse(FilledRow["FaxFeature"].ToString(), out flag);
            PrinterClass.FeatureFax = flag;
            bool.TryParse(FilledRow["BindFeature"].ToString(), out flag);
            PrinterClass.FeatureBind = flag;
            bool.TryParse(FilledRow["CollateFeature"].ToString(), out flag);
            PrinterClass.FeatureCollate = flag;
            bool.TryParse(FilledRow["ColorFeature"].ToString(), out flag);
            PrinterClass.FeatureColor = flag;
            bool.TryParse(FilledRow["CopyFeature"].ToString(), out flag);
            PrinterClass.FeatureCopy = flag;
            bool.TryParse(FilledRow["CoverFeature"].ToString(), out flag);
            PrinterClass.FeatureCover = flag;
            bool.TryParse(FilledRow["DuplexFeature"].ToString(), out flag);
            PrinterClass.FeatureDuplex = flag;

            // The print server is fetched only when its identifier is set, no server object was
            // passed, and the printer is not local. An unknown server leaves the name as Clear
            // left it.
            if (string.IsNullOrWhiteSpace(PrinterClass.PrintserverIdentifier) == false && PrintserverObject == null && PrinterClass.IsLocal == false)
            {
                Printserver printserv = this.GetPrintserver(PrinterClass.PrintserverIdentifier);
                if (printserv != null)
                    PrinterClass.PrintserverName = printserv.ItemName;
            }

            // A DriverID of 0 still calls GetPrinterDriver, which returns an empty driver without
            // a query for 0, so Driver is then a copy of an empty driver rather than null.
            if (string.IsNullOrWhiteSpace(FilledRow["DriverID"].ToString()) == false)
            {
                PrinterDriver driver = this.GetPrinterDriver(FilledRow["DriverID"].ToString());
                if (driver != null)
                    PrinterClass.Driver = driver.Copy();
            }

            // GetInfrastructurePath reads one row for each ancestor, so a deep tree costs one
            // query per level for every printer.
            if (string.IsNullOrWhiteSpace(PrinterClass.InfrastructureParent) == false)
                PrinterClass.InfrastructurePath = this.GetInfrastructurePath(PrinterClass.InfrastructureParent);
        }

        /// <summary>
        /// Creates the user when null, clears it, and copies the fields only when UserID is not
        /// DBNull. OldUsername starts equal to UserName, keeping the stored name next to the
        /// editable one.
        /// </summary>
        private void DatarowInProgramUserClass(ref ProgramUser UserClass, DataRow FilledRow)
        {
            if (UserClass == null)
                UserClass = new ProgramUser();
            UserClass.Clear();

            if (FilledRow["UserID"] != DBNull.Value)
            {
                UserClass.UserID = FilledRow["UserID"].ToString();
                UserClass.UserName = FilledRow["UserName"].ToString();
                UserClass.OldUsername = FilledRow["UserName"].ToString();
                UserClass.Domain = FilledRow["UserDomain"].ToString();
                UserClass.InstallAccountID = FilledRow["AccountID"].ToString();

                UserClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
                UserClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();
            }
        }

        /// <summary>
        /// The setting ID is read first, because a new ProgramSetting takes it in its constructor
        /// and a reused one needs it set again after Clear. The owner's display name costs a
        /// GetProgramUser query when OwnerID is set.
        /// </summary>
        private void DatarowInProgramSettingClass(ref ProgramSetting SettingClass, DataRow FilledRow)
        {
            ProgramSetting.ProgramSettings setID = ProgramSetting.StringToSettingID(FilledRow["SettingID"].ToString());
            if (SettingClass == null)
                SettingClass = new ProgramSetting(setID);
            else
            {
                SettingClass.Clear();
                SettingClass.SettingID = setID;
            }

            if (FilledRow["OwnerID"] != DBNull.Value)
                SettingClass.OwnerID = FilledRow["OwnerID"].ToString();
            if (string.IsNullOrWhiteSpace(SettingClass.OwnerID) == false)
            {
                ProgramUser user = this.GetProgramUser(SettingClass.OwnerID);
                if (user != null)
                    SettingClass.OwnerName = user.LogName;
            }
            SettingClass.SettingType = ProgramSetting.IntToSettingType(Convert.ToInt32(FilledRow["SettingType"]));
            SettingClass.SettingValue = FilledRow["SettingValue"].ToString();
            SettingClass.SetValueType();

            SettingClass.Modified = Common.ConvertFunctions.ConvertUTCToDateTime(FilledRow["Modified"].ToString());
            SettingClass.ModifiedBy = FilledRow["ModifiedBy"].ToString();
        }

        /// <summary>
        /// Rebuilds SupportedPaperFormats from the rows, keyed by the paper name with spaces
        /// removed: "A4 Rotated" becomes the key "A4Rotated" with the value "A4 Rotated". A
        /// duplicate key makes Add throw and the catch skips that row, so of two names that differ
        /// only in spaces the first wins; a PaperFormat value that does not convert is skipped the
        /// same way.
        /// </summary>
        private void SetPaperFormatsInPrinterObject(ref PrinterObject PrinterClass, DataTable PaperFormatTable, System.Resources.ResourceManager PaperResources)
        {
            if (PrinterClass.SupportedPaperFormats == null)
                PrinterClass.SupportedPaperFormats = new Dictionary<string, string>();
            else
                PrinterClass.SupportedPaperFormats.Clear();

            if (PaperFormatTable != null)
            {
                PaperFormats paperF;
                string paperPrefix;
                foreach (DataRow dr in PaperFormatTable.Rows)
                {
                    try
                    {
                        paperPrefix = null;
                        paperF = (PaperFormats)Convert.ToInt32(dr["PaperFormat"]);
                        if (PaperResources != null)
                            paperPrefix = PaperResources.GetString(paperF.ToString());
                        if (string.IsNullOrEmpty(paperPrefix))
                            paperPrefix = paperF.ToString();
                        PrinterClass.SupportedPaperFormats.Add(dr["PaperName"].ToString().Replace(" ", string.Empty), dr["PaperName"].ToString());
                    }
                    catch (Exception)
                    {
                        //if they are an error, just skip this entry
                    }
                }
            }
        }

        /// <summary>
        /// Same as the table overload, but for the DataRow[] that DataTable.Select returns, used
        /// when one table holds the formats of many printers.
        /// </summary>
        private void SetPaperFormatsInPrinterObject(ref PrinterObject PrinterClass, DataRow[] PaperFormatRows, System.Resources.ResourceManager PaperResources)
        {
            if (PrinterClass.SupportedPaperFormats == null)
                PrinterClass.SupportedPaperFormats = new Dictionary<string, string>();
            else
                PrinterClass.SupportedPaperFormats.Clear();

            if (PaperFormatRows != null)
            {
                PaperFormats paperF;
                string paperPrefix;
                foreach (DataRow dr in PaperFormatRows)
                {
                    try
                    {
                        paperPrefix = null;
                        paperF = (PaperFormats)Convert.ToInt32(dr["PaperFormat"]);
                        if (PaperResources != null)
                            paperPrefix = PaperResources.GetString(paperF.ToString());
                        if (string.IsNullOrEmpty(paperPrefix))
                            paperPrefix = paperF.ToString();
                        PrinterClass.SupportedPaperFormats.Add(dr["PaperName"].ToString().Replace(" ", string.Empty), dr["PaperName"].ToString());
                    }
                    catch (Exception)
                    {
                        //if they are an error, just skip this entry
                    }
                }
            }
        }

        #region IDataOperations Members

        public bool DeleteInfrastructureObject(string ObjectIdentifier)
        {
            // An empty identifier returns false, unlike most delete methods here, which report
            // true; a non-GUID one throws FormatException.
            if (string.IsNullOrEmpty(ObjectIdentifier))
                return false;

            using (SqlCommand cmd = new SqlCommand("DeleteInfrastructureObject", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Identifier", new Guid(ObjectIdentifier));
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Maps every row through one working object and adds its Copy for each row.
        /// </summary>
        public List<InfrastructureObject> GetAllInfrastructureObjects()
        {
            List<InfrastructureObject> infras = new List<InfrastructureObject>();

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetAllInfrastructureObjects", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    InfrastructureObject infra = new InfrastructureObject();
                    foreach (DataRow dr in results.Rows)
                    {
                        this.DatarowInInfrastructureObjectClass(ref infra, dr);
                        infras.Add(infra.Copy());
                    }
                }
            }

            return infras;
        }

        /// <summary>
        /// Empty input or an unknown GUID gives null; DatarowInInfrastructureObjectClass creates
        /// the object only when a row comes back.
        /// </summary>
        public InfrastructureObject GetInfrastructureObject(string ObjectIdentifier)
        {
            if (string.IsNullOrEmpty(ObjectIdentifier))
                return null;

            InfrastructureObject infra = null;
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureObject", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Identifier", new Guid(ObjectIdentifier));
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                    this.DatarowInInfrastructureObjectClass(ref infra, results.Rows[0]);
            }

            return infra;
        }

        /// <summary>
        /// Groups the parent-child type pairs by parent type, adding each child as a KeyValuePair
        /// with an empty string value. Rows (ParentIdentifier 2, ChildIdentifier 5) and (2, 7) give
        /// {2: [(5, ""), (7, "")]}; a pair stored twice shows up twice in its parent's list.
        /// </summary>
        public Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration()
        {
            Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> rule = new Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureConfiguration", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    ItemTypes parentType;
                    ItemTypes childType;
                    foreach (DataRow dr in results.Rows)
                    {
                        parentType = (ItemTypes)Convert.ToInt32(dr["ParentIdentifier"]);
                        childType = (ItemTypes)Convert.ToInt32(dr["ChildIdentifier"]);

                        if (rule.ContainsKey(parentType) == false)
                            rule.Add(parentType, new List<KeyValuePair<ItemTypes, string>>());
                        rule[parentType].Add(new KeyValuePair<ItemTypes, string>(childType, string.Empty));
                    }
                }
            }
            return rule;
        }

        public string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type)
        {
            return this.GetInfrastructureObjectIdentifierByName(Name, Type, string.Empty);
        }

        /// <summary>
        /// An empty name gives "" with no query, and a parent, when set, must be a GUID. No row and
        /// DBNull both give "".
        /// </summary>
        public string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type, string ParentObjectIdentifier)
        {
            if (string.IsNullOrEmpty(Name))
                return string.Empty;

            string ident = string.Empty;
            using (SqlCommand cmd = new SqlCommand("GetInfrastructureIdentifierByName", this.CurrentConnection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Name", Name);
                cmd.Parameters.AddWithValue("@Type", Type);
                if (string.IsNullOrWhiteSpace(ParentObjectIdentifier) == false)
                    cmd.Parameters.AddWithValue("@ParentIdentifier", new Guid(ParentObjectIdentifier));

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                object filled = cmd.ExecuteScalar();
                if (filled != null)
                    ident = filled.ToString();
            }

            return ident;
        }

        /// <summary>
        /// An unknown type returns a default InfrastructureObjectType rather than null. TryParse
        /// writes straight into the type's fields, and text other than True or False sets them
        /// false.
        /// </summary>
        public InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType)
        {
            InfrastructureObjectType objType = new InfrastructureObjectType();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureObjectType", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.AddWithValue("@Type", ObjectType);
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    DataRow firstRow = results.Rows[0];
                    bool.TryParse(firstRow["IsPrinterParent"].ToString(), out objType.CanContainPrinters);
                    bool.TryParse(firstRow["IsComputerParent"].ToString(), out objType.CanContainsComputer);
                    bool.TryParse(firstRow["IsCustom"].ToString(), out objType.IsCustom);
                    bool.TryParse(firstRow["GlobalUniqueName"].ToString(), out objType.GlobalUniqueName);
                    bool.TryParse(firstRow["AllowCopy"].ToString(), out objType.AllowCopy);
                    bool.TryParse(firstRow["IsEnabled"].ToString(), out objType.IsEnabled);
                    objType.ObjectName = firstRow["ObjectName"].ToString();

                    // A TypeID of 100000 or more is folded into ItemTypes.IsCustom, so 100003
                    // becomes IsCustom. A TypeID of 5 is parsed to the enum value 5, whether or
                    // not a member with that number exists.
                    if (Convert.ToInt32(firstRow["TypeID"]) >= 100000)
                        objType.ObjectType = ItemTypes.IsCustom;
                    else
                        Enum.TryParse<ItemTypes>(firstRow["TypeID"].ToString(), out objType.ObjectType);                    
                }
            }

            return objType;
        }

        /// <summary>
        /// Keeps only enabled types. All custom types map to ItemTypes.IsCustom, so when there are
        /// several, only the first row read is kept, as with duplicates of any other type.
        /// </summary>
        public Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes()
        {
            Dictionary<ItemTypes, InfrastructureObjectType> objType = new Dictionary<ItemTypes, InfrastructureObjectType>();
            using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureObjectTypes", this.CurrentConnection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable results = new DataTable();
                if (adapter.Fill(results) > 0)
                {
                    bool isEnabled;
                    InfrastructureObjectType oType = new InfrastructureObjectType();
                    foreach (DataRow dr in results.Rows)
                    {
                        oType.Clear();
                        isEnabled = false;
                        bool.TryParse(dr["IsEnabled"].ToString(), out isEnabled);
                        if (isEnabled)
                        {
                            bool.TryParse(dr["IsPrinterParent"].ToString(), out oType.CanContainPrinters);
                            bool.TryParse(dr["IsComputerParent"].ToString(), out oType.CanContainsComputer);
                            bool.TryParse(dr["IsCustom"].ToString(), out oType.IsCustom);
                            bool.TryParse(dr["GlobalUniqueName"].ToString(), out oType.GlobalUniqueName);
                            bool.TryParse(dr["AllowCopy"].ToString(), out oType.AllowCopy);
                            oType.IsEnabled = true;
                            oType.ObjectName = dr["ObjectName"].ToString();

                            if (Convert.ToInt32(dr["TypeID"]) >= 100000)
                                oType.ObjectType = ItemTypes.IsCustom;
                            else
                                Enum.TryParse<ItemTypes>(dr["TypeID"].ToString(), out oType.ObjectType);

                            if (objType.ContainsKey(oType.ObjectType) == false)
                                objType.Add(oType.ObjectType, oType.Copy());
                        }
                    }
                }
            }

            return objType;
        }

        /// <summary>
        /// Walks from the object up through ParentIdentifier, putting each name in front with a
        /// backslash: a leaf "Room 1" under "Floor 2" under "Building A" gives "Building A\Floor
        /// 2\Room 1". The walk stops at a blank parent or at an identifier that finds no object,
        /// and an empty or unknown start gives "". Each level costs one query.
        /// </summary>
        public string GetInfrastructurePath(string ObjectIdentifier)
        {
            string path = string.Empty;

            while (string.IsNullOrWhiteSpace(ObjectIdentifier) == false)
            {
                InfrastructureObject infraObject = this.GetInfrastructureObject(ObjectIdentifier);
                if (infraObject != null)
                {
                    if (string.IsNullOrWhiteSpace(path) == false)
                        path = "\\" + path;
                    path = infraObject.ItemName + path;
                    ObjectIdentifier = infraObject.ParentIdentifier;
                }
                else
                    ObjectIdentifier = string.Empty;
            }

            return path;
        }

        /// <summary>
        /// Looks the object up by Identifier, sent as text; a new row needs the Identifier to be a
        /// GUID. For an existing row a blank ItemName keeps the stored name and copies it back into
        /// the object.
        /// </summary>
        public bool SaveInfrastructureObject(InfrastructureObject InfrastructureObject)
        {
            bool result = false;

            if (string.IsNullOrWhiteSpace(InfrastructureObject.ModifiedBy))
                InfrastructureObject.ModifiedBy = CommonFunctions.CurrentUser;

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureObject", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@Identifier", InfrastructureObject.Identifier);
                    DataTable results = new DataTable();
                    DataRow newRow;
                    if (adapter.Fill(results) == 0)
                    {
                        newRow = results.NewRow();
                        newRow["ObjectIdentifier"] = new Guid(InfrastructureObject.Identifier);
                        newRow["ObjectName"] = InfrastructureObject.ItemName;
                    }
                    else
                    {
                        newRow = results.Rows[0];
                        if (string.IsNullOrWhiteSpace(InfrastructureObject.ItemName))
                            InfrastructureObject.ItemName = newRow["ObjectName"].ToString();
                        else
                            newRow["ObjectName"] = InfrastructureObject.ItemName;
                    }

                    newRow["Modified"] = DateTime.Now.ToFileTimeUtc();
                    newRow["ModifiedBy"] = InfrastructureObject.ModifiedBy;
                    // Only a MyType above 0 is written, as its number through ToString("d"); 0
                    // leaves ObjectType as loaded, or unset on a new row.
                    if (InfrastructureObject.MyType > 0)
                        newRow["ObjectType"] = InfrastructureObject.MyType.ToString("d");
                    // ParentID follows ParentIdentifier, and blank means no parent (DBNull). A
                    // non-blank NewParentIdentifier then overrides it, so setting
                    // NewParentIdentifier moves the object under another parent.
                    if (string.IsNullOrWhiteSpace(InfrastructureObject.ParentIdentifier))
                        newRow["ParentID"] = DBNull.Value;
                    else
                        newRow["ParentID"] = new Guid(InfrastructureObject.ParentIdentifier);
                    if(string.IsNullOrWhiteSpace(InfrastructureObject.NewParentIdentifier) == false)
                        newRow["ParentID"] = new Guid(InfrastructureObject.NewParentIdentifier);
                        
                    // A null Description leaves the stored one in place, while an empty string
                    // clears it.
                    if (InfrastructureObject.Description != null)
                        newRow["Description"] = InfrastructureObject.Description;
                    if (newRow.RowState == DataRowState.Detached)
                        results.Rows.Add(newRow);

                    adapter.Update(results);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Saves each object in turn and ignores each result; a null list gives false.
        /// </summary>
        public bool SaveInfrastructureObjectList(List<InfrastructureObject> Objects)
        {
            if (Objects == null)
                return false;

            foreach (InfrastructureObject infra in Objects)
            {
                this.SaveInfrastructureObject(infra);
            }

            return true;
        }

        /// <summary>
        /// Works in two passes. First, each type row is upserted by ObjectType with its name and
        /// flags. Then the parent-child table is loaded once, and for each type in Objects, pairs
        /// whose child is not in Childs are marked deleted and missing pairs are added; a single
        /// Update applies both. Types absent from Objects keep their pairs.
        /// </summary>
        public bool SaveInfrastructureObjectConfiguration(Dictionary<ItemTypes, InfrastructureObjectType> Objects)
        {
            if (Objects == null)
                return false;

            foreach (InfrastructureObjectType objType in Objects.Values)
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureObjectType", this.CurrentConnection))
                {
                    using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                    {
                        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                        adapter.SelectCommand.Parameters.AddWithValue("@Type", objType.ObjectType);
                        DataTable results = new DataTable();
                        DataRow newRow;
                        if (adapter.Fill(results) == 0)
                        {
                            newRow = results.NewRow();
                            newRow["TypeID"] = objType.ObjectType;
                        }
                        else
                            newRow = results.Rows[0];

                        newRow["ObjectName"] = objType.ObjectName;
                        newRow["IsPrinterParent"] = objType.CanContainPrinters;
                        newRow["IsComputerParent"] = objType.CanContainsComputer;
                        newRow["IsCustom"] = objType.IsCustom;
                        newRow["GlobalUniqueName"] = objType.GlobalUniqueName;
                        newRow["AllowCopy"] = objType.AllowCopy;
                        newRow["IsEnabled"] = objType.IsEnabled;
                        if (newRow.RowState == DataRowState.Detached)
                            results.Rows.Add(newRow);

                        adapter.Update(results);
                    }
                }
            }

            using (SqlDataAdapter adapter = new SqlDataAdapter("GetInfrastructureConfiguration", this.CurrentConnection))
            {
                using (SqlCommandBuilder builder = new SqlCommandBuilder(adapter))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    DataTable results = new DataTable();
                    adapter.Fill(results);

                    string parentFilter;
                    foreach (InfrastructureObjectType objType in Objects.Values)
                    {
                        // The filter compares numbers, so the enum is written with ToString("d"):
                        // type 2 gives "ParentIdentifier=2".
                        parentFilter = "ParentIdentifier=" + objType.ObjectType.ToString("d");
                        foreach (DataRow dr in results.Select(parentFilter))
                        {
                            // DataRow.Delete only marks the row; the Update below turns the mark
                            // into a DELETE through the builder.
                            if (objType.Childs.ContainsKey((ItemTypes)Convert.ToInt32(dr["ChildIdentifier"])) == false)
                                dr.Delete();
                        }
                        foreach (ItemTypes childType in objType.Childs.Keys)
                        {
                            if (results.Select(parentFilter + " AND ChildIdentifier=" + childType.ToString("d")).Length == 0)
                            {
                                DataRow newRow = results.NewRow();
                                newRow["ParentIdentifier"] = objType.ObjectType;
                                newRow["ChildIdentifier"] = childType;
                                results.Rows.Add(newRow);
                            }
                        }
                    }

                    adapter.Update(results);
                }
            }

            return true;
        }

        /// <summary>
        /// Saves each object and, below it, the objects of its Childs.
        /// </summary>
        public bool SaveInfrastructureTree(List<InfrastructureObject> InfrastructureObjectList)
        {
            // Recurses depth-first: each object is saved before its Childs, and those before the
            // next sibling. A null list gives false and ends only that branch.
            if (InfrastructureObjectList == null)
                return false;

            foreach (InfrastructureObject infra in InfrastructureObjectList)
            {
                this.SaveInfrastructureObject(infra);
                if (infra.Childs != null)
                    this.SaveInfrastructureTree(infra.Childs);
            }

            return true;
        }

        #endregion
    }
}
