/*
 * Supplies application-wide paths, names and service connection settings. The constructor reads
 * the directory, version, company and product from the executing assembly. From these,
 * GetUserDataPath builds and creates a per-user data directory under APPDATA with its fixed
 * subfolders, and every folder or file property is built on that call. The GetChannelFactory
 * variants create WCF channel factories for ILMPService, either by endpoint name from the
 * application configuration or from the endpoint address and size limits in a given config file.
 * GetConfigFile and GetHelpIndices load optional XML files from ConfigPath and LocalPath, and
 * GetDBConnectionString takes its connection string from the former.
 */
using System;
using System.IO;
using System.Xml;
using System.Configuration;
using System.Reflection;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using System.ServiceModel;
using JalteRix.SharedComponents.Security;

namespace JalteRix.LMP.Classes
{
    public class Configuration
    {

        public const string COMPANY_NAME = "JalteRix";
        public const string LOCAL_LIST_NAME = "@LOCAL@";
        /// <summary>
        /// Starts with a backslash because it is appended directly to ConfigPath, which
        /// Path.GetDirectoryName returns without a trailing separator; INFRASTRUCTURE_CONFIGURATION
        /// and HELPFILENAME follow the same rule.
        /// </summary>
        public const string CONFIG_FILE_NAME = "\\JalteRix.LMP.config";
        public const string DaD_PRINTER = "|";
        public const string DaD_INFRASTRUCTURE_OBJECT = "@";
        /// <summary>
        /// Appended after the product name with a space to form the last level of the user data
        /// directory, e.g. product LocateMyPrinters gives the folder "LocateMyPrinters 2013".
        /// </summary>
        public const string PRODUKT_DISPLAY_VERSION = "2013";
        public const string COMPUTERS_FOLDER = "Computers";
        public const string DEPARTMENTS_FOLDER = "Departments";
        public const string PROGRAMUSERS_FOLDER = "ProgramUsers";
        public const string PROGRAM_SETTINGS_FOLDER = "ProgramSettings";
        public const string INFRASTRUCTURE_FOLDER = "Infrastructure";
        public const string PRINTSERVER_FOLDER = "Printserver";
        public const string PRINTER_FOLDER = "Printer";
        public const string FAVORITE_LISTS_FOLDER = "FavoriteLists";
        public const string PUBLIC_FAVORITE_LISTS_FOLDER = "PublicFavoriteLists";
        public const string ACCESSACCOUNTS_FOLDER = "Accounts";
        public const string OLD_FILES_FOLDER = "OldFiles";
        public const string INFRASTRUCTURE_CONFIGURATION = "\\InfrastructureConfiguration.xml";
        public const string VALID_LICENSE_VERSION = "3.0";
        public const string RESOURCES_ASSEMBLY_NAME = "RENRONIX.LMP.Resources";
        public const string LOGS_FOLDER = "Logs";
        private const string HELPFILENAME = "\\HelpIndices.xml";

        /// <summary>
        /// Both are set to the assembly's directory by Init; GetConfigFile looks in ConfigPath,
        /// while the help file and Help folder are found through LocalPath.
        /// </summary>
        public string ConfigPath;
        public string LocalPath;

        /// <summary>
        /// Filled from the assembly's company and product attributes in Init; ProduktName keeps its
        /// default when there is no product attribute, and CompanyName stays null when there is no
        /// company attribute.
        /// </summary>
        public string CompanyName;
        public string ProduktName;
        public string CurrentVersion;

        /// <summary>
        /// Each folder and file property below calls GetUserDataPath on every read, so each access
        /// also checks and creates the whole directory tree.
        /// </summary>
        public string AccessAccountsFolder
        {
            get { return this.GetUserDataPath() + "\\" + ACCESSACCOUNTS_FOLDER; }
        }

        public string ComputersFolder
        {
            get { return this.GetUserDataPath() + "\\" + COMPUTERS_FOLDER; }
        }
        public string DepartmentsFolder
        {
            get { return this.GetUserDataPath() + "\\" + DEPARTMENTS_FOLDER; }
        }
        public string FavoriteListFolder
        {
            get { return this.GetUserDataPath() + "\\" + FAVORITE_LISTS_FOLDER; }
        }
        public string HelpFolder
        {
            get { return LocalPath + "\\Help"; }
        }
        public string InfrastructureConfigurationFilename
        {
            get { return this.GetUserDataPath() + INFRASTRUCTURE_CONFIGURATION; }
        }
        public string InfrastructureFolder
        {
            get { return this.GetUserDataPath() + "\\" + INFRASTRUCTURE_FOLDER; }
        }
        public string PrintserverFolder
        {
            get { return this.GetUserDataPath() + "\\" + PRINTSERVER_FOLDER; }
        }
        public string PrinterFolder
        {
            get { return this.GetUserDataPath() + "\\" + PRINTER_FOLDER; }
        }
        public string PrinterDriverFilename
        {
            get { return this.GetUserDataPath() + "\\PrinterDriver.xml"; }
        }
        public string ProgramSettingsFolder
        {
            get { return GetUserDataPath() + "\\" + PROGRAM_SETTINGS_FOLDER; }
        }
        public string ProgramUserFilename
        {
            get { return GetUserDataPath() + "\\LMPUser.xml"; }
        }
        public string ProgramUserFolder
        {
            get { return GetUserDataPath() + "\\" + PROGRAMUSERS_FOLDER; }
        }

        /// <summary>
        /// Nested one level under the favourite lists folder, matching the nested folder that
        /// GetUserDataPath creates.
        /// </summary>
        public string PublicFavoriteListFolder
        {
            get { return GetUserDataPath() + "\\" + FAVORITE_LISTS_FOLDER + "\\" + PUBLIC_FAVORITE_LISTS_FOLDER; }
        }
        public string TempFolder
        {
            get { return GetUserDataPath() + "\\" + OLD_FILES_FOLDER; }
        }

        public string LogsFolder
        {
            get { return GetUserDataPath() + "\\" + LOGS_FOLDER; }
        }

        /// <summary>
        /// The constructor of the configuration class
        /// </summary>
        public Configuration()
        {
            // GetExecutingAssembly returns the assembly holding this class, so paths and version
            // follow where this library's DLL sits, not the host executable.
            Init(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Initialize the variables of the configuration calls
        /// </summary>
        /// <param name="ExecutingAssembly">the executing assembly</param>
        private void Init(Assembly ExecutingAssembly)
        {
            ProduktName = "LocateMyPrinters";
            LocalPath = Path.GetDirectoryName(ExecutingAssembly.Location);
            ConfigPath = LocalPath;
            CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
            // Types are matched exactly. A company attribute sets CompanyName, and a product
            // attribute replaces the default product name.
            foreach (Attribute a in Attribute.GetCustomAttributes(ExecutingAssembly))
            {
                if (a.GetType() == typeof(System.Reflection.AssemblyCompanyAttribute)) CompanyName = ((System.Reflection.AssemblyCompanyAttribute)a).Company;
                if (a.GetType() == typeof(System.Reflection.AssemblyProductAttribute)) ProduktName = ((System.Reflection.AssemblyProductAttribute)a).Product;
            }
        }



        public ChannelFactory<ILMPService> GetChannelFactory()
        {
            try
            {
                // The named-endpoint constructor reads the application configuration and throws
                // InvalidOperationException when no endpoint named LMPEndpoint exists, which
                // triggers the fallback below; other exceptions propagate to the caller.
                var chanFact1 = new ChannelFactory<ILMPService>("LMPEndpoint");
                return chanFact1;
            }
            catch (InvalidOperationException)
            {
                try
                {
                    // Second try with LMPEndpoint2; if that endpoint is missing too, its exception
                    // reaches the caller.
                    var cf2 = new ChannelFactory<ILMPService>("LMPEndpoint2");
                    return cf2;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Goes straight to LMPEndpoint2 without trying LMPEndpoint first; a missing endpoint
        /// throws to the caller.
        /// </summary>
        public ChannelFactory<ILMPService> GetChannelFactory2()
        {
            try
            {
                var chanFact1 = new ChannelFactory<ILMPService>("LMPEndpoint2");
                return chanFact1;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds the factory in code from an external config file rather than from the application
        /// configuration. Returns null when the file cannot be loaded, when neither endpoint is
        /// found, or when any step throws, because the outer handler catches every exception.
        /// </summary>
        public ChannelFactory<ILMPService> GetChannelFactory(String ConfigFile)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(ConfigFile);
                XmlNode node;
                // Defaults of 0x4000000 bytes (67,108,864, i.e. 64 MiB) are used unless the
                // binding element supplies positive values.
                Int32 maxBuff = 0x4000000;
                Int32 maxMessage = 0x4000000;
                try
                {
                    node = xmlDoc.SelectSingleNode("//system.serviceModel/bindings/basicHttpBinding/binding");
                    if (node != null)
                    {
                        if (node.Attributes.GetNamedItem("maxReceivedMessageSize") != null)
                        {
                            int maxR;
                            // A value that fails to parse leaves maxR at 0, so the default stands;
                            // e.g. maxReceivedMessageSize="large" keeps 67,108,864, while
                            // "1048576" replaces it.
                            Int32.TryParse(node.Attributes.GetNamedItem("maxReceivedMessageSize").Value, out maxR);
                            if (maxR > 0) maxMessage = maxR;
                        }
                        if (node.Attributes.GetNamedItem("maxBufferSize") != null)
                        {
                            int maxR;
                            Int32.TryParse(node.Attributes.GetNamedItem("maxBufferSize").Value, out maxR);
                            if (maxR > 0) maxBuff = maxR;
                        }
                    }
                    // Only the first basicHttpBinding binding element was read above, and its
                    // sizes apply to whichever endpoint is chosen.
                    node = xmlDoc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint']");
                    if (node != null)
                    {
                        var addPoint = new EndpointAddress(node.Attributes["address"].Value);
                        var _binding = node.Attributes["binding"].Value.ToLower();
                        var basHTTPBind = new BasicHttpBinding();
                        // Streamed transfer with both limits taken from the file; the binding
                        // built here is always BasicHttpBinding.
                        basHTTPBind.TransferMode = TransferMode.Streamed;
                        basHTTPBind.MaxBufferSize = maxBuff;
                        basHTTPBind.MaxReceivedMessageSize = maxMessage;
                        return new ChannelFactory<ILMPService>(basHTTPBind, addPoint);
                    }
                    // No LMPEndpoint in the file: fall back to LMPEndpoint2, as GetChannelFactory() does.
                    throw new InvalidOperationException();
                }
                catch (InvalidOperationException)
                {
                    try
                    {
                        // Reached when LMPEndpoint is absent; if LMPEndpoint2 is absent too,
                        // control falls through to return null.
                        node = xmlDoc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint2']");
                        if (node != null)
                        {
                            EndpointAddress addPoint = new EndpointAddress(node.Attributes["address"].Value);
                            string _binding = node.Attributes["binding"].Value.ToLower();
                            var basHTTPBind = new BasicHttpBinding();
                            basHTTPBind.TransferMode = TransferMode.Streamed;
                            basHTTPBind.MaxBufferSize = maxBuff;
                            basHTTPBind.MaxReceivedMessageSize = maxMessage;
                            return new ChannelFactory<ILMPService>(basHTTPBind, addPoint);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Returns null, not an empty document, when the file does not exist; a file that exists
        /// but is not valid XML makes Load throw to the caller.
        /// </summary>
        private XmlDocument GetConfigFile()
        {
            XmlDocument XmlDoc = null;

            if (!File.Exists(ConfigPath + CONFIG_FILE_NAME))
            {
                return XmlDoc;
            }
            XmlDoc = new XmlDocument();
            XmlDoc.Load(ConfigPath + CONFIG_FILE_NAME);
            return XmlDoc;
        }
        /// <summary>
        /// Same pattern as GetConfigFile but reads from LocalPath; null means there is no help
        /// index file.
        /// </summary>
        public XmlDocument GetHelpIndices()
        {
            try
            {
                XmlDocument XmlDoc = null;
                if (!File.Exists(LocalPath + HELPFILENAME))
                {
                    return XmlDoc;
                }
                XmlDoc = new XmlDocument();
                XmlDoc.Load(LocalPath + HELPFILENAME);
                return XmlDoc;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public string GetDBConnectionString()
        {
            // Stays an empty string when there is no config file or no Settings/DatabaseConnection
            // element.
            string sReturn = string.Empty;
            XmlDocument XmlDoc = GetConfigFile();

            if (XmlDoc == null)
            {
                return sReturn;
            }
            XmlNode node;
            node = XmlDoc.SelectSingleNode("//Settings/DatabaseConnection");
            if (node != null)
            {
                string connStr = node.InnerText;
                // Empty segments are dropped, so doubled or trailing semicolons vanish when the
                // pieces are rejoined.
                string[] cStrs = connStr.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string cStr in cStrs)
                {
                    string cStr2 = cStr;
                    // The key is matched case-insensitively but rewritten as "Password=";
                    // Substring(9) skips those nine characters, e.g. "password=xyz" yields "xyz",
                    // which goes through ASSpellCheck.GetSpell when not blank, while "Password="
                    // alone stays "Password=".
                    if (cStr.StartsWith("Password",StringComparison.InvariantCultureIgnoreCase))
                    {
                        cStr2 = cStr.Substring(9);
                        if (!string.IsNullOrWhiteSpace(cStr2))
                        {
                            cStr2 = ASSpellCheck.GetSpell(cStr2);
                        }
                        cStr2 = "Password=" + cStr2;
                    }
                    // Separators go only between kept pieces; e.g. "Server=a;;Password=xyz;"
                    // becomes two pieces joined as "Server=a;Password=" followed by the converted
                    // value.
                    if (!string.IsNullOrWhiteSpace(sReturn)) sReturn += ";";
                    sReturn += cStr2;
                }
            }
            return sReturn;
        }

        public string GetUserDataPath()
        {
            // This first path is under the company name read from the assembly attribute.
            string s1 = System.Environment.GetEnvironmentVariable("APPDATA") + "\\" + CompanyName + "\\" + ProduktName + " " + PRODUKT_DISPLAY_VERSION;

            // When that folder exists, the whole company folder is moved to the name in
            // COMPANY_NAME. Any failure is ignored and the path below is used anyway, including
            // when both names are equal (Directory.Move throws for identical paths) or the target
            // already exists.
            if (System.IO.Directory.Exists(s1))
            {
                try
                {
                    System.IO.Directory.Move(System.Environment.GetEnvironmentVariable("APPDATA") + "\\" + CompanyName,
                        System.Environment.GetEnvironmentVariable("APPDATA") + "\\" + COMPANY_NAME);
                }
                catch (Exception)
                {
                    //do nothing
                }
            }


            // From here on the data path always uses the COMPANY_NAME constant; e.g. APPDATA
            // C:\Data and product P give C:\Data\JalteRix\P 2013.
            s1 = System.Environment.GetEnvironmentVariable("APPDATA") + "\\" + COMPANY_NAME + "\\" + ProduktName + " " + PRODUKT_DISPLAY_VERSION;

            // Walks the path one level at a time and creates any missing directory, so the full
            // path exists after the loop; empty segments from doubled separators are skipped.
            string[] subs = s1.Split('\\');
            string CurPath = string.Empty;

            foreach (string sSub in subs)
            {
                if ((!string.IsNullOrEmpty(sSub)))
                {
                    if ((!string.IsNullOrEmpty(CurPath))) CurPath += "\\";
                    CurPath += sSub;
                    if ((!System.IO.Directory.Exists(CurPath)))
                    {
                        System.IO.Directory.CreateDirectory(CurPath);
                    }
                }
            }
            // Creates each fixed subfolder that the folder properties point to; the public
            // favourite lists folder is created after its parent.
            if ((!System.IO.Directory.Exists(CurPath + "\\" + ACCESSACCOUNTS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + ACCESSACCOUNTS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + LOGS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + LOGS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + COMPUTERS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + COMPUTERS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + DEPARTMENTS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + DEPARTMENTS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + PROGRAM_SETTINGS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + PROGRAM_SETTINGS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + FAVORITE_LISTS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + FAVORITE_LISTS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + FAVORITE_LISTS_FOLDER + "\\" + PUBLIC_FAVORITE_LISTS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + FAVORITE_LISTS_FOLDER + "\\" + PUBLIC_FAVORITE_LISTS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + PRINTER_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + PRINTER_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + PRINTSERVER_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + PRINTSERVER_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + INFRASTRUCTURE_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + INFRASTRUCTURE_FOLDER);
            }
            if ((!System.IO.Directory.Exists(CurPath + "\\" + PROGRAMUSERS_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + PROGRAMUSERS_FOLDER);
            }

            if ((!System.IO.Directory.Exists(CurPath + "\\" + OLD_FILES_FOLDER)))
            {
                System.IO.Directory.CreateDirectory(CurPath + "\\" + OLD_FILES_FOLDER);
            }


            // Returns the path without a trailing separator, so callers append "\" plus a folder
            // name, or a constant that already starts with one.
            return s1;
        }
    }
}
