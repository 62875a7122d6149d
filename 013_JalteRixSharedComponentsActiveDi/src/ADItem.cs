/*
 * Models one directory object, LDAP or WinNT, by its name, ADsPath, category and optional SIDs,
 * and navigates the directory from it by binding a fresh DirectoryEntry on each call. Setting
 * AdsPath also derives a readable Path, so Path is only as good as the ADsPath layout that
 * BuildPathName expects. Object categories are resolved by matching objectCategory text against a
 * fixed table, whose index is the ADCategory value, and that table is shared by the child, member,
 * parent and HasChild lookups. Member listing splits on the path scheme: WinNT paths use the ADSI
 * "members" method, and all others read the LDAP "member" attribute, with GetMembersNested
 * recursing over either.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    /// <summary>
    /// Stores Active Directory object information
    /// </summary>
    public class ADItem
    {
        #region Static Variables

        /// <summary>
        /// The index of each entry is the matching ADCategory value: GetCategory casts the found
        /// index to ADCategory and GetCategoryName indexes by the enum value, so the order must
        /// follow the enum.
        /// </summary>
        private static string[] mCategories = new string[] { "CN=Unknown",
                                                            "CN=Person", 
                                                            "CN=Group", 
                                                            "CN=Organizational-Unit", 
                                                            "CN=Computer",
                                                            "CN=Print-Queue",
                                                            "CN=Container",
                                                            "CN=Domain",
                                                            "CN=Foreign-Security-Principal",
                                                            "CN=Builtin-Domain"
                                                         };
        #endregion

        #region Properties

        private string mAdsPath;
        public string AdsPath
        {
            get { return this.mAdsPath; }
            // A blank value is ignored and the old path kept; any other value also rebuilds Path
            // through BuildPathName.
            private set
            {
                if (!String.IsNullOrWhiteSpace(value))
                {
                    this.mAdsPath = value;
                    this.BuildPathName();
                }
            }
        }
        #region Full Path

        /// <summary>
        /// Display form of AdsPath built by BuildPathName, such as "x.y/OU=B"; blank values are
        /// ignored.
        /// </summary>
        private string mPath = null;
        public string Path
        {
            get { return this.mPath; }
            private set
            {
                if (!String.IsNullOrWhiteSpace(value))
                {
                    this.mPath = value;
                }
            }
        }
        #endregion

        private string mName;
        public string Name
        {
            get { return this.mName; }
            // Strips a leading "CN=", "OU=" or "DC=" up to the first '=', so "CN=Sales" is stored
            // as "Sales"; other text is kept as given, and a blank value keeps the old name.
            set
            {
                if (!String.IsNullOrWhiteSpace(value))
                {
                    int idelimiter = -1;

                    if (value.IndexOf("CN=") == 0 ||
                        value.IndexOf("OU=") == 0 ||
                        value.IndexOf("DC=") == 0)
                    {
                        idelimiter = value.IndexOf("=");
                        this.mName = value.Substring(idelimiter + 1);
                    }
                    else
                    {
                        this.mName = value;
                    }
                }
            }
        }

        private ADCategory mCategory;
        public ADCategory Category
        {
            get { return this.mCategory; }
            internal set { this.mCategory = value; }
        }

        private string mSDDL = null;
        public string SDDL
        {
            get { return this.mSDDL; }
            internal set { this.mSDDL = value; }
        }

        /// <summary>
        /// Read-only; only the five-argument constructor sets it.
        /// </summary>
        private string mParentSDDL = null;
        public string ParentSDDL
        {
            get { return this.mParentSDDL; }
        }

        private string mLastName = null;
        public string LastName
        {
            get { return this.mLastName; }
            set { this.mLastName = value; }
        }

        private string mFirstName = null;
        public string FirstName
        {
            get { return this.mFirstName; }
            set { this.mFirstName = value; }
        }

        private string mDomain = null;
        public string Domain
        {
            // Derived once from AdsPath on the first read while unset and then cached; an explicit
            // set overrides it.
            get
            {
                if (mDomain == null &&
                    !String.IsNullOrWhiteSpace(this.AdsPath))
                {
                    this.mDomain = ADFunctions.GetDomainFromPath(this.AdsPath);
                }
                return mDomain;
            }
            set { this.mDomain = value; }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Scans entries 1 to 9 for one contained in the objectCategory text, so "CN=Unknown" is
        /// never matched and the first hit in table order wins. For example,
        /// "CN=Group,CN=Schema,..." stops at i = 2 and yields (ADCategory)2; blank text or no match
        /// gives Unknown.
        /// </summary>
        internal static ADCategory GetCategory(string theObjectCategory)
        {
            if (!String.IsNullOrWhiteSpace(theObjectCategory))
            {
                int i = 0, max = mCategories.Length - 1;
                bool found = false;

                while (i < max && !found)
                {
                    // The pre-increment moves to the next entry before it is tested, so index 0 is
                    // skipped and the last test uses index max.
                    found = theObjectCategory.Contains(mCategories[++i]);
                }

                if (found)
                {
                    ADCategory theCategory = (ADCategory)i;
                    return theCategory;
                }
            }
            return ADCategory.Unknown;
        }

        internal static string GetCategoryName(ADCategory theCategory)
        {
            // Drops the "CN=" prefix and the hyphens, e.g. Organizational-Unit gives
            // "OrganizationalUnit", the name used as a schema filter.
            string cn = mCategories[((int)(theCategory))].Substring(3).Replace("-", string.Empty);

            return cn;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Lists members of a WinNT group through the ADSI "members" method; returns null for a
        /// Person, and also when the method gives null or throws before the list is created.
        /// </summary>
        private List<ADItem> GetLocalMembers()
        {
            if (Category != ADCategory.Person)
            {
                List<ADItem> theMembers = null;

                using (DirectoryEntry de = new DirectoryEntry(this.AdsPath))
                {
                    if (de != null)
                    {
                        try
                        {
                            // Each object from the "members" enumeration is a COM object, which
                            // the DirectoryEntry constructor below wraps.
                            object oMembers = de.Invoke("members", null);
                            if (oMembers != null)
                            {
                                theMembers = new List<ADItem>();

                                foreach (object om in ((System.Collections.IEnumerable)oMembers))
                                {
                                    using (DirectoryEntry member = new DirectoryEntry(om))
                                    {
                                        if (member != null)
                                        {
                                            // Only the schema classes "User" and "Group" are
                                            // mapped, ignoring case; any other class stays
                                            // Unknown.
                                            ADCategory ac = ADCategory.Unknown;
                                            if (String.Compare(member.SchemaClassName, "User", StringComparison.OrdinalIgnoreCase) == 0)
                                            {
                                                ac = ADCategory.Person;
                                            }
                                            else if (String.Compare(member.SchemaClassName, "Group", StringComparison.OrdinalIgnoreCase) == 0)
                                            {
                                                ac = ADCategory.Group;
                                            }

                                            theMembers.Add(new ADItem(member.Name, member.Path, ac));
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Exception exx = ex.InnerException;
                        }
                    }
                }

                return theMembers;
            }
            return null;
        }

        /// <summary>
        /// Builds a full path from the AdsPath.
        /// </summary>
        private void BuildPathName()
        {
            if (!String.IsNullOrWhiteSpace(this.AdsPath))
            {
                //remove the domain prefix, we'll add it back on later
                string strPath = this.AdsPath.Substring(this.AdsPath.IndexOf('/') + 2);

                //break up the path
                string[] arrNames = strPath.Split(new char[] { ',' });

                if (arrNames.Length == 1) //just the host, i.e local
                {
                    this.Path = arrNames[0];
                    return;
                }
                else
                {
                    //we want to display the FQDN, iteratre through the array looking for 'DC's, then OU,
                    //then finally CNs

                    strPath = String.Empty;

                    int i = arrNames.Length - 1;
                    int lenDC = -1;

                    //add the domain on, reconstruct from the end of the array
                    while (i >= 0 && arrNames[i].Contains("DC="))
                    {
                        lenDC = arrNames[i].IndexOf("DC=") + "DC=".Length;
                        strPath = "." + arrNames[i].Substring(lenDC) + strPath;
                        i--;
                    }

                    //remove the prefixed DOT
                    strPath = strPath.Substring(1);

                    //adding remaining elements on the back, OU=, CN= etc
                    for (int j = i; j > 0; j--)
                    {
                        strPath += "/" + arrNames[j];
                    }

                    this.Path = strPath;
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Sets the item properties, including the SDDL and the parent SDDL.
        /// </summary>
        /// <param name="theName"></param>
        /// <param name="theAdsPath"></param>
        /// <param name="theCategory"></param>
        /// <param name="theSDDL"></param>
        /// <param name="theParentSDDL"></param>
        public ADItem(string theName, string theAdsPath, ADCategory theCategory, string theSDDL, string theParentSDDL)
            : this(theName, theAdsPath, theCategory)
        {
            // The fields are set directly because the ParentSDDL property has no setter.
            this.mSDDL = theSDDL;
            this.mParentSDDL = theParentSDDL;
        }

        /// <summary>
        /// Name and AdsPath both go through their setters, so blank values leave them null and
        /// AdsPath also fills in Path.
        /// </summary>
        public ADItem(string theName, string theAdsPath, ADCategory theCategory)
        {
            this.Name = theName;
            this.AdsPath = theAdsPath;
            this.Category = theCategory;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The hash uses Name only, so items in a hashed collection are grouped by Name before
        /// Equals compares them.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ADItem p = obj as ADItem;
            if ((object)p == null)
            {
                return false;
            }

            // Two items are equal when both Path and Name match, ignoring case; the category and
            // SIDs are not compared.
            if (String.Compare(this.Path, p.Path, true) == 0 &&
                String.Compare(this.Name, p.Name, true) == 0)
            {
                return true;
            }

            return false;
        }

        public bool Equals(ADItem item)
        {
            if ((object)item == null)
            {
                return false;
            }

            if (String.Compare(this.Path, item.Path, true) == 0 &&
                String.Compare(this.Name, item.Name, true) == 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// WinNT paths go to GetLocalMembers and can return null; otherwise each DN in the LDAP
        /// "member" attribute is bound and classified by its objectCategory.
        /// </summary>
        public List<ADItem> GetMembers()
        {
            if (this.AdsPath.Contains("WinNT://"))
            {
                return GetLocalMembers();
            }

            List<ADItem> theMembers = new List<ADItem>();

            using (DirectoryEntry de = new DirectoryEntry(this.AdsPath))
            {
                foreach (var m in de.Properties["member"])
                {
                    using (DirectoryEntry member = new DirectoryEntry("LDAP://" + m.ToString()))
                    {
                        if (member != null)
                        {
                            ADCategory ac = ADCategory.Unknown;
                            // Only objectCategory is loaded into the member's property cache
                            // before it is read.
                            member.RefreshCache(new string[] { "objectCategory" });
                            if (member.Properties["objectCategory"] != null)
                            {
                                IEnumerator oEnumCat = member.Properties["objectCategory"].GetEnumerator();
                                if (oEnumCat != null && oEnumCat.MoveNext())
                                {
                                    ac = ADItem.GetCategory(oEnumCat.Current.ToString());
                                }
                            }

                            theMembers.Add(new ADItem(member.Name, member.Path, ac));
                        }
                    }
                }
            }
            return theMembers;
        }

        /// <summary>
        /// Recurses through every member, not entering a group already on the current chain, so a
        /// group that contains itself, directly or through others, ends; members reached twice
        /// appear twice.
        /// </summary>
        public List<ADItem> GetMembersNested()
        {
            return this.GetMembersNested(new HashSet<string>(StringComparer.OrdinalIgnoreCase) { this.AdsPath });
        }

        /// <summary>
        /// theChain holds the AdsPaths on the current recursion path, compared ignoring case, and
        /// starts with the root. Example: if A contains B and B contains A, B is expanded once;
        /// inside B, A is listed, but Add fails, so it is not entered again.
        /// </summary>
        private List<ADItem> GetMembersNested(HashSet<string> theChain)
        {
            // The null coalescing covers GetLocalMembers, which returns null for a Person, so such
            // members expand to nothing.
            List<ADItem> theMembers = this.GetMembers() ?? new List<ADItem>();
            List<ADItem> theNestedMembers = new List<ADItem>();

            foreach (ADItem m in theMembers)
            {
                // Each member is listed before the cycle check, so a group already on the chain
                // still appears once at that level.
                theNestedMembers.Add(m);

                if (!theChain.Add(m.AdsPath))
                {
                    continue;
                }
                List<ADItem> theSubMembers = m.GetMembersNested(theChain);
                // Removing the path after its subtree is done lets a later sibling branch expand
                // the same group again, which is how duplicates arise.
                theChain.Remove(m.AdsPath);

                foreach (ADItem sm in theSubMembers)
                {
                    theNestedMembers.Add(sm);
                }
            }
            return theNestedMembers;
        }

        /// <summary>
        /// Lists every child with its category; for a Person, the given name and surname are filled
        /// in and the name is replaced. Returns null if Children is null.
        /// </summary>
        public List<ADItem> GetChildren()
        {
            List<ADItem> theChildren = null;

            using (DirectoryEntry de = new DirectoryEntry(this.AdsPath))
            {
                if (de.Children != null)
                {
                    theChildren = new List<ADItem>();

                    foreach (DirectoryEntry child in de.Children)
                    {
                       
                        ADCategory ac = ADCategory.Unknown;
                        child.RefreshCache(new string[] { "objectCategory" });
                        if (child.Properties["objectCategory"] != null)
                        {
                            IEnumerator oEnumCat = child.Properties["objectCategory"].GetEnumerator();
                            if (oEnumCat != null && oEnumCat.MoveNext())
                            {
                                ac = ADItem.GetCategory(oEnumCat.Current.ToString());
                            }
                        }

                        ADItem theChild = new ADItem(child.Name, child.Path, ac);

                        // Only people get the extra attributes, loaded in one RefreshCache call.
                        if (ac == ADCategory.Person)
                        {
                            string[] names = new string[] {"givenName", 
                                                        "sn", 
                                                        "sAMAccountName"};
                            
                            child.RefreshCache(names);
                            if (child.Properties["givenName"] != null)
                            {
                                IEnumerator oEnumGN = child.Properties["givenName"].GetEnumerator();
                                if (oEnumGN != null && oEnumGN.MoveNext())
                                {
                                    theChild.FirstName = oEnumGN.Current.ToString();
                                }
                            }

                            if (child.Properties["sn"] != null)
                            {
                                IEnumerator oEnumLN = child.Properties["sn"].GetEnumerator();
                                if (oEnumLN != null && oEnumLN.MoveNext())
                                {
                                    theChild.LastName = oEnumLN.Current.ToString();
                                }
                            }

                            if (child.Properties["sAMAccountName"] != null)
                            {
                                IEnumerator oEnumLN = child.Properties["sAMAccountName"].GetEnumerator();
                                if (oEnumLN != null && oEnumLN.MoveNext())
                                {
                                    // A person's Name becomes the sAMAccountName, which has no
                                    // "CN=" prefix, so the setter keeps it unchanged.
                                    theChild.Name = oEnumLN.Current.ToString();
                                }
                            }
                        }

                        theChildren.Add(theChild);
                    }
                }
            }
            return theChildren;
        }

        /// <summary>
        /// Same as GetChildren(), but limited to one category by a schema filter and also by a
        /// second objectCategory check on each child.
        /// </summary>
        public List<ADItem> GetChildren(ADCategory theCategory)
        {
            List<ADItem> theChildren = null;

            using (DirectoryEntry de = new DirectoryEntry(this.AdsPath))
            {
                if (de.Children != null)
                {
                    // GetCategoryName turns, for example, ADCategory.Group into "Group" for the
                    // schema filter.
                    de.Children.SchemaFilter.Add(ADItem.GetCategoryName(theCategory));

                    theChildren = new List<ADItem>();

                    foreach (DirectoryEntry child in de.Children)
                    {

                        ADCategory ac = ADCategory.Unknown;
                        child.RefreshCache(new string[] { "objectCategory" });
                        if (child.Properties["objectCategory"] != null)
                        {
                            IEnumerator oEnumCat = child.Properties["objectCategory"].GetEnumerator();
                            if (oEnumCat != null && oEnumCat.MoveNext())
                            {
                                ac = ADItem.GetCategory(oEnumCat.Current.ToString());
                            }
                        }

                        // Children whose objectCategory maps to another category are dropped even
                        // if they pass the schema filter.
                        if (theCategory == ac)
                        {
                            ADItem theChild = new ADItem(child.Name, child.Path, ac);

                            if (ac == ADCategory.Person)
                            {
                                string[] names = new string[] {"givenName", 
                                                            "sn", 
                                                            "sAMAccountName"};

                                child.RefreshCache(names);
                                if (child.Properties["givenName"] != null)
                                {
                                    IEnumerator oEnumGN = child.Properties["givenName"].GetEnumerator();
                                    if (oEnumGN != null && oEnumGN.MoveNext())
                                    {
                                        theChild.FirstName = oEnumGN.Current.ToString();
                                    }
                                }

                                if (child.Properties["sn"] != null)
                                {
                                    IEnumerator oEnumLN = child.Properties["sn"].GetEnumerator();
                                    if (oEnumLN != null && oEnumLN.MoveNext())
                                    {
                                        theChild.LastName = oEnumLN.Current.ToString();
                                    }
                                }

                                if (child.Properties["sAMAccountName"] != null)
                                {
                                    IEnumerator oEnumLN = child.Properties["sAMAccountName"].GetEnumerator();
                                    if (oEnumLN != null && oEnumLN.MoveNext())
                                    {
                                        theChild.Name = oEnumLN.Current.ToString();
                                    }
                                }
                            }

                            theChildren.Add(theChild);
                        }
                    }
                }
            }
            return theChildren;
        }

        /// <summary>
        /// Always returns a parrent object, 
        /// but the parent might not be a valid AD object, like 'WinNT'
        /// </summary>
        /// <returns></returns>
        public ADItem GetParent()
        {
            ADItem parent = null;

            using (DirectoryEntry de = new DirectoryEntry(this.AdsPath))
            {
                if (de != null && de.Parent != null)
                {
                    ADCategory ac = ADCategory.Unknown;

                    if (de.Parent.Properties["objectCategory"] != null)
                    {
                        IEnumerator oEnumCat = de.Parent.Properties["objectCategory"].GetEnumerator();
                        if (oEnumCat != null && oEnumCat.MoveNext())
                        {
                            ac = ADItem.GetCategory(oEnumCat.Current.ToString());
                        }

                        // The indexer read replaces the enumerator result when objectCategory
                        // has a value.
                        if (de.Parent.Properties["objectCategory"].Count > 0)
                        {
                            ac = ADItem.GetCategory(de.Parent.Properties["objectCategory"][0].ToString());
                        }
                    }
                    parent = new ADItem(de.Parent.Name, de.Parent.Path, ac);
                }
            }
            return parent;
        }
        #endregion

        #region Specific to Containers
        /// <summary>
        /// Reports whether any child passes the schema filter and has an objectCategory that maps
        /// to theCategory; enumeration stops at the first match.
        /// </summary>
        public bool HasChild(ADCategory theCategory)
        {
            bool hasChild = false;

            using (DirectoryEntry de = new DirectoryEntry(this.AdsPath))
            {
                if (de.Children != null)
                {
                    de.Children.SchemaFilter.Add(ADItem.GetCategoryName(theCategory));

                    DirectoryEntry deChild = null;
                    IEnumerator oEnum1 = de.Children.GetEnumerator();
                    IEnumerator oEnum2 = null;
                    ADCategory ac = ADCategory.Unknown;

                    while (oEnum1.MoveNext() && !hasChild)
                    {
                        deChild = oEnum1.Current as DirectoryEntry;

                        // The cached objectCategory is read without an explicit RefreshCache here,
                        // unlike in GetChildren.
                        if (deChild.Properties["objectCategory"] != null)
                        {
                            oEnum2 = deChild.Properties["objectCategory"].GetEnumerator();

                            if (oEnum2 != null && oEnum2.MoveNext())
                            {
                                ac = ADItem.GetCategory(oEnum2.Current.ToString());
                            }
                        }

                        if (theCategory == ac)
                        {
                            hasChild = true;
                        }
                    }
                }
            }
            return hasChild;
        }
        #endregion
    }
}
