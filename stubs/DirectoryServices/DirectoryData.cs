// Stands in for Active Directory (no domain controller here): the directory that the stand-in's
// System.DirectoryServices types answer from. It is read from the XML directory file named by the
// environment variable LMP_DIRECTORY (default: Directory.xml beside this assembly). In the file,
// $(MachineName) and $(UserName) stand for the machine the stand-in runs on and the account that
// runs it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Xml.Linq;

namespace System.DirectoryServices
{
    /// <summary>
    /// One object of the directory: a domain, an LDAP object below it, the rootDSE, or a local
    /// machine and its accounts (WinNT).
    /// </summary>
    internal class DirectoryNode
    {
        // lDAPDisplayName of a class -> the CN of its objectCategory.
        internal static readonly Dictionary<string, string> Categories = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "person", "Person" }, { "user", "Person" }, { "group", "Group" }, { "computer", "Computer" },
            { "organizationalUnit", "Organizational-Unit" }, { "printQueue", "Print-Queue" }, { "container", "Container" },
            { "domainDNS", "Domain-DNS" }, { "builtinDomain", "Builtin-Domain" }, { "foreignSecurityPrincipal", "Foreign-Security-Principal" }
        };

        internal DirectoryData Data;
        internal DirectoryNode Parent;
        internal List<DirectoryNode> Children = new List<DirectoryNode>();
        internal string SchemaClass;
        internal string RdnName;
        internal string RdnValue;
        internal string DN;
        internal DirectoryNode DomainNode;
        internal bool IsWinNT;
        internal List<XElement> Trusts;
        internal Dictionary<string, List<object>> Attributes = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

        internal string Rdn { get { return IsWinNT ? RdnValue : RdnName + "=" + RdnValue; } }

        internal string[] ObjectClasses
        {
            get
            {
                switch (SchemaClass)
                {
                    case "user": return new[] { "top", "person", "organizationalPerson", "user" };
                    case "computer": return new[] { "top", "person", "organizationalPerson", "user", "computer" };
                    case "domainDNS": return new[] { "top", "domain", "domainDNS" };
                    case "printQueue": return new[] { "top", "leaf", "connectionPoint", "printQueue" };
                    default: return new[] { "top", SchemaClass };
                }
            }
        }

        internal string Sid
        {
            get
            {
                List<object> sid;
                if (Attributes.TryGetValue("objectSid", out sid)) return (string)sid[0];
                List<object> rid;
                if (Attributes.TryGetValue("rid", out rid) && DomainNode != null) return DomainNode.Sid + "-" + rid[0];
                return null;
            }
        }

        /// <summary>
        /// The values of one attribute: those of the file, and the ones the directory computes
        /// (objectSid as bytes, memberOf, tokenGroups, objectCategory, ...).
        /// </summary>
        internal List<object> GetValues(string name)
        {
            List<object> values;
            switch (name.ToLowerInvariant())
            {
                case "distinguishedname": return DN == null ? new List<object>() : new List<object> { DN };
                case "name": return new List<object> { RdnValue };
                case "samaccountname":
                    return IsWinNT ? new List<object> { RdnValue } : Attributes.TryGetValue(name, out values) ? values : new List<object>();
                case "objectclass": return ObjectClasses.Cast<object>().ToList();
                case "objectcategory":
                    string category;
                    return IsWinNT || !Categories.TryGetValue(SchemaClass, out category) ? new List<object>()
                        : new List<object> { "CN=" + category + ",CN=Schema,CN=Configuration," + Data.Domains[0].DN };
                case "objectsid": return Sid == null ? new List<object>() : new List<object> { SidBytes(Sid) };
                case "memberof": return Data.All.Where(g => g.Members.Contains(DN, StringComparer.OrdinalIgnoreCase)).Select(g => (object)g.DN).ToList();
                // This is built from member values alone, so a primary group reached only through
                // primaryGroupID is not listed, unlike the tokenGroups that Active Directory
                // builds.
                case "tokengroups": return TokenGroups().Select(g => (object)SidBytes(g.Sid)).ToList();
                case "member": return Members.Cast<object>().ToList();
                case "useraccountcontrol":
                    return Attributes.TryGetValue(name, out values) ? values.Select(v => (object)int.Parse((string)v)).ToList() : new List<object>();
                default:
                    return Attributes.TryGetValue(name, out values) ? values : new List<object>();
            }
        }

        internal List<string> Members
        {
            get
            {
                List<object> values;
                return Attributes.TryGetValue("member", out values) ? values.Cast<string>().ToList() : new List<string>();
            }
        }

        /// <summary>The groups this object belongs to, directly or through nested groups.</summary>
        internal List<DirectoryNode> TokenGroups()
        {
            List<DirectoryNode> result = new List<DirectoryNode>();
            Queue<DirectoryNode> open = new Queue<DirectoryNode>(new[] { this });
            while (open.Count > 0)
            {
                DirectoryNode current = open.Dequeue();
                foreach (DirectoryNode group in Data.All.Where(g => g.Members.Contains(current.DN, StringComparer.OrdinalIgnoreCase)))
                {
                    if (!result.Contains(group) && group.Sid != null)
                    {
                        result.Add(group);
                        open.Enqueue(group);
                    }
                }
            }
            return result;
        }

        internal IEnumerable<DirectoryNode> Subtree()
        {
            yield return this;
            foreach (DirectoryNode child in Children)
                foreach (DirectoryNode node in child.Subtree())
                    yield return node;
        }

        internal static byte[] SidBytes(string sid)
        {
            SecurityIdentifier identifier = new SecurityIdentifier(sid);
            byte[] bytes = new byte[identifier.BinaryLength];
            identifier.GetBinaryForm(bytes, 0);
            return bytes;
        }
    }

    /// <summary>
    /// The directory file, loaded again whenever the setting or the file changes.
    /// </summary>
    internal class DirectoryData
    {
        internal const string SETTING = "LMP_DIRECTORY";

        private static DirectoryData mCurrent;
        private static string mLoadedPath;
        private static DateTime mLoadedTime;

        internal List<DirectoryNode> Domains = new List<DirectoryNode>();
        internal List<DirectoryNode> Machines = new List<DirectoryNode>();
        internal List<DirectoryNode> All = new List<DirectoryNode>();
        internal DirectoryNode RootDSE;

        internal static DirectoryData Current
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(SETTING);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(DirectoryData).Assembly.Location), "Directory.xml");
                }
                DateTime time = File.GetLastWriteTimeUtc(path);
                if (mCurrent == null || path != mLoadedPath || time != mLoadedTime)
                {
                    string text = File.ReadAllText(path).Replace("$(MachineName)", Environment.MachineName).Replace("$(UserName)", Environment.UserName);
                    mCurrent = new DirectoryData(XElement.Parse(text));
                    mLoadedPath = path;
                    mLoadedTime = time;
                }
                return mCurrent;
            }
        }

        private DirectoryData(XElement root)
        {
            foreach (XElement domain in root.Elements("domain"))
            {
                DirectoryNode node = new DirectoryNode { Data = this, SchemaClass = "domainDNS", RdnName = "DC" };
                string dns = (string)domain.Attribute("dns");
                node.RdnValue = dns.Split('.')[0];
                node.DN = string.Join(",", dns.Split('.').Select(dc => "DC=" + dc));
                node.DomainNode = node;
                node.Attributes["dnsName"] = new List<object> { dns };
                node.Attributes["nETBIOSName"] = new List<object> { (string)domain.Attribute("netbios") };
                node.Attributes["objectSid"] = new List<object> { (string)domain.Attribute("objectSid") };
                node.Trusts = domain.Elements("trust").ToList();
                ReadChildren(domain, node);
                Domains.Add(node);
            }
            foreach (XElement machine in root.Elements("machine"))
            {
                DirectoryNode node = new DirectoryNode { Data = this, SchemaClass = "Computer", RdnValue = (string)machine.Attribute("name"), IsWinNT = true };
                foreach (XElement account in machine.Elements())
                {
                    DirectoryNode child = new DirectoryNode { Data = this, Parent = node, SchemaClass = account.Name.LocalName == "group" ? "Group" : "User", RdnValue = (string)account.Attribute("name"), IsWinNT = true };
                    child.Attributes["member"] = account.Elements("member").Select(m => (object)m.Value).ToList();
                    node.Children.Add(child);
                }
                Machines.Add(node);
            }
            RootDSE = new DirectoryNode { Data = this, SchemaClass = "rootDSE", RdnValue = "rootDSE" };
            if (Domains.Count > 0)
            {
                RootDSE.Attributes["defaultNamingContext"] = new List<object> { Domains[0].DN };
            }
        }

        private void ReadChildren(XElement element, DirectoryNode parent)
        {
            All.Add(parent);
            foreach (XElement child in element.Elements().Where(e => e.Name != "trust"))
            {
                if (!child.HasElements && !child.HasAttributes)
                {
                    // A plain element is one more value of a multi-valued attribute, e.g. member.
                    List<object> values;
                    if (!parent.Attributes.TryGetValue(child.Name.LocalName, out values))
                    {
                        parent.Attributes[child.Name.LocalName] = values = new List<object>();
                    }
                    values.Add(child.Value);
                    continue;
                }
                string schemaClass = child.Name.LocalName;
                string rdnName = schemaClass == "organizationalUnit" ? "OU" : "CN";
                DirectoryNode node = new DirectoryNode
                {
                    Data = this, Parent = parent, SchemaClass = schemaClass, RdnName = rdnName,
                    RdnValue = (string)child.Attribute(rdnName.ToLowerInvariant()), DomainNode = parent.DomainNode
                };
                node.DN = node.Rdn + "," + parent.DN;
                foreach (XAttribute attribute in child.Attributes())
                {
                    node.Attributes[attribute.Name.LocalName] = new List<object> { attribute.Value };
                }
                parent.Children.Add(node);
                ReadChildren(child, node);
            }
        }

        internal DirectoryNode FindDomain(string name)
        {
            return Domains.FirstOrDefault(d => string.Equals((string)d.Attributes["dnsName"][0], name, StringComparison.OrdinalIgnoreCase)
                || string.Equals((string)d.Attributes["nETBIOSName"][0], name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Resolves an ADsPath: LDAP://rootDSE, LDAP://[server/]DN, LDAP://server,
        /// WinNT://machine[,computer] and WinNT://machine/account. Null if nothing is there.
        /// </summary>
        internal DirectoryNode Resolve(string path, out string server)
        {
            server = null;
            if (path.StartsWith("WinNT://", StringComparison.OrdinalIgnoreCase))
            {
                string[] parts = path.Substring(8).Split(',')[0].Split('/');
                DirectoryNode machine = Machines.FirstOrDefault(m => string.Equals(m.RdnValue, parts[0], StringComparison.OrdinalIgnoreCase));
                if (machine == null || parts.Length == 1) return machine;
                return machine.Children.FirstOrDefault(c => string.Equals(c.RdnValue, parts[1], StringComparison.OrdinalIgnoreCase));
            }
            if (!path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase)) return null;
            string rest = path.Substring(7);
            if (string.Equals(rest, "rootDSE", StringComparison.OrdinalIgnoreCase)) return RootDSE;
            int slash = rest.IndexOf('/');
            string dn = rest;
            if (slash >= 0 || rest.IndexOf('=') < 0)
            {
                string host = server = slash >= 0 ? rest.Substring(0, slash) : rest;
                dn = slash >= 0 ? rest.Substring(slash + 1) : null;
                DirectoryNode domain = Domains.FirstOrDefault(d => string.Equals((string)d.Attributes["dnsName"][0], host, StringComparison.OrdinalIgnoreCase));
                if (domain == null) throw new COMException("The server is not operational.", unchecked((int)0x8007203A));
                if (dn == null) return domain;
            }
            return All.FirstOrDefault(n => string.Equals(n.DN, dn, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Evaluates an LDAP search filter (RFC 4515): &amp;, |, !, equality, presence, substrings and
    /// the bitwise matching rules of userAccountControl.
    /// </summary>
    internal static class LdapFilter
    {
        internal static Func<DirectoryNode, bool> Parse(string filter)
        {
            int pos = 0;
            Func<DirectoryNode, bool> result = ParseFilter(filter.Trim(), ref pos);
            if (pos != filter.Trim().Length) throw Invalid(filter);
            return result;
        }

        private static ArgumentException Invalid(string filter)
        {
            return new ArgumentException("The (" + filter + ") search filter is invalid.");
        }

        private static Func<DirectoryNode, bool> ParseFilter(string s, ref int pos)
        {
            if (pos >= s.Length || s[pos] != '(') throw Invalid(s);
            pos++;
            Func<DirectoryNode, bool> result;
            char op = pos < s.Length ? s[pos] : ')';
            if (op == '&' || op == '|')
            {
                pos++;
                List<Func<DirectoryNode, bool>> list = new List<Func<DirectoryNode, bool>>();
                while (pos < s.Length && s[pos] == '(') list.Add(ParseFilter(s, ref pos));
                if (list.Count == 0) throw Invalid(s);
                if (op == '&') result = n => list.All(f => f(n));
                else result = n => list.Any(f => f(n));
            }
            else if (op == '!')
            {
                pos++;
                Func<DirectoryNode, bool> inner = ParseFilter(s, ref pos);
                result = n => !inner(n);
            }
            else
            {
                int end = s.IndexOf(')', pos);
                if (end < 0) throw Invalid(s);
                result = ParseItem(s.Substring(pos, end - pos), s);
                pos = end;
            }
            if (pos >= s.Length || s[pos] != ')') throw Invalid(s);
            pos++;
            return result;
        }

        private static Func<DirectoryNode, bool> ParseItem(string item, string filter)
        {
            // Ordering and approximate items, such as (uSNChanged>=5), are not split at their
            // operator: the attribute becomes "uSNChanged>", which has no values, so the item
            // matches nothing, whereas an LDAP server compares the values.
            int eq = item.IndexOf('=');
            if (eq <= 0) throw Invalid(filter);
            string attribute = item.Substring(0, eq);
            string value = item.Substring(eq + 1);
            if (attribute.EndsWith(":"))
            {
                // attribute:rule:=value, the bitwise AND / OR rules
                string[] parts = attribute.Split(':');
                long bits = long.Parse(value);
                bool and = parts[1] == "1.2.840.113556.1.4.803";
                // Only the bitwise AND and OR rules are known; any other rule, such as the
                // in-chain rule that Active Directory offers for nested membership, makes the
                // filter invalid here.
                if (!and && parts[1] != "1.2.840.113556.1.4.804") throw Invalid(filter);
                return n => n.GetValues(parts[0]).Any(v => and ? (Convert.ToInt64(v) & bits) == bits : (Convert.ToInt64(v) & bits) != 0);
            }
            if (value == "*")
            {
                return n => n.GetValues(attribute).Count > 0;
            }
            string[] pattern = value.Split('*').Select(Unescape).ToArray();
            if (pattern.Length == 1 && string.Equals(attribute, "objectCategory", StringComparison.OrdinalIgnoreCase)
                && pattern[0].IndexOf('=') < 0 && DirectoryNode.Categories.ContainsKey(pattern[0]))
            {
                // A class name stands for its category, as the directory translates it.
                string prefix = "CN=" + DirectoryNode.Categories[pattern[0]] + ",";
                return n => n.GetValues(attribute).Any(v => ((string)v).StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            }
            // Every value is compared as text, ignoring case, and a byte array is read as a SID,
            // whatever the attribute's syntax; a directory server compares by each attribute's own
            // matching rule.
            return n => n.GetValues(attribute).Any(v => Like(v is byte[] ? new SecurityIdentifier((byte[])v, 0).Value : v.ToString(), pattern));
        }

        /// <summary>Whether a value matches a pattern split at its wildcards, ignoring case.</summary>
        internal static bool Like(string value, string[] pattern)
        {
            if (pattern.Length == 1) return string.Equals(value, pattern[0], StringComparison.OrdinalIgnoreCase);
            string text = value.ToLowerInvariant();
            if (!text.StartsWith(pattern[0].ToLowerInvariant())) return false;
            int pos = pattern[0].Length;
            for (int i = 1; i < pattern.Length - 1; i++)
            {
                int found = text.IndexOf(pattern[i].ToLowerInvariant(), pos, StringComparison.Ordinal);
                if (found < 0) return false;
                pos = found + pattern[i].Length;
            }
            string last = pattern[pattern.Length - 1].ToLowerInvariant();
            return text.Length - pos >= last.Length && text.EndsWith(last);
        }

        private static string Unescape(string value)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < value.Length; i++)
            {
                // A backslash without two more characters after it is kept as plain text here; RFC
                // 4515 allows a backslash only before two hex digits.
                if (value[i] == '\\' && i + 2 < value.Length)
                {
                    bytes.Add(Convert.ToByte(value.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    bytes.AddRange(Encoding.UTF8.GetBytes(value[i].ToString()));
                }
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
