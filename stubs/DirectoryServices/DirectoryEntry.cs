// Stands in for Active Directory (no domain controller here): System.DirectoryServices.DirectoryEntry
// and its collections, with the members that the project calls, over the directory file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        private DirectoryNode mNode;
        private string mServer;

        public DirectoryEntry(string path)
        {
            Path = path;
        }

        /// <summary>Wraps an object that Invoke("members") returned.</summary>
        public DirectoryEntry(object adsObject) : this(((DirectoryEntry)adsObject).Path)
        {
        }

        public string Path { get; private set; }

        internal DirectoryNode Node
        {
            get
            {
                if (mNode == null)
                {
                    mNode = DirectoryData.Current.Resolve(Path, out mServer);
                    if (mNode == null) throw new COMException("There is no such object on the server.", unchecked((int)0x80072030));
                }
                return mNode;
            }
        }

        /// <summary>The path of another object of the same provider and server.</summary>
        internal string PathOf(DirectoryNode node)
        {
            DirectoryNode bound = Node;
            if (node.IsWinNT) return "WinNT://" + (node.Parent == null ? node.RdnValue : node.Parent.RdnValue + "/" + node.RdnValue);
            return "LDAP://" + (mServer == null ? "" : mServer + "/") + node.DN;
        }

        public string Name
        {
            get
            {
                if (Path.StartsWith("WinNT://", StringComparison.OrdinalIgnoreCase))
                {
                    string name = Path.Split(',')[0];
                    return name.Substring(name.LastIndexOf('/') + 1);
                }
                return Node.Rdn;
            }
        }

        public string SchemaClassName { get { return Node.SchemaClass; } }

        /// <summary>
        /// The value is an MD5 hash of the DN, or of the lowercased path, so it stays the same for
        /// a path, but it is not the objectGUID that the real class returns.
        /// </summary>
        public Guid Guid
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Node.DN ?? Path.ToLowerInvariant())));
                }
            }
        }

        public string NativeGuid { get { return Guid.ToString("N"); } }

        public DirectoryEntry Parent
        {
            get { return Node.Parent == null ? null : new DirectoryEntry(PathOf(Node.Parent)); }
        }

        public DirectoryEntries Children { get { return new DirectoryEntries(this); } }

        public PropertyCollection Properties { get { return new PropertyCollection(Node); } }

        public ActiveDirectorySecurity ObjectSecurity
        {
            get
            {
                object sddl = Node.GetValues("nTSecurityDescriptor").FirstOrDefault();
                return new ActiveDirectorySecurity(sddl == null ? "D:" : sddl.ToString());
            }
        }

        public static bool Exists(string path)
        {
            try
            {
                string server;
                return DirectoryData.Current.Resolve(path, out server) != null;
            }
            catch (COMException)
            {
                return false;
            }
        }

        /// <summary>Binds to the object; every value is read from the directory when it is asked for.</summary>
        public void RefreshCache(string[] propertyNames)
        {
            // The property names are ignored, unlike the real class, which loads those properties
            // into its cache.
            DirectoryNode bound = Node;
        }

        /// <summary>Only "members" of a group: the member objects.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            // Any other method name throws NotSupportedException here, whereas the real class
            // calls the named ADSI method.
            if (methodName != "members") throw new NotSupportedException(methodName);
            if (Node.IsWinNT)
            {
                return Node.Members.Select(m => new DirectoryEntry(m.Contains("\\") ? "WinNT://" + m.Replace('\\', '/') : PathOf(Node.Parent) + "/" + m)).ToArray();
            }
            return Node.Members.Select(m => new DirectoryEntry(PathOf(new DirectoryNode { DN = m }))).ToArray();
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike the real class, which releases the ADSI object
        /// it is bound to.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class DirectoryEntries : IEnumerable
    {
        private readonly DirectoryEntry mEntry;
        private readonly SchemaNameCollection mSchemaFilter = new SchemaNameCollection();

        internal DirectoryEntries(DirectoryEntry entry)
        {
            mEntry = entry;
        }

        public SchemaNameCollection SchemaFilter { get { return mSchemaFilter; } }

        public DirectoryEntry Find(string name, string schemaClassName)
        {
            DirectoryNode found = Nodes().FirstOrDefault(n => string.Equals(n.Rdn, name, StringComparison.OrdinalIgnoreCase)
                && n.ObjectClasses.Contains(schemaClassName, StringComparer.OrdinalIgnoreCase));
            if (found == null) throw new COMException("There is no such object on the server.", unchecked((int)0x80072030));
            return new DirectoryEntry(mEntry.PathOf(found));
        }

        private IEnumerable<DirectoryNode> Nodes()
        {
            return mEntry.Node.Children.Where(n => mSchemaFilter.Count == 0 || n.ObjectClasses.Any(c => mSchemaFilter.Contains(c, StringComparer.OrdinalIgnoreCase)));
        }

        public IEnumerator GetEnumerator()
        {
            return Nodes().Select(n => new DirectoryEntry(mEntry.PathOf(n))).ToList().GetEnumerator();
        }
    }

    public class SchemaNameCollection : List<string>
    {
    }

    public class PropertyCollection
    {
        private readonly DirectoryNode mNode;

        internal PropertyCollection(DirectoryNode node)
        {
            mNode = node;
        }

        public PropertyValueCollection this[string propertyName]
        {
            get { return new PropertyValueCollection(mNode.GetValues(propertyName)); }
        }

        public bool Contains(string propertyName)
        {
            return mNode.GetValues(propertyName).Count > 0;
        }
    }

    public class PropertyValueCollection : IEnumerable
    {
        private readonly List<object> mValues;

        internal PropertyValueCollection(List<object> values)
        {
            mValues = values;
        }

        public object Value
        {
            get { return mValues.Count == 0 ? null : mValues.Count == 1 ? mValues[0] : mValues.ToArray(); }
        }

        public object this[int index] { get { return mValues[index]; } }

        public int Count { get { return mValues.Count; } }

        public IEnumerator GetEnumerator()
        {
            return mValues.GetEnumerator();
        }
    }

    [Flags]
    public enum ActiveDirectoryRights
    {
        ReadControl = 0x20000,
        WriteDacl = 0x40000,
        WriteOwner = 0x80000
    }

    public class ActiveDirectoryAccessRule : AccessRule
    {
        /// <summary>
        /// Every rule built here has no inheritance or propagation flags and is never marked
        /// inherited, even for an inherited ACE, whereas the real rules carry the flags of their
        /// ACE.
        /// </summary>
        internal ActiveDirectoryAccessRule(IdentityReference identity, int accessMask, AccessControlType type)
            : base(identity, accessMask, false, InheritanceFlags.None, PropagationFlags.None, type)
        {
        }

        public ActiveDirectoryRights ActiveDirectoryRights { get { return (ActiveDirectoryRights)AccessMask; } }
    }

    /// <summary>The security descriptor of an object, from its nTSecurityDescriptor (SDDL) in the file.</summary>
    public class ActiveDirectorySecurity
    {
        private readonly CommonSecurityDescriptor mDescriptor;

        internal ActiveDirectorySecurity(string sddl)
        {
            mDescriptor = new CommonSecurityDescriptor(false, true, sddl);
        }

        public string GetSecurityDescriptorSddlForm(AccessControlSections includeSections)
        {
            return mDescriptor.GetSddlForm(includeSections);
        }

        public AuthorizationRuleCollection GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType)
        {
            AuthorizationRuleCollection rules = new AuthorizationRuleCollection();
            // Object-specific ACEs are skipped because only CommonAce entries are read, and
            // targetType is ignored, so identities always stay SecurityIdentifier, unlike the real
            // class, which translates them to targetType.
            foreach (CommonAce ace in mDescriptor.DiscretionaryAcl.OfType<CommonAce>())
            {
                if (ace.IsInherited ? includeInherited : includeExplicit)
                {
                    rules.AddRule(new ActiveDirectoryAccessRule(ace.SecurityIdentifier, ace.AccessMask,
                        ace.AceQualifier == AceQualifier.AccessDenied ? AccessControlType.Deny : AccessControlType.Allow));
                }
            }
            return rules;
        }
    }
}
