// Stands in for Active Directory (no domain controller here): System.DirectoryServices searches,
// which evaluate the LDAP filter, the scope and the properties to load over the directory file.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.DirectoryServices
{
    public enum SearchScope
    {
        Base = 0,
        OneLevel = 1,
        Subtree = 2
    }

    public class DirectorySearcher : IDisposable
    {
        private readonly StringCollection mPropertiesToLoad = new StringCollection();

        private readonly DirectoryEntry mSearchRoot;

        public DirectorySearcher(DirectoryEntry searchRoot)
        {
            mSearchRoot = searchRoot;
            Filter = "(objectClass=*)";
            SearchScope = SearchScope.Subtree;
        }

        public string Filter { get; set; }

        public SearchScope SearchScope { get; set; }

        public StringCollection PropertiesToLoad { get { return mPropertiesToLoad; } }

        public SearchResult FindOne()
        {
            return Search().FirstOrDefault();
        }

        public SearchResultCollection FindAll()
        {
            return new SearchResultCollection(Search().ToList());
        }

        private IEnumerable<SearchResult> Search()
        {
            Func<DirectoryNode, bool> filter = LdapFilter.Parse(Filter);
            DirectoryNode root = mSearchRoot.Node;
            IEnumerable<DirectoryNode> scope = SearchScope == SearchScope.Base ? new[] { root }
                : SearchScope == SearchScope.OneLevel ? root.Children : root.Subtree();
            string[] names = mPropertiesToLoad.Cast<string>().ToArray();
            return scope.Where(filter).Select(n => new SearchResult(mSearchRoot.PathOf(n), n, names)).ToList();
        }

        /// <summary>
        /// Dispose does nothing here, unlike the real searcher, which releases its unmanaged
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SearchResult
    {
        private readonly ResultPropertyCollection mProperties = new ResultPropertyCollection();

        internal SearchResult(string path, DirectoryNode node, string[] propertiesToLoad)
        {
            Path = path;
            // Without properties to load, every stored attribute comes back.
            IEnumerable<string> names = propertiesToLoad.Length > 0 ? propertiesToLoad
                : node.Attributes.Keys.Concat(new[] { "distinguishedName", "name", "objectClass", "objectCategory", "objectSid", "memberOf" });
            foreach (string name in names.Where(p => !string.Equals(p, "adspath", StringComparison.OrdinalIgnoreCase)))
            {
                List<object> values = node.GetValues(name);
                if (values.Count > 0) mProperties.Add(name, values);
            }
            mProperties.Add("adspath", new List<object> { path });
        }

        public string Path { get; private set; }

        public ResultPropertyCollection Properties { get { return mProperties; } }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(Path);
        }
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        private readonly List<SearchResult> mResults;

        internal SearchResultCollection(List<SearchResult> results)
        {
            mResults = results;
        }

        public IEnumerator GetEnumerator()
        {
            return mResults.GetEnumerator();
        }

        /// <summary>
        /// Dispose does nothing in this stub, while the real collection frees the unmanaged search
        /// handle.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ResultPropertyCollection
    {
        private readonly Dictionary<string, ResultPropertyValueCollection> mValues = new Dictionary<string, ResultPropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, List<object> values)
        {
            mValues[name] = new ResultPropertyValueCollection(values);
        }

        /// <summary>An empty collection for a property that did not come back.</summary>
        public ResultPropertyValueCollection this[string name]
        {
            get
            {
                ResultPropertyValueCollection values;
                return mValues.TryGetValue(name, out values) ? values : new ResultPropertyValueCollection(new List<object>());
            }
        }

        public bool Contains(string propertyName)
        {
            return mValues.ContainsKey(propertyName);
        }
    }

    public class ResultPropertyValueCollection : IEnumerable
    {
        private readonly List<object> mValues;

        internal ResultPropertyValueCollection(List<object> values)
        {
            mValues = values;
        }

        public object this[int index] { get { return mValues[index]; } }

        public IEnumerator GetEnumerator()
        {
            return mValues.GetEnumerator();
        }
    }
}
