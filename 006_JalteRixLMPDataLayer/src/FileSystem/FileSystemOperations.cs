using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;               // Used for ResourceManager
using System.Xml;
using System.IO;

using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.DataLayer.FileSystem
{
    /// <summary>
    /// File-based IDataOperations store. Each kind of item lives in its own folder or file as XML.
    /// Most readers skip files whose Version differs from Config.CurrentVersion, and most writers
    /// back up the old files into Config.TempFolder first.
    /// </summary>
    internal class FileSystemOperations : IDataOperations, IDisposable
    {
        #region Configuration

        private Configuration _Config = null;

        /// <summary>
        /// Created on first use, so both the default constructor and a null argument end up with a
        /// default Configuration. Code that reads _Config directly sees null until this getter has
        /// run once.
        /// </summary>
        private Configuration Config
        {
            get
            {
                if (_Config == null)
                {
                    _Config = new Configuration();
                }
                return _Config;
            }
        }

        #endregion

        #region New/Free

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FileSystemOperations() 
            : base() { }
        
        /// <summary>
        /// Constructor with configuration object
        /// </summary>
        /// <param name="Config">The configuration object</param>
        public FileSystemOperations(Configuration Config)
            : this()
        {
            _Config = Config;
        }

        /// <summary>
        /// Nothing to release: every XmlDocument and XmlWriter lives inside a single method.
        /// </summary>
        void IDisposable.Dispose()
        {
        }


        #endregion Free

        #region "Helper"
        private void BeginTransaction(string FolderPath)
        {
            // The backup path is TempFolder plus the last segment of FolderPath. For
            // "C:\Data\Lists", GetDirectoryName gives "C:\Data", the Replace leaves "\Lists", and
            // the backup goes to TempFolder + "\Lists". TempFolder therefore needs no trailing
            // separator.
            string dest = Config.TempFolder + FolderPath.Replace(Path.GetDirectoryName(FolderPath),
                string.Empty);
            // A backup left over from an earlier run is removed first, because Directory.Move and
            // File.Move throw when the destination already exists.
            if (Directory.Exists(dest))
            {
                Directory.Delete(dest, true);
            }
            Directory.CreateDirectory(dest);
            // Moving everything out leaves FolderPath empty, so the save that follows writes a
            // complete new set. Anything not in the new list is gone once CommitTransaction
            // deletes the backup.
            foreach (string folder in Directory.GetDirectories(FolderPath))
            {
                // Directory.Move works only within one volume, so TempFolder must be on the same
                // volume as the data folders.
                Directory.Move(folder, folder.Replace(FolderPath, dest));
            }
            foreach (string fileName in Directory.GetFiles(FolderPath))
            {
                File.Move(fileName, dest + Path.DirectorySeparatorChar +
                    Path.GetFileName(fileName));
            }
        }

        /// <summary>
        /// A single-file backup goes straight into the root of TempFolder under its bare file name.
        /// Files with the same name from different folders therefore share one backup slot.
        /// </summary>
        private void BeginTransactionFile(string FilePath)
        {
            string dest = Config.TempFolder;
            // If no file exists yet, this is a first save. Nothing is backed up, and a later
            // rollback finds nothing to restore.
            if (!File.Exists(FilePath))
            {
                return;
            }

            // File.Move throws if a file with this name is already in TempFolder.
            File.Move(FilePath, dest + Path.DirectorySeparatorChar +
                Path.GetFileName(FilePath));
        }

        /// <summary>
        /// Reverses BeginTransaction by moving the backed-up folders and files back under
        /// FolderPath. Does nothing when no backup exists, for example when BeginTransaction failed
        /// before creating it.
        /// </summary>
        private void RollbackData(string FolderPath)
        {
            string source = Config.TempFolder + FolderPath.Replace(Path.GetDirectoryName(FolderPath),
                string.Empty);
            if (!Directory.Exists(source))
            {
                return;
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                Directory.Move(folder, folder.Replace(source, FolderPath));
            }
            foreach (string fileName in Directory.GetFiles(source))
            {
                File.Move(fileName, FolderPath + Path.DirectorySeparatorChar +
                    Path.GetFileName(fileName));
            }
        }

        /// <summary>
        /// Puts back the copy that BeginTransactionFile placed in TempFolder. Returns without
        /// change when there was no original file.
        /// </summary>
        private void RollbackDataFile(string FilePath)
        {
            string source = Config.TempFolder;
            if (!File.Exists(source + Path.DirectorySeparatorChar + Path.GetFileName(FilePath)))
            {
                return;
            }

            File.Move(source + Path.DirectorySeparatorChar + Path.GetFileName(FilePath),
                FilePath);
        }

        /// <summary>
        /// Deleting the backup is what makes the new folder contents final. After this, a rollback
        /// has nothing to restore.
        /// </summary>
        private void CommitTransaction(string FolderPath)
        {
            string transaction = Config.TempFolder + FolderPath.Replace(Path.GetDirectoryName(FolderPath),
                string.Empty);
            if (Directory.Exists(transaction))
            {
                Directory.Delete(transaction, true);
            }
        }

        private void CommitTransactionFile(string FilePath)
        {
            // Must build the same path that BeginTransactionFile moved the file to: TempFolder, a
            // separator, then the bare file name.
            string transaction = Config.TempFolder + Path.DirectorySeparatorChar + Path.GetFileName(FilePath);
            if (File.Exists(transaction))
            {
                File.Delete(transaction);
            }
        }
        #endregion
        #region "Public Functions"

        #region Access Accounts

        public List<AccessAccount> GetAccessAccounts()
        {
            if (Directory.Exists(Config.AccessAccountsFolder))
            {
                List<AccessAccount> Accounts = new List<AccessAccount>();
                // One instance is reused for every file; Copy() gives each list entry its own
                // object.
                AccessAccount account = new AccessAccount();
                XmlDocument XDoc = new XmlDocument();
                // With XmlResolver set to null, XmlDocument does not fetch external DTDs or
                // entities while loading.
                XDoc.XmlResolver = null;
                // On .NET Framework a three-letter extension pattern also matches longer
                // extensions that start with it, so "*.xml" picks up a file such as "a.xmlbak" as
                // well.
                foreach (string filename in Directory.GetFiles(Config.AccessAccountsFolder, "*.xml"))
                {
                    XDoc.Load(filename);

                    XmlNode NVersion = XDoc.SelectSingleNode("//Version");
                    // Files with a missing or different Version are skipped silently.
                    if (NVersion != null && NVersion.InnerText == Config.CurrentVersion)
                    {
                        account.ReadFromXml(XDoc.DocumentElement);
                        Accounts.Add(account.Copy());
                    }
                }

                return Accounts;
            }

            // Null when the folder is missing; an empty list when it holds no current-version
            // files.
            return null;
        }

        public AccessAccount GetAccessAccount(string AccountIdentifier)
        {
            AccessAccount account = new AccessAccount();
            // A blank id returns an empty account, not null. A missing file or version mismatch
            // returns the same, so callers cannot tell these cases apart.
            if (string.IsNullOrWhiteSpace(AccountIdentifier))
            {
                return account;
            }

            string filename = Config.AccessAccountsFolder + "\\" + AccountIdentifier + ".xml";
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(filename);
                XmlNode NVersion = XDoc.SelectSingleNode("//Version");
                if (NVersion == null || NVersion.InnerText != Config.CurrentVersion)
                {
                    return account;
                }
                account.ReadFromXml(XDoc.DocumentElement);
            }
            return account;
        }

        public bool SaveAccessAccount(AccessAccount AccountObject)
        {
            bool result = false;
            // Null yields false. Every other failure restores the old file and rethrows, so false
            // means only a null argument.
            if (AccountObject == null)
            {
                return false;
            }

            // The file name is the account Identifier.
            string filename = Config.AccessAccountsFolder + "\\" + AccountObject.Identifier + ".xml";

            try
            {
                BeginTransactionFile(filename);
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;

                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    AccountObject.WriteIntoXmlFile(Config.CurrentVersion, XWriter);

                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransactionFile(filename);
                result = true;
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }
            return result;
        }
        #endregion

        #region Favorite Lists

        public List<FavoriteList> GetAllFavoriteLists(string UserID)
        {
            // Null when the folder is missing; an empty list when the folder holds no
            // current-version files.
            List<FavoriteList> Lists = null;
            if (Directory.Exists(Config.FavoriteListFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XmlNode root;
                ListTypes type;

                FavoriteList flist = new FavoriteList();
                Lists = new List<FavoriteList>();

                foreach (string filename in Directory.GetFiles(Config.FavoriteListFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    root = XDoc.SelectSingleNode("//Version");
                    if (root != null && root.InnerText == Config.CurrentVersion)
                    {
                        // One FavoriteList is reused for every file. Clear resets it, and Copy()
                        // adds a separate instance to the result.
                        flist.Clear();
                        flist.MyType = ItemTypes.FavoriteList;
                        // "//" returns the first match in document order. List-level elements are
                        // written before ListPrinter, so //Identifier finds the list's own ID and
                        // not a printer's. Every element read here must exist; otherwise
                        // SelectSingleNode returns null and InnerText throws.
                        flist.Identifier = XDoc.SelectSingleNode("//Identifier").InnerText;
                        flist.ItemName = XDoc.SelectSingleNode("//ListName").InnerText;
                        flist.SavedName = flist.ItemName;
                        flist.Description = XDoc.SelectSingleNode("//Description").InnerText;
                        // When parsing fails, TryParse sets type to default(ListTypes) rather than
                        // keeping the previous list's value.
                        Enum.TryParse<ListTypes>(XDoc.SelectSingleNode("//ListType").InnerText, out type);
                        flist.ListType = type;
                        // Convert.ToBoolean accepts only "True" or "False" (in any case) and
                        // throws FormatException on any other text.
                        flist.IsActive = Convert.ToBoolean(XDoc.SelectSingleNode("//ActiveList").InnerText);
                        flist.ListOwnerID = XDoc.SelectSingleNode("//OwnerID").InnerText;
                        flist.ListOwnerDisplayname = XDoc.SelectSingleNode("//Owner").InnerText;
                        flist.Modified = ConvertFunctions.ConvertUTCToDateTime(XDoc.SelectSingleNode("//Modified").InnerText);
                        flist.ModifiedBy = XDoc.SelectSingleNode("//ModifiedBy").InnerText;

                        // GetPrintersFromFavoriteList searches FavoriteListFolder only.
                        flist.Printers = GetPrintersFromFavoriteList(flist.Identifier);

                        Lists.Add(flist.Copy());
                    }

                }
            }

            return Lists;
        }
        public List<FavoriteList> GetAllPublicFavoriteLists()
        {
            List<FavoriteList> Lists = null;
            if (Directory.Exists(Config.PublicFavoriteListFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XmlNode root;
                ListTypes type;

                FavoriteList flist = new FavoriteList();
                Lists = new List<FavoriteList>();

                foreach (string filename in Directory.GetFiles(Config.PublicFavoriteListFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    root = XDoc.SelectSingleNode("//Version");
                    if (root != null && root.InnerText == Config.CurrentVersion)
                    {
                        flist.Clear();
                        flist.MyType = ItemTypes.FavoriteList;
                        flist.Identifier = XDoc.SelectSingleNode("//Identifier").InnerText;
                        flist.ItemName = XDoc.SelectSingleNode("//ListName").InnerText;
                        flist.SavedName = flist.ItemName;
                        flist.Description = XDoc.SelectSingleNode("//Description").InnerText;
                        Enum.TryParse<ListTypes>(XDoc.SelectSingleNode("//ListType").InnerText, out type);
                        flist.ListType = type;
                        flist.IsActive = Convert.ToBoolean(XDoc.SelectSingleNode("//ActiveList").InnerText);
                        flist.ListOwnerID = XDoc.SelectSingleNode("//OwnerID").InnerText;
                        flist.ListOwnerDisplayname = XDoc.SelectSingleNode("//Owner").InnerText;
                        flist.Modified = ConvertFunctions.ConvertUTCToDateTime(XDoc.SelectSingleNode("//Modified").InnerText);
                        flist.ModifiedBy = XDoc.SelectSingleNode("//ModifiedBy").InnerText;

                        flist.Printers = GetPrintersFromFavoriteList(flist.Identifier);

                        Lists.Add(flist.Copy());
                    }
                }
            }

            return Lists;
        }

        /// <summary>
        /// Returns null when no list file with this identifier exists. Returns an empty list when
        /// the file exists but none of its printers resolve.
        /// </summary>
        public List<FavoritePrinter> GetPrintersFromFavoriteList(string ListIdentifier)
        {
            List<FavoritePrinter> Printers = null;
            string filename = string.Empty;
            XmlDocument XDoc = new XmlDocument();
            XDoc.XmlResolver = null;
            XmlNode NResult = null;
            foreach (string file in Directory.GetFiles(Config.FavoriteListFolder, "*.xml"))
            {
                XDoc.Load(file);
                NResult = XDoc.SelectSingleNode("//Version");
                if (NResult != null && NResult.InnerText == Config.CurrentVersion)
                {
                    NResult = XDoc.SelectSingleNode("//Identifier");
                    if (NResult != null)
                    {
                        // Identifiers match without regard to case, and the first matching file
                        // wins.
                        if (string.Compare(NResult.InnerText, ListIdentifier, true) == 0)
                        {
                            filename = file;
                            break;
                        }
                    }
                }
            }
            if(string.IsNullOrWhiteSpace(filename))
            {
                return Printers;
            }
            XmlDocument XdocPs = new XmlDocument();
            XdocPs.XmlResolver = null;
            FavoritePrinter FP;
            PrinterObject printer = new PrinterObject();
            Printers = new List<FavoritePrinter>();
            XDoc.Load(filename);

            bool def;

            foreach (XmlNode NP in XDoc.SelectNodes("//ListPrinter/Printer"))
            {
                // Reset for each printer so that a match from the previous iteration is not reused
                // when this printer's server file is missing.
                NResult = null;
                // Printer details come from the printserver file PS_<PrintserverIdentifier>.xml in
                // PrinterFolder. A public list entry saved with a blank server is stored as "0"
                // and is looked up as PS_0.xml.
                if (File.Exists(Config.PrinterFolder + "\\PS_" + NP.SelectSingleNode("PrintserverIdentifier").InnerText + ".xml"))
                {
                    XdocPs.Load(Config.PrinterFolder + "\\PS_" + NP.SelectSingleNode("PrintserverIdentifier").InnerText + ".xml");
                    if (!string.IsNullOrWhiteSpace(NP.SelectSingleNode("Identifier").InnerText))
                    {
                        // The identifier is inserted unquoted, so XPath compares it as a number:
                        // 12 matches a stored ID of "12" or "012". The "/.." step climbs from
                        // Properties to the enclosing Device.
                        NResult = XdocPs.SelectSingleNode("//Device/Properties[ID=" + NP.SelectSingleNode("Identifier").InnerText + "]/..");
                    }
                }
                if (NResult != null)
                {
                    printer.Clear();
                    printer.ReadFromXml(NResult);
                    // Removed printers are left out rather than returned with a flag.
                    if (!printer.IsRemoved)
                    {
                        FP = printer.CopyTo();
                        // A missing or unreadable flag becomes false.
                        bool.TryParse(NP.SelectSingleNode("IsDefaultPrinter").InnerText, out def);
                        FP.IsDefaultPrinter = def;
                        FP.BackendIdentifier = NP.SelectSingleNode("BackendIdentifier").InnerText;
                        FP.ListIdentifier = ListIdentifier;
                        Printers.Add(FP.Copy());
                    }
                }

            }

            return Printers;
        }

        public bool SaveAllFavoriteList(List<FavoriteList> FavoriteListObjects)
        {
            bool result = false;
            try
            {
                // BeginTransaction empties the folder, so lists not passed in are removed on
                // commit. It also reads Config, which creates _Config if it was null, so the
                // _Config uses below see a value.
                BeginTransaction(Config.FavoriteListFolder);
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (FavoriteList FList in FavoriteListObjects)
                {
                    // Private list files are named after ItemName. XmlWriter.Create overwrites, so
                    // if two lists share a name only the last one is kept.
                    using (XmlWriter XWriter = XmlWriter.Create(Config.FavoriteListFolder + "\\" +
                        FList.ItemName + ".xml", XWsettings))
                    {
                        XWriter.WriteStartElement("FavoriteList");
                        XWriter.WriteElementString("Version", _Config.CurrentVersion);
                        XWriter.WriteElementString("Identifier", FList.Identifier);
                        XWriter.WriteElementString("ListName", FList.ItemName);
                        XWriter.WriteElementString("Description", FList.Description);
                        XWriter.WriteElementString("ListType", FList.ListType.ToString());
                        XWriter.WriteElementString("ActiveList", FList.IsActive.ToString());
                        // ListOwnerID and ListOwnerDisplayname must not be null. An exception here
                        // rolls the whole folder back.
                        XWriter.WriteElementString("OwnerID", FList.ListOwnerID.ToString());
                        XWriter.WriteElementString("Owner", FList.ListOwnerDisplayname.ToString());
                        // Stored as a FILETIME count in UTC. Times earlier than the FILETIME epoch
                        // make ToFileTimeUtc throw ArgumentOutOfRangeException, so
                        // DateTime.MinValue cannot be saved.
                        XWriter.WriteElementString("Modified", FList.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", FList.ModifiedBy);
                        XWriter.WriteStartElement("ListPrinter");
                        foreach (FavoritePrinter FP in FList.Printers)
                        {
                            XWriter.WriteStartElement("Printer");
                            XWriter.WriteElementString("Identifier", FP.Identifier);
                            XWriter.WriteElementString("BackendIdentifier", FP.BackendIdentifier);
                            XWriter.WriteElementString("Name", FP.ItemName);
                            XWriter.WriteElementString("IsDefaultPrinter", FP.IsDefaultPrinter.ToString());
                            // A blank server on a public list is stored as "0". This also changes
                            // the caller's FavoritePrinter object.
                            if (FList.ListType == ListTypes.PublicPrinterList &&
                                string.IsNullOrWhiteSpace(FP.PrintserverIdentifier))
                            {
                                FP.PrintserverIdentifier = "0";
                            }
                            XWriter.WriteElementString("PrintserverIdentifier", FP.PrintserverIdentifier);
                            XWriter.WriteEndElement();
                        }
                        XWriter.WriteEndElement();
                        XWriter.WriteEndElement();

                        XWriter.Flush();
                        XWriter.Close();
                    }
                }
                CommitTransaction(Config.FavoriteListFolder);
                result = true;
            }
            catch (Exception)
            {
                // Rethrows after restoring, so false is never returned: callers get either true or
                // the exception.
                RollbackData(Config.FavoriteListFolder);
                throw;
            }

            return result;
        }

        public bool SaveAllPublicFavoriteList(List<FavoriteList> PublicFavoriteListObjects)
        {
            bool result = false;
            try
            {
                BeginTransaction(Config.PublicFavoriteListFolder);
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (FavoriteList FList in PublicFavoriteListObjects)
                {
                    // Public list files are named after Identifier, unlike private lists, which
                    // use ItemName.
                    using (XmlWriter XWriter = XmlWriter.Create(Config.PublicFavoriteListFolder + "\\" +
                        FList.Identifier + ".xml", XWsettings))
                    {
                        XWriter.WriteStartElement("FavoriteList");
                        XWriter.WriteElementString("Version", _Config.CurrentVersion);
                        XWriter.WriteElementString("Identifier", FList.Identifier);
                        XWriter.WriteElementString("ListName", FList.ItemName);
                        XWriter.WriteElementString("Description", FList.Description);
                        XWriter.WriteElementString("ListType", FList.ListType.ToString());
                        XWriter.WriteElementString("ActiveList", FList.IsActive.ToString());
                        XWriter.WriteElementString("OwnerID", FList.ListOwnerID.ToString());
                        XWriter.WriteElementString("Owner", FList.ListOwnerDisplayname.ToString());
                        XWriter.WriteElementString("Modified", FList.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", FList.ModifiedBy);
                        XWriter.WriteStartElement("ListPrinter");
                        foreach (FavoritePrinter FP in FList.Printers)
                        {
                            XWriter.WriteStartElement("Printer");
                            XWriter.WriteElementString("Identifier", FP.Identifier);
                            XWriter.WriteElementString("BackendIdentifier", FP.BackendIdentifier);
                            XWriter.WriteElementString("Name", FP.ItemName);
                            XWriter.WriteElementString("IsDefaultPrinter", FP.IsDefaultPrinter.ToString());
                            if (FList.ListType == ListTypes.PublicPrinterList &&
                                string.IsNullOrWhiteSpace(FP.PrintserverIdentifier))
                            {
                                FP.PrintserverIdentifier = "0";
                            }
                            XWriter.WriteElementString("PrintserverIdentifier", FP.PrintserverIdentifier);
                            XWriter.WriteEndElement();
                        }
                        XWriter.WriteEndElement();
                        XWriter.WriteEndElement();

                        XWriter.Flush();
                        XWriter.Close();
                    }
                }
                CommitTransaction(Config.PublicFavoriteListFolder);
                result = true;
            }
            catch (Exception)
            {
                RollbackData(Config.PublicFavoriteListFolder);
                throw;
            }

            return result;
        }

        #endregion

        #region Infrastructure

        public List<InfrastructureObject> GetAllInfrastructureObjects()
        {
            List<InfrastructureObject> InfrastructureObjects = null;
            InfrastructureObject io = new InfrastructureObject();
            if (Directory.Exists(Config.InfrastructureFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                InfrastructureObjects = new List<InfrastructureObject>();
                XmlNode NResult;
                foreach (string filename in Directory.GetFiles(Config.InfrastructureFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    NResult = XDoc.SelectSingleNode("//Version");
                    if (NResult != null && NResult.InnerText == Config.CurrentVersion)
                    {
                        // Files without a Childs element are skipped entirely, including their
                        // root.
                        NResult = XDoc.SelectSingleNode("//Childs");
                        if (NResult != null)
                        {
                            io.Clear();
                            io.ReadFromXml(XDoc.DocumentElement);
                            InfrastructureObjects.Add(io.Copy());
                            // "//Childs/Child" reaches children at every depth, so the tree comes
                            // back flat: the root first, then all descendants in document order.
                            foreach (XmlNode Node in XDoc.SelectNodes("//Childs/Child"))
                            {
                                io.Clear();
                                io.ReadFromXml(Node);
                                InfrastructureObjects.Add(io.Copy());
                            }
                        }
                    }
                }
            }
            return InfrastructureObjects;
        }

        public Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration()
        {
            Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> Conf =
                new Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>>();
            string filename = Config.InfrastructureConfigurationFilename;
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(filename);
                XmlNode NResult = XDoc.SelectSingleNode("//Version");
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    return Conf;
                }
                ItemTypes type;
                ItemTypes childtype;
                foreach (XmlNode Node in XDoc.SelectNodes("//Objects/Object"))
                {
                    // Enum.TryParse also accepts numeric strings, including numbers that no
                    // ItemTypes member defines, so custom type numbers pass this check.
                    if (Enum.TryParse<ItemTypes>(Node.SelectSingleNode("ObjectType").InnerText, out type))
                    {
                        // Repeated Object entries for the same type merge their child lists.
                        if (!Conf.ContainsKey(type))
                        {
                            Conf.Add(type, new List<KeyValuePair<ItemTypes, string>>());
                        }

                        foreach (XmlNode NChild in Node.SelectNodes("ObjectChilds/ObjectChild"))
                        {
                            if (Enum.TryParse<ItemTypes>(NChild.SelectSingleNode("ObjectType").InnerText, out childtype))
                            {
                                // Only the child types are stored; the string part is always empty
                                // here.
                                Conf[type].Add(new KeyValuePair<ItemTypes, string>(childtype, string.Empty));
                            }
                        }
                    }
                }
            }

            return Conf;
        }

        public InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType)
        {
            string filename = Config.InfrastructureConfigurationFilename;
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(filename);
                XmlNode NResult = XDoc.SelectSingleNode("//Version");
                // Null for a missing file, a version mismatch, or, below, an unknown type.
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    return null;
                }
                // The type is inserted as a number, matching the integer that
                // SaveInfrastructureObjectConfiguration writes.
                NResult = XDoc.SelectSingleNode("//Objects/Object[ObjectType=" + ((int)ObjectType).ToString("d") + "]");
                if (NResult == null)
                {
                    return null;
                }
                InfrastructureObjectType iobject = new InfrastructureObjectType();
                int iResult;

                if (int.TryParse(NResult.SelectSingleNode("ObjectType").InnerText, out iResult))
                {
                    bool.TryParse(NResult.SelectSingleNode("IsEnabled").InnerText, out iobject.IsEnabled);
                    // For a disabled type only IsEnabled is filled in. The other fields keep their
                    // defaults, but the object is still returned.
                    if (iobject.IsEnabled)
                    {
                        bool.TryParse(NResult.SelectSingleNode("CanContainPrinters").InnerText, out iobject.CanContainPrinters);
                        bool.TryParse(NResult.SelectSingleNode("CanContainsComputer").InnerText, out iobject.CanContainsComputer);
                        bool.TryParse(NResult.SelectSingleNode("IsCustom").InnerText, out iobject.IsCustom);
                        bool.TryParse(NResult.SelectSingleNode("GlobalUniqueName").InnerText, out iobject.GlobalUniqueName);
                        iobject.ObjectName = NResult.SelectSingleNode("ObjectName").InnerText;
                        // Numbers from 100000 upward are custom types and all map to
                        // CustomItemType. For example, 100003 becomes CustomItemType, while 5
                        // parses to its own member.
                        if (iResult >= 100000)
                        {
                            iobject.ObjectType = ItemTypes.CustomItemType;
                        }
                        else
                        {
                            Enum.TryParse<ItemTypes>(NResult.SelectSingleNode("ObjectType").InnerText, out iobject.ObjectType);
                        }
                    }
                }
                return iobject;
            }

            return null;
        }

        public Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes()
        {
            Dictionary<ItemTypes, InfrastructureObjectType> Objects =
                new Dictionary<ItemTypes, InfrastructureObjectType>();
            string filename = Config.InfrastructureConfigurationFilename;
            if (File.Exists(filename))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);
                XmlNode NResult = doc.SelectSingleNode("//Version");
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    return Objects;
                }
                
                int iResult;
                InfrastructureObjectType iobject = new InfrastructureObjectType();

                foreach (XmlNode Node in doc.SelectNodes("//Objects/Object"))
                {
                    if (int.TryParse(Node.SelectSingleNode("ObjectType").InnerText, out iResult))
                    {
                        iobject.Clear();
                        bool.TryParse(Node.SelectSingleNode("IsEnabled").InnerText, out iobject.IsEnabled);
                        if (iobject.IsEnabled)
                        {
                            bool.TryParse(Node.SelectSingleNode("CanContainPrinters").InnerText, out iobject.CanContainPrinters);
                            bool.TryParse(Node.SelectSingleNode("CanContainsComputer").InnerText, out iobject.CanContainsComputer);
                            bool.TryParse(Node.SelectSingleNode("IsCustom").InnerText, out iobject.IsCustom);
                            bool.TryParse(Node.SelectSingleNode("GlobalUniqueName").InnerText, out iobject.GlobalUniqueName);
                            iobject.ObjectName = Node.SelectSingleNode("ObjectName").InnerText;
                            if (iResult >= 100000)
                            {
                                iobject.ObjectType = ItemTypes.CustomItemType;
                            }
                            else
                            {
                                Enum.TryParse<ItemTypes>(Node.SelectSingleNode("ObjectType").InnerText, out iobject.ObjectType);
                            }
                            // Only enabled types are added. Dictionary.Add throws on a repeated
                            // key, and every number at or above 100000 maps to CustomItemType, so
                            // a file with two enabled custom types makes this throw.
                            Objects.Add(iobject.ObjectType, iobject.Copy());
                        }
                    }
                }
            }
            return Objects;
        }

        /// <summary>
        /// Replaces the whole infrastructure folder with one file per top-level object, named after
        /// its ItemName.
        /// </summary>
        public bool SaveInfrastructureTree(List<InfrastructureObject> InfrastructureObjectList)
        {
            bool Result = false;
            BeginTransaction(Config.InfrastructureFolder);
            try
            {
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (InfrastructureObject IObject in InfrastructureObjectList)
                {
                    using (XmlWriter XWriter = XmlWriter.Create(Config.InfrastructureFolder + "\\" +
                        IObject.ItemName + ".xml", XWsettings))
                    {
                        XWriter.WriteStartElement("Infrastructure");
                        XWriter.WriteElementString("Version", Config.CurrentVersion);
                        XWriter.WriteElementString("Identifier", IObject.Identifier);
                        XWriter.WriteElementString("Name", IObject.ItemName);
                        XWriter.WriteElementString("Description", IObject.Description);
                        XWriter.WriteElementString("Type", ((int)IObject.MyType).ToString("d"));
                        XWriter.WriteElementString("TypeName", IObject.MyType.ToString());
                        XWriter.WriteElementString("Modified", IObject.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", IObject.ModifiedBy);
                        // Top-level objects get an empty PrinterObjects element; only children
                        // receive printer entries.
                        XWriter.WriteElementString("PrinterObjects", string.Empty);
                        XWriter.WriteStartElement("Childs");
                        if (IObject.Childs != null)
                        {
                            foreach (InfrastructureObject IChild in IObject.Childs)
                            {
                                WriteInfrastructureTags(XWriter, IChild);
                            }
                        }
                        XWriter.WriteEndElement();
                        XWriter.WriteEndElement();

                        XWriter.Flush();
                        XWriter.Close();
                    }
                }
                CommitTransaction(Config.InfrastructureFolder);                
            }
            catch (Exception)
            {
                RollbackData(Config.InfrastructureFolder);
                throw;
            }
            return Result;
        }

        public bool SaveInfrastructureObjectConfiguration(Dictionary<ItemTypes, InfrastructureObjectType> Objects)
        {
            bool Result = false;
            string filename = Config.InfrastructureConfigurationFilename;

            BeginTransactionFile(filename);
            try
            {
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    XWriter.WriteStartElement("Configuration");
                    XWriter.WriteElementString("Version", Config.CurrentVersion);
                    XWriter.WriteStartElement("Objects");
                    // Disabled types are written too, so they survive a save. The dictionary keys
                    // are not stored, only each entry's ObjectType.
                    foreach (InfrastructureObjectType Parent in Objects.Values)
                    {
                        XWriter.WriteStartElement("Object");
                        XWriter.WriteElementString("CanContainPrinters", Parent.CanContainPrinters.ToString());
                        XWriter.WriteElementString("CanContainsComputer", Parent.CanContainsComputer.ToString());
                        XWriter.WriteElementString("GlobalUniqueName", Parent.GlobalUniqueName.ToString());
                        XWriter.WriteElementString("IsCustom", Parent.IsCustom.ToString());
                        XWriter.WriteElementString("IsEnabled", Parent.IsEnabled.ToString());
                        XWriter.WriteElementString("ObjectName", Parent.ObjectName);
                        XWriter.WriteElementString("ObjectType", ((int)Parent.ObjectType).ToString("d"));
                        XWriter.WriteStartElement("ObjectChilds");
                        if (Parent.Childs != null)
                        {
                            foreach (InfrastructureObjectType Child in Parent.Childs.Values)
                            {
                                // Children keep only their name and type number, which is the
                                // shape GetInfrastructureObjectsConfiguration reads back.
                                XWriter.WriteStartElement("ObjectChild");
                                XWriter.WriteElementString("ObjectName", Child.ObjectName);
                                XWriter.WriteElementString("ObjectType", ((int)Child.ObjectType).ToString("d"));
                                XWriter.WriteEndElement();
                            }
                        }
                        XWriter.WriteEndElement();
                        XWriter.WriteEndElement();
                    }
                    XWriter.WriteEndElement();
                    XWriter.WriteEndElement();

                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransactionFile(filename);
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }

            return Result;
        }


        /// <summary>
        /// Writes one Child element and recurses into its children, so nesting depth in the file
        /// equals depth in the tree. Printer entries are copied from the
        /// Inf_&lt;Identifier&gt;-PS_*.xml files that SavePrinterList produces, so they reflect the
        /// last saved printer lists, not the objects passed in.
        /// </summary>
        private void WriteInfrastructureTags(XmlWriter XWriter, InfrastructureObject InfObject)
        {
            XWriter.WriteStartElement("Child");
            XWriter.WriteElementString("Identifier", InfObject.Identifier);
            XWriter.WriteElementString("Name", InfObject.ItemName);
            XWriter.WriteElementString("Description", InfObject.Description);
            XWriter.WriteElementString("Type", ((int)InfObject.MyType).ToString("d"));
            XWriter.WriteElementString("TypeName", InfObject.MyType.ToString());
            XWriter.WriteElementString("Modified", InfObject.Modified.ToFileTimeUtc().ToString());
            XWriter.WriteElementString("ModifiedBy", InfObject.ModifiedBy);
            XWriter.WriteStartElement("PrinterObjects");
            XmlDocument XPrinterDoc = new XmlDocument();
            XPrinterDoc.XmlResolver = null;
            // For Identifier "7" the pattern matches Inf_7-PS_3.xml and Inf_7-PS_12.xml, one file
            // per printserver.
            foreach (string Printers in Directory.GetFiles(Config.PrinterFolder,
                "Inf_" + InfObject.Identifier + "-PS_*.xml"))
            {
                XPrinterDoc.Load(Printers);
                if (XPrinterDoc.SelectNodes("//Printer") != null)
                {
                    foreach (XmlNode XPrinter in XPrinterDoc.SelectNodes("//Printer"))
                    {
                        XWriter.WriteStartElement("Printer");
                        XWriter.WriteElementString("PrinterIdentifier",
                            XPrinter.SelectSingleNode("Identifier").InnerText);
                        XWriter.WriteElementString("PrinterName",
                            XPrinter.SelectSingleNode("Name").InnerText);
                        XWriter.WriteElementString("PrintserverIdentifier",
                            XPrinter.SelectSingleNode("PrintserverIdentifier").InnerText);
                        XWriter.WriteEndElement();
                    }
                }

            }
            XWriter.WriteEndElement();
            XWriter.WriteStartElement("Childs");
            if (InfObject.Childs != null)
            {
                foreach (InfrastructureObject IChild in InfObject.Childs)
                {
                    WriteInfrastructureTags(XWriter, IChild);
                }
            }
            XWriter.WriteEndElement();
            XWriter.WriteEndElement();
        }

        #endregion

        #region Printserver - Printer

        public List<Printserver> GetAllPrintserver()
        {
            // Null when the folder is missing.
            List<Printserver> Printservers = null;
            Printserver pserver = new Printserver();
            if (Directory.Exists(Config.PrintserverFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                Printservers = new List<Printserver>();
                XmlNode NResult;
                foreach (string filename in Directory.GetFiles(Config.PrintserverFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    NResult = XDoc.SelectSingleNode("//Version");
                    if (NResult != null && NResult.InnerText == Config.CurrentVersion)
                    {
                        pserver.Clear();
                        pserver.ReadFromXml(XDoc.DocumentElement);
                        Printservers.Add(pserver.Copy());
                    }
                }
            }
            return Printservers;
        }

        public Printserver GetPrintserver(string PrintserverIdentifier)
        {
            Printserver pserver = null;
            string filename = Config.PrintserverFolder + "\\" + PrintserverIdentifier + ".xml";

            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(filename);
                XmlNode NVersion = XDoc.SelectSingleNode("//Version");
                if (NVersion == null || NVersion.InnerText != Config.CurrentVersion)
                {
                    return pserver;
                }
                pserver = new Printserver();
                pserver.AssignedAccount = GetAccessAccount(pserver.AccountID);
            }
            return pserver;
        }

        public List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier)
        {
            return GetPrintersFromPrintserver(PrintserverIdentifier, null);
        }


        public List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier, ResourceManager PaperResource)
        {
            List<PrinterObject> Printers = null;
            // Printer lists live in PrinterFolder as PS_<identifier>.xml, separate from the
            // printserver definition file. No Version check is made on them.
            string filename = Config.PrinterFolder + "\\PS_" + PrintserverIdentifier + ".xml";
            PrinterObject printer = new PrinterObject();
            Printserver ps = GetPrintserver(PrintserverIdentifier);

            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                Printers = new List<PrinterObject>();
                XDoc.Load(filename);

                foreach (XmlNode NResult in XDoc.SelectNodes("//Device"))
                {
                    printer.Clear();
                    printer.ReadFromXml(NResult);
                    printer.PrintserverIdentifier = PrintserverIdentifier;
                    // Without a readable printserver definition the printer gets no
                    // PrintserverName, but it is still returned.
                    if (ps != null)
                    {
                        printer.PrintserverName = ps.ItemName;
                    }
                    Printers.Add(printer.Copy());
                }
            }

            return Printers;
        }

        public List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject)
        {
            return GetPrintersFromPrintserver(PrintserverObject, null);
        }

        public List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject, ResourceManager PaperResource)
        {
            List<PrinterObject> Printers = null;
            PrinterObject printer = new PrinterObject();
            // PrintserverObject must not be null.
            if (File.Exists(Config.PrinterFolder + "\\PS_" + PrintserverObject.Identifier + ".xml"))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                Printers = new List<PrinterObject>();
                XDoc.Load(Config.PrinterFolder + "\\PS_" + PrintserverObject.Identifier + ".xml");

                foreach (XmlNode NResult in XDoc.SelectNodes("//Device"))
                {
                    printer.Clear();
                    printer.ReadFromXml(NResult);
                    printer.PrintserverIdentifier = PrintserverObject.Identifier;
                    printer.PrintserverName = PrintserverObject.ItemName;
                    Printers.Add(printer.Copy());
                }

            }

            return Printers;
        }


        /// <summary>
        /// Writes the printserver's printer file, then groups the printers by InfrastructureParent
        /// into one Inf_&lt;parent&gt;-PS_&lt;server&gt;.xml per parent. Example: server "3" with
        /// printers under parents "7" and "9" ends up with PS_3.xml, Inf_7-PS_3.xml and
        /// Inf_9-PS_3.xml.
        /// </summary>
        public bool SavePrinterList(Printserver Printserver, List<PrinterObject> PrinterList)
        {
            Dictionary<string, List<PrinterObject>> Infrastructure =
                new Dictionary<string, List<PrinterObject>>();
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            string filename = Config.PrinterFolder + "\\PS_" + Printserver.Identifier + ".xml";
            BeginTransactionFile(filename);
            string[] InfrastructureFiles = null;
            try
            {
                // Every existing Inf file of this server is backed up together with the printer
                // file, so a failure in this first phase restores all of them.
                InfrastructureFiles = Directory.GetFiles(Config.PrinterFolder,
                    "Inf_*-PS_" + Printserver.Identifier + ".xml");
                if (InfrastructureFiles != null)
                {
                    foreach (string InfFile in InfrastructureFiles)
                    {
                        BeginTransactionFile(InfFile);
                    }
                }

                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    XWriter.WriteStartElement("Devices");
                    foreach (PrinterObject printer in PrinterList)
                    {
                        printer.WriteIntoXmlFile(XWriter);
                        // A blank or "0" parent means the printer has no infrastructure parent and
                        // gets no Inf entry.
                        if (!string.IsNullOrWhiteSpace(printer.InfrastructureParent) &&
                            printer.InfrastructureParent != "0")
                        {
                            if (!Infrastructure.ContainsKey(printer.InfrastructureParent))
                            {
                                Infrastructure.Add(printer.InfrastructureParent, new List<PrinterObject>());
                            }
                            Infrastructure[printer.InfrastructureParent].Add(printer.Copy());
                        }
                    }
                    XWriter.WriteEndElement();

                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransactionFile(filename);
                // Committing deletes the old Inf backups. Together with the earlier move, this
                // removes every Inf file of this server. Only parents that still own printers get
                // a file again below, so a parent whose printers have all moved away ends up with
                // none.
                if (InfrastructureFiles != null)
                {
                    foreach (string InfFile in InfrastructureFiles)
                    {
                        CommitTransactionFile(InfFile);
                    }
                }
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                if (InfrastructureFiles != null)
                {
                    foreach (string InfFile in InfrastructureFiles)
                    {
                        RollbackDataFile(InfFile);
                    }
                }
                throw;
            }

            // Runs after the first phase is committed. A failure here restores only the file being
            // written at that moment. The PS file and any Inf files already written stay.
            try
            {
                foreach (KeyValuePair<string, List<PrinterObject>> Inf in Infrastructure)
                {
                    filename = Config.PrinterFolder + "\\Inf_" + Inf.Key + "-PS_" + 
                        Printserver.Identifier + ".xml";

                    BeginTransactionFile(filename);
                    using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                    {
                        XWriter.WriteStartElement("PrinterObjects");
                        foreach (PrinterObject Printer in Inf.Value)
                        {
                            XWriter.WriteStartElement("Printer");
                            XWriter.WriteElementString("Identifier", Printer.Identifier);
                            XWriter.WriteElementString("Name", Printer.ItemName);
                            // The server identifier is taken from each printer object, not from
                            // the Printserver argument.
                            XWriter.WriteElementString("PrintserverIdentifier", Printer.PrintserverIdentifier);
                            XWriter.WriteEndElement();
                        }
                        XWriter.WriteEndElement();

                        XWriter.Flush();
                        XWriter.Close();
                    }
                    CommitTransactionFile(filename);
                }
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }
            return true;
        }

        public bool SavePrintserver(Printserver PrintserverObject)
        {
            // Null yields false; every other failure rolls back and rethrows.
            if (PrintserverObject == null)
            {
                return false;
            }

            BeginTransactionFile(Config.PrintserverFolder + "\\" + PrintserverObject.Identifier + ".xml");
            try
            {
                string AccountIdentifier = string.Empty;
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                using (XmlWriter XWriter = XmlWriter.Create(Config.PrintserverFolder + "\\" + PrintserverObject.Identifier + ".xml", XWsettings))
                {
                    XWriter.WriteStartElement("Printserver");
                    XWriter.WriteElementString("Version", _Config.CurrentVersion);
                    XWriter.WriteElementString("Identifier", PrintserverObject.Identifier);
                    XWriter.WriteElementString("ParentIdentifier", PrintserverObject.ParentIdentifier);
                    XWriter.WriteElementString("Name", PrintserverObject.ItemName);
                    XWriter.WriteElementString("Description", PrintserverObject.Description);
                    XWriter.WriteElementString("IsFolder", PrintserverObject.IsFolder.ToString());
                    XWriter.WriteElementString("UseFQDN4ShareName", PrintserverObject.UseFQDN4ShareName.ToString());
                    if (PrintserverObject.AssignedAccount != null)
                    {
                        AccountIdentifier = PrintserverObject.AssignedAccount.Identifier;
                    }
                    // Empty when no account is assigned.
                    XWriter.WriteElementString("Account", AccountIdentifier);
                    // The enum is stored as its number.
                    XWriter.WriteElementString("ConnectWith", ((int)PrintserverObject.ConnectWith).ToString("d"));
                    XWriter.WriteElementString("FQDN", PrintserverObject.FQDN);
                    XWriter.WriteElementString("NetbiosName", PrintserverObject.NetbiosName);
                    XWriter.WriteElementString("IPv4", PrintserverObject.IPv4String);
                    XWriter.WriteElementString("IPv6", PrintserverObject.IPv6String);
                    XWriter.WriteElementString("Modified", PrintserverObject.Modified.ToFileTimeUtc().ToString());
                    XWriter.WriteElementString("ModifiedBy", PrintserverObject.ModifiedBy);
                    XWriter.WriteEndElement();

                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransactionFile(Config.PrintserverFolder + "\\" + PrintserverObject.Identifier + ".xml");
            }
            catch (Exception)
            {
                RollbackDataFile(Config.PrintserverFolder + "\\" + PrintserverObject.Identifier + ".xml");
                throw;
            }
            return true;
        }

        public bool SavePrintserverList(List<Printserver> PrintserverObjects)
        {
            // Replaces the whole folder, so servers missing from the list are gone after commit.
            BeginTransaction(Config.PrintserverFolder);
            try
            {
                string AccountIdentifier;
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (Printserver Server in PrintserverObjects)
                {
                    AccountIdentifier = string.Empty;
                    using (XmlWriter XWriter = XmlWriter.Create(Config.PrintserverFolder + "\\" + Server.Identifier + ".xml", XWsettings))
                    {
                        XWriter.WriteStartElement("Printserver");
                        XWriter.WriteElementString("Version", _Config.CurrentVersion);
                        XWriter.WriteElementString("Identifier", Server.Identifier);
                        XWriter.WriteElementString("ParentIdentifier", Server.ParentIdentifier);
                        XWriter.WriteElementString("Name", Server.ItemName);
                        XWriter.WriteElementString("Description", Server.Description);
                        XWriter.WriteElementString("IsFolder", Server.IsFolder.ToString());
                        XWriter.WriteElementString("UseFQDN4ShareName", Server.UseFQDN4ShareName.ToString());
                        if (Server.AssignedAccount != null)
                        {
                            AccountIdentifier = Server.AssignedAccount.Identifier;
                        }
                        XWriter.WriteElementString("Account", AccountIdentifier);
                        XWriter.WriteElementString("ConnectWith", ((int)Server.ConnectWith).ToString("d"));
                        XWriter.WriteElementString("FQDN", Server.FQDN);
                        XWriter.WriteElementString("NetbiosName", Server.NetbiosName);
                        XWriter.WriteElementString("IPv4", Server.IPv4String);
                        XWriter.WriteElementString("IPv6", Server.IPv6String);
                        XWriter.WriteElementString("Modified", Server.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", Server.ModifiedBy);
                        XWriter.WriteEndElement();

                        XWriter.Flush();
                        XWriter.Close();
                    }
                }
                CommitTransaction(Config.PrintserverFolder);
            }
            catch (Exception)
            {
                RollbackData(Config.PrintserverFolder);
                throw;
            }
            return true;
        }

        #endregion

        #region Printer - Printer Driver
        public Dictionary<string, PrinterDriver> GetAllPrinterDriver()
        {
            Dictionary<string, PrinterDriver> Drivers = null;
            // Null when the file is missing. The driver file has no Version element, and none is
            // checked.
            if (File.Exists(Config.PrinterDriverFilename))
            {
                PrinterDriver driver = new PrinterDriver();
                Drivers = new Dictionary<string, PrinterDriver>();

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Config.PrinterDriverFilename);

                foreach (XmlNode Node in doc.SelectNodes("//Driver"))
                {
                    driver.Clear();
                    driver.DriverID = Node.SelectSingleNode("ID").InnerText;
                    driver.DriverName = Node.SelectSingleNode("Name").InnerText;
                    driver.Version = Node.SelectSingleNode("Version").InnerText;
                    // Convert.ToBoolean throws on any text other than True or False.
                    driver.Is32BitDriver = Convert.ToBoolean(Node.SelectSingleNode("Is32Bit").InnerText);
                    driver.Is64BitDriver = Convert.ToBoolean(Node.SelectSingleNode("Is64Bit").InnerText);
                    // Keyed by DriverName; Dictionary.Add throws if two drivers share a name.
                    Drivers.Add(driver.DriverName, driver.Copy());
                }
            }

            return Drivers;
        }

        #endregion

        #region Program Settings

        public List<ProgramSetting> GetProgramSettings(string UserID)
        {
            // Null when the file is missing; an empty list on a version mismatch.
            List<ProgramSetting> Settings = null;
            string filename = Config.ProgramSettingsFolder + "\\" + UserID + ".xml";
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                Settings = new List<ProgramSetting>();
                XDoc.Load(filename);
                XmlNode NResult = XDoc.SelectSingleNode("//Version");
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    return Settings;
                }

                // The constructor argument is only an initial value; Clear and the parse below set
                // the real ID.
                ProgramSetting ps = new ProgramSetting(ProgramSetting.ProgramSettings.AutoSelectPrinter);
                foreach (XmlNode Node in XDoc.SelectNodes("//Setting"))
                {
                    ps.Clear();
                    ps.Modified = ConvertFunctions.ConvertUTCToDateTime(Node.SelectSingleNode("Modified").InnerText);
                    ps.ModifiedBy = Node.SelectSingleNode("ModifiedBy").InnerText;
                    // A failed TryParse sets the field to the enum's default value.
                    Enum.TryParse<ProgramSetting.ProgramSettings>(Node.SelectSingleNode("ID").InnerText, out ps.SettingID);
                    Enum.TryParse<ProgramSetting.SettingTypes>(Node.SelectSingleNode("Type").InnerText, out ps.SettingType);
                    ps.SettingValue = Node.SelectSingleNode("Value").InnerText;
                    ps.OwnerID = Node.SelectSingleNode("OwnerID").InnerText;
                    // Called last, once SettingType and SettingValue are both set.
                    ps.SetValueType();
                    Settings.Add(ps.Copy());
                }
            }

            return Settings;
        }

        public bool SaveProgramSettings(List<ProgramSetting> Settings, string UserID)
        {
            XmlWriterSettings XWsettings;
            string filename = Config.ProgramSettingsFolder + "\\" + UserID + ".xml";
            try
            {
                BeginTransactionFile(filename);
                XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;

                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    XWriter.WriteStartElement("ProgramSettings");
                    XWriter.WriteElementString("Version", Config.CurrentVersion);
                    foreach (ProgramSetting item in Settings)
                    {
                        XWriter.WriteStartElement("Setting");
                        // IDs and types are stored as numbers, which Enum.TryParse accepts when
                        // reading them back.
                        XWriter.WriteElementString("ID", ((int)item.SettingID).ToString("d"));
                        XWriter.WriteElementString("Type", ((int)item.SettingType).ToString("d"));
                        // SettingValue must not be null.
                        XWriter.WriteElementString("Value", item.SettingValue.ToString());
                        XWriter.WriteElementString("Modified", item.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", item.ModifiedBy);
                        XWriter.WriteElementString("OwnerID", item.OwnerID);
                        XWriter.WriteEndElement();
                    }

                    XWriter.WriteEndElement();

                    XWriter.Flush();
                    XWriter.Close();
                    CommitTransactionFile(filename);
                }
                return true;
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }
        }
        #endregion

        #region Printer Driver Management
        public bool SetPrinterDriver(Dictionary<string, PrinterDriver> Drivers)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            // Overwrites the driver file in place, without the temp-folder backup that the other
            // saves use.
            using (XmlWriter XWriter = XmlWriter.Create(Config.PrinterDriverFilename, XWsettings))
            {
                XWriter.WriteStartElement("PrinterDriver");
                foreach (PrinterDriver Driver in Drivers.Values)
                {
                    XWriter.WriteStartElement("Driver");
                    XWriter.WriteElementString("ID", Driver.DriverID);
                    XWriter.WriteElementString("Name", Driver.DriverName);
                    XWriter.WriteElementString("Is32Bit", Driver.Is32BitDriver.ToString());
                    XWriter.WriteElementString("Is64Bit", Driver.Is64BitDriver.ToString());
                    XWriter.WriteElementString("Version", Driver.Version);
                    XWriter.WriteEndElement();
                }
                XWriter.WriteEndElement();

                XWriter.Flush();
                XWriter.Close();
            }

            return true;
        }

        #endregion

        #region Department

        public bool DeleteDepartment(Department Department)
        {
            string filename = Config.DepartmentsFolder + "\\" + Department.Identifier + ".xml";
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            // Returns true whether or not the file existed.
            return true;
        }
        public List<Department> GetAllDepartments()
        {
            // No Version filter here: every .xml file in the folder is read. Null when the folder
            // is missing.
            if (Directory.Exists(Config.DepartmentsFolder))
            {
                List<Department> Departments = new List<Department>();
                Department department = new Department();
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                foreach (string filename in Directory.GetFiles(Config.DepartmentsFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    department.Clear();
                    department.MyType = ItemTypes.Department;
                    department.ReadFromXml(XDoc);
                    Departments.Add(department.Copy());
                }

                return Departments;
            }

            return null;
        }
        public List<ADGroup> GetDepartmentGroups(string DepartmentID)
        {
            List<ADGroup> Groups = new List<ADGroup>();
            if (File.Exists(Config.DepartmentsFolder + "\\" + DepartmentID + ".xml"))
            {
                ADGroup adg = new ADGroup();
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(Config.DepartmentsFolder + "\\" + DepartmentID + ".xml");
                // Requires a Department/Groups element; without it SelectSingleNode returns null
                // and ChildNodes throws. Each child node is read as one group.
                foreach (XmlNode NGroup in XDoc.SelectSingleNode("//Department/Groups").ChildNodes)
                {
                    adg.Clear();
                    adg.ReadFromXml(NGroup);
                    Groups.Add(adg.Copy());
                }
            }
            return Groups;
        }

        /// <summary>
        /// Only Department, Computer and User have assignment files; any other type gets an empty
        /// list. The file must exist, because Load throws FileNotFoundException otherwise.
        /// </summary>
        public List<BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID)
        {
            string filename;
            switch (ObjectType)
            {
                case ItemTypes.Department:
                    filename = Config.DepartmentsFolder + "\\" + ObjectID + ".xml";
                    break;
                case ItemTypes.Computer:
                    filename = Config.ComputersFolder + "\\" + ObjectID + ".xml";
                    break;
                case ItemTypes.User:
                    filename = Config.ProgramUserFolder + "\\" + ObjectID + ".xml";
                    break;
                default:
                    return new List<BaseObjectClass>();
            }
            if(string.IsNullOrWhiteSpace(filename))
            {
                return new List<BaseObjectClass>();
            }

            List<BaseObjectClass> AssignedLists = new List<BaseObjectClass>();
            BaseObjectClass bObject = new BaseObjectClass();
            XmlDocument XDoc = new XmlDocument();
            XDoc.XmlResolver = null;
            XDoc.Load(filename);
            foreach (XmlNode NList in XDoc.SelectNodes("//AssignedLists/List"))
            {
                bObject.Clear();
                bObject.Identifier = NList.SelectSingleNode("ListID").InnerText;
                bObject.ItemName = NList.SelectSingleNode("ListName").InnerText;
                AssignedLists.Add(bObject.Copy());
            }
            return AssignedLists;
        }

        public bool SaveDepartment(Department Department)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            string filename = Config.DepartmentsFolder + "\\" + Department.Identifier + ".xml";
            BeginTransactionFile(filename);
            try
            {
                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    Department.WriteIntoXmlFile(_Config.CurrentVersion, XWriter);

                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransactionFile(filename);
                return true;
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }
        }

        public bool SaveDepartmentsList(List<Department> Departments)
        {
            // Replaces the whole folder, so departments missing from the list are removed on
            // commit.
            BeginTransaction(Config.DepartmentsFolder);
            try
            {
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                XmlWriter XWriter;
                foreach (Department depart in Departments)
                {
                    XWriter = XmlWriter.Create(Config.DepartmentsFolder + "\\" + depart.Identifier + ".xml", XWsettings);
                    depart.WriteIntoXmlFile(_Config.CurrentVersion, XWriter);
                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransaction(Config.DepartmentsFolder);
            }
            catch (Exception)
            {
                RollbackData(Config.DepartmentsFolder);
                throw;
            }
            
            return true;
        }

        #endregion

        #region Computer

        public List<Computer> GetAllComputers()
        {
            // No Version filter here: every .xml file is read. Null when the folder is missing.
            if (Directory.Exists(Config.ComputersFolder))
            {
                List<Computer> Computers = new List<Computer>();
                Computer computer = new Computer();
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                foreach (string filename in Directory.GetFiles(Config.ComputersFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    computer.Clear();
                    computer.MyType = ItemTypes.Computer;
                    computer.ReadFromXml(XDoc);
                    Computers.Add(computer.Copy());
                }

                return Computers;
            }

            return null;

        }

        #endregion

        #region Program User

        public List<ProgramUser> GetAllProgramUsers()
        {
            if (Directory.Exists(Config.ProgramUserFolder))
            {
                List<ProgramUser> Users = new List<ProgramUser>();
                ProgramUser user = new ProgramUser();
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                foreach (string filename in Directory.GetFiles(Config.ProgramUserFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    user.Clear();
                    user.UserID = XDoc.SelectSingleNode("//Identifier").InnerText;
                    user.UserName = XDoc.SelectSingleNode("//Username").InnerText;
                    user.Domain = XDoc.SelectSingleNode("//Domain").InnerText;
                    user.ModifiedBy = XDoc.SelectSingleNode("//ModifiedBy").InnerText;
                    user.OldUsername = user.UserName;
                    user.InstallAccountID = XDoc.SelectSingleNode("//AccountID").InnerText;
                    // For a blank or unknown ID, GetAccessAccount returns an empty account, never
                    // null.
                    user.InstallAccount = GetAccessAccount(user.InstallAccountID);
                    user.Modified = ConvertFunctions.ConvertUTCToDateTime(XDoc.SelectSingleNode("//Modified").InnerText);
                    Users.Add(user.Copy());
                }

                return Users;
            }
            return null;
        }

        public string GetCurrentProgramUserIdentifier(string Username, string Domain)
        {
            // Reads the single current-user file, not ProgramUserFolder. Both name and domain must
            // match, ignoring case. Returns an empty string when the file is missing or does not
            // match.
            if (File.Exists(Config.ProgramUserFilename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(Config.ProgramUserFilename);
                if (string.Compare(XDoc.SelectSingleNode("//Username").InnerText, Username, true) == 0 &&
                    string.Compare(XDoc.SelectSingleNode("//Domain").InnerText, Domain, true) == 0)
                {
                    return XDoc.SelectSingleNode("//Identifier").InnerText;
                }
            }

            return string.Empty;
        }

        public ProgramUser GetProgramUser(string UserIdentifier)
        {
            ProgramUser user = null;
            string filename = Config.ProgramUserFolder + "\\" + UserIdentifier + ".xml";

            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                user = new ProgramUser();
                XDoc.Load(filename);
            }

            return user;
        }

        public ProgramUser GetProgramUser(string Username, string Domain)
        {
            ProgramUser user = null;
            if (File.Exists(Config.ProgramUserFilename))
            {
                user = new ProgramUser();
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(Config.ProgramUserFilename);
                user.UserID = XDoc.SelectSingleNode("//Identifier").InnerText;
                user.UserName = XDoc.SelectSingleNode("//Username").InnerText;
                user.Domain = XDoc.SelectSingleNode("//Domain").InnerText;
                user.ModifiedBy = XDoc.SelectSingleNode("//ModifiedBy").InnerText;
                user.OldUsername = user.UserName;
                user.InstallAccountID = XDoc.SelectSingleNode("//AccountID").InnerText;
                user.InstallAccount = GetAccessAccount(user.InstallAccountID);
                user.Modified = ConvertFunctions.ConvertUTCToDateTime(XDoc.SelectSingleNode("//Modified").InnerText);
            }

            return user;
        }

        public string GetProgramUserIdentifier(string Username, string Domain)
        {
            if (Directory.Exists(Config.ProgramUserFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                // The first matching file wins. Directory.GetFiles gives no guaranteed order, so
                // if a user appears in more than one file, which one is returned is arbitrary.
                foreach (string filename in Directory.GetFiles(Config.ProgramUserFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    if (string.Compare(XDoc.SelectSingleNode("//Username").InnerText, Username, true) == 0 &&
                        string.Compare(XDoc.SelectSingleNode("//Domain").InnerText, Domain, true) == 0)
                    {
                        return XDoc.SelectSingleNode("//Identifier").InnerText;
                    }
                }

            }

            // An empty string, not null, when nothing matches.
            return string.Empty;
        }

        public bool SaveCurrentProgramUser(ProgramUser UserSettings)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            // Overwrites the current-user file in place, without a backup.
            using (XmlWriter XWriter = XmlWriter.Create(_Config.ProgramUserFilename, XWsettings))
            {
                XWriter.WriteStartElement("LMPUser");
                XWriter.WriteElementString("Version", _Config.CurrentVersion);
                XWriter.WriteElementString("Identifier", UserSettings.UserID);
                XWriter.WriteElementString("Username", UserSettings.UserName);
                XWriter.WriteElementString("Domain", UserSettings.Domain);
                XWriter.WriteElementString("LogName", UserSettings.LogName);
                XWriter.WriteElementString("AccountID", UserSettings.InstallAccountID);
                XWriter.WriteElementString("Modified", UserSettings.Modified.ToFileTimeUtc().ToString());
                XWriter.WriteElementString("ModifiedBy", UserSettings.ModifiedBy);
                XWriter.WriteEndElement();

                XWriter.Flush();
                XWriter.Close();
            }
            return true;
        }
        public bool SaveProgramUser(ProgramUser UserSettings)
        {
            XmlWriterSettings XWsettings;
            string filename = Config.ProgramUserFolder + "\\" + UserSettings.UserID + ".xml";
            BeginTransactionFile(filename);
            try
            {
                XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;

                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    XWriter.WriteStartElement("LMPUser");
                    XWriter.WriteElementString("Version", _Config.CurrentVersion);
                    XWriter.WriteElementString("Identifier", UserSettings.UserID);
                    XWriter.WriteElementString("Username", UserSettings.UserName);
                    XWriter.WriteElementString("Domain", UserSettings.Domain);
                    XWriter.WriteElementString("LogName", UserSettings.LogName);
                    XWriter.WriteElementString("AccountID", UserSettings.InstallAccountID);
                    XWriter.WriteElementString("Modified", UserSettings.Modified.ToFileTimeUtc().ToString());
                    XWriter.WriteElementString("ModifiedBy", UserSettings.ModifiedBy);
                    XWriter.WriteEndElement();

                    XWriter.Flush();
                    XWriter.Close();
                    // The user file is committed before the settings are saved. If
                    // SaveProgramSettings throws, the rollback below finds no backup and the new
                    // user file stays; only the settings file is restored, by SaveProgramSettings
                    // itself.
                    CommitTransactionFile(filename);

                    // Settings are written only when there is at least one, so an empty collection
                    // leaves the existing settings file untouched.
                    if (UserSettings.Settings != null && UserSettings.Settings.Count > 0)
                    {
                        SaveProgramSettings(UserSettings.Settings.Values.ToList(), UserSettings.UserID);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }
        }

        public bool SaveProgramUsersList(List<ProgramUser> Users)
        {
            // Replaces the whole folder, so users missing from the list are removed on commit.
            BeginTransaction(Config.ProgramUserFolder);
            try
            {
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                XmlWriter XWriter;
                foreach (ProgramUser user in Users)
                {
                    XWriter = XmlWriter.Create(Config.ProgramUserFolder + "\\" + user.UserID + ".xml", XWsettings);
                    user.WriteIntoXmlFile(_Config.CurrentVersion, XWriter);
                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransaction(Config.ProgramUserFolder);
            }
            catch (Exception)
            {
                RollbackData(Config.ProgramUserFolder);
                throw;
            }
            return true;
        }

        #endregion

        #region Saving
        public bool SaveComputersList(List<Computer> Computers)
        {
            // Replaces the whole folder, so computers missing from the list are removed on commit.
            BeginTransaction(Config.ComputersFolder);
            try
            {
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;

                XmlWriter XWriter;
                foreach (Computer computer in Computers)
                {
                    XWriter = XmlWriter.Create(Config.ComputersFolder + "\\" + 
                        computer.Identifier + ".xml", XWsettings);
                    computer.WriteIntoXmlFile(_Config.CurrentVersion, XWriter);
                    XWriter.Flush();
                    XWriter.Close();
                }
                CommitTransaction(Config.ComputersFolder);
            }
            catch (Exception)
            {
                RollbackData(Config.ComputersFolder);
                throw;
            }
            return true;
        }

        #endregion

        #region Logs
        public bool SaveLogEntry(LogEntry Log)
        {
            return true;
        }

        public bool DeleteLogEntries(int DaysAgo)
        {
            return true;
        }
        #endregion Logs
        #endregion "Public Functions"
    }
}
