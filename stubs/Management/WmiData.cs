// Stands in for WMI (System.Management is not implemented in Mono): the machines that the stand-in
// answers for, the evaluation of WQL and the work of the WMI methods. The machines are read from
// the XML data file named by the environment variable LMP_WMI (default: Wmi.xml beside this
// assembly), and every change that a method makes is written back to it, so that one program sees
// what another did. In the file $(MachineName) stands for the machine the stand-in runs on.
// Win32_Process answers from the processes running on this machine.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    /// <summary>
    /// A Win32_SecurityDescriptor, read from a printer's SDDL.
    /// </summary>
    internal class SecurityDescriptor : ManagementBaseObject
    {
        internal SecurityDescriptor(string sddl) : base("Win32_SecurityDescriptor")
        {
            Descriptor = new RawSecurityDescriptor(sddl);
            Properties.Add("ControlFlags", (uint)Descriptor.ControlFlags);
        }

        internal RawSecurityDescriptor Descriptor { get; private set; }
    }

    /// <summary>
    /// The data file: one machine element per machine, named by its Win32_ComputerSystem instance
    /// (Name, and Name.Domain), holding instances as elements named by their class. An attribute is
    /// a property; repeated child elements of one name are an array property (uint16[] where every
    /// value is a number, else string[]); the attribute sddl is a printer's security descriptor.
    /// </summary>
    internal static class WmiData
    {
        internal const string SETTING = "LMP_WMI";

        /// <summary>
        /// The in-parameters of the methods that have any, in their order.
        /// </summary>
        internal static readonly Dictionary<string, string[]> InParameters = new Dictionary<string, string[]>
        {
            { "AddPrinterConnection", new[] { "Name" } }, { "RenamePrinter", new[] { "NewPrinterName" } }, { "Win32SDToSDDL", new[] { "Descriptor" } }
        };

        private static readonly object mLock = new object();

        private static XDocument mDocument;
        private static string mLoadedPath;
        private static DateTime mLoadedTime;

        private static readonly Regex mSelect = new Regex(@"^\s*SELECT\s+(?<list>.+?)\s+FROM\s+(?<class>\w+)(?:\s+WHERE\s+(?<where>.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex mCondition = new Regex(@"\G\s*(?<and>AND\s+)?(?<property>\w+)\s*(?<op>=|LIKE\b)\s*(?:'(?<text>(?:\\.|[^'\\])*)'|(?<text>[^\s']+))\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// The data file, loaded again whenever the setting or the file changes.
        /// </summary>
        private static XElement Root
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(SETTING);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetDirectoryName(typeof(WmiData).Assembly.Location), "Wmi.xml");
                DateTime time = File.GetLastWriteTimeUtc(path);
                if (mDocument == null || path != mLoadedPath || time != mLoadedTime)
                {
                    mDocument = XDocument.Parse(File.ReadAllText(path).Replace("$(MachineName)", Environment.MachineName));
                    mLoadedPath = path;
                    mLoadedTime = time;
                }
                return mDocument.Root;
            }
        }

        private static void Save()
        {
            mDocument.Save(mLoadedPath);
            mLoadedTime = File.GetLastWriteTimeUtc(mLoadedPath);
        }

        /// <summary>
        /// The machine of the given name; empty, "." and localhost name this machine.
        /// </summary>
        internal static XElement Machine(string server)
        {
            if (string.IsNullOrEmpty(server) || server == "." || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase))
                server = Environment.MachineName;
            lock (mLock)
                return Root.Elements("machine").FirstOrDefault(machine =>
                {
                    XElement system = machine.Element("Win32_ComputerSystem");
                    string name = (string)system.Attribute("Name");
                    return string.Equals(server, name, StringComparison.OrdinalIgnoreCase) || string.Equals(server, name + "." + (string)system.Attribute("Domain"), StringComparison.OrdinalIgnoreCase);
                });
        }

        private static IEnumerable<XElement> Instances(string server, string className)
        {
            XElement machine = Machine(server);
            if (string.Equals(className, "Win32_Process", StringComparison.OrdinalIgnoreCase))
                return machine == Machine(null) ? Processes() : Enumerable.Empty<XElement>();
            return machine.Elements().Where(instance => string.Equals(instance.Name.LocalName, className, StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<XElement> Processes()
        {
            foreach (Process process in Process.GetProcesses())
            {
                string name;
                try { name = process.ProcessName; }
                catch (InvalidOperationException) { continue; }   // ended meanwhile
                yield return new XElement("Win32_Process", new XAttribute("Handle", process.Id), new XAttribute("ProcessId", process.Id), new XAttribute("Name", name));
            }
        }

        private static string Key(XElement instance)
        {
            return (string)(instance.Attribute("Handle") ?? instance.Attribute("Name"));
        }

        private static object Value(XElement instance, string name)
        {
            XAttribute attribute = instance.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (attribute != null)
                return attribute.Value;
            string[] values = instance.Elements().Where(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase)).Select(e => e.Value).ToArray();
            ushort number;
            if (values.Length == 0)
                return null;
            return values.All(v => ushort.TryParse(v, out number)) ? (object)values.Select(ushort.Parse).ToArray() : values;
        }

        private static ManagementObject Fill(ManagementObject target, XElement instance, string[] selected)
        {
            target.Properties.AllProperties = selected == null;
            IEnumerable<string> names = selected ?? instance.Attributes().Select(a => a.Name.LocalName).Concat(instance.Elements().Select(e => e.Name.LocalName)).Where(n => n != "sddl").Distinct();
            foreach (string name in names)
                target.Properties.Add(name, Value(instance, name));
            return target;
        }

        /// <summary>
        /// Conditions joined by AND, each a property compared with = or LIKE (% and _) with a
        /// literal; strings compare without case, and a boolean compares as 1 or 0.
        /// </summary>
        private static List<Func<XElement, bool>> Where(string where)
        {
            List<Func<XElement, bool>> conditions = new List<Func<XElement, bool>>();
            int position = 0;
            foreach (Match condition in mCondition.Matches(where))
            {
                if (condition.Index != position || condition.Groups["and"].Success != conditions.Count > 0)
                    break;
                position += condition.Length;
                string property = condition.Groups["property"].Value;
                string text = Regex.Replace(condition.Groups["text"].Value, @"\\(.)", "$1");
                Regex like = new Regex("^" + Regex.Escape(text).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                bool isLike = condition.Groups["op"].Value.Equals("LIKE", StringComparison.OrdinalIgnoreCase);
                conditions.Add(instance =>
                {
                    object value = Value(instance, property);
                    return value != null && (isLike ? like.IsMatch(value.ToString()) : string.Equals(Comparable(value.ToString()), Comparable(text), StringComparison.OrdinalIgnoreCase));
                });
            }
            if (position != where.Length)
                throw new ManagementException("Invalid query");
            return conditions;
        }

        private static string Comparable(string value)
        {
            bool flag;
            return bool.TryParse(value, out flag) ? (flag ? "1" : "0") : value;
        }

        /// <summary>
        /// Runs a WQL SELECT (a select list or *, one class, an optional WHERE) on the scope's
        /// machine.
        /// </summary>
        internal static List<ManagementObject> Query(ManagementScope scope, string wql)
        {
            Match query = mSelect.Match(wql ?? string.Empty);
            if (!query.Success)
                throw new ManagementException("Invalid query");
            string className = query.Groups["class"].Value;
            string list = query.Groups["list"].Value.Trim();
            string[] selected = list == "*" ? null : list.Split(',').Select(p => p.Trim()).ToArray();
            List<Func<XElement, bool>> conditions = Where(query.Groups["where"].Value);
            lock (mLock)
                return Instances(scope.Path.Server, className).Where(instance => conditions.All(c => c(instance)))
                    .Select(instance => Fill(new ManagementObject(scope, className, Key(instance)), instance, selected)).ToList();
        }

        private static XElement Instance(ManagementObject target)
        {
            XElement instance = Instances(target.Scope.Path.Server, target.ClassName).FirstOrDefault(i => string.Equals(Key(i), target.Key, StringComparison.OrdinalIgnoreCase));
            if (instance == null)
                throw new ManagementException("Not found");
            return instance;
        }

        internal static void Read(ManagementObject target)
        {
            lock (mLock)
            {
                XElement instance = Instance(target);
                foreach (PropertyData property in target.Properties)
                    property.Value = Value(instance, property.Name);
            }
        }

        /// <summary>
        /// Deletes the instance; a printer takes its configuration with it.
        /// </summary>
        internal static void Delete(ManagementObject target)
        {
            lock (mLock)
            {
                XElement instance = Instance(target);
                instance.Parent.Elements("Win32_PrinterConfiguration").Where(c => Key(c) == Key(instance)).Remove();
                instance.Remove();
                Save();
            }
        }

        internal static ManagementBaseObject Invoke(ManagementObject target, string method, ManagementBaseObject inParameters)
        {
            ManagementBaseObject result = new ManagementBaseObject("__PARAMETERS");
            uint returnValue;
            lock (mLock)
                switch (target.ClassName + "." + method)
                {
                    case "Win32_Printer.AddPrinterConnection":
                        returnValue = AddPrinterConnection((string)inParameters["Name"]);
                        break;
                    case "Win32_Printer.SetDefaultPrinter":
                        XElement printer = Instance(target);
                        foreach (XElement other in printer.Parent.Elements("Win32_Printer"))
                            other.SetAttributeValue("Default", other == printer ? "true" : "false");
                        Save();
                        returnValue = 0;
                        break;
                    case "Win32_Printer.RenamePrinter":
                        returnValue = RenamePrinter(target, (string)inParameters["NewPrinterName"]);
                        break;
                    case "Win32_Printer.PrintTestPage":
                        printer = Instance(target);
                        printer.SetAttributeValue("JobCountSinceLastReset", (int?)printer.Attribute("JobCountSinceLastReset") + 1 ?? 1);
                        Save();
                        returnValue = 0;
                        break;
                    case "Win32_Printer.GetSecurityDescriptor":
                        string sddl = (string)Instance(target).Attribute("sddl");
                        result.Properties.Add("Descriptor", sddl == null ? null : new SecurityDescriptor(sddl));
                        returnValue = sddl == null ? 8u : 0u;    // unknown failure
                        break;
                    case "Win32_SecurityDescriptorHelper.Win32SDToSDDL":
                        SecurityDescriptor descriptor = inParameters["Descriptor"] as SecurityDescriptor;
                        result.Properties.Add("SDDL", descriptor == null ? null : descriptor.Descriptor.GetSddlForm(AccessControlSections.All));
                        returnValue = descriptor == null ? 0x80041008 : 0u;    // WBEM_E_INVALID_PARAMETER
                        break;
                    case "Win32_Process.GetOwner":
                        string user = Owner(Instance(target));
                        result.Properties.Add("User", user);
                        result.Properties.Add("Domain", user == null ? null : Environment.MachineName);
                        returnValue = user == null ? 8u : 0u;
                        break;
                    default:
                        throw new ManagementException("Method not found");
                }
            result.Properties.Add("ReturnValue", returnValue);
            return result;
        }

        /// <summary>
        /// Connects the shared printer \\server\share to this machine, with its driver. Returns
        /// 1722 for an unknown server, 1801 for an unknown printer and 1797 when the server lacks
        /// the printer's driver.
        /// </summary>
        private static uint AddPrinterConnection(string name)
        {
            string[] parts = (name ?? string.Empty).Split('\\');
            if (parts.Length != 4 || parts[0] != string.Empty || parts[1] != string.Empty)
                return 1801;
            XElement server = Machine(parts[2]);
            if (server == null)
                return 1722;
            XElement printer = server.Elements("Win32_Printer").FirstOrDefault(p => string.Equals((string)p.Attribute("ShareName"), parts[3], StringComparison.OrdinalIgnoreCase));
            if (printer == null)
                return 1801;
            // A connection is named after the server's printer, not after the share it was made by.
            name = @"\\" + parts[2] + @"\" + (string)printer.Attribute("Name");
            XElement local = Machine(null);
            if (local.Elements("Win32_Printer").Any(p => string.Equals(Key(p), name, StringComparison.OrdinalIgnoreCase)))
                return 0;
            List<XElement> drivers = server.Elements("Win32_PrinterDriver").Where(d => ((string)d.Attribute("Name")).Split(',')[0] == (string)printer.Attribute("DriverName")).ToList();
            if (drivers.Count == 0)
                return 1797;
            XElement connection = new XElement(printer);
            connection.SetAttributeValue("Name", name);
            connection.SetAttributeValue("DeviceID", name);
            connection.SetAttributeValue("ServerName", @"\\" + parts[2]);
            connection.SetAttributeValue("Network", "true");
            connection.SetAttributeValue("Local", "false");
            connection.SetAttributeValue("Default", "false");
            local.Add(connection);
            local.Add(drivers.Where(d => !local.Elements("Win32_PrinterDriver").Any(l => Key(l) == Key(d))).Select(d => new XElement(d)).ToList());
            Save();
            return 0;
        }

        /// <summary>
        /// The shell's printer commands (SHInvokePrinterCommand, called from the stand-in library of
        /// stubs/Windows): action 0 records an opened queue window, 4 a test page (as PrintTestPage)
        /// on the printer that name gives, \\server\share or \\server\printer, or a printer of
        /// this machine. False, and nothing recorded, for a printer or an action it does not know.
        /// </summary>
        internal static bool PrinterCommand(string name, uint action)
        {
            string[] parts = (name ?? string.Empty).Split('\\');
            string counter = action == 0 ? "QueueOpened" : action == 4 ? "JobCountSinceLastReset" : null;
            lock (mLock)
            {
                XElement machine = parts.Length == 1 ? Machine(null) : parts.Length == 4 && parts[0] == string.Empty && parts[1] == string.Empty ? Machine(parts[2]) : null;
                XElement printer = machine == null ? null : machine.Elements("Win32_Printer").FirstOrDefault(p => string.Equals((string)p.Attribute("Name"), parts.Last(), StringComparison.OrdinalIgnoreCase) || string.Equals((string)p.Attribute("ShareName"), parts.Last(), StringComparison.OrdinalIgnoreCase));
                if (printer == null || counter == null)
                    return false;
                printer.SetAttributeValue(counter, (int?)printer.Attribute(counter) + 1 ?? 1);
                Save();
                return true;
            }
        }

        /// <summary>
        /// Renames the printer and its configuration; 1801 for an empty name, 1802 for a name that
        /// another printer holds.
        /// </summary>
        private static uint RenamePrinter(ManagementObject target, string newName)
        {
            XElement printer = Instance(target);
            if (string.IsNullOrWhiteSpace(newName))
                return 1801;
            if (printer.Parent.Elements("Win32_Printer").Any(p => p != printer && string.Equals(Key(p), newName, StringComparison.OrdinalIgnoreCase)))
                return 1802;
            foreach (XElement configuration in printer.Parent.Elements("Win32_PrinterConfiguration").Where(c => Key(c) == Key(printer)))
                configuration.SetAttributeValue("Name", newName);
            printer.SetAttributeValue("Name", newName);
            printer.SetAttributeValue("DeviceID", newName);
            target.Key = newName;
            Save();
            return 0;
        }

        /// <summary>
        /// The user that runs the process (its real user id in /proc), or null.
        /// </summary>
        private static string Owner(XElement process)
        {
            try
            {
                string uid = File.ReadLines("/proc/" + Key(process) + "/status").First(l => l.StartsWith("Uid:")).Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
                return File.ReadLines("/etc/passwd").Select(l => l.Split(':')).Where(f => f.Length > 2 && f[2] == uid).Select(f => f[0]).FirstOrDefault();
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
