using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Text;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    /// <summary>
    /// This class is used to store information about the different object classes available within the Active Directory. This class is able to autodiscover
    /// the current context from the default LDAP context. Additionnally, it is able to cast DirectoryEntry objects as their strong typed object counterpart from this
    /// library.
    /// </summary>
    public class ADObject
    {
        /// <summary>
        /// This is the LDAP prefix used to identify the fully qualified domain name of an ADObject with its location.
        /// Ex.: LDAP://OU=Network,OU=IT,DC=MyCompany,DC=net
        /// </summary>
        internal const string LDAP_PREFIX = "LDAP://";

        /// <summary>
        /// This is the LDAP prefix used to retrieve the default naming context of the current network.
        /// </summary>
        protected const string LDAP_ROOTDSE = "LDAP://rootDSE";

        /// <summary>
        /// The domain component prefix, "CN=", used by the LDAP specification
        /// </summary>
        protected const string PREFIX_CN = "CN=";

        /// <summary>
        /// The organizational unit prefix, "OU=", used by the LDAP specification
        /// </summary>
        protected const string PREFIX_OU = "OU=";

        /// <summary>
        /// the domain component prefix, "DC=", used by the LDAP specification
        /// </summary>
        protected const string PREFIX_DC = "DC=";

        /// <summary>
        /// The CN statement for the builtin users repository
        /// </summary>
        protected const string USERS_BUILTIN = ",CN=Users,DC=";
        
        /// <summary>
        /// The defaultNamingContext AD property.
        /// </summary>
        internal const string AD_PROP_DEFAULT_NAMING_CONTEXT = "defaultNamingContext";

        /// <summary>
        /// The distinguishedName AD property.
        /// </summary>
        internal const string AD_PROP_DISTINGUISHED_NAME = "distinguishedName";

        /// <summary>
        /// The dNSHostName AD property
        /// </summary>
        internal const string AD_PROP_DNS_HOST_NAME = "dNSHostName";

        /// <summary>
        /// The givenName AD property.
        /// </summary>
        internal const string AD_PROP_GIVEN_NAME = "givenName";

        /// <summary>
        /// The member AD property.
        /// </summary>
        internal const string AD_PROP_MEMBER = "member";

        /// <summary>
        /// The memberOf AD property.
        /// </summary>
        internal const string AD_PROP_MEMBER_OF = "memberOf";

        /// <summary>
        /// The name AD property.
        /// </summary>
        internal const string AD_PROP_NAME = "name";

        /// <summary>
        /// The objectCategory AD property.
        /// </summary>
        internal const string AD_PROP_OBJECT_CATEGORY = "objectCategory";

        /// <summary>
        /// The objectSid AD property.
        /// </summary>
        internal const string AD_PROP_OBJECT_SID = "objectSid";

        /// <summary>
        /// The Path AD property.
        /// </summary>
        internal const string AD_PROP_PATH = "adspath";

        /// <summary>
        /// The printerName AD property.
        /// </summary>
        internal const string AD_PROP_PRINTER_NAME = "printerName";

        /// <summary>
        /// The sAMAccountName AD property.
        /// </summary>
        internal const string AD_PROP_SAM_ACCOUNT_NAME = "sAMAccountName";

        /// <summary>
        /// The serverName AD property.
        /// </summary>
        internal const string AD_PROP_SERVER_NAME = "serverName";

        /// <summary>
        /// The shortServerName AD property.
        /// </summary>
        internal const string AD_PROP_SHORT_SERVER_NAME = "shortServerName";

        /// <summary>
        /// The surname AD property.
        /// </summary>
        internal const string AD_PROP_SUR_NAME = "sn";

        /// <summary>
        /// The tokenGroup AD property.
        /// </summary>
        internal const string AD_PROP_TOKEN_GROUPS = "tokenGroups";

        /// <summary>
        /// The UserAccountControl AD property.
        /// </summary>
        internal const string AD_PROP_USER_ACCOUNT_CONTROL = "userAccountControl";

        /// <summary>
        /// The UNCName AD property.
        /// </summary>
        internal const string AD_PROP_UNC_NAME = "uNCName";

        /// <summary>
        /// The bit-wise logical AND matching rule
        /// </summary>
        /// <remarks>
        /// see: http://msdn.microsoft.com/en-us/library/aa746475(v=VS.85).aspx#BEIHFIJJ
        /// </remarks>
        protected const string LDAP_MATCHING_RULE_BIT_AND = "1.2.840.113556.1.4.803";

        /// <summary>
        /// The bit-wise logical OR matching rule
        /// </summary>
        /// <remarks>
        /// see: http://msdn.microsoft.com/en-us/library/aa746475(v=VS.85).aspx#BEICCGCI
        /// </remarks>
        protected const string LDAP_MATCHING_RULE_BIT_OR = "1.2.840.113556.1.4.804";

        #region STATIC CLASS SELF IDENTIFIED GROUP SIDs
        // http://support.microsoft.com/kb/243330

        /// <summary>
        /// A SID representing an identity whose name cannot be resolved.
        /// </summary>
        internal const string SID_UNKNOWN = "S-1-0-0";

        /// <summary>
        /// A group that includes all users, including anonymous users and guests. This group doesn"t include 
        /// users that haven't been successfully authenticated. With Windows XP Service Pack 2 (SP2) and later,
        /// Windows Server 2003, and the Guest account is disabled, this group does not include anonymous users.
        /// </summary>
        internal const string SID_EVERYONE = "S-1-1-0";

        /// <summary>
        /// A group that represents the current user. This group is replaced by the SID of the user when the user 
        /// logs on.
        /// </summary>
        internal const string SID_PRINCIPAL_SELF = "S-1-5-10";

        /// <summary>
        /// A group that includes all users whose identities were authenticated when they logged on.
        /// </summary>
        internal const string SID_AUTHENTICATED_USERS = "S-1-5-11";

        /// <summary>
        /// A group that is used by the system.
        /// </summary>
        internal const string SID_LOCAL_SYSTEM = "S-1-5-18";

        /// <summary>
        /// A special group whose members can manage, create and delete printers connected to domain controllers.
        /// </summary>
        /// <remarks>
        /// Note that it is NOT strictly static, since the
        /// actual RID value is that of the local domain + 550.
        /// So this SID is a dynamic SID in fact, though of very
        /// stable value on any give domain.
        /// </remarks>
        internal const string SID_PRINT_OPERATORS = "S-1-5-32-550";

        /// <summary>
        /// The name given to an identity whose name cannot be resolved.
        /// </summary>
        internal const string SID_UNKNOWN_NAME = "Unknown";

        /// <summary>
        /// A group that includes all users, including anonymous users and guests. This group doesn"t include 
        /// users that haven't been successfully authenticated. With Windows XP Service Pack 2 (SP2) and later,
        /// Windows Server 2003, and the Guest account is disabled, this group does not include anonymous users.
        /// </summary>
        internal const string SID_EVERYONE_NAME = "Everyone";

        /// <summary>
        /// A group that represents the current user. This group is replaced by the SID of the user when the user 
        /// logs on.
        /// </summary>
        internal const string SID_PRINCIPAL_SELF_NAME = "Principal Self";

        /// <summary>
        /// A group that includes all users whose identities were authenticated when they logged on.
        /// </summary>
        internal const string SID_AUTHENTICATED_USERS_NAME = "Authenticated Users";

        /// <summary>
        /// A group that is used by the system.
        /// </summary>
        internal const string SID_LOCAL_SYSTEM_NAME = "Local System";

        /// <summary>
        /// A special group whose members can manage, create and delete printers connected to domain controllers.
        /// </summary>
        internal const string SID_PRINT_OPERATORS_NAME = "Print Operators";
        #endregion STATIC CLASS SELF IDENTIFIED GROUP SIDs

        /// <summary>
        /// This constant is a bitmask of the userAccountControl AD property and represents an account that is disabled.
        /// </summary>
        protected const int USER_ACCOUNT_DISABLED = 0x00002;


        /* ---------------------------------- CONSTRUCTORS --------------------------------- */

        #region CONSTRUCTORS

        public ADObject()
        {
            // auto discover default NC
            // this is the current context
            string defaultNCPath = GetDefaultLdapRoot();

            // configuration is a special case that needs to be treated differently,
            // means that this part will not be executed when the default constructor
            // is used to create the configuration root.
            if (defaultNCPath != null)
            {
                // Failures while binding or reading the naming context are swallowed, so the
                // object may be left with no AdsPath, Name or Domain, while the search helpers
                // below are still registered.
                try
                {
                    using (DirectoryEntry defaultNC = new DirectoryEntry(defaultNCPath))
                    {
                        // AdsPath must be set before GetDomain runs, because GetDomain parses
                        // AdsPath and would throw on null.
                        AdsPath = defaultNC.Path;

                        Name = defaultNC.Name;
                        Domain = GetDomain();
                        EvaluateCategory(defaultNC);

                        // HasChildren only records whether a first child exists; the children are
                        // not loaded here, so the object is cheap to build.
                        if (defaultNC.Children != null)
                        {
                            System.Collections.IEnumerator enumerator = defaultNC.Children.GetEnumerator();

                            if ((enumerator != null) && enumerator.MoveNext())
                            {
                                HasChildren = true;
                            }
                        }
                    }//end using
                }//end try
                catch (System.Exception ex)
                {
                    System.Exception innerEx = ex.InnerException;
                }//end catch

                // This runs after the catch, so a failed bind still registers a search helper
                // keyed by whatever Domain holds at this point, if it holds one.
                ManageSearchHelpers();
            }//end discover default naming context
        }//end construct

        public ADObject(string theAdsPath)
        {
            // DirectoryEntry.Exists binds to the path, so an unreachable or missing path skips
            // every field and leaves only the helper registration below.
            if (!string.IsNullOrEmpty(theAdsPath) && DirectoryEntry.Exists(theAdsPath))
            {
                try
                {
                    using (DirectoryEntry currentNode = new DirectoryEntry(theAdsPath))
                    {
                        AdsPath = currentNode.Path;
                        Name = currentNode.Name;
                        Domain = GetDomain();

                        EvaluateCategory(currentNode);

                        if (currentNode.Children != null)
                        {
                            System.Collections.IEnumerator enumerator = currentNode.Children.GetEnumerator();

                            if ((enumerator != null) && enumerator.MoveNext())
                            {
                                HasChildren = true;
                            }
                        }
                    }//end using

                }//end try
                catch (System.Exception ex)
                {
                    System.Exception innerEx = ex.InnerException;
                }//end catch
            }//end path is valid

            // This runs even when the path was empty or did not exist; a null Domain registers no
            // helper.
            ManageSearchHelpers();
        }//end construct

        /// <summary>
        /// Used for entries whose category is already known. For Dummy, the path argument carries a
        /// well-known SID string rather than an LDAP path.
        /// </summary>
        internal ADObject(string theAdsPath, string theName, ADCategory theCategory)
        {
            if (theCategory == ADCategory.Dummy)
            {
                // Dummy objects get only a display name. AdsPath, Domain and the search helper are
                // left unset, so path-based methods must not be used on them.
                IsADObject = false;

                switch (theAdsPath)
                {
                    case SID_EVERYONE:
                        Name = SID_EVERYONE_NAME;
                        break;
                    case SID_AUTHENTICATED_USERS:
                        Name = SID_AUTHENTICATED_USERS_NAME;
                        break;
                    case SID_LOCAL_SYSTEM:
                        Name = SID_LOCAL_SYSTEM_NAME;
                        break;
                    case SID_PRINCIPAL_SELF:
                        Name = SID_PRINCIPAL_SELF_NAME;
                        break;
                    case SID_PRINT_OPERATORS:
                        Name = SID_PRINT_OPERATORS_NAME;
                        break;
                    case SID_UNKNOWN:
                        Name = SID_UNKNOWN_NAME;
                        break;
                    // An unlisted SID leaves Name null, which makes GetHashCode return 0 and makes
                    // Equals compare null names.
                    default: break;
                }//end switch
            }
            else
            {
                AdsPath = theAdsPath;
                Name = theName;
                // GetDomain reads AdsPath, so the assignment above must come first; a blank path
                // is ignored by the setter and would make GetDomain throw.
                Domain = GetDomain();
                Category = theCategory;

                ManageSearchHelpers();
            }
        }//end construct

        /// <summary>
        /// Builds an object bound to a domain name only, with no path or name, so that one search
        /// helper exists per domain.
        /// </summary>
        internal ADObject(string theDomain, ADCategory theCategory)
        {
            Domain = theDomain;
            Category = theCategory;

            ManageSearchHelpers();
        }//end construct

        #endregion CONSTRUCTORS


        /* ------------------------------- PRIVATE METHODS ------------------------------- */

        #region PRIVATE METHODS

        private static string GetDefaultLdapRoot()
        {
            string result = null;

            try
            {
                using (DirectoryEntry rootDSE = new DirectoryEntry(LDAP_ROOTDSE))
                {
                    result = LDAP_PREFIX + rootDSE.Properties[AD_PROP_DEFAULT_NAMING_CONTEXT].Value.ToString();
                }//end using
            }
            catch (System.Exception ex)
            {
                System.Exception innerEx = ex.InnerException;
            }//end catch

            // Null means the rootDSE could not be read, and the default constructor then skips
            // initialisation.
            return result;
        }//end method GetContext

        internal static string GetCurrentContext()
        {
            string result = GetDefaultLdapRoot();

            result = BuildPathName(result);

            return result;
        }

        private static string BuildPathName(string theAdsPath)
        {
            string result = null;

            if (!string.IsNullOrWhiteSpace(theAdsPath))
            {
                result = theAdsPath.Substring(LDAP_PREFIX.Length);
                
                // split
                string[] ouFrags=result.Split(',');

                if (ouFrags.Length == 1)
                {
                    result = ouFrags[0];
                }
                else
                {
                    // reset
                    result = "";
                    
                    // DC components are read from the end of the path, and each one is prepended,
                    // so the domain keeps its left-to-right order.
                    int i = ouFrags.Length -1;
                    int index = 0;
                    while (i >= 0 && ouFrags[i].Contains("DC="))
                    {
                        index = ouFrags[i].IndexOf("DC=") + "DC=".Length;
                        result = "." + ouFrags[i].Substring(index) + result;

                        i--;
                    }

                    // This drops the leading dot. If no component contains DC=, result is empty
                    // and Substring(1) throws ArgumentOutOfRangeException.
                    result = result.Substring(1);


                    // Walks the remaining RDNs from the one next to the domain outward. Index 0 is
                    // skipped.
                    for (int j = i; j > 0; j--)
                    {
                        result = result + "/" + ouFrags[j];
                    }
                }
            }

            return result;
        }//end method BuildPathName

        /// <summary>
        /// Encodes the characters that carry structure in an LDAP filter (RFC 4515). The asterisk is kept so that
        /// wildcard patterns still work.
        /// </summary>
        private static string EscapeFilterValue(string theValue)
        {
            // Null passes through unchanged, so callers must not rely on it becoming an empty
            // filter value.
            if (theValue == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder(theValue.Length);

            foreach (char c in theValue)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }

            return sb.ToString();
        }//end method EscapeFilterValue

        #endregion PRIVATE METHODS


        /* ------------------------------- INTERNAL METHODS ------------------------------ */

        #region INTERNAL METHODS

        /// <summary>
        /// This internal method is used to create ADObject children by pulling in directly all the information ByTest.
        /// </summary>
        protected ADObject CreateObject(DirectoryEntry theEntry)
        {
            // Category starts as Unknown, so an entry without objectCategory falls through to a
            // plain ADObject.
            ADObject newObj = null;
            ADCategory category = ADCategory.Unknown;

            // axe #4: We want to know the value of objectCategory ByTest.
            theEntry.RefreshCache(new string[] { AD_PROP_OBJECT_CATEGORY });

            // The cached property is refreshed first, so the category reflects the server and not
            // a stale cache.
            if (theEntry.Properties[AD_PROP_OBJECT_CATEGORY] != null)
            {
                System.Collections.IEnumerator enumerator = theEntry.Properties[AD_PROP_OBJECT_CATEGORY].GetEnumerator();

                if ((enumerator != null) && enumerator.MoveNext())
                {
                    // Only the first value of objectCategory is considered.
                    category = GetCategory(enumerator.Current.ToString());
                }
            }

            switch (category)
            {
                case ADCategory.OrganizationalUnit:
                    {
                        newObj = new ADOu(theEntry);

                        break;
                    }//end OU case

                case ADCategory.Group:
                    {
                        newObj = new ADGroup(theEntry);
                        break;
                    }//end Group Case

                case ADCategory.Person:
                    {
                        newObj = new ADUser(theEntry);

                        break;
                    }//end Person case

                case ADCategory.Computer:
                    {
                        newObj = new ADComputer(theEntry);
                        break;
                    }//end Computer case

                case ADCategory.ForeignSecurityPrincipal:
                    {
                        newObj = new ADForeignSecurityPrincipal(theEntry);

                        break;
                    }//end Foreign Security Principal case

                case ADCategory.Printer:
                    {
                        newObj = new ADPrintQueue(theEntry);

                        break;
                    }//end PriontQueue case

                // BuiltinDomain is listed only to make the base-class fallback explicit; it has no
                // specialised type.
                case ADCategory.BuiltinDomain:
                default:
                    {
                        // Going through this constructor with Dummy would treat the path as a SID.
                        // Dummy is not produced by GetCategory, so this does not happen here.
                        newObj = new ADObject(theEntry.Path, theEntry.Name, category);

                        break;
                    }
            }//end switch

            // Enumerating Children is the only way used here to learn whether any child exists;
            // only one MoveNext is needed.
            if (theEntry.Children != null)
            {
                System.Collections.IEnumerator enumerator = theEntry.Children.GetEnumerator();

                if ((enumerator != null) && enumerator.MoveNext())
                {
                    newObj.HasChildren = true;
                }
            }

            // Parent is always the object that performed the search or enumeration, not the
            // entry's directory parent.
            newObj.Parent = this;

            return newObj;
        }//end method CreateNetworkObject

        #endregion INTERNAL METHODS


        /* ------------------------------- PROTECTED METHODS ----------------------------- */

        #region PROTECTED METHODS

        protected string GetFilter(ADCategory theCategory, string theSearchString)
        {
            string result = null;

            // The value is escaped before formatting, so parentheses and backslashes cannot change
            // the filter structure, while * still acts as a wildcard.
            theSearchString = EscapeFilterValue(theSearchString);

            switch (theCategory)
            {
                case ADCategory.Person:
                    {
                        // Matches enabled user accounts only. Names containing "service" or "$"
                        // are excluded, and the bitwise AND rule on userAccountControl with 0x2
                        // removes disabled accounts.
                        result = string.Format("(&(objectCategory=person)(objectCategory=user)(sAMAccountName={0})(!(sAMAccountName=*service*))(!(sAMAccountName=*$*))(!({1}:{2}:={3})))", theSearchString, AD_PROP_USER_ACCOUNT_CONTROL, LDAP_MATCHING_RULE_BIT_AND, USER_ACCOUNT_DISABLED);

                        break;
                    }

                case ADCategory.Group:
                    {
                        result = string.Format("(&(objectCategory=group)(CN={0}))", theSearchString);
                        break;
                    }

                case ADCategory.Computer:
                    {
                        result = string.Format("(&(objectCategory=computer)(CN={0}))", theSearchString);
                        break;
                    }

                case ADCategory.Printer:
                    {
                        result = string.Format("(&(objectCategory=printQueue)(CN={0}))", theSearchString);

                        break;
                    }

                case ADCategory.OrganizationalUnit:
                    {
                        result = string.Format("(&(objectCategory=organizationalUnit)(OU={0}))", theSearchString);

                        break;
                    }

                case ADCategory.BuiltinDomain:
                    {
                        // Returns matching OUs and, in addition, every builtinDomain container,
                        // whatever the search string is.
                        result = string.Format("(|(&(objectCategory=organizationalUnit)(OU={0}))(objectCategory=builtinDomain))", theSearchString);
                        break;
                    }

                default:
                    {
                        // Any other category, including Unknown and Container, is matched on CN
                        // alone with no class restriction.
                        result = string.Format("(CN={0})", theSearchString);
                        break;
                    }
            }//end switch

            return result;
        }//end method BuildFilter

        protected Dictionary<string, ADObject> FindAll(string theSearchString, ADCategory theCategory, ADSearchScope theScope)
        {
            return FindAll(AdsPath, theSearchString, theCategory, theScope);
        }//end method FindAll

        protected Dictionary<string, ADObject> FindAll(string theSearchRoot, string theSearchString, ADCategory theCategory, ADSearchScope theScope)
        {
            Dictionary<string, ADObject> result = null;
            SearchResultCollection hitCollection = null;

            // A blank search matches every object of the category.
            if (string.IsNullOrWhiteSpace(theSearchString))
            {
                // search for all objects before giving back results
                theSearchString = "*";
            }//end no search string

            try
            {
                using (DirectoryEntry dirRoot = new DirectoryEntry(theSearchRoot))
                {
                    using (DirectorySearcher customSearcher = new DirectorySearcher(dirRoot))
                    {
                        customSearcher.Filter = GetFilter(theCategory, theSearchString);
                        customSearcher.PropertiesToLoad.Add(AD_PROP_NAME);
                        // The cast assumes ADSearchScope shares its numeric values with
                        // SearchScope.
                        customSearcher.SearchScope = (SearchScope)theScope;

                        // The results are enumerated after the searcher and the root are disposed;
                        // the collection is disposed once they have been read.
                        hitCollection = customSearcher.FindAll();
                    }//end using search
                }//end using dir entry
            }
            catch (System.Exception ex)
            {
                // Failures are swallowed and give a null result, which is different from an empty
                // dictionary when nothing matches.
                System.Exception innerEx = ex.InnerException;
            }//end catch

            // check the collection
            if (hitCollection != null)
            {
                result = new Dictionary<string, ADObject>();

                foreach (SearchResult hit in hitCollection)
                {
                    ADObject objFound = CreateObject(hit.GetDirectoryEntry());

                    // Keys are names, so of two hits with the same name in different containers
                    // the later one is kept.
                    result[objFound.Name] = objFound;
                }//end enumertor

                hitCollection.Dispose();
            }//end has hit collection

            return result;
        }//end method FindAll

        protected ADObject FindOne(string theSearchString, ADCategory theCategory, ADSearchScope theScope)
        {
            return FindOne(AdsPath, theSearchString, theCategory, theScope);
        }//end method FindOne

        protected ADObject FindOne(string theSearchRoot, string theSearchString, ADCategory theCategory, ADSearchScope theScope)
        {
            ADObject result = null;
            SearchResult hit = null;

            if (string.IsNullOrWhiteSpace(theSearchString))
            {
                // search for all objects before giving back results
                theSearchString = "*";
            }//end no search string

            try
            {
                using (DirectoryEntry dirRoot = new DirectoryEntry(theSearchRoot))
                {
                    using (DirectorySearcher customSearcher = new DirectorySearcher(dirRoot))
                    {
                        customSearcher.Filter = GetFilter(theCategory, theSearchString);
                        customSearcher.PropertiesToLoad.Add(AD_PROP_NAME);
                        customSearcher.SearchScope = (SearchScope)theScope;

                        hit = customSearcher.FindOne();
                    }//end using search
                }//end using dir entry
            }
            catch (System.Exception ex)
            {
                System.Exception innerEx = ex.InnerException;
            }//end catch

            // check the collection 
            if (hit != null)
            {
                result = CreateObject(hit.GetDirectoryEntry());
            }//end null collection

            return result;
        }//end method FindAll

        protected Dictionary<string, ADOu> FindOUs(string theSearch, ADSearchScope theScope)
        {
            // Every caller gets null from a failed search, and that null is passed on rather than
            // turned into an empty dictionary.
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.OrganizationalUnit, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADOu> resultOus = new Dictionary<string, ADOu>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    // The cast gives null if CreateObject classified the hit differently from the
                    // filter's category.
                    resultOus.Add(entry.Key, entry.Value as ADOu);
                }

                return resultOus;
            }
            else
            {
                return null;
            }
        }//end method FindOUs

        protected Dictionary<string, ADOu> FindOUs(string theSearch, ADCategory theCategory, ADSearchScope theScope)
        {
            // The category parameter only filters by HasChild; the search itself is always for
            // OUs. HasChild binds once per result.
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.OrganizationalUnit, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADOu> resultOus = new Dictionary<string, ADOu>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    if (entry.Value.HasChild(theCategory))
                    {
                        resultOus.Add(entry.Key, entry.Value as ADOu);
                    }
                }

                return resultOus;
            }
            else
            {
                return null;
            }
        }//end method FindOUs

        protected ADOu FindOU(string theSearch, ADSearchScope theScope)
        {
            return FindOne(theSearch, ADCategory.OrganizationalUnit, theScope) as ADOu;
        }//end method FindOU

        protected Dictionary<string, ADGroup> FindGroups(string theSearch, ADSearchScope theScope)
        {
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.Group, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADGroup> resultGroup = new Dictionary<string, ADGroup>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    resultGroup.Add(entry.Key, entry.Value as ADGroup);
                }

                return resultGroup;
            }
            else
            {
                return null;
            }
        }//end method FindOUs

        protected Dictionary<string, ADGroup> FindGroups(string theSearch, ADCategory theCategory, ADSearchScope theScope)
        {
            // Groups are kept only if they have a direct child of the given category, not a member
            // of it.
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.Group, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADGroup> resultGroup = new Dictionary<string, ADGroup>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    if (entry.Value.HasChild(theCategory))
                    {
                        resultGroup.Add(entry.Key, entry.Value as ADGroup);
                    }
                }

                return resultGroup;
            }
            else
            {
                return null;
            }
        }//end method FindOUs

        protected ADGroup FindGroup(string theSearch, ADSearchScope theScope)
        {
            return FindOne(theSearch, ADCategory.Group, theScope) as ADGroup;
        }//end method FindADGroup

        protected Dictionary<string, ADUser> FindUsers(string theSearch, ADSearchScope theScope)
        {
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.Person, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADUser> resultUsers = new Dictionary<string, ADUser>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    resultUsers.Add(entry.Key, entry.Value as ADUser);
                }

                return resultUsers;
            }
            else
            {
                return null;
            }
        }//end method FindOUs

        protected ADUser FindUser(string theSearch, ADSearchScope theScope)
        {
            return FindOne(theSearch, ADCategory.Person, theScope) as ADUser;
        }//end method FindADGroup

        protected Dictionary<string, ADComputer> FindComputers(string theSearch, ADSearchScope theScope)
        {
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.Computer, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADComputer> resultUsers = new Dictionary<string, ADComputer>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    resultUsers.Add(entry.Key, entry.Value as ADComputer);
                }

                return resultUsers;
            }
            else
            {
                return null;
            }
        }//end method FindComputers

        protected ADComputer FindComputer(string theSearch, ADSearchScope theScope)
        {
            return FindOne(theSearch, ADCategory.Computer, theScope) as ADComputer;
        }//end method FindADGroup

        protected Dictionary<string, ADPrintQueue> FindPrinters(string theSearch, ADSearchScope theScope)
        {
            Dictionary<string, ADObject> resultAll = FindAll(theSearch, ADCategory.Printer, theScope);

            if (resultAll != null)
            {
                Dictionary<string, ADPrintQueue> resultPrinters = new Dictionary<string, ADPrintQueue>();

                foreach (KeyValuePair<string, ADObject> entry in resultAll)
                {
                    resultPrinters.Add(entry.Key, entry.Value as ADPrintQueue);
                }

                return resultPrinters;
            }
            else
            {
                return null;
            }
        }//end method FindComputers

        protected ADPrintQueue FindPrinter(string theSearch, ADSearchScope theScope)
        {
            return FindOne(theSearch, ADCategory.Printer, theScope) as ADPrintQueue;
        }//end method FindADGroup

        protected string GetAdsPathBySid(string theSDDL)
        {
            // This assumes Domain holds a DNS-style name such as corp.example, which serverless
            // binding then resolves.
            return GetAdsPathBySid(theSDDL, LDAP_PREFIX + Domain);
        }//end method GetADSPath

        protected string GetAdsPathBySid(string theSDDL, string theSearchRoot)
        {
            string result = null;

            SearchResult hit = null;

            try
            {
                using (DirectoryEntry dirRoot = new DirectoryEntry(theSearchRoot))
                {
                    using (DirectorySearcher customSearcher = new DirectorySearcher(dirRoot))
                    {
                        // The SID is used as a string in the filter after escaping.
                        customSearcher.Filter = string.Format("(ObjectSid={0})", EscapeFilterValue(theSDDL));
                        customSearcher.SearchScope = SearchScope.Subtree;
                        customSearcher.PropertiesToLoad.Add(AD_PROP_PATH);

                        hit = customSearcher.FindOne();
                    }//end using search
                }//end using dir entry
            }
            catch (System.Exception ex)
            {
                System.Exception innerEx = ex.InnerException;
            }//end catch

            // check the collection 
            if (hit != null)
            {
                // Only the path is returned, so no DirectoryEntry is left for the caller to
                // dispose.
                result = hit.Path.ToString();
            }//end null collection

            return result;
        }//end method GetADSPath

        #endregion PROTECTED METHODS


        /* ------------------------------- PUBLIC METHODS -------------------------------- */

        #region PUBLIC METHODS

        public ADObject GetObjectBySid(string theSDDL)
        {
            ADObject result = null;
            SearchResult hit = null;

            try
            {
                using (DirectoryEntry dirRoot = new DirectoryEntry(LDAP_PREFIX + Domain))
                {
                    using (DirectorySearcher customSearcher = new DirectorySearcher(dirRoot))
                    {
                        customSearcher.Filter = string.Format("(ObjectSid={0})", EscapeFilterValue(theSDDL));
                        customSearcher.SearchScope = SearchScope.Subtree;
                        customSearcher.PropertiesToLoad.Add(AD_PROP_PATH);

                        hit = customSearcher.FindOne();
                    }//end using search
                }//end using dir entry
            }
            catch (System.Exception ex)
            {
                System.Exception innerEx = ex.InnerException;
            }//end catch

            // check the collection 
            if (hit != null)
            {
                // CreateObject reads everything it needs from the entry before returning, so the
                // entry can be disposed right after.
                using (DirectoryEntry de = hit.GetDirectoryEntry())
                {
                    result = CreateObject(de);
                }
            }//end found object

            return result;
        }//end method GetObjectBySid

        #endregion PUBLIC METHODS


        /* ---------------------------------- OVERRIDES ---------------------------------- */

        #region OVERRIDES

        public override int GetHashCode()
        {
            // The hash uses Name only, while Equals also compares Path case-insensitively.
            // Name.GetHashCode is case-sensitive, so names differing only in case compare equal
            // but can hash differently.
            if (Name != null)
            {
                return Name.GetHashCode();
            }
            else
            {
                return 0;
            }
        }//end method GetHasHCode

        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                ADObject other = obj as ADObject;

                if (other != null)
                {
                    // Case-insensitive, because distinguished names and names in the directory are
                    // case-insensitive.
                    if ((string.Compare(Path, other.Path, true) == 0) && (string.Compare(Name, other.Name, true) == 0))
                    {
                        return true;
                    }
                }
            }

            return false;
        }//end method Equals

        public bool Equals(ADObject item)
        {
            if (item != null)
            {
                if ((string.Compare(Path, item.Path, true) == 0) && (string.Compare(Name, item.Name, true) == 0))
                {
                    return true;
                }
            }

            return false;
        }//end method Equals

        #endregion OVERRIDES

        protected bool _IsADObject = true;

        /// <summary>
        /// This property will tell if the <see cref="ADObject"/> variable is from type <see cref="ADObject"/>
        /// or is a dummy replacement from a well-known SID authority.
        /// </summary>
        public bool IsADObject
        {
            get { return _IsADObject; }
            protected set { _IsADObject = value; }
        }

        /* ------------------------------ ADS PROPERTIES ------------------------------ */
        #region ADS PROPERTIES

        /// <summary>
        /// Categories as they come from the Schema... we use these to cast the type of object in function of its returned value. this should save time
        /// and make things a little more manageable later.
        /// </summary>
        private static string[] mCategories = 
        { 
            "CN=Unknown",  
            "CN=Person", 
            "CN=Group", 
            "CN=Organizational-Unit", 
            "CN=Computer", 
            "CN=Print-Queue", 
            "CN=Container",
            "CN=Domain",
            "CN=Foreign-Security-Principal",
            "CN=Builtin-Domain"
        };//end method categories

        /// <summary>
        /// Shared across all instances and keyed by Domain. It is not synchronised, so concurrent
        /// construction can race.
        /// </summary>
        protected static Dictionary<string, ADSearchHelper> mSearchHelpers = null;

        protected ADObject mParent;

        protected string mAdsPath;

        protected string mPath;

        protected string mName;

        protected string mDomain;

        protected bool mHasChildren;

        protected ADCategory mCategory;

        public string AdsPath
        {
            get { return mAdsPath; }
            protected set
            {
                // Blank values are ignored, keeping the previous path. Path is always rebuilt to
                // stay in step with AdsPath.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    mAdsPath = value;
                    mPath = BuildPathName(mAdsPath);
                }
            }
        }//end property AdsPath

        public string Path
        {
            get { return mPath; }
            private set { mPath = value; }
        }

        public string Name
        {
            get { return mName; }
            internal set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Only CN= is used for the length; this works because OU= and DC= are also
                    // three characters long.
                    if (
                         (value.IndexOf(PREFIX_CN) == 0) ||
                         (value.IndexOf(PREFIX_OU) == 0) ||
                         (value.IndexOf(PREFIX_DC) == 0)
                       )
                    {
                        mName = value.Substring(PREFIX_CN.Length);
                    }
                    else
                    {
                        mName = value;
                    }
                }
            }//end method set name
        }//end property name

        public ADCategory Category
        {
            get { return mCategory; }
            internal set { mCategory = value; }
        }

        public bool HasChildren
        {
            get { return mHasChildren; }
            internal set { mHasChildren = value; }
        }

        public ADObject Parent
        {
            get { return mParent; }
            internal set { mParent = value; }
        }

        public string Domain
        {
            get { return mDomain; }
            set { mDomain = value; }
        }

        #endregion ADS PROPERTIES


        /* ---------------------------------- PRIVATE ------------------------------------ */

        #region PRIVATE METHODS

        private void ManageSearchHelpers()
        {
            if (mSearchHelpers == null)
            {
                mSearchHelpers = new Dictionary<string, ADSearchHelper>();
            }

            // An object without a Domain, for example when the path-based constructor skipped
            // initialisation, registers no helper.
            if (Domain != null && !mSearchHelpers.ContainsKey(Domain))
            {
                ADSearchHelper sroot = new ADSearchHelper(this);

                mSearchHelpers.Add(Domain, sroot);
            }
        }//end method SetSearchRoot

        private void EvaluateCategory(DirectoryEntry theDirEntry)
        {
            if (theDirEntry.Properties[AD_PROP_OBJECT_CATEGORY] != null)
            {
                System.Collections.IEnumerator enumerator = theDirEntry.Properties[AD_PROP_OBJECT_CATEGORY].GetEnumerator();

                if (enumerator != null && enumerator.MoveNext())
                {
                    string category = enumerator.Current.ToString();

                    int index = 0;
                    bool test = false;
                    // The search starts at index 1, so "CN=Unknown" is never matched; the enum
                    // values must follow the order of mCategories.
                    int end = mCategories.Length - 1;

                    // we start at the root and going down it quickly becomes useless to go further...
                    while ((index < end) && !(test = category.Contains(mCategories[++index])))
                    {
                        // still looping, waiting for a match
                    }//end loop

                    // If no match is found, Category keeps its default value.
                    if (test)
                    {
                        Category = (ADCategory)index;
                    }//we could evaluate 
                }//end has a something
            }//end has a property
        }//end method GetCategory
        
        /// <summary>
        /// We cannot presume we know with sureness from what domain we receive directory entries, even when using rootDSE.
        /// This function is therefore used to parse the ADs path in order to extract and reconstruct the domains's name from
        /// it. This function was formerly called "GetName".
        /// </summary>
        /// <returns>The domain's name.</returns>
        internal string GetDomainFromPath(string adsPath)
        {
            string result = null;

            if (!string.IsNullOrWhiteSpace(adsPath) && (adsPath.Length > (LDAP_PREFIX.Length + 2)))
            {
                int first = LDAP_PREFIX.Length;
                int nextSlash = adsPath.IndexOf("/", first);

                if (-1 == nextSlash)
                {
                    string[] separator = {PREFIX_DC};
                    first = adsPath.IndexOf(separator[0], first);

                    string[] dnPath = adsPath.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 1; (i < dnPath.Length); ++i)
                    {
                        dnPath[i] = dnPath[i].Replace(',', '.');

                        result += dnPath[i];
                    }
                }
                else
                {
                    result = adsPath.Substring(first, nextSlash - first);
                }
            }

            return result;
        }

        /// <summary>
        /// Extracts the domain's name from the ADs path of this object.
        /// </summary>
        /// <returns>The domain's name.</returns>
        protected string GetDomain()
        {
            string result = null;

            int first = LDAP_PREFIX.Length;
            int nextSlash = AdsPath.IndexOf("/", first);

            if (-1 == nextSlash)
            {
                if (-1 == AdsPath.IndexOf(PREFIX_DC))
                {
                    result = AdsPath.Substring(first);
                }
                else
                {
                    string[] separator = { PREFIX_DC };
                    first = AdsPath.IndexOf(separator[0], first);

                    string[] dnPath = AdsPath.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 1; (i < dnPath.Length); ++i)
                    {
                        dnPath[i] = dnPath[i].Replace(',', '.');

                        result += dnPath[i];
                    }
                }
            }
            else
            {
                result = AdsPath.Substring(first, nextSlash - first);
            }

            return result;
        }//end method GetDomain

        #endregion PRIVATE METHODS


        /* ---------------------------------- PUBLIC FUNCTIONS --------------------------- */

        #region PUBLIC FUNCTIONS

        public string GetDN()
        {
            if (AdsPath != null)
            {
                int startDNask = AdsPath.IndexOf('/', LDAP_PREFIX.Length) + 1;

                if ((startDNask > 0) && (AdsPath.IndexOf('.', LDAP_PREFIX.Length) < startDNask))
                {
                    return AdsPath.Substring(startDNask);
                }
                else
                {
                    return AdsPath.Substring(LDAP_PREFIX.Length);
                }
            }
            else
            {
                return null;
            }
        }//end method GetDN

        /// <summary>
        /// Retrieves all children from a domain object
        /// </summary>
        /// <returns>The children from a domain object</returns>

        public Dictionary<string, ADObject> GetChildren()
        {
            Dictionary<string, ADObject> result = null;

            // HasChildren is the cached flag; if it is false, no bind happens and null is returned
            // rather than an empty dictionary.
            if (HasChildren)
            {
                try
                {
                    using (DirectoryEntry currentNode = new DirectoryEntry(AdsPath))
                    {
                        if (currentNode.Children != null)
                        {
                            result = new Dictionary<string, ADObject>();

                            foreach (DirectoryEntry de in currentNode.Children)
                            {
                                ADObject child = CreateObject(de);

                                // Children with the same name make Add throw. The catch then
                                // discards the partly filled dictionary's error but returns it.
                                result.Add(child.Name, child);
                            }//end foreach children
                        }
                    }//end using
                }
                catch (System.Exception ex)
                {
                    System.Exception innerEx = ex.InnerException;
                }//end catch
            }

            return result;
        }//end method GetChildren

        public Dictionary<string, ADObject> GetChildren(ADCategory theCategory)
        {
            Dictionary<string, ADObject> result = null;

            if (HasChildren)
            {
                try
                {
                    using (DirectoryEntry currentNode = new DirectoryEntry(AdsPath))
                    {
                        // SchemaFilter takes class names such as OrganizationalUnit, derived by
                        // stripping CN= and hyphens. The category check below still guards against
                        // mismatches.
                        currentNode.Children.SchemaFilter.Add(GetCategoryName(theCategory));

                        result = new Dictionary<string, ADObject>();

                        foreach (DirectoryEntry de in currentNode.Children)
                        {
                            ADObject child = CreateObject(de);

                            if (child.Category == theCategory)
                            {
                                result.Add(child.Name, child);
                            }
                        }//end foreach children
                    }//end using
                }
                catch (System.Exception ex)
                {
                    System.Exception innerEx = ex.InnerException;
                }//end catch
            }

            return result;
        }//end method GetChildren

        public bool HasChild(ADCategory theCategory)
        {
            bool result = false;

            try
            {
                // axe #4: search only for that particular category
                using (DirectoryEntry currentNode = new DirectoryEntry(AdsPath))
                {
                    if (currentNode.Children != null)
                    {
                        currentNode.Children.SchemaFilter.Add(GetCategoryName(theCategory));

                        DirectoryEntry de = null;
                        System.Collections.IEnumerator enumerator = currentNode.Children.GetEnumerator();
                        System.Collections.IEnumerator catEnumerator = null;

                        ADCategory category = ADCategory.Unknown;

                        // The loop stops at the first child of the requested category, so large
                        // containers are not fully enumerated.
                        while (enumerator.MoveNext() && !result)
                        {
                            // reset current
                            de = enumerator.Current as DirectoryEntry;

                            if (de.Properties[AD_PROP_OBJECT_CATEGORY] != null)
                            {
                                catEnumerator = de.Properties[AD_PROP_OBJECT_CATEGORY].GetEnumerator();

                                if ((catEnumerator != null) && catEnumerator.MoveNext())
                                {
                                    category = GetCategory(catEnumerator.Current.ToString());
                                }
                            }//end if a category field exists for the Directory Entry

                            if (theCategory == category)
                            {
                                result = true;
                            }//end found a match
                        }//end loop
                    }
                }//end using
            }
            catch (System.Exception ex)
            {
                System.Exception innerEx = ex.InnerException;
            }//end catch

            return result;
        }//end method HasChild

        #endregion PUBLIC FUNCTIONS


        /* ------------------------------ STATIC FUNCTIONS ------------------------- */

        #region STATIC FUNCTIONS

        internal static ADCategory GetCategory(string theObjectCategory)
        {
            if (!string.IsNullOrWhiteSpace(theObjectCategory))
            {
                int index = 0;
                bool test = false;
                int end = mCategories.Length - 1;

                // we start at the root and going down it quickly becomes useless to go further...
                while ((index < end) && !(test = theObjectCategory.Contains(mCategories[++index])))
                {
                    // still looping, waiting for a match
                }//end loop

                if (test)
                {
                    ADCategory category = (ADCategory)index;

                    return category;
                }
            }

            return ADCategory.Unknown;
        }//end method GetCategory

        internal static string GetCategoryName(ADCategory theCategory)
        {
            // This relies on the enum and mCategories sharing the same order; an enum value past
            // the array throws IndexOutOfRangeException.
            string result = mCategories[(int)theCategory].Substring((PREFIX_CN).Length).Replace("-", string.Empty);

            return result;
        }//end method GetStringLdapCategory

        #endregion STATIC FUNCTIONS


    }//end class ADObject
}//end namespace JalteRix.SharedComponents.ActiveDirectory
