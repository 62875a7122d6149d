/*
 * Stores and loads the program's data as XML files in folders and file names taken from a
 * Configuration: access accounts, favorite lists, infrastructure trees, printservers and their
 * printers, AD objects and permissions, program settings, departments, computers, program users,
 * log entries and licences. Most readers load one file per item and skip any whose Version element
 * differs from Config.CurrentVersion. Writers first move the old file, or the whole folder, into
 * Config.TempFolder; they delete that backup when the write succeeds, and when it fails they move
 * it back and rethrow. Many operations on a single item load every saved item, change the list in
 * memory and then rewrite the whole set. Two pieces of state are shared by all calls: a
 * Configuration created lazily, and a FunctionResult that records the last "not found".
 */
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
    /// Implements IDataOperations and IDisposable. An instance keeps only its Configuration and its
    /// last-error record between calls; every reader and writer opens and closes its files within a
    /// single call.
    /// </summary>
    internal class FileSystemOperations : IDataOperations, IDisposable
    {
        #region Configuration

        private Configuration _Config = null;

        /// <summary>
        /// Every folder, file name and the current version come from here. When the constructor was
        /// given no Configuration, a default one is created on first use and kept for the life of
        /// the instance.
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

        #region Last Error

        /// <summary>
        /// Files of the kinds that Configuration names no place for lie beside PrinterDriver.xml
        /// in the user data folder. Global program settings are kept under the owner "0".
        /// </summary>
        private const string AD_OBJECTS_FILE = "\\ADObjects.xml";
        /// <summary>
        /// Each name begins with a backslash because it is appended directly to
        /// Config.GetUserDataPath(), as in GetUserDataPath() + PERMISSIONS_FILE.
        /// </summary>
        private const string PERMISSIONS_FILE = "\\PrinterPermissions.xml";
        private const string TEMP_ITEMS_FILE = "\\TempItems.xml";
        private const string LICENSES_FILE = "\\Licenses.xml";
        /// <summary>
        /// Used as the UserID of the settings file, so global settings are read from and written to
        /// "0.xml" in ProgramSettingsFolder, next to each user's own settings file.
        /// </summary>
        private const string GLOBAL_SETTINGS_OWNER = "0";

        /// <summary>
        /// The error of the last call that failed without an exception (an item not found). Every
        /// other failure rolls back and rethrows.
        /// </summary>
        private FunctionResult _LastError = new FunctionResult();

        /// <summary>
        /// Returns the same instance every time. Only SetNotFound writes to it and no call clears
        /// it, so after a successful call it can still describe an earlier failure.
        /// </summary>
        public FunctionResult GetLastError()
        {
            return _LastError;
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
            // Replaces the lazy default. If null is passed, _Config stays null and the Config
            // property creates a default on first use.
            _Config = Config;
        }

        /// <summary>
        /// No file handles or other resources outlive a call, so there is nothing to release.
        /// </summary>
        void IDisposable.Dispose()
        {
        }


        #endregion Free

        #region "Helper"
        /// <summary>
        /// Computes the backup folder from the last path segment. For FolderPath
        /// "Data\FavoriteLists", GetDirectoryName gives "Data", the Replace leaves
        /// "\FavoriteLists", and dest becomes TempFolder + "\FavoriteLists". RollbackData and
        /// CommitTransaction repeat this calculation so that they find the same folder.
        /// </summary>
        private void BeginTransaction(string FolderPath)
        {
            string dest = Config.TempFolder + FolderPath.Replace(Path.GetDirectoryName(FolderPath),
                string.Empty);
            // A backup left over from an earlier run is removed, so the backup holds only the
            // files of this save.
            if (Directory.Exists(dest))
            {
                Directory.Delete(dest, true);
            }
            Directory.CreateDirectory(dest);
            // Moving the files out leaves FolderPath without them, so the save that follows writes a
            // complete new set. Anything not in the new list is gone once CommitTransaction
            // deletes the backup. Sub-folders (PublicFavoriteLists below FavoriteLists) hold
            // another set and stay where they are.
            foreach (string fileName in Directory.GetFiles(FolderPath))
            {
                // Moving, not copying, puts the old file out of the way of the writer and keeps it
                // intact for RollbackData until CommitTransaction removes it.
                File.Move(fileName, dest + Path.DirectorySeparatorChar +
                    Path.GetFileName(fileName));
            }
        }

        /// <summary>
        /// The backup is put directly in TempFolder under the file's name alone, without any folder
        /// part. CommitTransactionFile and RollbackDataFile look it up by that same name.
        /// </summary>
        private void BeginTransactionFile(string FilePath)
        {
            string dest = Config.TempFolder;
            // A file that does not exist yet gets no backup. The later commit then has nothing to
            // delete, and a rollback leaves whatever the failed write produced.
            if (!File.Exists(FilePath))
            {
                return;
            }

            // File.Move throws when TempFolder already holds a file of this name. Each backup
            // therefore has to be committed or rolled back before the same file name is saved
            // again.
            File.Move(FilePath, dest + Path.DirectorySeparatorChar +
                Path.GetFileName(FilePath));
        }

        /// <summary>
        /// Reverses BeginTransaction by moving the backed-up folders and files back under
        /// FolderPath, in place of the files that the failed save wrote. Does nothing when no
        /// backup exists, for example when BeginTransaction failed before creating it.
        /// </summary>
        private void RollbackData(string FolderPath)
        {
            // Uses the same path calculation as BeginTransaction, so it finds the backup folder
            // that BeginTransaction created for this FolderPath.
            string source = Config.TempFolder + FolderPath.Replace(Path.GetDirectoryName(FolderPath),
                string.Empty);
            if (!Directory.Exists(source))
            {
                return;
            }
            // The partly written new files are deleted first, so the moves below do not collide
            // with files of the same name.
            foreach (string fileName in Directory.GetFiles(FolderPath))
            {
                File.Delete(fileName);
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                // Each backed-up sub-folder is moved back by replacing the backup prefix with
                // FolderPath. For example, TempFolder + "\FavoriteLists\X" becomes FolderPath +
                // "\X".
                Directory.Move(folder, folder.Replace(source, FolderPath));
            }
            foreach (string fileName in Directory.GetFiles(source))
            {
                // The old files go back under their own names, which restores the folder to its
                // state before BeginTransaction.
                File.Move(fileName, FolderPath + Path.DirectorySeparatorChar +
                    Path.GetFileName(fileName));
            }
        }

        /// <summary>
        /// Puts back the copy that BeginTransactionFile placed in TempFolder, in place of the file
        /// that the failed save wrote. Returns without change when there was no original file.
        /// </summary>
        private void RollbackDataFile(string FilePath)
        {
            // The backup of a single file sits directly in TempFolder, as BeginTransactionFile put
            // it there.
            string source = Config.TempFolder;
            if (!File.Exists(source + Path.DirectorySeparatorChar + Path.GetFileName(FilePath)))
            {
                return;
            }

            // The file written by the failed save is deleted first so that the move can take its
            // name. File.Delete does nothing when that file was never created.
            File.Delete(FilePath);
            File.Move(source + Path.DirectorySeparatorChar + Path.GetFileName(FilePath),
                FilePath);
        }

        /// <summary>
        /// Deleting the backup folder makes the new set of files final. If no backup exists,
        /// nothing happens.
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

        /// <summary>
        /// Builds the same backup path that BeginTransactionFile used and deletes it, so the newly
        /// written file stays.
        /// </summary>
        private void CommitTransactionFile(string FilePath)
        {
            string transaction = Config.TempFolder + Path.DirectorySeparatorChar + Path.GetFileName(FilePath);
            if (File.Exists(transaction))
            {
                File.Delete(transaction);
            }
        }

        /// <summary>
        /// Loads a data file and returns it only when its Version is the current one, so that a
        /// missing file and a file of another version both give null, as the readers above skip
        /// such files.
        /// </summary>
        private XmlDocument LoadDataFile(string FilePath)
        {
            if (!File.Exists(FilePath))
            {
                return null;
            }
            XmlDocument XDoc = new XmlDocument();
            // With a null resolver, loading fetches no external resources such as DTDs or entity
            // files.
            XDoc.XmlResolver = null;
            XDoc.Load(FilePath);
            // The first Version element in document order decides, wherever it sits in the tree.
            XmlNode NVersion = XDoc.SelectSingleNode("//Version");
            if (NVersion == null || NVersion.InnerText != Config.CurrentVersion)
            {
                return null;
            }
            return XDoc;
        }

        /// <summary>
        /// Writes one indented file inside a file transaction: when writing fails, the old file
        /// is restored and the exception rethrown.
        /// </summary>
        private bool WriteDataFile(string FilePath, Action<XmlWriter> Write)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            // Called before the try block. If moving the old file fails, nothing has been written
            // yet, so there is nothing to roll back and the exception simply propagates.
            BeginTransactionFile(FilePath);
            try
            {
                using (XmlWriter XWriter = XmlWriter.Create(FilePath, XWsettings))
                {
                    // The callback writes the entire content, including the root and Version
                    // elements when the caller needs them.
                    Write(XWriter);
                    XWriter.Flush();
                    XWriter.Close();
                }
                // The backup is dropped only after the writer has been disposed and the file
                // closed.
                CommitTransactionFile(FilePath);
            }
            catch (Exception)
            {
                RollbackDataFile(FilePath);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Changes a file that holds records: loads it (or starts one with only its Version when
        /// it is missing or of another version), lets Change edit the document and writes it
        /// back. When Change returns false the file stays as it was.
        /// </summary>
        private bool ChangeDataFile(string FilePath, string RootName, Func<XmlDocument, bool> Change)
        {
            // If the file is missing or has another version, it is not merged. The new document
            // holds only the Version element plus whatever Change adds, and writing it replaces
            // the old file.
            XmlDocument XDoc = LoadDataFile(FilePath);
            if (XDoc == null)
            {
                XDoc = new XmlDocument();
                XDoc.AppendChild(XDoc.CreateElement(RootName));
                // A new Version element with the current version lets LoadDataFile accept the file
                // on the next read.
                XDoc.DocumentElement.AppendChild(XDoc.CreateElement("Version")).InnerText = Config.CurrentVersion;
            }
            // When Change returns false, nothing is written and the file on disk stays as it was.
            if (!Change(XDoc))
            {
                return false;
            }
            // Save goes through the indented writer that WriteDataFile creates, inside its file
            // transaction.
            return WriteDataFile(FilePath, XWriter => XDoc.Save(XWriter));
        }

        /// <summary>
        /// Appends a record with one child element per name and value: ("Item", "Key", "1")
        /// gives &lt;Item&gt;&lt;Key&gt;1&lt;/Key&gt;&lt;/Item&gt;.
        /// </summary>
        private void AppendRecord(XmlNode Parent, string Name, params string[] NamesAndValues)
        {
            XmlElement Record = Parent.OwnerDocument.CreateElement(Name);
            // NamesAndValues has to hold pairs. With an odd count, NamesAndValues[i + 1] goes past
            // the end of the array on the last name and throws.
            for (int i = 0; i < NamesAndValues.Length; i += 2)
            {
                Record.AppendChild(Parent.OwnerDocument.CreateElement(NamesAndValues[i])).InnerText = NamesAndValues[i + 1];
            }
            Parent.AppendChild(Record);
        }

        /// <summary>
        /// Removes every node that XPath selects and returns how many there were.
        /// </summary>
        private int RemoveNodes(XmlDocument XDoc, string XPath)
        {
            // All selected nodes are collected into a list first, so the removals happen only
            // after the selection is complete.
            List<XmlNode> Nodes = XDoc.SelectNodes(XPath).Cast<XmlNode>().ToList();
            foreach (XmlNode Node in Nodes)
            {
                Node.ParentNode.RemoveChild(Node);
            }
            return Nodes.Count;
        }

        /// <summary>
        /// Deleting a file that does not exist counts as done.
        /// </summary>
        private bool DeleteDataFile(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
            return true;
        }

        /// <summary>
        /// Keeps "not found" for GetLastError and returns false.
        /// </summary>
        private bool SetNotFound(string Identifier)
        {
            _LastError.Result = FunctionResults.ObjectNotFound;
            // For identifier "abc" the message reads "ObjectNotFound: abc". The stack trace is
            // cleared because no exception caused this error.
            _LastError.ErrorMessage = FunctionResults.ObjectNotFound.ToString() + ": " + Identifier;
            _LastError.ErrorStackTrace = string.Empty;
            return false;
        }

        /// <summary>
        /// The first item that Match accepts; null, kept as "not found" for GetLastError, when
        /// there is none.
        /// </summary>
        private T FindItem<T>(List<T> Items, Predicate<T> Match, string Identifier) where T : class
        {
            // List.Find returns null for a class type when nothing matches, which is why T is
            // limited to classes.
            T Item = Items.Find(Match);
            if (Item == null)
            {
                SetNotFound(Identifier);
            }
            return Item;
        }

        /// <summary>
        /// Names and identifiers match without regard to case, as in GetPrintersFromFavoriteList.
        /// </summary>
        private static bool IsSame(string First, string Second)
        {
            // string.Compare with ignoreCase true compares using the current culture. Two nulls
            // count as the same; null and any string do not.
            return string.Compare(First, Second, true) == 0;
        }
        #endregion
        #region "Public Functions"

        #region Access Accounts

        public List<AccessAccount> GetAccessAccounts()
        {
            // Returns null when the folder does not exist, and an empty list when the folder holds
            // no file of the current version.
            if (Directory.Exists(Config.AccessAccountsFolder))
            {
                List<AccessAccount> Accounts = new List<AccessAccount>();
                // One account object is reused for every file: it is filled from the file, and its
                // Copy is what goes into the list.
                AccessAccount account = new AccessAccount();
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                foreach (string filename in Directory.GetFiles(Config.AccessAccountsFolder, "*.xml"))
                {
                    // Load replaces the document's whole content, so the one XmlDocument can be
                    // reused for each file.
                    XDoc.Load(filename);

                    XmlNode NVersion = XDoc.SelectSingleNode("//Version");
                    // Files of another version, or without a Version element, are skipped without
                    // notice.
                    if (NVersion != null && NVersion.InnerText == Config.CurrentVersion)
                    {
                        account.ReadFromXml(XDoc.DocumentElement);
                        Accounts.Add(account.Copy());
                    }
                }

                return Accounts;
            }

            return null;
        }

        public AccessAccount GetAccessAccount(string AccountIdentifier)
        {
            // Never returns null. A blank identifier, a missing file and a file of another version
            // all give this new, unfilled account.
            AccessAccount account = new AccessAccount();
            if (string.IsNullOrWhiteSpace(AccountIdentifier))
            {
                return account;
            }

            // One file per account, named by its Identifier, for example
            // "<AccessAccountsFolder>\abc.xml".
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
            if (AccountObject == null)
            {
                return false;
            }

            // The file name is the account Identifier; a new account gets its key here.
            if (string.IsNullOrWhiteSpace(AccountObject.Identifier))
                AccountObject.CreateKey();
            // The path is built only after the key exists, so a new account is written under its
            // new Identifier.
            string filename = Config.AccessAccountsFolder + "\\" + AccountObject.Identifier + ".xml";

            try
            {
                // Called inside the try block, so if the move fails, RollbackDataFile runs; it
                // finds no backup and returns without change.
                BeginTransactionFile(filename);
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;

                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    // The account writes its own elements, including the Version that
                    // GetAccessAccount checks.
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

        /// <summary>
        /// Always true, since DeleteDataFile treats a missing file as already deleted.
        /// </summary>
        public bool DeleteAccessAccount(string AccountIdentifier)
        {
            return DeleteDataFile(Config.AccessAccountsFolder + "\\" + AccountIdentifier + ".xml");
        }

        public bool DeleteAccessAccount(AccessAccount AccountObject)
        {
            // Uses only the Identifier, so an account object whose Identifier is blank points at a
            // file with no name before ".xml".
            return DeleteAccessAccount(AccountObject.Identifier);
        }

        /// <summary>
        /// The identifier of the account with this display name; empty when there is none.
        /// </summary>
        public string GetAccessAccountIdentifierByName(string Name)
        {
            // The first account whose ItemName matches without regard to case wins, in the order
            // Directory.GetFiles returns the files.
            AccessAccount account = GetAccessAccounts().Find(a => IsSame(a.ItemName, Name));
            return account == null ? string.Empty : account.Identifier;
        }
        #endregion

        #region Favorite Lists

        public List<FavoriteList> GetAllFavoriteLists(string UserID)
        {
            List<FavoriteList> Lists = null;
            if (Directory.Exists(Config.FavoriteListFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XmlNode root;
                ListTypes type;

                // One FavoriteList is reused for every file: Clear resets it, the fields are
                // filled, and its Copy goes into the list.
                FavoriteList flist = new FavoriteList();
                Lists = new List<FavoriteList>();

                foreach (string filename in Directory.GetFiles(Config.FavoriteListFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    root = XDoc.SelectSingleNode("//Version");
                    if (root != null && root.InnerText == Config.CurrentVersion)
                    {
                        flist.Clear();
                        flist.MyType = ItemTypes.FavoriteList;
                        // Each element read here must exist. If one is missing, SelectSingleNode
                        // returns null and reading InnerText throws.
                        flist.Identifier = XDoc.SelectSingleNode("//Identifier").InnerText;
                        flist.ItemName = XDoc.SelectSingleNode("//ListName").InnerText;
                        flist.SavedName = flist.ItemName;
                        flist.Description = XDoc.SelectSingleNode("//Description").InnerText;
                        // If the text does not parse, TryParse sets type to the enum's default
                        // value, and the list gets that ListType.
                        Enum.TryParse<ListTypes>(XDoc.SelectSingleNode("//ListType").InnerText, out type);
                        flist.ListType = type;
                        // Convert.ToBoolean accepts the "True" and "False" that bool.ToString
                        // writes when the list is saved.
                        flist.IsActive = Convert.ToBoolean(XDoc.SelectSingleNode("//ActiveList").InnerText);
                        flist.ListOwnerID = XDoc.SelectSingleNode("//OwnerID").InnerText;
                        flist.ListOwnerDisplayname = XDoc.SelectSingleNode("//Owner").InnerText;
                        // Modified is stored as the number that ToFileTimeUtc gives, and it is
                        // converted back here.
                        flist.Modified = ConvertFunctions.ConvertUTCToDateTime(XDoc.SelectSingleNode("//Modified").InnerText);
                        flist.ModifiedBy = XDoc.SelectSingleNode("//ModifiedBy").InnerText;

                        // The printers are resolved separately for each list, so every list read
                        // scans the list folders again and loads printserver files.
                        flist.Printers = GetPrintersFromFavoriteList(flist.Identifier);

                        Lists.Add(flist.Copy());
                    }

                }
            }

            // Null when FavoriteListFolder does not exist; otherwise a list, which may be empty.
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

                // Reads PublicFavoriteListFolder, which SaveAllPublicFavoriteList fills with files
                // named by the list's Identifier. Apart from that, the layout and the steps are
                // the same as for the private lists.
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

        public List<FavoritePrinter> GetPrintersFromFavoriteList(string ListIdentifier)
        {
            List<FavoritePrinter> Printers = null;
            string filename = string.Empty;
            XmlDocument XDoc = new XmlDocument();
            XDoc.XmlResolver = null;
            XmlNode NResult = null;
            // The private folder's files come before the public folder's, and the loop stops at
            // the first match. A private and a public list with the same identifier therefore
            // resolve to the private one.
            foreach (string file in Directory.GetFiles(Config.FavoriteListFolder, "*.xml").Concat(
                Directory.GetFiles(Config.PublicFavoriteListFolder, "*.xml")))
            {
                XDoc.Load(file);
                NResult = XDoc.SelectSingleNode("//Version");
                if (NResult != null && NResult.InnerText == Config.CurrentVersion)
                {
                    NResult = XDoc.SelectSingleNode("//Identifier");
                    if (NResult != null)
                    {
                        // The identifier is compared without regard to case, matching IsSame.
                        if (string.Compare(NResult.InnerText, ListIdentifier, true) == 0)
                        {
                            filename = file;
                            break;
                        }
                    }
                }
            }
            // Returns null when no list with this identifier is found. A list that is found but
            // has no resolvable printers gives an empty list.
            if(string.IsNullOrWhiteSpace(filename))
            {
                return Printers;
            }
            XmlDocument XdocPs = new XmlDocument();
            XdocPs.XmlResolver = null;
            FavoritePrinter FP;
            PrinterObject printer = new PrinterObject();
            Printers = new List<FavoritePrinter>();
            // Reloads the matched file. Because of the break, XDoc already holds it, so the load
            // gives the same content.
            XDoc.Load(filename);

            bool def;

            foreach (XmlNode NP in XDoc.SelectNodes("//ListPrinter/Printer"))
            {
                // Reset for each entry, so a node found for an earlier printer is never reused for
                // this one.
                NResult = null;
                // Each list entry names its printserver. With PrintserverIdentifier "7", the
                // printer is looked up in "PS_7.xml" in PrinterFolder, the file that
                // SavePrinterList writes.
                if (File.Exists(Config.PrinterFolder + "\\PS_" + NP.SelectSingleNode("PrintserverIdentifier").InnerText + ".xml"))
                {
                    XdocPs.Load(Config.PrinterFolder + "\\PS_" + NP.SelectSingleNode("PrintserverIdentifier").InnerText + ".xml");
                    if (!string.IsNullOrWhiteSpace(NP.SelectSingleNode("Identifier").InnerText))
                    {
                        // The identifier is compared as text, so GUIDs match as well as numbers.
                        // The "/.." step climbs from Properties to the enclosing Device.
                        NResult = XdocPs.SelectSingleNode("//Device/Properties[ID='" + NP.SelectSingleNode("Identifier").InnerText + "']/..");
                    }
                }
                // An entry is left out when its printserver file is missing, when its Identifier
                // is blank, or when no Device matches.
                if (NResult != null)
                {
                    printer.Clear();
                    printer.ReadFromXml(NResult);
                    // Printers that the printserver file marks as removed stay saved in the list
                    // but are not returned.
                    if (!printer.IsRemoved)
                    {
                        // CopyTo turns the printer read from the server file into a
                        // FavoritePrinter. The list-specific fields then come from the list entry
                        // itself.
                        FP = printer.CopyTo();
                        // Text that does not parse as a boolean leaves def false, so the printer
                        // is not the default.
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
                // Called inside the try block, so a failure here still reaches RollbackData, which
                // returns early when no backup folder was made.
                BeginTransaction(Config.FavoriteListFolder);
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (FavoriteList FList in FavoriteListObjects)
                {
                    // One file per list, named by the list's ItemName. Because BeginTransaction
                    // has emptied the folder, any list missing from FavoriteListObjects ends up
                    // deleted.
                    using (XmlWriter XWriter = XmlWriter.Create(Config.FavoriteListFolder + "\\" +
                        FList.ItemName + ".xml", XWsettings))
                    {
                        XWriter.WriteStartElement("FavoriteList");
                        // Version comes first so that the readers accept the file.
                        XWriter.WriteElementString("Version", _Config.CurrentVersion);
                        XWriter.WriteElementString("Identifier", FList.Identifier);
                        XWriter.WriteElementString("ListName", FList.ItemName);
                        XWriter.WriteElementString("Description", FList.Description);
                        XWriter.WriteElementString("ListType", FList.ListType.ToString());
                        XWriter.WriteElementString("ActiveList", FList.IsActive.ToString());
                        XWriter.WriteElementString("OwnerID", FList.ListOwnerID.ToString());
                        XWriter.WriteElementString("Owner", FList.ListOwnerDisplayname.ToString());
                        // Written as the number from ToFileTimeUtc, which the readers turn back
                        // with ConvertUTCToDateTime.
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
                            // A public list entry without a printserver gets "0". The value is
                            // also set on the caller's FavoritePrinter object, not only in the
                            // file.
                            if (FList.ListType == ListTypes.PublicList &&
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
                // Runs only after every file was written. An exception before this point restores
                // the old folder content through RollbackData.
                CommitTransaction(Config.FavoriteListFolder);
                result = true;
            }
            catch (Exception)
            {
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
                    // Public lists are named by Identifier rather than ItemName. Otherwise the
                    // file has the same layout as a private list.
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
                            if (FList.ListType == ListTypes.PublicList &&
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

        /// <summary>
        /// The private and the public lists together.
        /// </summary>
        private List<FavoriteList> GetAllLists()
        {
            // Each call reads both folders again and resolves every list's printers, so callers
            // that search by identifier or name pay for a full read.
            return GetAllFavoriteLists(null).Concat(GetAllPublicFavoriteLists()).ToList();
        }

        public FavoriteList GetFavoriteList(string FavoriteListIdentifier)
        {
            // On a miss, FindItem stores "not found" for this identifier and returns null.
            return FindItem(GetAllLists(), l => IsSame(l.Identifier, FavoriteListIdentifier), FavoriteListIdentifier);
        }

        /// <summary>
        /// The identifier of the user's list with this name; empty when there is none.
        /// </summary>
        public string GetListIdentifierByName(string ListName, string UserID)
        {
            // Both the name and the owner have to match, each without regard to case. The first
            // match across private and public lists wins.
            FavoriteList FList = GetAllLists().Find(l => IsSame(l.ItemName, ListName) && IsSame(l.ListOwnerID, UserID));
            return FList == null ? string.Empty : FList.Identifier;
        }

        /// <summary>
        /// The user's list of local printers; an empty list without identifier when there is none.
        /// </summary>
        public FavoriteList GetLocalPrintersFavoriteList(string UserID)
        {
            // Only the first LocalList owned by this user counts. Callers tell "none" apart by the
            // returned list's blank Identifier, as GetLocalPrinter does.
            return GetAllFavoriteLists(UserID).Find(l => l.ListType == ListTypes.LocalList &&
                IsSame(l.ListOwnerID, UserID)) ?? new FavoriteList();
        }

        public bool SaveFavoriteList(FavoriteList FavoriteListObject)
        {
            return ReplaceFavoriteList(FavoriteListObject, true);
        }

        public bool DeleteFavoriteList(FavoriteList FavoriteListObject)
        {
            return ReplaceFavoriteList(FavoriteListObject, false);
        }

        /// <summary>
        /// Saves the public or the private lists again, with this list in place of its saved
        /// version (Keep) or without it. A list without an identifier gets one.
        /// </summary>
        private bool ReplaceFavoriteList(FavoriteList FavoriteListObject, bool Keep)
        {
            // The key is created before the removal below, so a new list matches no saved one and
            // is simply appended.
            if (string.IsNullOrWhiteSpace(FavoriteListObject.Identifier))
            {
                FavoriteListObject.CreateKey();
            }
            // ListType alone decides which folder is read and rewritten.
            bool IsPublic = FavoriteListObject.ListType == ListTypes.PublicList;
            List<FavoriteList> Lists = IsPublic ? GetAllPublicFavoriteLists() :
                GetAllFavoriteLists(FavoriteListObject.ListOwnerID);
            // Removes the saved version of this list by identifier, without regard to case.
            Lists.RemoveAll(l => IsSame(l.Identifier, FavoriteListObject.Identifier));
            if (Keep)
            {
                Lists.Add(FavoriteListObject);
            }
            // The whole folder of that type is written again through the folder transaction.
            return IsPublic ? SaveAllPublicFavoriteList(Lists) : SaveAllFavoriteList(Lists);
        }

        /// <summary>
        /// Loads the list, lets Change edit it and saves it; false when the list is not found.
        /// </summary>
        private bool ChangeFavoriteList(string ListIdentifier, Action<FavoriteList> Change)
        {
            // On a miss, GetFavoriteList has already stored "not found", which GetLastError then
            // reports.
            FavoriteList FList = GetFavoriteList(ListIdentifier);
            if (FList == null)
            {
                return false;
            }
            Change(FList);
            // Saves through SaveFavoriteList, which rewrites every list of the same type.
            return SaveFavoriteList(FList);
        }

        public bool AssignPrinter2FavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            // GetPrinter stores "not found" on a miss, so a false result here can be explained
            // through GetLastError.
            PrinterObject Printer = GetPrinter(PrinterIdentifier);
            if (Printer == null)
            {
                return false;
            }
            return ChangeFavoriteList(ListIdentifier, FList =>
            {
                // Any earlier entry for this printer is removed first, so assigning the same
                // printer twice leaves a single entry.
                FList.Printers.RemoveAll(p => IsSame(p.Identifier, PrinterIdentifier));
                // The entry takes the printer's current data through CopyTo.
                FList.Printers.Add(Printer.CopyTo());
            });
        }

        public bool UnAssignPrinterFromFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            // Note the order: this method takes the printer first, and DeleteFavoritePrinter takes
            // the list first.
            return DeleteFavoritePrinter(ListIdentifier, PrinterIdentifier);
        }

        public bool DeleteFavoritePrinter(string FavoriteListIdentifier, string PrinterIdentifier)
        {
            return ChangeFavoriteList(FavoriteListIdentifier, FList =>
                FList.Printers.RemoveAll(p => IsSame(p.Identifier, PrinterIdentifier)));
        }

        public bool DeleteFavoritePrinterInAllLists(string PrinterIdentifier)
        {
            // Each changed list is saved on its own. A failure partway through throws and leaves
            // the lists saved before it changed.
            foreach (FavoriteList FList in GetAllLists())
            {
                if (FList.Printers.RemoveAll(p => IsSame(p.Identifier, PrinterIdentifier)) > 0)
                {
                    SaveFavoriteList(FList);
                }
            }
            // Returns true once the loop has finished; a failed save shows up as an exception, not
            // as false.
            return true;
        }

        public bool ClearDefaultPrinterInFavoriteList(string ListIdentifier)
        {
            // Passing null makes IsSame false for every printer with a non-null identifier, so
            // every such flag is cleared.
            return SetPrinterToDefaultInFavoriteList(null, ListIdentifier);
        }

        /// <summary>
        /// Makes this printer the list's only default printer; null leaves the list without one.
        /// </summary>
        public bool SetPrinterToDefaultInFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            // For printers A, B and C and identifier "b", B gets true and A and C get false,
            // because the comparison ignores case.
            return ChangeFavoriteList(ListIdentifier, FList => FList.Printers.ForEach(p =>
                p.IsDefaultPrinter = IsSame(p.Identifier, PrinterIdentifier)));
        }

        #endregion

        #region Infrastructure

        public List<InfrastructureObject> GetAllInfrastructureObjects()
        {
            List<InfrastructureObject> InfrastructureObjects = null;
            // One object is reused: Clear, then ReadFromXml, and its Copy is added to the list.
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
                        // A file without a Childs element is skipped completely, including its
                        // root object.
                        NResult = XDoc.SelectSingleNode("//Childs");
                        if (NResult != null)
                        {
                            io.Clear();
                            // The document element is the tree's root object;
                            // SaveInfrastructureTree writes one file per root.
                            io.ReadFromXml(XDoc.DocumentElement);
                            InfrastructureObjects.Add(io.Copy());
                            // "//Childs/Child" selects children at every depth, so the whole tree
                            // comes out as a flat list that follows the root in document order.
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
            // Null when InfrastructureFolder does not exist.
            return InfrastructureObjects;
        }

        public Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration()
        {
            Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> Conf =
                new Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>>();
            // The same configuration file that SaveInfrastructureObjectConfiguration writes.
            string filename = Config.InfrastructureConfigurationFilename;
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(filename);
                XmlNode NResult = XDoc.SelectSingleNode("//Version");
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    // Returns an empty dictionary, not null, when the file has another version or
                    // no Version element; the same holds when the file is missing.
                    return Conf;
                }
                ItemTypes type;
                ItemTypes childtype;
                foreach (XmlNode Node in XDoc.SelectNodes("//Objects/Object"))
                {
                    // ObjectType is saved as a number, which Enum.TryParse accepts. Text that does
                    // not parse skips the whole Object together with its children.
                    if (Enum.TryParse<ItemTypes>(Node.SelectSingleNode("ObjectType").InnerText, out type))
                    {
                        // Object elements of the same type are merged into one list of child
                        // types.
                        if (!Conf.ContainsKey(type))
                        {
                            Conf.Add(type, new List<KeyValuePair<ItemTypes, string>>());
                        }

                        foreach (XmlNode NChild in Node.SelectNodes("ObjectChilds/ObjectChild"))
                        {
                            if (Enum.TryParse<ItemTypes>(NChild.SelectSingleNode("ObjectType").InnerText, out childtype))
                            {
                                // Only the child's type is kept; the string part of each pair is
                                // always empty.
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
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    return null;
                }
                // The predicate compares ObjectType as a number. Type 5 builds "[ObjectType=5]",
                // which matches the "5" that the save writes.
                NResult = XDoc.SelectSingleNode("//Objects/Object[ObjectType=" + ((int)ObjectType).ToString("d") + "]");
                if (NResult == null)
                {
                    return null;
                }
                InfrastructureObjectType iobject = new InfrastructureObjectType();
                int iResult;

                // If ObjectType is not an integer, an InfrastructureObjectType with all fields at
                // their defaults is returned.
                if (int.TryParse(NResult.SelectSingleNode("ObjectType").InnerText, out iResult))
                {
                    bool.TryParse(NResult.SelectSingleNode("IsEnabled").InnerText, out iobject.IsEnabled);
                    // A disabled type is returned with IsEnabled false and every other field left
                    // at its default.
                    if (iobject.IsEnabled)
                    {
                        bool.TryParse(NResult.SelectSingleNode("CanContainPrinters").InnerText, out iobject.CanContainPrinters);
                        bool.TryParse(NResult.SelectSingleNode("CanContainsComputer").InnerText, out iobject.CanContainsComputer);
                        bool.TryParse(NResult.SelectSingleNode("IsCustom").InnerText, out iobject.IsCustom);
                        bool.TryParse(NResult.SelectSingleNode("GlobalUniqueName").InnerText, out iobject.GlobalUniqueName);
                        iobject.ObjectName = NResult.SelectSingleNode("ObjectName").InnerText;
                        // Numbers from 100000 upward are custom types and all map to
                        // IsCustom. For example, 100003 becomes IsCustom, while 5
                        // parses to its own member.
                        if (iResult >= 100000)
                        {
                            iobject.ObjectType = ItemTypes.IsCustom;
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
                // One object is reused. Clear resets it for each element, and its Copy goes into
                // the dictionary.
                InfrastructureObjectType iobject = new InfrastructureObjectType();

                foreach (XmlNode Node in doc.SelectNodes("//Objects/Object"))
                {
                    // Objects whose ObjectType is not an integer are skipped.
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
                                iobject.ObjectType = ItemTypes.IsCustom;
                            }
                            else
                            {
                                Enum.TryParse<ItemTypes>(Node.SelectSingleNode("ObjectType").InnerText, out iobject.ObjectType);
                            }
                            // Only enabled types are added. Dictionary.Add throws on a repeated
                            // key, and every number at or above 100000 maps to IsCustom, so
                            // a file with two enabled custom types makes this throw.
                            Objects.Add(iobject.ObjectType, iobject.Copy());
                        }
                    }
                }
            }
            return Objects;
        }

        public bool SaveInfrastructureTree(List<InfrastructureObject> InfrastructureObjectList)
        {
            bool Result = false;
            // Called before the try block, so if the backup itself fails, the exception propagates
            // without RollbackData.
            BeginTransaction(Config.InfrastructureFolder);
            try
            {
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (InfrastructureObject IObject in InfrastructureObjectList)
                {
                    // One file per root object, named by its ItemName, in a folder that
                    // BeginTransaction has emptied. A root that is not in the list is therefore
                    // deleted.
                    using (XmlWriter XWriter = XmlWriter.Create(Config.InfrastructureFolder + "\\" +
                        IObject.ItemName + ".xml", XWsettings))
                    {
                        XWriter.WriteStartElement("Infrastructure");
                        XWriter.WriteElementString("Version", Config.CurrentVersion);
                        XWriter.WriteElementString("Identifier", IObject.Identifier);
                        XWriter.WriteElementString("Name", IObject.ItemName);
                        XWriter.WriteElementString("Description", IObject.Description);
                        // The type is written twice: as a number and as the enum name.
                        XWriter.WriteElementString("Type", ((int)IObject.MyType).ToString("d"));
                        XWriter.WriteElementString("TypeName", IObject.MyType.ToString());
                        XWriter.WriteElementString("Modified", IObject.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", IObject.ModifiedBy);
                        // Roots get an empty PrinterObjects element. Only children, written by
                        // WriteInfrastructureTags, list the printers from the Inf_ files.
                        XWriter.WriteElementString("PrinterObjects", string.Empty);
                        XWriter.WriteStartElement("Childs");
                        if (IObject.Childs != null)
                        {
                            foreach (InfrastructureObject IChild in IObject.Childs)
                            {
                                // Children are written recursively, nested inside their parent's
                                // Childs element.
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
                Result = true;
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

            // Called outside the try block; a failed backup propagates before anything has been
            // written.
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
                    // Only the values are written. When the file is read back, the saved
                    // ObjectType becomes the key again.
                    foreach (InfrastructureObjectType Parent in Objects.Values)
                    {
                        XWriter.WriteStartElement("Object");
                        XWriter.WriteElementString("CanContainPrinters", Parent.CanContainPrinters.ToString());
                        XWriter.WriteElementString("CanContainsComputer", Parent.CanContainsComputer.ToString());
                        XWriter.WriteElementString("GlobalUniqueName", Parent.GlobalUniqueName.ToString());
                        XWriter.WriteElementString("IsCustom", Parent.IsCustom.ToString());
                        XWriter.WriteElementString("IsEnabled", Parent.IsEnabled.ToString());
                        XWriter.WriteElementString("ObjectName", Parent.ObjectName);
                        // Saved as a number, which the numeric predicate in
                        // GetInfrastructureObjectType relies on.
                        XWriter.WriteElementString("ObjectType", ((int)Parent.ObjectType).ToString("d"));
                        XWriter.WriteStartElement("ObjectChilds");
                        // A type without a Childs dictionary gets an empty ObjectChilds element.
                        if (Parent.Childs != null)
                        {
                            foreach (InfrastructureObjectType Child in Parent.Childs.Values)
                            {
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
                Result = true;
            }
            catch (Exception)
            {
                RollbackDataFile(filename);
                throw;
            }

            return Result;
        }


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
            // Collects the printers that SavePrinterList assigned to this object, one file per
            // printserver. For identifier "12", the pattern matches files such as
            // "Inf_12-PS_3.xml".
            foreach (string Printers in Directory.GetFiles(Config.PrinterFolder,
                "Inf_" + InfObject.Identifier + "-PS_*.xml"))
            {
                XPrinterDoc.Load(Printers);
                if (XPrinterDoc.SelectNodes("//Printer") != null)
                {
                    foreach (XmlNode XPrinter in XPrinterDoc.SelectNodes("//Printer"))
                    {
                        XWriter.WriteStartElement("Printer");
                        // The element names change here: an Inf_ file's Identifier and Name become
                        // PrinterIdentifier and PrinterName inside the tree file.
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
                    // Recurses into the children; the nesting depth of the XML follows the depth
                    // of the tree.
                    WriteInfrastructureTags(XWriter, IChild);
                }
            }
            XWriter.WriteEndElement();
            XWriter.WriteEndElement();
        }

        public InfrastructureObject GetInfrastructureObject(string ObjectIdentifier)
        {
            // Searches the flat list from GetAllInfrastructureObjects and stores "not found" on a
            // miss.
            return FindItem(GetAllInfrastructureObjects(), o => IsSame(o.Identifier, ObjectIdentifier), ObjectIdentifier);
        }

        public string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type)
        {
            return GetInfrastructureObjectIdentifierByName(Name, Type, null);
        }

        /// <summary>
        /// A null ParentObjectIdentifier matches any parent. Empty when no object matches.
        /// </summary>
        public string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type, string ParentObjectIdentifier)
        {
            // Name is compared without regard to case, Type must be equal, and the parent must
            // match when one is given. The first match wins.
            InfrastructureObject IObject = GetAllInfrastructureObjects().Find(o => IsSame(o.ItemName, Name) &&
                o.MyType == Type && (ParentObjectIdentifier == null || IsSame(o.ParentIdentifier, ParentObjectIdentifier)));
            return IObject == null ? string.Empty : IObject.Identifier;
        }

        /// <summary>
        /// The names from the root down to the object, joined by "\": "Site\Building\Floor".
        /// </summary>
        public string GetInfrastructurePath(string ObjectIdentifier)
        {
            List<InfrastructureObject> Objects = GetAllInfrastructureObjects();
            string path = string.Empty;
            InfrastructureObject IObject = Objects.Find(o => IsSame(o.Identifier, ObjectIdentifier));
            // Climbs parent by parent and stops at the first identifier with no saved object,
            // normally the root's blank parent.
            while (IObject != null)
            {
                // Each ancestor's name is put in front. An identifier that matches nothing gives
                // an empty path.
                path = string.IsNullOrEmpty(path) ? IObject.ItemName : IObject.ItemName + "\\" + path;
                // The parent's identifier is taken before IObject is replaced by the parent
                // object.
                string ParentIdentifier = IObject.ParentIdentifier;
                IObject = Objects.Find(o => IsSame(o.Identifier, ParentIdentifier));
            }
            return path;
        }

        public bool SaveInfrastructureObject(InfrastructureObject InfrastructureObject)
        {
            return SaveInfrastructureObjectList(new List<InfrastructureObject> { InfrastructureObject });
        }

        /// <summary>
        /// Puts each object in place of its saved version, below NewParentIdentifier when it is
        /// moved, and saves the whole tree again.
        /// </summary>
        public bool SaveInfrastructureObjectList(List<InfrastructureObject> Objects)
        {
            List<InfrastructureObject> AllObjects = GetAllInfrastructureObjects();
            foreach (InfrastructureObject IObject in Objects)
            {
                // A blank NewParentIdentifier keeps the current parent; any other value moves the
                // object below that parent.
                if (!string.IsNullOrWhiteSpace(IObject.NewParentIdentifier))
                {
                    IObject.ParentIdentifier = IObject.NewParentIdentifier;
                }
                // The saved version is replaced by this object, matched by identifier without
                // regard to case.
                AllObjects.RemoveAll(o => IsSame(o.Identifier, IObject.Identifier));
                AllObjects.Add(IObject);
            }
            // The whole tree is rebuilt and written, even when only one object changed.
            return SaveInfrastructureObjects(AllObjects);
        }

        /// <summary>
        /// Its children, which then hang below no saved object, go with it.
        /// </summary>
        public bool DeleteInfrastructureObject(string ObjectIdentifier)
        {
            List<InfrastructureObject> AllObjects = GetAllInfrastructureObjects();
            // Removes only the object itself. Because its children point to a parent that is no
            // longer in the list, the rebuild below leaves them out.
            AllObjects.RemoveAll(o => IsSame(o.Identifier, ObjectIdentifier));
            return SaveInfrastructureObjects(AllObjects);
        }

        /// <summary>
        /// Builds the tree from a flat list such as GetAllInfrastructureObjects returns (children
        /// found by ParentIdentifier) and saves it with SaveInfrastructureTree.
        /// </summary>
        private bool SaveInfrastructureObjects(List<InfrastructureObject> Objects)
        {
            foreach (InfrastructureObject IObject in Objects)
            {
                // Every object's Childs list is rebuilt from ParentIdentifier. For A (no parent),
                // B (parent A) and C (parent B): A.Childs = {B}, B.Childs = {C}, and only A
                // becomes a root, so a single file is written.
                IObject.Childs = Objects.FindAll(o => IsSame(o.ParentIdentifier, IObject.Identifier));
            }
            // Only objects with a blank ParentIdentifier are written as roots. An object whose
            // parent is not in the list is not written at all.
            return SaveInfrastructureTree(Objects.FindAll(o => string.IsNullOrWhiteSpace(o.ParentIdentifier)));
        }

        #endregion

        #region Printserver - Printer

        public List<Printserver> GetAllPrintserver()
        {
            List<Printserver> Printservers = null;
            // One Printserver is reused: Clear, ReadFromXml, and its Copy is added.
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
            // Null when PrintserverFolder does not exist.
            return Printservers;
        }

        public Printserver GetPrintserver(string PrintserverIdentifier)
        {
            Printserver pserver = null;
            // One file per printserver, named by its identifier.
            string filename = Config.PrintserverFolder + "\\" + PrintserverIdentifier + ".xml";

            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                XDoc.Load(filename);
                XmlNode NVersion = XDoc.SelectSingleNode("//Version");
                if (NVersion == null || NVersion.InnerText != Config.CurrentVersion)
                {
                    // Null for a missing file and for a file of another version.
                    return pserver;
                }
                pserver = new Printserver();
                pserver.ReadFromXml(XDoc.DocumentElement);
                // The account is loaded from its own file. GetAccessAccount never returns null, so
                // AssignedAccount is always set here.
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
            // The printers of a server live in PrinterFolder as "PS_<identifier>.xml", apart from
            // the server's own file.
            string filename = Config.PrinterFolder + "\\PS_" + PrintserverIdentifier + ".xml";
            PrinterObject printer = new PrinterObject();
            // Read only to give each printer its server name. A missing server leaves
            // PrintserverName unset.
            Printserver ps = GetPrintserver(PrintserverIdentifier);

            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                Printers = new List<PrinterObject>();
                XDoc.Load(filename);

                // One Device element per printer. This file has no Version element, so no version
                // is checked.
                foreach (XmlNode NResult in XDoc.SelectNodes("//Device"))
                {
                    printer.Clear();
                    printer.ReadFromXml(NResult);
                    // The server identifier comes from the argument, so every printer of this file
                    // is tied to this server.
                    printer.PrintserverIdentifier = PrintserverIdentifier;
                    if (ps != null)
                    {
                        printer.PrintserverName = ps.ItemName;
                    }
                    Printers.Add(printer.Copy());
                }
            }

            // Null when the server has no printer file; an empty list when the file has no Device.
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
            // Same as the overload that takes an identifier, except that the name and identifier
            // come from the given object and no printserver file is read.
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


        public bool SavePrinterList(Printserver Printserver, List<PrinterObject> PrinterList)
        {
            // Collects the printers that belong to an infrastructure object, keyed by the object's
            // identifier. After the printer file is written, one Inf_ file is written per key.
            Dictionary<string, List<PrinterObject>> Infrastructure =
                new Dictionary<string, List<PrinterObject>>();
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            string filename = Config.PrinterFolder + "\\PS_" + Printserver.Identifier + ".xml";
            // The printer file is backed up before the try block; if that move fails, nothing has
            // changed yet.
            BeginTransactionFile(filename);
            string[] InfrastructureFiles = null;
            try
            {
                // Every Inf_ file of this server, for example "Inf_*-PS_3.xml" for server "3",
                // whatever infrastructure object it belongs to.
                InfrastructureFiles = Directory.GetFiles(Config.PrinterFolder,
                    "Inf_*-PS_" + Printserver.Identifier + ".xml");
                if (InfrastructureFiles != null)
                {
                    foreach (string InfFile in InfrastructureFiles)
                    {
                        // All of them are moved out. Only objects that still have printers get a
                        // new file below, so an object whose printers are gone loses its file.
                        BeginTransactionFile(InfFile);
                    }
                }

                using (XmlWriter XWriter = XmlWriter.Create(filename, XWsettings))
                {
                    XWriter.WriteStartElement("Devices");
                    foreach (PrinterObject printer in PrinterList)
                    {
                        // Each printer writes its own Device element into the Devices root.
                        printer.WriteIntoXmlFile(XWriter);
                        // A blank parent and "0" both mean the printer belongs to no
                        // infrastructure object.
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
                // The printer file and the removal of the old Inf_ files become final together,
                // once the Devices file is complete.
                CommitTransactionFile(filename);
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
                // Restores the printer file and every Inf_ file that was moved out.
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

            // Second phase: each Inf_ file is written in its own file transaction.
            try
            {
                foreach (KeyValuePair<string, List<PrinterObject>> Inf in Infrastructure)
                {
                    // Parent "12" and server "3" give "Inf_12-PS_3.xml"; WriteInfrastructureTags
                    // later finds this file by the object's identifier.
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
                // Only the file that was being written is rolled back. Inf_ files already written
                // in this loop, and the committed printer file, stay as they are.
                RollbackDataFile(filename);
                throw;
            }
            return true;
        }

        public bool SavePrintserver(Printserver PrintserverObject)
        {
            if (PrintserverObject == null)
            {
                // Returns false for a null server without touching any file.
                return false;
            }

            // The backup is made before the try block; a failed move propagates with nothing
            // written.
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
                    // The Account element holds the assigned account's identifier, or stays empty
                    // when no account is assigned.
                    if (PrintserverObject.AssignedAccount != null)
                    {
                        AccountIdentifier = PrintserverObject.AssignedAccount.Identifier;
                    }
                    XWriter.WriteElementString("Account", AccountIdentifier);
                    // ConnectWith is written as its number.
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
            // Called before the try block. After BeginTransaction, the folder holds only the
            // servers in the list, so any server missing from PrintserverObjects is deleted on
            // commit.
            BeginTransaction(Config.PrintserverFolder);
            try
            {
                string AccountIdentifier;
                XmlWriterSettings XWsettings = new XmlWriterSettings();
                XWsettings.Indent = true;
                foreach (Printserver Server in PrintserverObjects)
                {
                    // Reset for each server, so a server without an account does not inherit the
                    // previous server's account.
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

        public bool DeletePrintserver(string PrintserverIdentifier)
        {
            // First removes every Inf_ file of this server, then its printer file, then the
            // server's own file.
            foreach (string InfFile in Directory.GetFiles(Config.PrinterFolder, "Inf_*-PS_" + PrintserverIdentifier + ".xml"))
            {
                DeleteDataFile(InfFile);
            }
            // DeleteDataFile always returns true, so both deletions run and the method returns
            // true.
            return DeleteDataFile(Config.PrinterFolder + "\\PS_" + PrintserverIdentifier + ".xml") &&
                DeleteDataFile(Config.PrintserverFolder + "\\" + PrintserverIdentifier + ".xml");
        }

        public string GetPrintserverIdentifierByName(string Name)
        {
            // The first server whose name matches without regard to case; empty when there is
            // none.
            Printserver Server = GetAllPrintserver().Find(s => IsSame(s.ItemName, Name));
            return Server == null ? string.Empty : Server.Identifier;
        }

        public bool SetPrintserverAccount(string PrintserverIdentifier, string AccountIdentifier)
        {
            Printserver Server = GetPrintserver(PrintserverIdentifier);
            if (Server == null)
            {
                // SetNotFound stores the error and returns false, which becomes the result.
                return SetNotFound(PrintserverIdentifier);
            }
            // GetAccessAccount never returns null, so an unknown account identifier gives an
            // unfilled account, not a missing one.
            Server.AssignedAccount = GetAccessAccount(AccountIdentifier);
            return SavePrintserver(Server);
        }

        /// <summary>
        /// The file system keeps no connection to the printservers: the printers read are the
        /// ones last saved for the server, and a server without saved printers is not found.
        /// </summary>
        public List<PrinterObject> ReadPrintersFromPrintserver(string PrintserverIdentifier, bool OverwriteProperties)
        {
            List<PrinterObject> Printers = GetPrintersFromPrintserver(PrintserverIdentifier);
            if (Printers == null)
            {
                // Stores "not found" when the server has no printer file, and still returns the
                // null.
                SetNotFound(PrintserverIdentifier);
            }
            return Printers;
        }

        public bool ReadPrintersFromPrintserverAsync(string PrintserverIdentifier, bool OverwriteProperties)
        {
            // Runs synchronously: true when the server has saved printers.
            return ReadPrintersFromPrintserver(PrintserverIdentifier, OverwriteProperties) != null;
        }

        /// <summary>
        /// An analyse is kept as a ServiceLog entry (key: the analyse type, parameter: the
        /// printserver); its number is the entry's identifier.
        /// </summary>
        public int StartPrintserverAnalyse(string PrintserverIdentifier, AnalyseTypes AnalyseType)
        {
            LogEntry Log = new LogEntry();
            Log.LogType = LogEntry.LogTypes.ServiceLog;
            Log.EntryKey = AnalyseType.ToString();
            Log.EntryParameter = PrintserverIdentifier;
            // SaveLogEntry fills EntryIdentifier with the next free number.
            SaveLogEntry(Log);
            // When the highest saved entry is 41, the new entry is 42 and 42 is returned.
            return Convert.ToInt32(Log.EntryIdentifier);
        }

        /// <summary>
        /// Adds the result and the info to the parameters of the analyse's entry.
        /// </summary>
        public bool EndPrintserverAnalyse(string EntryIdentifier, FunctionResults Result, string Info)
        {
            LogEntry Log = GetLogEntry(EntryIdentifier);
            if (Log == null)
            {
                return false;
            }
            // The parameter grows from "<server>" to "<server>", the result name and the info,
            // joined by PARAMETER_DELIMITER.
            Log.EntryParameter = string.Join(LogEntry.PARAMETER_DELIMITER, Log.EntryParameter, Result.ToString(), Info);
            return SaveLogEntry(Log);
        }

        /// <summary>
        /// Every printer of every printserver file in PrinterFolder.
        /// </summary>
        private List<PrinterObject> GetAllPrinters()
        {
            List<PrinterObject> Printers = new List<PrinterObject>();
            foreach (string filename in Directory.GetFiles(Config.PrinterFolder, "PS_*.xml"))
            {
                // "PS_3.xml" gives "PS_3", and Substring(3) gives "3". Because the file exists,
                // GetPrintersFromPrintserver returns a list here and never the null that AddRange
                // would reject.
                Printers.AddRange(GetPrintersFromPrintserver(Path.GetFileNameWithoutExtension(filename).Substring(3)));
            }
            return Printers;
        }

        public PrinterObject GetPrinter(string PrinterIdentifier)
        {
            return GetPrinter(PrinterIdentifier, null);
        }

        public PrinterObject GetPrinter(string PrinterIdentifier, ResourceManager PaperResource)
        {
            // Loads every printer of every server and stores "not found" on a miss.
            return FindItem(GetAllPrinters(), p => IsSame(p.Identifier, PrinterIdentifier), PrinterIdentifier);
        }

        public PrinterObject GetPrinterByNameUNCPath(string PrinterName, string UNCPath)
        {
            // Null when nothing matches; unlike GetPrinter, this sets no last error.
            return GetAllPrinters().Find(p => IsSame(p.ItemName, PrinterName) && IsSame(p.UNCPath, UNCPath));
        }

        /// <summary>
        /// A blank PrintserverIdentifier searches every printserver. Empty when nothing matches.
        /// </summary>
        public string GetPrinterIdentifierByName(string PrintserverIdentifier, string Printername)
        {
            PrinterObject Printer = GetAllPrinters().Find(p => IsSame(p.ItemName, Printername) &&
                (string.IsNullOrWhiteSpace(PrintserverIdentifier) || IsSame(p.PrintserverIdentifier, PrintserverIdentifier)));
            return Printer == null ? string.Empty : Printer.Identifier;
        }

        /// <summary>
        /// The printers of the user's list of local printers; null when there is no such list.
        /// </summary>
        public List<PrinterObject> GetLocalPrinter(string UserID)
        {
            FavoriteList LocalList = GetLocalPrintersFavoriteList(UserID);
            // A blank identifier marks the empty list that GetLocalPrintersFavoriteList returns
            // when the user has none.
            if (string.IsNullOrWhiteSpace(LocalList.Identifier))
            {
                return null;
            }
            // Each FavoritePrinter is returned as a PrinterObject: the same objects, not copies.
            return LocalList.Printers.ConvertAll<PrinterObject>(p => p);
        }

        /// <summary>
        /// Writes the printer into its printserver's file in place of its saved version, through
        /// SavePrinterList. The whole printer is written, whatever part SaveType names. A printer
        /// without an identifier gets one.
        /// </summary>
        public bool SavePrinter(PrinterObject Printer, PrinterSaveType SaveType)
        {
            if (string.IsNullOrWhiteSpace(Printer.Identifier))
            {
                Printer.CreateKey();
            }
            // A server without a printer file starts from an empty list, so the first printer of a
            // server creates the file.
            List<PrinterObject> Printers = GetPrintersFromPrintserver(Printer.PrintserverIdentifier) ?? new List<PrinterObject>();
            // Finds the saved version by identifier, without regard to case.
            int index = Printers.FindIndex(p => IsSame(p.Identifier, Printer.Identifier));
            if (index < 0)
            {
                Printers.Add(Printer);
            }
            else
            {
                // Replacing at the same index keeps the printers in their order; a new printer is
                // appended at the end.
                Printers[index] = Printer;
            }
            // SavePrinterList needs only the server's identifier, so a Printserver with nothing
            // else set is enough.
            return SavePrinterList(new Printserver { Identifier = Printer.PrintserverIdentifier }, Printers);
        }

        public bool DeletePrinter(string PrinterIdentifier)
        {
            PrinterObject Printer = GetPrinter(PrinterIdentifier);
            if (Printer == null)
            {
                return false;
            }
            // Cannot be null here, because GetPrinter just found the printer by reading this same
            // server's file.
            List<PrinterObject> Printers = GetPrintersFromPrintserver(Printer.PrintserverIdentifier);
            Printers.RemoveAll(p => IsSame(p.Identifier, PrinterIdentifier));
            // The permission records are removed only after the printer list has been saved.
            return SavePrinterList(new Printserver { Identifier = Printer.PrintserverIdentifier }, Printers) &&
                DeletePrinterPermissions(PrinterIdentifier);
        }

        public bool DeletePrinter(PrinterObject Printer)
        {
            return DeletePrinter(Printer.Identifier);
        }

        /// <summary>
        /// Loads the printer, lets Change edit it and saves it; false when it is not found.
        /// </summary>
        private bool ChangePrinter(string PrinterIdentifier, Action<PrinterObject> Change)
        {
            PrinterObject Printer = GetPrinter(PrinterIdentifier);
            if (Printer == null)
            {
                return false;
            }
            Change(Printer);
            // Always saves the complete printer.
            return SavePrinter(Printer, PrinterSaveType.Complete);
        }

        /// <summary>
        /// Sets the printer's parent, then saves the infrastructure tree again, which copies the
        /// printer entries from the Inf_ files that SavePrinterList writes.
        /// </summary>
        public bool AssignPrinter2InfrastructureObject(string PrinterIdentifier, string ObjectIdentifier)
        {
            return ChangePrinter(PrinterIdentifier, Printer =>
            {
                Printer.InfrastructureParent = ObjectIdentifier;
                // An empty ObjectIdentifier gives an empty path, because GetInfrastructurePath
                // finds no object.
                Printer.InfrastructurePath = GetInfrastructurePath(ObjectIdentifier);
            }) && SaveInfrastructureObjectList(new List<InfrastructureObject>());
        }

        public bool UnAssignPrinterFromInfrastructureObject(string PrinterIdentifier)
        {
            // An empty parent counts in SavePrinterList as no parent, so the printer drops out of
            // every Inf_ file.
            return AssignPrinter2InfrastructureObject(PrinterIdentifier, string.Empty);
        }

        public bool SavePrinterMonitoring(PrinterMonitoring PrinterStatus)
        {
            return ChangePrinter(PrinterStatus.PrinterIdentifier, Printer =>
            {
                // Only the state and the availability are taken over; the rest of the saved
                // printer stays as it was.
                Printer.PrinterState = PrinterStatus.PrinterState;
                Printer.PrinterAvailability = PrinterStatus.Availability;
            });
        }

        #endregion

        #region AD Objects - Permissions

        public bool SaveADGroup(ADGroup Group)
        {
            return SaveADObject("ADGroup", Group.Identifier, XWriter => Group.WriteIntoXmlFile(Config.CurrentVersion, XWriter));
        }

        public bool SaveADUser(ADUser User)
        {
            return SaveADObject("ADUser", User.Identifier, XWriter => User.WriteIntoXmlFile(Config.CurrentVersion, XWriter));
        }

        /// <summary>
        /// AD groups and users are kept in ADObjects.xml, each written by its own class; a new
        /// save replaces the object's old element.
        /// </summary>
        private bool SaveADObject(string ElementName, string Identifier, Action<XmlWriter> Write)
        {
            return ChangeDataFile(Config.GetUserDataPath() + AD_OBJECTS_FILE, "ADObjects", XDoc =>
            {
                // Removes the old element with this identifier. The XPath takes the identifier as
                // it stands, so the comparison is case-sensitive.
                RemoveNodes(XDoc, "//" + ElementName + "[Identifier='" + Identifier + "']");
                // The navigator's writer appends after the root's last child. Disposing it before
                // Change returns puts the element into the document, so the save that follows
                // includes it.
                using (XmlWriter XWriter = XDoc.DocumentElement.CreateNavigator().AppendChild())
                {
                    Write(XWriter);
                }
                return true;
            });
        }

        public string GetADGroupIdentifier(string Domain, string GroupName)
        {
            return GetADObjectIdentifier("ADGroup", "GroupName", Domain, GroupName);
        }

        public string GetADUserIdentifier(string Domain, string UserName)
        {
            return GetADObjectIdentifier("ADUser", "UserName", Domain, UserName);
        }

        /// <summary>
        /// The identifier of the saved AD object with this domain and name; empty when none.
        /// </summary>
        private string GetADObjectIdentifier(string ElementName, string NameElement, string Domain, string Name)
        {
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + AD_OBJECTS_FILE);
            if (XDoc != null)
            {
                foreach (XmlNode Node in XDoc.SelectNodes("//" + ElementName))
                {
                    // Node["Domain"] is the first child element with that name. Both domain and
                    // name are compared without regard to case, and the first match wins.
                    if (IsSame(Node["Domain"].InnerText, Domain) && IsSame(Node[NameElement].InnerText, Name))
                    {
                        return Node["Identifier"].InnerText;
                    }
                }
            }
            return string.Empty;
        }

        private ADGroup GetADGroup(string GroupIdentifier)
        {
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + AD_OBJECTS_FILE);
            // Null for a missing file, a file of another version, or no group with this
            // identifier.
            XmlNode NGroup = XDoc == null ? null : XDoc.SelectSingleNode("//ADGroup[Identifier='" + GroupIdentifier + "']");
            if (NGroup == null)
            {
                SetNotFound(GroupIdentifier);
                return null;
            }
            ADGroup Group = new ADGroup();
            Group.ReadFromXml(NGroup);
            return Group;
        }

        /// <summary>
        /// One Permission record per printer and AD item in PrinterPermissions.xml; a new save
        /// replaces the item's old record.
        /// </summary>
        public bool SavePrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier)
        {
            return ChangeDataFile(Config.GetUserDataPath() + PERMISSIONS_FILE, "PrinterPermissions", XDoc =>
            {
                // Removes the old record of this printer and AD item, so each pair has at most one
                // record.
                RemoveNodes(XDoc, "//Permission[PrinterID='" + PrinterIdentifier + "' and ADItemID='" + ADItemIdentifier + "']");
                // The permission flags are written as bool.ToString gives them, "True" or "False",
                // and the item type as a number.
                AppendRecord(XDoc.DocumentElement, "Permission", "PrinterID", PrinterIdentifier,
                    "ADItemID", ADItemIdentifier, "ADItemType", ((int)ADItemType).ToString("d"),
                    "CanPrint", Permissions.CanPrint.ToString(), "CanManage", Permissions.CanManage.ToString(),
                    "CanManageDocs", Permissions.CanManageDocs.ToString(),
                    "CanReadPermissions", Permissions.CanReadPermissions.ToString(),
                    "CanChangePermissions", Permissions.CanChangePermissions.ToString(),
                    "CanTakeOwnership", Permissions.CanTakeOwnership.ToString(),
                    "Modified", DateTime.Now.ToFileTimeUtc().ToString(), "ModifiedBy", Modifier);
                return true;
            });
        }

        public bool DeletePrinterPermissions(string PrinterIdentifier)
        {
            return ChangeDataFile(Config.GetUserDataPath() + PERMISSIONS_FILE, "PrinterPermissions", XDoc =>
                RemoveNodes(XDoc, "//Permission[PrinterID='" + PrinterIdentifier + "']") >= 0);
        }

        /// <summary>
        /// The saved AD groups that have a permission on the printer.
        /// </summary>
        public List<ADGroup> GetPrinterADGroups(string PrinterIdentifier)
        {
            List<ADGroup> Groups = new List<ADGroup>();
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + PERMISSIONS_FILE);
            if (XDoc != null)
            {
                // Records for the printer whose item type, compared as a number, is ADGroup.
                foreach (XmlNode NPermission in XDoc.SelectNodes("//Permission[PrinterID='" + PrinterIdentifier +
                    "' and ADItemType=" + ((int)ItemTypes.ADGroup).ToString("d") + "]"))
                {
                    // Groups that have a permission record but are not in ADObjects.xml are left
                    // out.
                    ADGroup Group = GetADGroup(NPermission["ADItemID"].InnerText);
                    if (Group != null)
                    {
                        Groups.Add(Group);
                    }
                }
            }
            return Groups;
        }

        /// <summary>
        /// The printers on which one of these AD items of this type may print.
        /// </summary>
        private List<string> GetCanPrintPrinterIDs(ItemTypes ADItemType, List<string> ADItemIdentifiers)
        {
            List<string> PrinterIDs = new List<string>();
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + PERMISSIONS_FILE);
            if (XDoc != null)
            {
                // 'True' matches the text that bool.ToString wrote in SavePrinterPermissions.
                foreach (XmlNode NPermission in XDoc.SelectNodes("//Permission[ADItemType=" +
                    ((int)ADItemType).ToString("d") + " and CanPrint='True']"))
                {
                    // The item identifier is compared without regard to case. A printer allowed
                    // through several items is listed only once.
                    if (ADItemIdentifiers.Exists(id => IsSame(id, NPermission["ADItemID"].InnerText)) &&
                        !PrinterIDs.Contains(NPermission["PrinterID"].InnerText))
                    {
                        PrinterIDs.Add(NPermission["PrinterID"].InnerText);
                    }
                }
            }
            return PrinterIDs;
        }

        /// <summary>
        /// The groups are matched by domain and name with the saved AD groups.
        /// </summary>
        public List<string> GetCanPrintPrinterIDs4Groups(List<ADGroup> ADGroups, ProgramUser User)
        {
            // A group not saved in ADObjects.xml gives an empty identifier through
            // GetADObjectIdentifier.
            return GetCanPrintPrinterIDs(ItemTypes.ADGroup, ADGroups.ConvertAll(g => GetADGroupIdentifier(g.Domain, g.ItemName)));
        }

        public List<string> GetCanPrintPrinterIDs4Users(string Domain, string Username)
        {
            return GetCanPrintPrinterIDs(ItemTypes.ADUser, new List<string> { GetADUserIdentifier(Domain, Username) });
        }

        public List<PrinterObject> GetPrinters4ADMemberFromPrintserver(Printserver PrintserverObject, ResourceManager PaperResource, string ItemID, ItemTypes ItemType)
        {
            return GetPermittedPrinters(PrintserverObject, GetCanPrintPrinterIDs(ItemType, new List<string> { ItemID }));
        }

        /// <summary>
        /// The printers of the server on which one of the groups in the user's temp items may
        /// print.
        /// </summary>
        public List<PrinterObject> GetPrintersFromPrintserverTempTable(Printserver PrintserverObject, ResourceManager PaperResource, ProgramUser User)
        {
            List<string> GroupIDs = new List<string>();
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + TEMP_ITEMS_FILE);
            if (XDoc != null)
            {
                // UserID is parsed as a Guid and written in the default Guid format, the same one
                // SetTempItem uses for Key, so the two match. A UserID that is not a Guid throws
                // FormatException.
                foreach (XmlNode NItem in XDoc.SelectNodes("//Item[Key='" + new Guid(User.UserID).ToString() + "']"))
                {
                    // Each temp item's domain and name are turned back into a saved group
                    // identifier.
                    GroupIDs.Add(GetADGroupIdentifier(NItem["Domain"].InnerText, NItem["ItemName"].InnerText));
                }
            }
            return GetPermittedPrinters(PrintserverObject, GetCanPrintPrinterIDs(ItemTypes.ADGroup, GroupIDs));
        }

        /// <summary>
        /// The saved printers of the server whose identifiers are in PrinterIDs.
        /// </summary>
        private List<PrinterObject> GetPermittedPrinters(Printserver PrintserverObject, List<string> PrinterIDs)
        {
            // A server without a printer file gives no printers.
            List<PrinterObject> Printers = GetPrintersFromPrintserver(PrintserverObject) ?? new List<PrinterObject>();
            // List.Contains compares the identifiers exactly, including case.
            return Printers.FindAll(p => PrinterIDs.Contains(p.Identifier));
        }

        /// <summary>
        /// Temp items (a user's AD groups, stamped when they were read) are Item records in
        /// TempItems.xml, keyed by the user's Guid.
        /// </summary>
        public bool SetTempItem(Guid Key, string Domain, string ItemName, long TimeStamp)
        {
            return ChangeDataFile(Config.GetUserDataPath() + TEMP_ITEMS_FILE, "TempItems", XDoc =>
            {
                // Appends without removing anything, so every call adds another record for the
                // key. DeleteTempItems removes them all.
                AppendRecord(XDoc.DocumentElement, "Item", "Key", Key.ToString(), "Domain", Domain,
                    "ItemName", ItemName, "TimeStamp", TimeStamp.ToString());
                return true;
            });
        }

        public long GetTimeStampTempItems(Guid Key)
        {
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + TEMP_ITEMS_FILE);
            // The first record for the key decides when there are several.
            XmlNode NStamp = XDoc == null ? null : XDoc.SelectSingleNode("//Item[Key='" + Key.ToString() + "']/TimeStamp");
            // 0 when the file, the file's version or any record for the key is missing.
            return NStamp == null ? 0 : Convert.ToInt64(NStamp.InnerText);
        }

        public bool DeleteTempItems(Guid Key)
        {
            return ChangeDataFile(Config.GetUserDataPath() + TEMP_ITEMS_FILE, "TempItems", XDoc =>
                RemoveNodes(XDoc, "//Item[Key='" + Key.ToString() + "']") >= 0);
        }

        #endregion


        #region Printer - Printer Driver
        public Dictionary<string, PrinterDriver> GetAllPrinterDriver()
        {
            // Null when the driver file does not exist.
            Dictionary<string, PrinterDriver> Drivers = null;
            if (File.Exists(Config.PrinterDriverFilename))
            {
                PrinterDriver driver = new PrinterDriver();
                Drivers = new Dictionary<string, PrinterDriver>();

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Config.PrinterDriverFilename);

                // The driver file carries no Version element and none is checked.
                foreach (XmlNode Node in doc.SelectNodes("//Driver"))
                {
                    driver.Clear();
                    driver.DriverID = Node.SelectSingleNode("ID").InnerText;
                    driver.DriverName = Node.SelectSingleNode("Name").InnerText;
                    driver.Version = Node.SelectSingleNode("Version").InnerText;
                    driver.Is32BitDriver = Convert.ToBoolean(Node.SelectSingleNode("Is32Bit").InnerText);
                    driver.Is64BitDriver = Convert.ToBoolean(Node.SelectSingleNode("Is64Bit").InnerText);
                    // Keyed by DriverName. Dictionary.Add throws when two drivers share a name.
                    Drivers.Add(driver.DriverName, driver.Copy());
                }
            }

            return Drivers;
        }

        public PrinterDriver GetPrinterDriver(string DriverIdentifier)
        {
            return GetPrinterDriver(d => IsSame(d.DriverID, DriverIdentifier));
        }

        public PrinterDriver GetPrinterDriverByName(string Drivername)
        {
            return GetPrinterDriver(d => IsSame(d.DriverName, Drivername));
        }

        /// <summary>
        /// The first saved driver that Match accepts; null when there is none.
        /// </summary>
        private PrinterDriver GetPrinterDriver(Func<PrinterDriver, bool> Match)
        {
            Dictionary<string, PrinterDriver> Drivers = GetAllPrinterDriver();
            // Null when there is no driver file or no match. Values come in the dictionary's own
            // order, so with duplicate IDs the one found first wins.
            return Drivers == null ? null : Drivers.Values.FirstOrDefault(Match);
        }

        #endregion

        #region Program Settings

        public List<ProgramSetting> GetProgramSettings(string UserID)
        {
            List<ProgramSetting> Settings = null;
            // One settings file per user, named by the UserID. Global settings use "0".
            string filename = Config.ProgramSettingsFolder + "\\" + UserID + ".xml";
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                // The list is created before the version check, so a file of another version gives
                // an empty list, while a missing file gives null.
                Settings = new List<ProgramSetting>();
                XDoc.Load(filename);
                XmlNode NResult = XDoc.SelectSingleNode("//Version");
                if (NResult == null || NResult.InnerText != Config.CurrentVersion)
                {
                    return Settings;
                }

                // One setting object is reused: Clear, fill, and its Copy is added.
                ProgramSetting ps = new ProgramSetting(ProgramSetting.ProgramSettings.None);
                foreach (XmlNode Node in XDoc.SelectNodes("//Setting"))
                {
                    ps.Clear();
                    ps.Modified = ConvertFunctions.ConvertUTCToDateTime(Node.SelectSingleNode("Modified").InnerText);
                    ps.ModifiedBy = Node.SelectSingleNode("ModifiedBy").InnerText;
                    // ID and Type are stored as numbers. Text that does not parse leaves the
                    // enum's default value.
                    Enum.TryParse<ProgramSetting.ProgramSettings>(Node.SelectSingleNode("ID").InnerText, out ps.SettingID);
                    Enum.TryParse<ProgramSetting.SettingTypes>(Node.SelectSingleNode("Type").InnerText, out ps.SettingType);
                    ps.SettingValue = Node.SelectSingleNode("Value").InnerText;
                    ps.OwnerID = Node.SelectSingleNode("OwnerID").InnerText;
                    // Called after ID, Type and Value are set, since it works from them.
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
                // The backup is made inside the try block, so a failed move also reaches
                // RollbackDataFile.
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
                        // Stored as numbers, which Enum.TryParse in GetProgramSettings parses
                        // back.
                        XWriter.WriteElementString("ID", ((int)item.SettingID).ToString("d"));
                        XWriter.WriteElementString("Type", ((int)item.SettingType).ToString("d"));
                        XWriter.WriteElementString("Value", item.SettingValue.ToString());
                        XWriter.WriteElementString("Modified", item.Modified.ToFileTimeUtc().ToString());
                        XWriter.WriteElementString("ModifiedBy", item.ModifiedBy);
                        XWriter.WriteElementString("OwnerID", item.OwnerID);
                        XWriter.WriteEndElement();
                    }

                    XWriter.WriteEndElement();

                    XWriter.Flush();
                    XWriter.Close();
                    // The writer has already been closed on the line above, so the file is
                    // complete when the backup is dropped.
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

        public ProgramSetting GetProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId)
        {
            List<ProgramSetting> Settings = GetProgramSettings(UserId);
            // Null when the user has no settings file; otherwise the first setting with this ID,
            // or null.
            return Settings == null ? null : Settings.Find(s => s.SettingID == SettingID);
        }

        public ProgramSetting GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID)
        {
            return GetProgramSetting(SettingID, GLOBAL_SETTINGS_OWNER);
        }

        public bool SaveProgramSetting(ProgramSetting Setting)
        {
            // The setting's own OwnerID chooses the file, so a setting with OwnerID "0" goes into
            // the global file.
            return ChangeProgramSettings(Setting.OwnerID, Setting.SettingID, Setting);
        }

        public bool SaveGlobalProgramSetting(ProgramSetting Setting)
        {
            // Written into the global file, whatever OwnerID the setting carries.
            return ChangeProgramSettings(GLOBAL_SETTINGS_OWNER, Setting.SettingID, Setting);
        }

        public bool DeleteProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId)
        {
            // A null setting means the saved one with this ID is removed and nothing is added.
            return ChangeProgramSettings(UserId, SettingID, null);
        }

        public bool DeleteProgramSettings(string UserId)
        {
            return DeleteDataFile(Config.ProgramSettingsFolder + "\\" + UserId + ".xml");
        }

        /// <summary>
        /// Saves the user's settings again with Setting in place of the saved one with this ID,
        /// or without it when Setting is null.
        /// </summary>
        private bool ChangeProgramSettings(string UserID, ProgramSetting.ProgramSettings SettingID, ProgramSetting Setting)
        {
            // A missing file starts from an empty list, so the first setting of a user creates the
            // file.
            List<ProgramSetting> Settings = GetProgramSettings(UserID) ?? new List<ProgramSetting>();
            // At most one setting per ID is kept.
            Settings.RemoveAll(s => s.SettingID == SettingID);
            if (Setting != null)
            {
                Settings.Add(Setting);
            }
            return SaveProgramSettings(Settings, UserID);
        }
        #endregion

        #region Printer Driver Management
        public bool SetPrinterDriver(Dictionary<string, PrinterDriver> Drivers)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            // Overwrites the file directly, with no backup. A failure while writing leaves a
            // partial file.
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
                    // Version is written last, but the readers look up elements by name, so the
                    // order does not matter.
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
            // One file per department, named by its Identifier. A missing file counts as deleted.
            string filename = Config.DepartmentsFolder + "\\" + Department.Identifier + ".xml";
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            return true;
        }
        public List<Department> GetAllDepartments()
        {
            // Null when the folder does not exist. The files' versions are not checked.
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
                    // The department is given the whole document, not its root element as the
                    // account and printserver readers get.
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
                // Each child of Groups is read as one group. A file without a Groups element makes
                // ChildNodes throw on the null node.
                foreach (XmlNode NGroup in XDoc.SelectSingleNode("//Department/Groups").ChildNodes)
                {
                    adg.Clear();
                    adg.ReadFromXml(NGroup);
                    Groups.Add(adg.Copy());
                }
            }
            return Groups;
        }

        public List<BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID)
        {
            string filename = GetListAssignmentsFilename(ObjectType, ObjectID);
            // Types other than department, computer and program user have no assignments, so they
            // give an empty list.
            if(string.IsNullOrWhiteSpace(filename))
            {
                return new List<BaseObjectClass>();
            }

            List<BaseObjectClass> AssignedLists = new List<BaseObjectClass>();
            BaseObjectClass bObject = new BaseObjectClass();
            XmlDocument XDoc = new XmlDocument();
            XDoc.XmlResolver = null;
            // The file's existence is not checked, so a missing file makes Load throw.
            XDoc.Load(filename);
            // Each assigned list is kept only as identifier and name.
            foreach (XmlNode NList in XDoc.SelectNodes("//AssignedLists/List"))
            {
                bObject.Clear();
                bObject.Identifier = NList.SelectSingleNode("ListID").InnerText;
                bObject.ItemName = NList.SelectSingleNode("ListName").InnerText;
                AssignedLists.Add(bObject.Copy());
            }
            return AssignedLists;
        }

        /// <summary>
        /// The file of a department, computer or program user, which holds its AssignedLists;
        /// empty for any other type.
        /// </summary>
        private string GetListAssignmentsFilename(ItemTypes ObjectType, string ObjectID)
        {
            // Departments, computers and program users each keep their AssignedLists inside their
            // own file.
            switch (ObjectType)
            {
                case ItemTypes.Department:
                    return Config.DepartmentsFolder + "\\" + ObjectID + ".xml";
                case ItemTypes.ACComputer:
                    return Config.ComputersFolder + "\\" + ObjectID + ".xml";
                case ItemTypes.ProgramUser:
                    return Config.ProgramUserFolder + "\\" + ObjectID + ".xml";
                default:
                    return string.Empty;
            }
        }

        public bool SaveDepartment(Department Department)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            string filename = Config.DepartmentsFolder + "\\" + Department.Identifier + ".xml";
            // The backup is made before the try block; a failed move propagates before anything is
            // written.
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
            // Called before the try block. After BeginTransaction the folder holds only the
            // departments in the list, so any department missing from it is deleted on commit.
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

        public Department GetDepartment(string Identifier)
        {
            // LoadDataFile also checks the version, so a department file of another version is
            // reported as not found.
            XmlDocument XDoc = LoadDataFile(Config.DepartmentsFolder + "\\" + Identifier + ".xml");
            if (XDoc == null)
            {
                SetNotFound(Identifier);
                return null;
            }
            Department department = new Department();
            department.ReadFromXml(XDoc);
            return department;
        }

        public Department GetDepartmentByName(string DepartmentName)
        {
            // Reads every department file. The first name match, without regard to case, wins;
            // otherwise null.
            return GetAllDepartments().Find(d => IsSame(d.ItemName, DepartmentName));
        }

        /// <summary>
        /// Adds the saved AD group to the department's groups.
        /// </summary>
        public bool SaveDepartmentGroup(string DepartmentID, string GroupID)
        {
            Department department = GetDepartment(DepartmentID);
            // The group has to be saved in ADObjects.xml. GetADGroup stores "not found" when it is
            // not.
            ADGroup Group = GetADGroup(GroupID);
            if (department == null || Group == null)
            {
                return false;
            }
            // Removing the old entry first keeps the group listed once, and replaces it with the
            // saved version.
            department.Groups.RemoveAll(g => IsSame(g.Identifier, GroupID));
            department.Groups.Add(Group);
            return SaveDepartment(department);
        }

        public bool DeleteDepartmentGroup(string DepartmentID, string GroupID)
        {
            Department department = GetDepartment(DepartmentID);
            if (department == null)
            {
                return false;
            }
            // Removing a group that the department does not hold still rewrites the file
            // unchanged.
            department.Groups.RemoveAll(g => IsSame(g.Identifier, GroupID));
            return SaveDepartment(department);
        }

        /// <summary>
        /// The printers of the lists assigned to the departments that hold one of the groups,
        /// matched by domain and name.
        /// </summary>
        public List<FavoritePrinter> GetPrinters4DepartmentMembership(List<ADGroup> ADGroups, string UserID)
        {
            List<FavoritePrinter> Printers = new List<FavoritePrinter>();
            foreach (Department department in GetAllDepartments())
            {
                // Groups are matched by domain and name, both without regard to case, not by
                // identifier.
                if (department.Groups.Exists(g => ADGroups.Exists(a => IsSame(a.Domain, g.Domain) && IsSame(a.ItemName, g.ItemName))))
                {
                    foreach (BaseObjectClass AssignedList in department.AssignedLists)
                    {
                        // A list that is no longer found adds no printers. A printer reached
                        // through several lists appears once per list.
                        Printers.AddRange(GetPrintersFromFavoriteList(AssignedList.Identifier) ?? new List<FavoritePrinter>());
                    }
                }
            }
            return Printers;
        }

        public bool SaveListAssignment(string ListID, ItemTypes ObjectType, string ObjectID, string Modifier)
        {
            FavoriteList FList = GetFavoriteList(ListID);
            // The list's name is copied into the assignment. An unknown list is still assigned,
            // with an empty name.
            string ListName = FList == null ? string.Empty : FList.ItemName;
            return ChangeListAssignments(ObjectType, ObjectID, ListID,
                NLists => AppendRecord(NLists, "List", "ListID", ListID, "ListName", ListName));
        }

        public bool DeleteListAssignment(string ListID, ItemTypes ObjectType, string ObjectID)
        {
            // A null Add means the list is only removed.
            return ChangeListAssignments(ObjectType, ObjectID, ListID, null);
        }

        /// <summary>
        /// Removes the list from the AssignedLists of the object's file and, when Add is given,
        /// lets it add the list again.
        /// </summary>
        private bool ChangeListAssignments(ItemTypes ObjectType, string ObjectID, string ListID, Action<XmlNode> Add)
        {
            string filename = GetListAssignmentsFilename(ObjectType, ObjectID);
            // The object's file has to exist with the current version. Otherwise "not found" is
            // stored for ObjectID and false is returned.
            if (LoadDataFile(filename) == null)
            {
                return SetNotFound(ObjectID);
            }
            // Because the check above found the file, ChangeDataFile loads it, and the null root
            // name for a new document is not used.
            return ChangeDataFile(filename, null, XDoc =>
            {
                // An object file without AssignedLists gets the element added at the end of its
                // root.
                XmlNode NLists = XDoc.SelectSingleNode("//AssignedLists") ??
                    XDoc.DocumentElement.AppendChild(XDoc.CreateElement("AssignedLists"));
                // Removes the list's earlier entry, so each list is assigned to an object at most
                // once.
                RemoveNodes(XDoc, "//AssignedLists/List[ListID='" + ListID + "']");
                if (Add != null)
                {
                    Add(NLists);
                }
                return true;
            });
        }

        #endregion

        #region Computer

        public List<Computer> GetAllComputers()
        {
            // Null when the folder does not exist. The files' versions are not checked.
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
                    computer.MyType = ItemTypes.ACComputer;
                    // Like departments, the computer is given the whole document.
                    computer.ReadFromXml(XDoc);
                    Computers.Add(computer.Copy());
                }

                return Computers;
            }

            return null;

        }

        public bool SaveComputer(Computer Machine)
        {
            // One file per computer, named by its Identifier, written inside a file transaction.
            return WriteDataFile(Config.ComputersFolder + "\\" + Machine.Identifier + ".xml",
                XWriter => Machine.WriteIntoXmlFile(Config.CurrentVersion, XWriter));
        }

        public bool DeleteComputer(Computer Computer)
        {
            // True whether or not the file existed.
            return DeleteDataFile(Config.ComputersFolder + "\\" + Computer.Identifier + ".xml");
        }

        public Computer GetComputerByFQDN(string FQDN)
        {
            // Reads every computer file; the first FQDN match, without regard to case, wins.
            return GetAllComputers().Find(c => IsSame(c.FQDN, FQDN));
        }

        public Computer GetComputerByNetbiosName(string Netbios)
        {
            return GetAllComputers().Find(c => IsSame(c.NetbiosName, Netbios));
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
                    // Each element read here must exist in every user file, otherwise reading
                    // InnerText throws.
                    user.UserID = XDoc.SelectSingleNode("//Identifier").InnerText;
                    user.UserName = XDoc.SelectSingleNode("//Username").InnerText;
                    user.Domain = XDoc.SelectSingleNode("//Domain").InnerText;
                    user.ModifiedBy = XDoc.SelectSingleNode("//ModifiedBy").InnerText;
                    // OldUsername starts equal to the loaded UserName.
                    user.OldUsername = user.UserName;
                    user.InstallAccountID = XDoc.SelectSingleNode("//AccountID").InnerText;
                    // GetAccessAccount never returns null, so each user gets an account object
                    // even when the identifier is unknown.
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
            // ProgramUserFilename holds one user only: the one SaveCurrentProgramUser wrote.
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

            // Null when the file is missing. The version is not checked.
            if (File.Exists(filename))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                user = new ProgramUser();
                XDoc.Load(filename);
                // The root element carries the user's data; the install account is loaded
                // separately from its own file.
                user.ReadFromXml(XDoc.DocumentElement);
                user.OldUsername = user.UserName;
                user.InstallAccount = GetAccessAccount(user.InstallAccountID);
            }

            return user;
        }

        public ProgramUser GetProgramUser(string Username, string Domain)
        {
            ProgramUser user = null;
            // The current-user file when it holds this user, else the user's file in
            // ProgramUserFolder.
            if (File.Exists(Config.ProgramUserFilename) &&
                !string.IsNullOrEmpty(GetCurrentProgramUserIdentifier(Username, Domain)))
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

            // When the current-user file does not hold this user, the folder is searched by name
            // and domain.
            return user ?? GetProgramUser(GetProgramUserIdentifier(Username, Domain));
        }

        public string GetProgramUserIdentifier(string Username, string Domain)
        {
            if (Directory.Exists(Config.ProgramUserFolder))
            {
                XmlDocument XDoc = new XmlDocument();
                XDoc.XmlResolver = null;
                foreach (string filename in Directory.GetFiles(Config.ProgramUserFolder, "*.xml"))
                {
                    XDoc.Load(filename);
                    // Username and domain are compared without regard to case, and the first
                    // matching file wins.
                    if (string.Compare(XDoc.SelectSingleNode("//Username").InnerText, Username, true) == 0 &&
                        string.Compare(XDoc.SelectSingleNode("//Domain").InnerText, Domain, true) == 0)
                    {
                        return XDoc.SelectSingleNode("//Identifier").InnerText;
                    }
                }

            }

            return string.Empty;
        }

        public bool SaveCurrentProgramUser(ProgramUser UserSettings)
        {
            XmlWriterSettings XWsettings = new XmlWriterSettings();
            XWsettings.Indent = true;
            // Overwrites the current-user file directly, with no backup.
            using (XmlWriter XWriter = XmlWriter.Create(Config.ProgramUserFilename, XWsettings))
            {
                XWriter.WriteStartElement("LMPUser");
                XWriter.WriteElementString("Version", Config.CurrentVersion);
                XWriter.WriteElementString("Identifier", UserSettings.UserID);
                XWriter.WriteElementString("Username", UserSettings.UserName);
                XWriter.WriteElementString("Domain", UserSettings.Domain);
                // LogName is written, but the readers in this class do not read it back.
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
            // The backup is made before the try block; a failed move propagates with nothing
            // written.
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
                    // The writer is already closed, so the user file is final before the settings
                    // are written.
                    CommitTransactionFile(filename);

                    // The settings are saved only when there are any, so a user without settings
                    // keeps a settings file written earlier.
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
            // Called before the try block. After BeginTransaction the folder holds only the users
            // in the list, so any user missing from it is deleted on commit.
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

        public bool DeleteProgramUser(string UserIdentifier)
        {
            // The user's settings file goes with the user. DeleteDataFile returns true, so both
            // deletions run.
            return DeleteDataFile(Config.ProgramUserFolder + "\\" + UserIdentifier + ".xml") &&
                DeleteProgramSettings(UserIdentifier);
        }

        public int GetProgramUsersCount()
        {
            // Counts every file in ProgramUserFolder, whatever its version.
            return GetAllProgramUsers().Count;
        }

        #endregion

        #region Saving
        public bool SaveComputersList(List<Computer> Computers)
        {
            // Called before the try block. After BeginTransaction the folder holds only the
            // computers in the list, so any computer missing from it is deleted on commit.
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
        /// <summary>
        /// Each entry is one file Logs\&lt;Identifier&gt;.xml. A new entry gets the number after
        /// the highest one saved.
        /// </summary>
        public bool SaveLogEntry(LogEntry Log)
        {
            if (string.IsNullOrWhiteSpace(Log.EntryIdentifier))
            {
                long Highest = 0;
                long Number;
                // Only numeric file names count. With 1.xml, 2.xml and 10.xml, Highest becomes 10
                // and the new entry is 11; in an empty folder it is 1.
                foreach (string filename in Directory.GetFiles(Config.LogsFolder, "*.xml"))
                {
                    if (long.TryParse(Path.GetFileNameWithoutExtension(filename), out Number) && Number > Highest)
                    {
                        Highest = Number;
                    }
                }
                Log.EntryIdentifier = (Highest + 1).ToString();
            }
            // The entry is written in its own file transaction, named by its number.
            return WriteDataFile(Config.LogsFolder + "\\" + Log.EntryIdentifier + ".xml", XWriter =>
            {
                XWriter.WriteStartElement("LogEntry");
                XWriter.WriteElementString("Version", Config.CurrentVersion);
                XWriter.WriteElementString("Identifier", Log.EntryIdentifier);
                XWriter.WriteElementString("Logged", Log.Logged.ToFileTimeUtc().ToString());
                XWriter.WriteElementString("LoggedBy", Log.LoggedBy);
                // LogType and LogLevel are written as numbers, which Enum.TryParse in ReadLogEntry
                // turns back.
                XWriter.WriteElementString("LogType", ((int)Log.LogType).ToString("d"));
                XWriter.WriteElementString("LogLevel", ((int)Log.LogLevel).ToString("d"));
                XWriter.WriteElementString("EntryKey", Log.EntryKey);
                XWriter.WriteElementString("EntryParameter", Log.EntryParameter);
                XWriter.WriteElementString("LogText", Log.LogText);
                XWriter.WriteEndElement();
            });
        }

        public LogEntry GetLogEntry(string EntryIdentifier)
        {
            // LoadDataFile checks the version, so an entry of another version is reported as not
            // found.
            XmlDocument XDoc = LoadDataFile(Config.LogsFolder + "\\" + EntryIdentifier + ".xml");
            if (XDoc == null)
            {
                SetNotFound(EntryIdentifier);
                return null;
            }
            return ReadLogEntry(XDoc);
        }

        private LogEntry ReadLogEntry(XmlDocument XDoc)
        {
            LogEntry Log = new LogEntry();
            Log.EntryIdentifier = XDoc.SelectSingleNode("//Identifier").InnerText;
            Log.Logged = ConvertFunctions.ConvertUTCToDateTime(XDoc.SelectSingleNode("//Logged").InnerText);
            Log.LoggedBy = XDoc.SelectSingleNode("//LoggedBy").InnerText;
            // Text that does not parse leaves the enum's default value.
            Enum.TryParse<LogEntry.LogTypes>(XDoc.SelectSingleNode("//LogType").InnerText, out Log.LogType);
            Enum.TryParse<LogEntry.LogLevels>(XDoc.SelectSingleNode("//LogLevel").InnerText, out Log.LogLevel);
            Log.EntryKey = XDoc.SelectSingleNode("//EntryKey").InnerText;
            Log.EntryParameter = XDoc.SelectSingleNode("//EntryParameter").InnerText;
            Log.LogText = XDoc.SelectSingleNode("//LogText").InnerText;
            return Log;
        }

        /// <summary>
        /// The saved entries of these types (null: of any type) that Match accepts, oldest first.
        /// </summary>
        private List<LogEntry> GetLogs(List<LogEntry.LogTypes> LogTypes, Func<LogEntry, bool> Match)
        {
            List<LogEntry> Logs = new List<LogEntry>();
            foreach (string filename in Directory.GetFiles(Config.LogsFolder, "*.xml"))
            {
                // Files of another version are skipped.
                XmlDocument XDoc = LoadDataFile(filename);
                if (XDoc != null)
                {
                    LogEntry Log = ReadLogEntry(XDoc);
                    if ((LogTypes == null || LogTypes.Contains(Log.LogType)) && Match(Log))
                    {
                        Logs.Add(Log);
                    }
                }
            }
            // OrderBy sorts by Logged and is stable, so entries with the same time keep the order
            // of the files.
            return Logs.OrderBy(l => l.Logged).ToList();
        }

        public List<LogEntry> GetAllLogs(LogEntry.LogTypes LogType)
        {
            return GetAllLogs(new List<LogEntry.LogTypes> { LogType });
        }

        public List<LogEntry> GetAllLogs(List<LogEntry.LogTypes> LogType)
        {
            return GetLogs(LogType, l => true);
        }

        public List<LogEntry> GetLogsToDateTime(DateTime ToDate, LogEntry.LogTypes LogType)
        {
            return GetLogsToDateTime(ToDate, new List<LogEntry.LogTypes> { LogType });
        }

        public List<LogEntry> GetLogsToDateTime(DateTime ToDate, List<LogEntry.LogTypes> LogType)
        {
            // Entries logged exactly at ToDate are included.
            return GetLogs(LogType, l => l.Logged <= ToDate);
        }

        public List<LogEntry> GetLogsFromDateTime(DateTime FromDate, LogEntry.LogTypes LogType)
        {
            return GetLogsFromDateTime(FromDate, new List<LogEntry.LogTypes> { LogType });
        }

        public List<LogEntry> GetLogsFromDateTime(DateTime FromDate, List<LogEntry.LogTypes> LogType)
        {
            // Entries logged exactly at FromDate are included.
            return GetLogs(LogType, l => l.Logged >= FromDate);
        }

        /// <summary>
        /// Deletes the entries logged before today less DaysAgo days; 0 keeps every entry.
        /// </summary>
        public bool DeleteLogEntries(int DaysAgo)
        {
            if (DaysAgo == 0)
            {
                return true;
            }
            // With DaysAgo 7, every entry logged before midnight seven days ago is deleted. A
            // negative value puts the cutoff in the future.
            foreach (LogEntry Log in GetLogs(null, l => l.Logged < DateTime.Today.AddDays(DaysAgo * -1)))
            {
                DeleteDataFile(Config.LogsFolder + "\\" + Log.EntryIdentifier + ".xml");
            }
            return true;
        }
        #endregion Logs

        #region License

        /// <summary>
        /// Licence files are kept as they are given, as LicenseFile records in Licenses.xml.
        /// </summary>
        public List<License> GetAllLicenses()
        {
            List<License> Licenses = new List<License>();
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + LICENSES_FILE);
            if (XDoc != null)
            {
                foreach (XmlNode NLicense in XDoc.SelectNodes("//LicenseFile"))
                {
                    License lc = new License();
                    // The record's Identifier, the FileIdentifier given to SaveLicense, is read
                    // back as the licence's TimeStamp.
                    lc.TimeStamp = Convert.ToInt64(NLicense["Identifier"].InnerText);
                    lc.Filename = NLicense["Filename"].InnerText;
                    lc.LicenseString = NLicense["License"].InnerText;
                    Licenses.Add(lc);
                }
            }
            return Licenses;
        }

        public bool IsLicensekeyInUse(long FileIdentifier)
        {
            XmlDocument XDoc = LoadDataFile(Config.GetUserDataPath() + LICENSES_FILE);
            // False when the file is missing or of another version, as well as when there is no
            // record with this identifier.
            return XDoc != null && XDoc.SelectSingleNode("//LicenseFile[Identifier='" + FileIdentifier.ToString() + "']") != null;
        }

        public bool SaveLicense(long FileIdentifier, string LicenseName, string LicenseStream)
        {
            return ChangeDataFile(Config.GetUserDataPath() + LICENSES_FILE, "Licenses", XDoc =>
            {
                // Any earlier record with this identifier is removed, so saving the same licence
                // file again replaces it.
                RemoveNodes(XDoc, "//LicenseFile[Identifier='" + FileIdentifier.ToString() + "']");
                AppendRecord(XDoc.DocumentElement, "LicenseFile", "Identifier", FileIdentifier.ToString(),
                    "Filename", LicenseName, "License", LicenseStream);
                return true;
            });
        }

        #endregion

        #region Backend

        /// <summary>
        /// The backend is the user data folder, which GetUserDataPath creates with its
        /// sub-folders.
        /// </summary>
        public bool BackendExists(Configuration ConfigClass)
        {
            // A null ConfigClass falls back to this instance's Config.
            return Directory.Exists((ConfigClass ?? Config).GetUserDataPath());
        }

        public bool CreateBackend()
        {
            // Creates nothing itself. GetUserDataPath is called, and the result reports whether
            // the folder exists afterwards.
            return Directory.Exists(Config.GetUserDataPath());
        }

        /// <summary>
        /// The files are written and read with the Major.Minor version of this build.
        /// </summary>
        public bool BackendUpToDate(string CurrentVersion)
        {
            // The versions are compared as text and must be identical.
            return CurrentVersion == Config.CurrentVersion;
        }

        public bool UpdateBackend()
        {
            // Brings the backend up to date by the same means as CreateBackend.
            return CreateBackend();
        }

        #endregion
        #endregion "Public Functions"
    }
}
