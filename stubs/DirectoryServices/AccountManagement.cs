// Stands in for Active Directory (no domain controller here): System.DirectoryServices.AccountManagement,
// the principal lookups that the project makes, over the stand-in's DirectoryEntry and searches.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1
    }

    /// <summary>
    /// Only four identity types exist in this stub; the library's enum also has UserPrincipalName
    /// and Guid.
    /// </summary>
    public enum IdentityType
    {
        SamAccountName = 0,
        Name = 1,
        DistinguishedName = 3,
        Sid = 4
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null, null)
        {
        }

        public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null)
        {
        }

        /// <summary>A domain context binds to the domain (or the container in it); a machine context to this machine.</summary>
        public PrincipalContext(ContextType contextType, string name, string container)
        {
            ContextType = contextType;
            if (contextType == ContextType.Machine)
            {
                ConnectedServer = name ?? Environment.MachineName;
                Root = new DirectoryEntry("WinNT://" + ConnectedServer + ",computer");
            }
            else
            {
                ConnectedServer = name ?? ActiveDirectory.Domain.GetCurrentDomain().Name;
                Root = new DirectoryEntry("LDAP://" + ConnectedServer + (container == null ? "" : "/" + container));
            }
            DirectoryNode bound = Root.Node;
        }

        public ContextType ContextType { get; private set; }

        public string ConnectedServer { get; private set; }

        internal DirectoryEntry Root { get; private set; }

        /// <summary>The principals of one kind whose values match the given filter items.</summary>
        internal IEnumerable<Principal> Find(Type kind, string items)
        {
            if (ContextType == ContextType.Machine)
            {
                Func<DirectoryNode, bool> filter = LdapFilter.Parse("(&(objectClass=*)" + items + ")");
                return Root.Node.Children.Where(n => n.SchemaClass == (kind == typeof(GroupPrincipal) ? "Group" : "User") && filter(n))
                    .Select(n => Principal.Create(this, new DirectoryEntry(Root.PathOf(n))));
            }
            string category = kind == typeof(GroupPrincipal) ? "group" : kind == typeof(ComputerPrincipal) ? "computer" : "person";
            DirectorySearcher searcher = new DirectorySearcher(Root) { Filter = "(&(objectCategory=" + category + ")" + items + ")" };
            return searcher.FindAll().Cast<SearchResult>().Select(r => Principal.Create(this, r.GetDirectoryEntry()));
        }

        public void Dispose()
        {
        }
    }

    public abstract class Principal : IDisposable
    {
        private DirectoryEntry mEntry;
        private string mSamAccountName;
        private string mName;

        protected Principal(PrincipalContext context)
        {
            Context = context;
        }

        internal static Principal Create(PrincipalContext context, DirectoryEntry entry)
        {
            string schemaClass = entry.SchemaClassName.ToLowerInvariant();
            Principal principal = schemaClass == "group" ? (Principal)new GroupPrincipal(context)
                : schemaClass == "computer" ? new ComputerPrincipal(context) : (Principal)new UserPrincipal(context);
            principal.mEntry = entry;
            return principal;
        }

        internal DirectoryEntry Entry { get { return mEntry; } }

        internal string Value(string name)
        {
            object value = mEntry == null ? null : mEntry.Properties[name].Value;
            return value == null ? null : value.ToString();
        }

        public PrincipalContext Context { get; private set; }

        public string SamAccountName
        {
            get { return mEntry == null ? mSamAccountName : mEntry.Node.IsWinNT ? mEntry.Name : Value("sAMAccountName"); }
            set { mSamAccountName = value; }
        }

        public string Name
        {
            get { return mEntry == null ? mName : mEntry.Node.RdnValue; }
            set { mName = value; }
        }

        public string DistinguishedName { get { return Value("distinguishedName"); } }

        public SecurityIdentifier Sid
        {
            get { return mEntry == null || mEntry.Node.Sid == null ? null : new SecurityIdentifier(mEntry.Node.Sid); }
        }

        public Guid? Guid { get { return mEntry == null ? (Guid?)null : mEntry.Guid; } }

        public object GetUnderlyingObject()
        {
            return mEntry;
        }

        /// <summary>Whether the principal is a direct member of the group.</summary>
        public bool IsMemberOf(GroupPrincipal group)
        {
            return group.Members.Any(m => string.Equals(m.Entry.Path, mEntry.Path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The filter items of a query by example: the values set on a new principal.</summary>
        internal string QueryItems()
        {
            return (mSamAccountName == null ? "" : "(sAMAccountName=" + mSamAccountName + ")") + (mName == null ? "" : "(name=" + mName + ")");
        }

        protected static T FindByIdentity<T>(PrincipalContext context, IdentityType? identityType, string identityValue) where T : Principal
        {
            string attribute = identityType == IdentityType.Sid ? "objectSid" : identityType == IdentityType.Name ? "name"
                : identityType == IdentityType.DistinguishedName ? "distinguishedName" : "sAMAccountName";
            string value = identityValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29");
            // Without an identity type this stub tries only sAMAccountName, name,
            // distinguishedName and objectSid, whereas the library also accepts the other identity
            // forms, such as a GUID or a user principal name.
            string items = identityType != null ? "(" + attribute + "=" + value + ")"
                : "(|(sAMAccountName=" + value + ")(name=" + value + ")(distinguishedName=" + value + ")(objectSid=" + value + "))";
            // Where several principals match, the first one is returned; the library throws
            // MultipleMatchesException instead.
            return context.Find(typeof(T), items).OfType<T>().FirstOrDefault();
        }

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : Principal
    {
        public UserPrincipal(PrincipalContext context) : base(context)
        {
        }

        public string GivenName { get { return Value("givenName"); } }

        public string Surname { get { return Value("sn"); } }

        /// <summary>Not set for a local account; else whether userAccountControl leaves the account enabled.</summary>
        public bool? Enabled
        {
            get
            {
                // A principal made with the constructor has no Entry, so this throws for it,
                // whereas the library gives null for a principal that has not been saved.
                object control = Entry.Properties["userAccountControl"].Value;
                return control == null ? (bool?)null : ((int)control & 2) == 0;
            }
        }

        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return FindByIdentity<UserPrincipal>(context, identityType, identityValue);
        }
    }

    public class ComputerPrincipal : Principal
    {
        public ComputerPrincipal(PrincipalContext context) : base(context)
        {
        }
    }

    public class GroupPrincipal : Principal
    {
        public GroupPrincipal(PrincipalContext context) : base(context)
        {
        }

        /// <summary>The direct members.</summary>
        public PrincipalCollection Members
        {
            get
            {
                return new PrincipalCollection(((IEnumerable)Entry.Invoke("members")).Cast<DirectoryEntry>()
                    .Where(m => DirectoryEntry.Exists(m.Path)).Select(m => Create(Context, m)));
            }
        }

        /// <summary>The members; recursive: the members of nested groups in place of the groups.</summary>
        public PrincipalSearchResult<Principal> GetMembers(bool recursive)
        {
            List<Principal> result = new List<Principal>();
            List<string> seen = new List<string>();
            Queue<GroupPrincipal> open = new Queue<GroupPrincipal>(new[] { this });
            while (open.Count > 0)
            {
                foreach (Principal member in open.Dequeue().Members)
                {
                    if (seen.Contains(member.Entry.Path.ToLowerInvariant())) continue;
                    seen.Add(member.Entry.Path.ToLowerInvariant());
                    if (recursive && member is GroupPrincipal) open.Enqueue((GroupPrincipal)member);
                    else result.Add(member);
                }
            }
            return new PrincipalSearchResult<Principal>(result);
        }

        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return FindByIdentity<GroupPrincipal>(context, identityType, identityValue);
        }

        public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            return FindByIdentity<GroupPrincipal>(context, null, identityValue);
        }
    }

    /// <summary>
    /// This collection is read-only; the library's collection also lets members be added and
    /// removed, and saves them with the group.
    /// </summary>
    public class PrincipalCollection : IEnumerable<Principal>
    {
        private readonly List<Principal> mPrincipals;

        internal PrincipalCollection(IEnumerable<Principal> principals)
        {
            mPrincipals = principals.ToList();
        }

        public int Count { get { return mPrincipals.Count; } }

        public object SyncRoot { get { return this; } }

        public IEnumerator<Principal> GetEnumerator()
        {
            return mPrincipals.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        private readonly List<T> mResults;

        internal PrincipalSearchResult(IEnumerable<T> results)
        {
            mResults = results.ToList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return mResults.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Finds the principals like the query filter: of its kind, with the values set on it (wildcards allowed).</summary>
    public class PrincipalSearcher : IDisposable
    {
        public Principal QueryFilter { get; set; }

        public PrincipalSearchResult<Principal> FindAll()
        {
            // Only the SamAccountName and Name set on the query filter narrow the search here,
            // through QueryItems; the library also matches the other properties set on the query
            // filter.
            return new PrincipalSearchResult<Principal>(QueryFilter.Context.Find(QueryFilter.GetType(), QueryFilter.QueryItems()));
        }

        public void Dispose()
        {
        }
    }
}
