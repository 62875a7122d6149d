using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace JalteRix.SharedComponents.ActiveDirectory
{
   /// <summary>
   /// Holds only constants and static methods, so calls share no state. Every DirectoryEntry,
   /// DirectorySearcher or PrincipalContext a call uses is either created during that call or
   /// passed in by its caller.
   /// </summary>
   public static class ADFunctions
    {
       #region Constants
        /// <summary>
        /// Both values are matched as plain substrings of member DNs in SearchUserInGroup. A member
        /// containing CN=Users is tested as the user, and one containing OU=Nested Group is
        /// followed as a nested group.
        /// </summary>
        const string USERS_PROPERTY = "CN=Users";
        const string GROUP_PROPERTY = "OU=Nested Group";
        /// <summary>
        /// These are the status strings of GetLocalGroupMembers. When enumerating members throws,
        /// the exception message takes their place, so callers compare against OP_SUCCESS rather
        /// than test for OP_FAILED.
        /// </summary>
        const string OP_SUCCESS = "success";
        const string OP_FAILED = "failed";
        const string OP_NOGROUP = "Can not find the specified group";
        /// <summary>
        /// Bound by GetDefaultLdapRoot to read defaultNamingContext, which is the root every
        /// "current domain" value here is derived from.
        /// </summary>
        const string LDAP_ROOTDSE = "LDAP://rootDSE";
        internal const string LDAP_PREFIX = "LDAP://";
        internal const string WIN_NT_PREFIX = "WinNT://";
        const string WIN_NT_POSTFIX = ",computer";

        #region AD properties groups
        internal const string AD_PROP_DEFAULT_NAMING_CONTEXT = "defaultNamingContext";
        internal const string AD_PROP_DISTINGUISHED_NAME = "distinguishedName";
        internal const string AD_PROP_GIVEN_NAME = "givenName";
        internal const string AD_PROP_MEMBER = "member";
        internal const string AD_PROP_MEMBER_OF = "memberOf";
        internal const string AD_PROP_NAME = "name";
        internal const string AD_PROP_OBJECT_CATEGORY = "objectCategory";
        internal const string AD_PROP_OBJECT_SID = "objectSid";
        /// <summary>
        /// Only GetGroupADSPath reads this value back from a search result; GetUserAdsPath and
        /// GetAdsPathBySid load it but return SearchResult.Path.
        /// </summary>
        internal const string AD_PROP_PATH = "adspath";
        internal const string AD_PROP_PRINTER_NAME = "printerName";
        internal const string AD_PROP_SAM_ACCOUNT_NAME = "sAMAccountName";//The object's SAM account name.
        internal const string AD_PROP_SUR_NAME = "sn";
        internal const string AD_PROP_TOKEN_GROUPS = "tokenGroups";
        internal const string AD_PROP_USER_ACCOUNT_CONTROL = "userAccountControl";
        #endregion
        #region AD Query Matching Rules
        /// <summary>
        /// The AND rule is placed in the Person filter of GetFilter as an extensible match on
        /// userAccountControl, so that a single flag bit can be tested inside the filter itself.
        /// </summary>
        const string LDAP_MATCHING_RULE_BIT_AND = "1.2.840.113556.1.4.803";
        const string LDAP_MATCHING_RULE_BIT_OR = "1.2.840.113556.1.4.804";
        #endregion
        /// <summary>
        /// The userAccountControl bit that IsADEntryActive tests and that the Person filter
        /// excludes; a value with this bit set is treated as a disabled account.
        /// </summary>
        const int USER_ACCOUNT_DISABLED = 2;
        #endregion


        #region Helper
        /// <summary>
        /// Builds a DN from a dotted name: "corp.example.com" gives "DC=corp,DC=example,DC=com". An
        /// empty string splits into one empty part and gives "DC=". A null argument throws on
        /// Split.
        /// </summary>
        static string BuildDomainDN(string theDomain)
        {
            string result = null;
            string[] array = theDomain.Split(new char[] { '.' });
            foreach (string item in array)
            {
                result += "DC=" + item + ",";
            }
            if (result != null)
            {
                // Each part was written with a trailing comma, so only the last comma is cut here.
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        // Encodes a value for use inside an LDAP search filter (RFC 4515).
        static string EscapeLdapFilterValue(string value)
        {
            // Null and empty are returned unchanged, so callers get back exactly what they passed.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // The backslash is replaced first, so the backslashes added by the later replacements
            // are not escaped a second time. For example "a*(b)" becomes "a\2a\28b\29".
            return value.Replace("\\", "\\5c")
                .Replace("*", "\\2a")
                .Replace("(", "\\28")
                .Replace(")", "\\29")
                .Replace("\0", "\\00");
        }

        //Build directory entry for local computer
        static DirectoryEntry GetLocalMachineDirectoryEntry()
        {
            DirectoryEntry de = null;
            try
            {
                // If creating the entry throws, the catch leaves de null. LocalUserExist,
                // LocalGroupExist and GetLocalGroupMembers all test for null before using it.
                string adspath = WIN_NT_PREFIX
                   + System.Environment.MachineName + WIN_NT_POSTFIX;
                de = new DirectoryEntry(adspath);
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
                de = null;
            }
            return de;
        }

        /// <summary>
        /// Looks the name up among the computer's children with schema class "user". Any exception
        /// from the lookup gives false; this includes the one Children.Find raises when no child
        /// matches.
        /// </summary>
        static bool LocalUserExist(string userName)
        {
            bool result = false;
            using (DirectoryEntry localDE = GetLocalMachineDirectoryEntry())
            {
                if (localDE != null)
                {
                    try
                    {
                        if (localDE.Children.Find(userName, "user") != null)
                        {
                            result = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        var inner = ex.InnerException;
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same lookup as LocalUserExist, but against schema class "group".
        /// </summary>
        static bool LocalGroupExist(string groupName)
        {
            bool result = false;
            using (DirectoryEntry localDE = GetLocalMachineDirectoryEntry())
            {
                if (localDE != null)
                {
                    try
                    {
                        if (localDE.Children.Find(groupName, "group") != null)
                        {
                            result = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        var inner = ex.InnerException;
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a status and fills groupMembers with each member's Name followed by ';', e.g.
        /// "user1;user2;". The status is OP_FAILED when the machine entry is null, OP_NOGROUP when
        /// the group is not found, and the exception message when enumeration throws. In that last
        /// case groupMembers keeps the names read before the failure.
        /// </summary>
        static string GetLocalGroupMembers(string groupName, out string groupMembers)
        {
            groupMembers = string.Empty;

            string result = OP_FAILED;

            using (DirectoryEntry localDE = GetLocalMachineDirectoryEntry())
            {
                if (localDE != null)
                {
                    // Checking first, which opens a second machine entry, makes a missing group
                    // report OP_NOGROUP instead of landing in the catch with a message.
                    if (LocalGroupExist(groupName))
                    {
                        try
                        {
                            using (DirectoryEntry grpEntry = localDE.Children.Find(groupName, "group"))
                            {
                                // Invoke("members") calls the native group's Members method. Each
                                // enumerated COM object is wrapped in its own DirectoryEntry just
                                // to read its Name, and is disposed straight after.
                                object groups = grpEntry.Invoke("members", null);
                                foreach (object group in (IEnumerable)groups)
                                {
                                    using (DirectoryEntry user = new DirectoryEntry(group))
                                    {
                                        groupMembers += user.Name + ";";
                                    }
                                }
                            }
                            result = OP_SUCCESS;
                        }
                        catch (Exception ex)
                        {
                            var inner = ex.InnerException;
                            // The message replaces the status, so LocalSearchUserInGroup's
                            // comparison with OP_SUCCESS fails and membership is reported as
                            // false.
                            result = ex.Message;
                        }
                    }
                    else
                    {
                        result = OP_NOGROUP;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false when NativeGuid is null or the disabled bit is set. For example, a
        /// userAccountControl of 514 (512 | 2) gives false and 512 gives true.
        /// </summary>
        static bool IsADEntryActive(DirectoryEntry theEntry)
        {
            // If it has never logged in,AD.Properties user object won't exist.
            if (theEntry.NativeGuid == null)
            {
                return false;
            }

            // Only userAccountControl is reloaded, so the check uses the directory's current value
            // rather than a cached one. The int cast below expects the attribute to be present.
            theEntry.RefreshCache(new string[] { AD_PROP_USER_ACCOUNT_CONTROL });

            // Check to see if the account is disabled.
            int val = (int)theEntry.Properties[AD_PROP_USER_ACCOUNT_CONTROL].Value;
            if ((val & USER_ACCOUNT_DISABLED) == USER_ACCOUNT_DISABLED)
            {
                return false;
            }

            return true;
        }

        static string GetGroupADSPath(string theDomain, string theGroupName)
        {
            if (theDomain != null && theGroupName != null)
            {
                SearchResult result = null;
                try
                {
                    using (DirectoryEntry de = new DirectoryEntry(LDAP_PREFIX + theDomain))
                    {
                        DirectorySearcher ds = new DirectorySearcher(de);
                        ds.Filter = "(&"
                            + string.Format("(ObjectCategory=group)(cn={0})", EscapeLdapFilterValue(theGroupName))
                            + ")";
                        ds.PropertiesToLoad.Add(AD_PROP_PATH);
                        ds.SearchScope = SearchScope.Subtree;
                        result = ds.FindOne();
                        ds.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                    result = null;
                }

                if (result != null)
                {
                    ResultPropertyCollection col = result.Properties;
                    string adsentry = null;
                    foreach (var val in col[AD_PROP_PATH])
                    {
                        // Each value is followed by a space, so a single-valued result ends in one
                        // trailing space.
                        adsentry += val.ToString() + " ";
                    }
                    return adsentry;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a person/user object by escaped sAMAccountName and returns the hit's Path. It
        /// returns null when nothing matches; a failing search is caught and also leaves null.
        /// </summary>
        static string GetUserAdsPath(string theDomain, string theUserName)
        {
            // A dotless name such as "sales" is widened to "sales.example.com" when the current
            // domain is "corp.example.com". The domain must be non-null here; UserExists checks
            // for whitespace before calling.
            if (theDomain.IndexOf('.') == -1)
            {
                theDomain = BuildFQDN(theDomain);
            }

            string result = null;
            SearchResult searchResult = null;
            try
            {
                using (DirectoryEntry de = new DirectoryEntry(LDAP_PREFIX + theDomain))
                {
                    DirectorySearcher ds = new DirectorySearcher(de);
                    ds.Filter = "(&"
                        + string.Format("(ObjectCategory=person)(ObjectCategory=user)(sAMAccountName={0})", EscapeLdapFilterValue(theUserName))
                        + ")";
                    ds.SearchScope = SearchScope.Subtree;
                    ds.PropertiesToLoad.Add(AD_PROP_PATH);
                    searchResult = ds.FindOne();
                    ds.Dispose();
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            if (searchResult != null)
            {
                result = searchResult.Path.ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns the Path of the first object under the domain whose objectSid matches theSid,
        /// which callers pass as an "S-1-…" string. It returns null for blank arguments, no match
        /// or an exception.
        /// </summary>
        internal static string GetAdsPathBySid(string theSid, string theDomain)
        {
            string result = null;

            if (!string.IsNullOrWhiteSpace(theSid) && !string.IsNullOrWhiteSpace(theDomain))
            {
                SearchResult searchResult = null;

                try
                {
                    if (!theDomain.Contains("//"))
                    {
                        theDomain = LDAP_PREFIX + theDomain;
                    }
                    using (DirectoryEntry de = new DirectoryEntry(theDomain))
                    {
                        DirectorySearcher ds = new DirectorySearcher(de);
                        ds.Filter = "(" + string.Format("ObjectSid={0}", theSid) + ")";
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.Add(AD_PROP_PATH);
                        searchResult = ds.FindOne();
                        ds.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                    searchResult = null;
                }

                if (searchResult != null)
                {
                    result = searchResult.Path.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the bound entry's Guid. If binding or reading throws, it returns Guid.Empty,
        /// which is how callers tell failure apart.
        /// </summary>
        internal static Guid GetGuidByAdsPath(string path)
        {
            Guid res = Guid.Empty;

            try
            {
                using (DirectoryEntry dirEntry = new DirectoryEntry(path))
                {
                    res = dirEntry.Guid;
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return res;
        }

        static bool SearchUserInGroup(string adspath, string cnGroupName, string cnUserName)
        {
            // These index steps run before the try. adspath must therefore hold "CN=" ahead of its
            // first comma, or Substring throws to the caller.
            int start = adspath.IndexOf("CN=");
            int end = adspath.IndexOf(',');
            string cnCurrentGroup = adspath.Substring(start, end - start);
            adspath = adspath.Replace(cnCurrentGroup, cnGroupName);

            try
            {
                using (DirectoryEntry grpEntry = new DirectoryEntry(adspath))
                {
                    if (grpEntry != null)
                    {
                        if (grpEntry.Properties.Contains("member"))
                        {
                            PropertyValueCollection members = grpEntry.Properties["member"];
                            List<string> grpList = new List<string>();

                            foreach (object member in members)
                            {
                                string val = member.ToString();
                                // A member counts as the user when its DN text contains both
                                // cnUserName and CN=Users. Both are plain substring tests on the
                                // DN.
                                if (val.Contains(cnUserName) && val.Contains(USERS_PROPERTY))
                                {
                                    return true;
                                }
                                else if (val.Contains(GROUP_PROPERTY))
                                {
                                    // A nested group contributes only its first RDN, e.g. "CN=Sub"
                                    // from "CN=Sub,OU=Nested Group,DC=a". The recursion swaps that
                                    // RDN into the current path.
                                    grpList.Add(val.Split(new char[] { ',' })[0]);
                                }
                            }

                            if (grpList.Count > 0)
                            {
                                for (int i = 0; i < grpList.Count; i++)
                                {
                                    // The recursion receives the already rewritten path, so each
                                    // level replaces the RDN of its parent's group path. The first
                                    // match returns true at once.
                                    if (SearchUserInGroup(adspath, grpList[i], cnUserName))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when three things hold: the local group was read successfully, the
        /// user exists as a local account, and one member name equals the user name after both are
        /// lowered.
        /// </summary>
        static bool LocalSearchUserInGroup(string theGroupName, string theUserName)
        {
            string groupMembers = null;
            string result = GetLocalGroupMembers(theGroupName, out groupMembers);
            if ((result != null)
                && result.Equals(OP_SUCCESS)
                && LocalUserExist(theUserName))
            {
                // The split leaves an empty last piece after the trailing ';'. That piece cannot
                // equal the non-blank names that IsUserMemberOfGroup lets through.
                string[] userList = groupMembers.Split(new char[] { ';' });
                foreach (string user in userList)
                {
                    if (theUserName.ToLower().Equals(user.ToLower()))
                        return true;
                }
            }

            return false;
        }

        internal static string BuildPathName(string theAdsPath)
        {
            string result = null;
            if (!string.IsNullOrWhiteSpace(theAdsPath))
            {
                result = theAdsPath.Substring(LDAP_PREFIX.Length);
                string[] adspath = result.Split(new char[] { ',' });
                if (adspath.Length == 1)
                {
                    result = adspath[0];
                }
                else
                {
                    result = "";
                    // (DC=xxx,DC=yy))
                    int i = adspath.Length - 1;
                    int pos = 0;
                    for (; i >= 0 && adspath[i].Contains("DC="); i--)
                    {
                        pos = adspath[i].IndexOf("DC=") + 3;
                        result = "." + adspath[i].Substring(pos) + result;
                    }
                    result = result.Substring(1);
                    // (xxx/CN=Users/DomainDnsZones/System/...)
                    for (int j = i; j > 0; j--)
                    {
                        result = result + "/" + adspath[j];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the dotted name of the domain in rootDSE, e.g. "corp.example.com". When rootDSE
        /// can't be read, GetDefaultLdapRoot returns null and BuildPathName passes that null on.
        /// </summary>
        internal static string GetCurrentContext()
        {
            string result = null;
            result = GetDefaultLdapRoot(); // like ldap://DC=domain,DC=com...
            result = BuildPathName(result);
            return result;
        }

        static string GetUserSamAccountName(string theUserName, string theUserDomain)
        {
            string result = null;
            SearchResult searchResult = null;

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(LDAP_PREFIX + theUserDomain))
                {
                    DirectorySearcher ds = new DirectorySearcher(de);
                    ds.Filter = "(&"
                        + string.Format("(objectCategory=person)(objectCategory=user)(sAMAccountName={0})", EscapeLdapFilterValue(theUserName))
                        + ")";
                    ds.SearchScope = SearchScope.Subtree;
                    ds.PropertiesToLoad.Add(AD_PROP_SAM_ACCOUNT_NAME);
                    searchResult = ds.FindOne();
                    ds.Dispose();
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
                searchResult = null;
            }

            if (searchResult != null
                && searchResult.Properties != null
                && searchResult.Properties.Contains(AD_PROP_SAM_ACCOUNT_NAME))
            {
                result = searchResult.Properties[AD_PROP_SAM_ACCOUNT_NAME][0].ToString();
            }
            return result;
        }

        /// <summary>
        /// Translates the SID through Windows account lookup and returns NTAccount's "DOMAIN\name"
        /// text. It returns null for a null SID.
        /// </summary>
        internal static string GetsAMAccountNameBySid(SecurityIdentifier theSid)
        {
            string result = null;
            if (theSid != null)
            {
                NTAccount nt = null;
                try
                {
                    // A SID that cannot be mapped makes Translate throw
                    // IdentityNotMappedException. The catch leaves nt null, so the method returns
                    // null.
                    nt = (NTAccount)theSid.Translate(typeof(NTAccount));
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }
                if (nt != null)
                {
                    result = nt.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Like:DC=domain,DC=com
        /// </summary>
        /// <returns></returns>
        internal static string GetDomainContainer(string theDomain)
        {
            // Gives the same DN as BuildDomainDN, built by joining instead of trimming: "a.b.c"
            // gives "DC=a,DC=b,DC=c". The result is passed as the container argument of every
            // PrincipalContext built here. A null argument throws on Split.
            string[] domain = theDomain.Split(new char[] { '.' });
            string result = null;
            foreach (string part in domain)
            {
                if (result == null)
                    result = "DC=" + part;
                else
                    result = result + ",DC=" + part;
            }
            return result;
        }

        /// <summary>
        /// Extracts a domain from an LDAP path. A server-qualified path yields its server part, and
        /// a serverless one yields its DC= parts joined with dots. Paths no longer than the prefix
        /// plus two characters give null.
        /// </summary>
        internal static string GetDomainFromPath(string adsPath)
        {
            string result = null;
            if (!string.IsNullOrWhiteSpace(adsPath)
                && adsPath.Length > LDAP_PREFIX.Length + 2)
            {
                int start = adsPath.IndexOf("//") + 2;
                int end = adsPath.IndexOf("/", start);
                if (end == -1)
                {
                    string[] splitSign = { "DC=" };
                    start = adsPath.IndexOf(splitSign[0], start);
                    string[] strArray = adsPath.Split(
                        splitSign, StringSplitOptions.RemoveEmptyEntries);

                    // The loop starts at 1 to skip the text before the first DC=. Commas become
                    // dots, so "corp," + "com" gives "corp.com".
                    for (int i = 1; i < strArray.Length; i++)
                    {
                        strArray[i] = strArray[i].Replace(',', '.');
                        result = result + strArray[i];
                    }
                }
                else
                {
                    result = adsPath.Substring(start, end - start);
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces the first label of the current domain with theSubDomain: current
        /// "corp.example.com" and "sales" give "sales.example.com". A blank theSubDomain returns
        /// the current domain unchanged. When rootDSE can't be read the result is null.
        /// </summary>
        public static string BuildFQDN(string theSubDomain)
        {
            string result = GetCurrentContext();
            if (result != null && !string.IsNullOrWhiteSpace(theSubDomain))
            {
                // Remove keeps the dot at pos, so the suffix added after theSubDomain starts with
                // ".".
                int pos = result.IndexOf('.');
                result = result.Remove(0, pos);
                result = theSubDomain + result;
            }
            return result;
        }

        /// <summary>
        /// Asks UserPrincipal.IsMemberOf first. Only if that is false does it walk the group's
        /// members itself: it recurses into member groups with the shared walked list and compares
        /// user members by Guid. The first match ends the walk.
        /// </summary>
        internal static bool IsMemberOf(UserPrincipal theUserPrincipal, GroupPrincipal theGroupPrincipal, List<string> theWalkedGroups = null)
        {
            // A group already walked in this call is not walked again, so circular nesting ends.
            theWalkedGroups = theWalkedGroups ?? new List<string>();
            if (theGroupPrincipal != null && !theWalkedGroups.Contains(theGroupPrincipal.DistinguishedName))
            {
                theWalkedGroups.Add(theGroupPrincipal.DistinguishedName);
                bool result = theUserPrincipal.IsMemberOf(theGroupPrincipal);

                // A null Members skips the walk and returns the direct answer.
                if (!result && theGroupPrincipal.Members != null)
                {
                    foreach (Principal member in theGroupPrincipal.Members.SyncRoot as PrincipalCollection)
                    {  
                        if (member is GroupPrincipal)
                        {
                            result = IsMemberOf(theUserPrincipal, member as GroupPrincipal, theWalkedGroups);
                            if (result) return true;
                        }
                        else if (member is UserPrincipal)
                        {
                            // User members are compared by Guid rather than by name or path, so
                            // the same account counts however it is reached.
                            if (theUserPrincipal.Guid == (member as UserPrincipal).Guid)
                            {
                                return true;
                            }
                        }
                    }
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Binds a domain context from the domain name and its DC= container, then finds the group
        /// by sAMAccountName. It returns null when the group is not found or any step inside the
        /// try throws.
        /// </summary>
        internal static GroupPrincipal GetGroupPrincipal(string theGroupName, string theGroupDomain)
        {
            // This runs before the try, so a null domain throws to the caller instead of returning
            // null.
            string newDomainDns = GetDomainContainer(theGroupDomain);

            GroupPrincipal result = null;

            try
            {
                PrincipalContext context = new PrincipalContext(
                    ContextType.Domain, theGroupDomain, newDomainDns);

                result = GroupPrincipal.FindByIdentity(
                    context, IdentityType.SamAccountName, theGroupName);
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return result;
        }

        /// <summary>
        /// Same lookup, by SID. A null SID or a blank domain returns null without binding anything.
        /// </summary>
        internal static GroupPrincipal GetGroupPrincipal(
            SecurityIdentifier securityIdentifier, string theGroupDomain)
        {
            GroupPrincipal result = null;

            if (securityIdentifier != null && !string.IsNullOrWhiteSpace(theGroupDomain))
            {
                string newDomainDns = GetDomainContainer(theGroupDomain);

                try
                {
                    PrincipalContext context = new PrincipalContext(
                        ContextType.Domain, theGroupDomain, newDomainDns);

                    result = GroupPrincipal.FindByIdentity(context, IdentityType.Sid, securityIdentifier.Value);
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds a user by sAMAccountName in the given domain's context. Blank arguments, no match
        /// or any exception give null.
        /// </summary>
        internal static UserPrincipal GetUserPrincipal(string theUserName, string theDomain)
        {
            UserPrincipal result = null;

            if (!string.IsNullOrWhiteSpace(theUserName) && !string.IsNullOrWhiteSpace(theDomain))
            {
                string newDomainDns = GetDomainContainer(theDomain);

                try
                {
                    PrincipalContext context = new PrincipalContext(
                        ContextType.Domain, theDomain, newDomainDns);

                    result = UserPrincipal.FindByIdentity(
                        context, IdentityType.SamAccountName, theUserName);
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }
            }
            return result;
        }

        /// <summary>
        /// Walks group members depth-first and returns true at the first user whose
        /// DistinguishedName contains every search entry. With entries "user1", "DC=corp" and
        /// "DC=com", the DN "CN=user1,OU=Staff,DC=corp,DC=com" matches.
        /// </summary>
        static bool IsGroupMember(GroupPrincipal theGroupPrincipal, string[] theSearchEntries, List<string> theWalkedGroups = null)
        {
            // As in IsMemberOf, a group already walked in this call is not walked again.
            theWalkedGroups = theWalkedGroups ?? new List<string>();
            if (theGroupPrincipal != null && theGroupPrincipal.Members != null && !theWalkedGroups.Contains(theGroupPrincipal.DistinguishedName))
            {
                theWalkedGroups.Add(theGroupPrincipal.DistinguishedName);
                bool hasMember = false;

                try
                {
                    // Reading Count is guarded, so a group whose members can't be counted is
                    // skipped rather than throwing. Enumeration below runs outside this try.
                    if (theGroupPrincipal.Members.Count > 0)
                    {
                        hasMember = true;
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }

                // nested group searching...

                if (hasMember)
                {
                    // Groups already in theWalkedGroups were filtered out above, so a group
                    // reached twice through different parents is searched once.
                    foreach (Principal member in theGroupPrincipal.Members)
                    {
                        if (member is GroupPrincipal)
                        {
                            if (IsGroupMember(member as GroupPrincipal, theSearchEntries, theWalkedGroups))
                            {
                                return true;
                            }
                        }
                        else if (member is UserPrincipal)
                        {
                            UserPrincipal userPrincipal = member as UserPrincipal;

                            // The check starts true and stops at the first entry missing from the
                            // DN. An empty entry array therefore makes every user member match.
                            bool isUserMember = true;

                            var enumerator = theSearchEntries.GetEnumerator();

                            while (isUserMember && enumerator.MoveNext())
                            {
                                isUserMember = userPrincipal.DistinguishedName.Contains(enumerator.Current as string);
                            }
                            if (isUserMember)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// judge if the given user is the member of the group
        /// </summary>
        /// <param name="theGroupDomain">the group domain</param>
        /// <param name="theGroupName">the group</param>
        /// <param name="theUserPrincipal">the user</param>
        /// <returns>true if is member.</returns>
        static bool IsUserPrincipalMemberOfGroup(
            string theGroupDomain, string theGroupName, UserPrincipal theUserPrincipal)
        {
            // If the group cannot be resolved, the answer is false without any walk.
            GroupPrincipal groupPrincipal = GetGroupPrincipal(theGroupName, theGroupDomain);

            if (groupPrincipal != null)
            {
                bool result = false;
                try
                {
                    // Exceptions thrown during the nested walk, such as from enumerating members,
                    // end here and leave the answer false.
                    result = IsMemberOf(theUserPrincipal, groupPrincipal);
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// judge if the given user is the member of the group
        /// </summary>
        /// <param name="theGroupDomain"></param>
        /// <param name="theGroupName"></param>
        /// <param name="theUserDomain"></param>
        /// <param name="theUserName"></param>
        /// <returns></returns>
        static bool IsUserPrincipalMemberOfGroup(
            string theGroupDomain, string theGroupName, string theUserDomain, string theUserName)
        {
            // The user is resolved in its own domain, which may differ from the group's. The DC=
            // container is built before the try, so a null user domain throws.
            string newDomainDns = GetDomainContainer(theUserDomain);

            UserPrincipal up = null;

            try
            {
                PrincipalContext context = new PrincipalContext(
                    ContextType.Domain, theUserDomain, newDomainDns);

                up = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, theUserName);
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            // When the user principal is found, the full principal-based check runs. Otherwise the
            // code falls back to matching text inside member DNs.
            if (up != null)
            {
                return IsUserPrincipalMemberOfGroup(theGroupDomain, theGroupName, up);
            }
            else
            {
                GroupPrincipal gp = GetGroupPrincipal(theGroupName, theGroupDomain);

                string userDN = GetDomainContainer(theUserDomain);

                string[] userDns = userDN.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                // The user name is split on dots, so "first.last" in "corp.com" gives the entries
                // "first", "last", "DC=corp" and "DC=com". Each entry must appear in a member's
                // DN.
                string[] userNames = theUserName.Split(
                    new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                // The names come first and the DC= parts after them. Order doesn't change the
                // result, because IsGroupMember needs every entry to match.
                string[] searchEntires = new string[userDns.Length + userNames.Length];
                userNames.CopyTo(searchEntires, 0);
                userDns.CopyTo(searchEntires, userNames.Length);

                return IsGroupMember(gp, searchEntires);
            }
        }


        #endregion

        #region Domain Operations

        /// <summary>
        /// retrieves all the domains in the forest, includes the child domains and trust domains
        /// </summary>
        /// <returns>A list of ADItems contains the name and path and type of the domains.</returns>
        public static List<ADItem> GetDomains()
        {
            List<ADItem> result = null;

            try
            {
                Domain currentDomain = Domain.GetCurrentDomain();
                if (currentDomain != null)
                {
                    result = new List<ADItem>();
                    DirectoryEntry curDE = currentDomain.GetDirectoryEntry();
                    // The current domain keeps the Path its own entry reports. Trusted domains get
                    // a path built from the target name alone.
                    result.Add(new ADItem(currentDomain.Name, curDE.Path, ADCategory.Domain));

                    // Only trust relationships of the current domain are read. Each target is
                    // added as a Domain item whatever the trust type.
                    TrustRelationshipInformationCollection trustedDomains = currentDomain.GetAllTrustRelationships();

                    foreach (TrustRelationshipInformation trustedDomain in trustedDomains)
                    {
                        ADItem trustedItem = new ADItem(
                            trustedDomain.TargetName, LDAP_PREFIX + trustedDomain.TargetName,
                            ADCategory.Domain);
                        result.Add(trustedItem);
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return null;
        }

        #endregion

        #region Common AD Operations

        /// <summary>
        /// Builds the search filter with theSearchString inserted unchanged, so wildcards such as
        /// "*" or "ad*" take effect. Every category except Person matches on a naming attribute
        /// only.
        /// </summary>
        static string GetFilter(ADCategory theCategory, string theSearchString)
        {
            string filter = null;

            switch (theCategory)
            {
                // For "a*" this gives
                // (&(objectCategory=person)(objectCategory=user)(sAMAccountName=a*)(!(sAMAccountName=*service*))(!(sAMAccountName=*$*))(!(userAccountControl:<AND
                // rule>:=2))). Names with "service" or "$" and accounts with the disabled bit are
                // excluded in the directory itself.
                case ADCategory.Person:
                    filter = string.Format(
                        "(&(objectCategory=person)(objectCategory=user)(sAMAccountName={0})"
                        +"(!(sAMAccountName=*service*))(!(sAMAccountName=*$*))" // 过滤掉系统用户
                        + "(!({1}:{2}:={3}))" // 去掉disable user
                        + ")",
                        theSearchString,
                        AD_PROP_USER_ACCOUNT_CONTROL, LDAP_MATCHING_RULE_BIT_AND, USER_ACCOUNT_DISABLED);
                    break;
                case ADCategory.Group:
                    filter = string.Format(
                        "(&(objectCategory=group)(CN={0}))", theSearchString);
                    break;
                case ADCategory.Computer:
                    filter = string.Format(
                        "(&(objectCategory=computer)(CN={0}))", theSearchString);
                    break;
                case ADCategory.Printer:
                    filter = string.Format(
                        "(&(objectCategory=printQueue)(CN={0}))", theSearchString);
                    break;
                case ADCategory.OrganizationalUnit:
                    filter = string.Format(
                        "(&(objectCategory=organizationalUnit)(OU={0}))", theSearchString);
                    break;
                // This ORs OUs matching the name with every builtinDomain object. Builtin
                // containers are therefore returned whatever the search string is.
                case ADCategory.BuiltinDomain:
                    filter = string.Format(
                        "(|(&(objectCategory=organizationalUnit)(OU={0}))"
                        + "(objectCategory=builtinDomain))", theSearchString);
                    break;
                // Unknown and any other category match on CN only, so "*" returns every object
                // that has a CN under the root.
                default:
                    filter = string.Format("(CN={0})", theSearchString);
                    break;
            }

            return filter;
        }

        //A Generic Version of FindAll
        public static List<ADItem> FindAll(string theLdapSearchRoot, string theSearchString, ADCategory theCategory)
        {
            // Searches the subtree under the root and maps each hit to an ADItem, using its name
            // value and the hit's Path. It returns null when the root doesn't exist or the search
            // throws; otherwise it returns a list, which may be empty.
            List<ADItem> result = null;

            SearchResultCollection results = null;

            if (string.IsNullOrWhiteSpace(theLdapSearchRoot))
            {
                string currentContext = GetCurrentContext();

                if (currentContext == null)
                    return null;

                theLdapSearchRoot = LDAP_PREFIX + currentContext;
            }

            // A blank search string becomes "*", which matches every object of the category.
            if (string.IsNullOrWhiteSpace(theSearchString))
            {
                theSearchString = "*";
            }

            try
            {
                if (DirectoryEntry.Exists(theLdapSearchRoot))
                {
                    using (DirectoryEntry de = new DirectoryEntry(theLdapSearchRoot))
                    {
                        using (DirectorySearcher searcher = new DirectorySearcher(de))
                        {
                            searcher.Filter = GetFilter(theCategory, theSearchString);
                            // The name attribute is loaded for every category, because each ADItem
                            // takes its name from it. Some categories also need the extra
                            // attributes added below.
                            searcher.PropertiesToLoad.Add(AD_PROP_NAME);

                            switch (theCategory)
                            {
                                case ADCategory.Person:
                                    searcher.PropertiesToLoad.Add(AD_PROP_SUR_NAME);
                                    searcher.PropertiesToLoad.Add(AD_PROP_GIVEN_NAME);
                                    break;
                                case ADCategory.BuiltinDomain:
                                    searcher.PropertiesToLoad.Add(AD_PROP_OBJECT_CATEGORY);
                                    break;
                                case ADCategory.Printer:
                                    searcher.PropertiesToLoad.Add(AD_PROP_PRINTER_NAME);
                                    searcher.PropertiesToLoad.Add(AD_PROP_OBJECT_SID);
                                    break;
                            }
                            searcher.SearchScope = SearchScope.Subtree;
                            // The collection is read after the entry and searcher are disposed,
                            // and is itself disposed once mapping ends.
                            results = searcher.FindAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            if (results != null)
            {
                result = new List<ADItem>();

                foreach (SearchResult sr in results)
                {
                    ADItem adItem = new ADItem(
                        sr.Properties[AD_PROP_NAME][0].ToString(),
                        sr.Path, theCategory);

                    // The category-specific attributes overwrite or fill in fields of the item. In
                    // each case only the first value of a multi-valued attribute is used.
                    switch (theCategory)
                    {
                        case ADCategory.Person:

                            if (sr.Properties[AD_PROP_GIVEN_NAME] != null)
                            {
                                IEnumerator nameEnum = sr.Properties[AD_PROP_GIVEN_NAME].GetEnumerator();

                                if (nameEnum != null && nameEnum.MoveNext())
                                {
                                    adItem.FirstName = nameEnum.Current.ToString();
                                }
                            }
                            if (sr.Properties[AD_PROP_SUR_NAME] != null)
                            {
                                IEnumerator lastEnum = sr.Properties[AD_PROP_SUR_NAME].GetEnumerator();

                                if (lastEnum != null && lastEnum.MoveNext())
                                {
                                    adItem.LastName = lastEnum.Current.ToString();
                                }
                            }
                            break;

                        // The item's category is replaced with ADItem.GetCategory applied to the
                        // hit's objectCategory DN, so it no longer stays BuiltinDomain.
                        case ADCategory.BuiltinDomain:
                            if (sr.Properties[AD_PROP_OBJECT_CATEGORY] != null)
                            {
                                IEnumerator categoryEnum = sr.Properties[AD_PROP_OBJECT_CATEGORY].GetEnumerator();

                                if (categoryEnum != null && categoryEnum.MoveNext())
                                {
                                    adItem.Category = ADItem.GetCategory(categoryEnum.Current.ToString());
                                }
                            }
                            break;

                        // For printers, printerName replaces the name value. The binary objectSid
                        // is converted to its "S-1-…" string and stored in SDDL.
                        case ADCategory.Printer:
                            if (sr.Properties[AD_PROP_PRINTER_NAME] != null)
                            {
                                IEnumerator printerNameEnum = sr.Properties[AD_PROP_PRINTER_NAME].GetEnumerator();

                                if (printerNameEnum != null && printerNameEnum.MoveNext())
                                {
                                    adItem.Name = printerNameEnum.Current.ToString();
                                }
                            }
                            if (sr.Properties[AD_PROP_OBJECT_SID] != null)
                            {
                                IEnumerator sidEnum = sr.Properties[AD_PROP_OBJECT_SID].GetEnumerator();

                                if (sidEnum != null && sidEnum.MoveNext())
                                {
                                    byte[] sidByte = sidEnum.Current as byte[];
                                    SecurityIdentifier sid = new SecurityIdentifier(sidByte, 0);
                                    adItem.SDDL = sid.Value;
                                }
                            }
                            break;
                    }
                    result.Add(adItem);
                }
                results.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Returns the parent's objectSid as a string. It returns null for a null entry, a
        /// domainDNS object, a missing parent or a parent without objectSid.
        /// </summary>
        internal static string GetParentSDDL(DirectoryEntry theEntry)
        {
            if (theEntry != null && !theEntry.SchemaClassName.Contains("domainDNS")
                && theEntry.Parent != null)
            {
                // objectSid is reloaded on the parent before it is read, so the value comes from
                // the directory rather than from an older cache.
                theEntry.Parent.RefreshCache(new string[] { AD_PROP_OBJECT_SID });

                SecurityIdentifier sid = null;
                if (theEntry.Parent.Properties[AD_PROP_OBJECT_SID] != null)
                {
                    IEnumerator sidEnum = theEntry.Parent.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                    if (sidEnum != null && sidEnum.MoveNext())
                    {
                        byte[] sidByte = sidEnum.Current as byte[];
                        sid = new SecurityIdentifier(sidByte, 0);
                    }
                }
                if (sid != null)
                {
                    return sid.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Binds the path only if it exists and returns its parent's SID string. A missing path or
        /// any exception gives null.
        /// </summary>
        internal static string GetParentSDDL(string theAdsPath)
        {
            string result = null;

            try
            {
                if (DirectoryEntry.Exists(theAdsPath))
                {
                    using (DirectoryEntry theEntry = new DirectoryEntry(theAdsPath))
                    {
                        result = GetParentSDDL(theEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return result;
        }

        /// <summary>
        /// Reads the parent's SID without reloading the cache. When the parent has none, it falls
        /// back to theContext: the parent's Name is used as an identity for a group lookup, and
        /// that group's Sid is returned.
        /// </summary>
        internal static string GetParentSDDL(PrincipalContext theContext, string theAdsPath)
        {
            try
            {
                if (DirectoryEntry.Exists(theAdsPath))
                {
                    using (DirectoryEntry theEntry = new DirectoryEntry(theAdsPath))
                    {
                        if (theEntry != null && !theEntry.SchemaClassName.Contains("domainDNS")
                            && theEntry.Parent != null)
                        {
                            SecurityIdentifier sid = null;
                            if (theEntry.Parent.Properties[AD_PROP_OBJECT_SID] != null)
                            {
                                IEnumerator sidEnum = theEntry.Parent.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                                if (sidEnum != null && sidEnum.MoveNext())
                                {
                                    byte[] sidByte = sidEnum.Current as byte[];
                                    sid = new SecurityIdentifier(sidByte, 0);
                                }
                            }
                            if (sid != null)
                            {
                                return sid.Value;
                            }

                            // This fallback runs only when no objectSid value was read from the
                            // parent.
                            GroupPrincipal gp = GroupPrincipal.FindByIdentity(theContext, theEntry.Parent.Name);
                            if (gp != null && gp.Sid != null)
                            {
                                return gp.Sid.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return null;
        }

        /// <summary>
        /// Returns the entry's own objectSid as an "S-1-…" string. A null entry or one without the
        /// attribute gives null.
        /// </summary>
        internal static string GetSDDL(DirectoryEntry theEntry)
        {
            if (theEntry != null)
            {
                SecurityIdentifier sid = null;
                if (theEntry.Properties[AD_PROP_OBJECT_SID] != null)
                {
                    IEnumerator sidEnum = theEntry.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                    if (sidEnum != null && sidEnum.MoveNext())
                    {
                        byte[] sidByte = sidEnum.Current as byte[];
                        sid = new SecurityIdentifier(sidByte, 0);
                    }
                }
                if (sid != null)
                {
                    return sid.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Binds the path only if it exists and returns its SID string. Any exception gives null.
        /// </summary>
        internal static string GetSDDL(string theAdsPath)
        {
            string result = null;

            try
            {
                if (DirectoryEntry.Exists(theAdsPath))
                {
                    using (DirectoryEntry theEntry = new DirectoryEntry(theAdsPath))
                    {
                        result = GetSDDL(theEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return result;
        }

        /// <summary>
        /// Both out values are reset to null first, so on failure callers never see values left
        /// from an earlier call. The return value reflects the last step only.
        /// </summary>
        internal static bool GetSDDLs(string theAdsPath, out string theSDDL, out string theParentSDDL)
        {
            bool result = false;

            theSDDL = null;
            theParentSDDL = null;

            try
            {
                if (DirectoryEntry.Exists(theAdsPath))
                {
                    using (DirectoryEntry theEntry = new DirectoryEntry(theAdsPath))
                    {
                        if (theEntry != null)
                        {
                            SecurityIdentifier sid = null;
                            if (theEntry.Properties[AD_PROP_OBJECT_SID] != null)
                            {
                                IEnumerator sidEnum = theEntry.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                                if (sidEnum != null && sidEnum.MoveNext())
                                {
                                    byte[] sidByte = sidEnum.Current as byte[];
                                    sid = new SecurityIdentifier(sidByte, 0);
                                }
                            }
                            // Reading the entry's own SID sets the result to true. The parent step
                            // below can still set it back.
                            if (sid != null)
                            {
                                theSDDL = sid.Value;
                                result = true;
                            }

                            // A missing parent or a parent without a SID sets the result to false.
                            // So an entry with its own SID whose parent has none returns false,
                            // while theSDDL stays filled.
                            if (theEntry.Parent != null && theEntry.Parent.Properties[AD_PROP_OBJECT_SID] != null)
                            {
                                SecurityIdentifier parentSid = null;
                                IEnumerator parentEnum = theEntry.Parent.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                                if (parentEnum != null && parentEnum.MoveNext())
                                {
                                    byte[] sidByte = parentEnum.Current as byte[];
                                    parentSid = new SecurityIdentifier(sidByte, 0);
                                }
                                if (parentSid != null)
                                {
                                    theParentSDDL = parentSid.Value;
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return result;
        }

        //判断用户组是否存在
        public static bool GroupExists(string theDomain, string theGroupName)
        {
            // Blank arguments give false.
            if (!string.IsNullOrWhiteSpace(theDomain) && !string.IsNullOrWhiteSpace(theGroupName))
            {
                // A domain equal to this machine's name, in any case, is checked among local
                // groups. Any other domain is widened when it has no dot and then searched in AD
                // by group cn.
                if (string.Compare(theDomain, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    if (theDomain.IndexOf('.') == -1)
                    {
                        theDomain = BuildFQDN(theDomain);
                    }

                    string adspath = GetGroupADSPath(theDomain, theGroupName);

                    if (adspath != null)
                        return true;
                }
                else
                {
                    return LocalGroupExist(theGroupName);
                }
            }
            return false;
        }

        /// <summary>
        /// The same local-or-domain split as GroupExists. On the domain side, GetUserAdsPath does
        /// the dotless widening itself.
        /// </summary>
        public static bool UserExists(string theDomain, string theUserName)
        {
            if (!string.IsNullOrWhiteSpace(theDomain)
                && !string.IsNullOrWhiteSpace(theUserName))
            {
                // Only a domain equal to the machine name goes to the local accounts; every other
                // value is sent to LDAP.
                if (string.Compare(theDomain, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    if (GetUserAdsPath(theDomain, theUserName) != null)
                    {
                        return true;
                    }
                }
                else
                {
                    return LocalUserExist(theUserName);
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the account running this process, using Environment.UserDomainName and
        /// Environment.UserName.
        /// </summary>
        public static bool IsUserMemberOfGroup(string theDomain, string theGroupName)
        {
            return IsUserMemberOfGroup(theDomain, theGroupName, System.Environment.UserDomainName, System.Environment.UserName);
        }

        /// <summary>
        /// The user is assumed to live in the group's domain.
        /// </summary>
        public static bool IsUserMemberOfGroup(string theDomain, string theGroupName, string theUserName)
        {
            return IsUserMemberOfGroup(theDomain, theGroupName, theDomain, theUserName);
        }

        /// <summary>
        /// Returns false when any argument is blank. The local branch compares the process's own
        /// user domain with the machine name, not the domain arguments.
        /// </summary>
        public static bool IsUserMemberOfGroup(string theGroupDomain, string theGroupName, string theUserDomain, string theUserName)
        {
            if (!string.IsNullOrWhiteSpace(theGroupDomain)
                && !string.IsNullOrWhiteSpace(theGroupName)
                && !string.IsNullOrWhiteSpace(theUserName)
                && !string.IsNullOrWhiteSpace(theUserDomain))
            {
                // This holds when the process runs under a local account. Both domain arguments
                // are then ignored and only the local group is consulted.
                if (string.Compare(System.Environment.UserDomainName, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return LocalSearchUserInGroup(theGroupName, theUserName);
                }
                else
                {
                    if (theGroupDomain.IndexOf('.') == -1)
                    {
                        theGroupDomain = BuildFQDN(theGroupDomain);
                    }

                    if (theUserDomain.IndexOf('.') == -1)
                    {
                        theUserDomain = BuildFQDN(theUserDomain);
                    }

                    // BuildFQDN returns null when rootDSE can't be read. That case ends here with
                    // false instead of a principal lookup.
                    if (!string.IsNullOrEmpty(theGroupDomain) && !string.IsNullOrEmpty(theUserDomain))
                    {
                        return IsUserPrincipalMemberOfGroup(theGroupDomain, theGroupName, theUserDomain, theUserName);
                    }
                }
            }
            return false;
        }

        #endregion

        #region User , Group FindAll

        static string GetDefaultLdapRoot()
        {
            string result = null;

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(LDAP_ROOTDSE))
                {
                    result = LDAP_PREFIX + de.Properties[AD_PROP_DEFAULT_NAMING_CONTEXT].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            return result;
        }

        //FindLocal 
        public static List<ADItem> FindLocalUsers(string theSearchString)
        {
            // The list is fully built inside FindAllUsers before the machine context is disposed.
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                return FindAllUsers(context, theSearchString);
            }
        }

        /// <summary>
        /// search all users in this  domain
        /// </summary>
        public static List<ADItem> FindAllUsers(string theSearchString)
        {
            // If rootDSE can't be read, the null root sends FindAll back to GetCurrentContext.
            // That also needs rootDSE, so the result is null.
            string ldapRoot = GetDefaultLdapRoot();
            return FindAll(ldapRoot, theSearchString, ADCategory.Person);
        }

        public static List<ADItem> FindAllUsers(string theSearchString, string theDomain)
        {
            theDomain = CheckedDomain(theDomain);

            string ldapRoot = LDAP_PREFIX + theDomain;

            return FindAll(ldapRoot, theSearchString, ADCategory.Person);
        }

        /// <summary>
        /// Searches by example, using a UserPrincipal whose SamAccountName holds the pattern, so
        /// "a*" matches names starting with a. A failing search yields an empty list rather than
        /// null.
        /// </summary>
        static List<ADItem> FindAllUsers(PrincipalContext theContext, string theSearchString)
        {
            if (String.IsNullOrWhiteSpace(theSearchString))
                theSearchString = "*";

            List<ADItem> result = new List<ADItem>();

            // Only SamAccountName is set, so every other property of the example principal places
            // no constraint on the search.
            UserPrincipal up = new UserPrincipal(theContext);
            up.SamAccountName = theSearchString;

            PrincipalSearcher searcher = new PrincipalSearcher();
            searcher.QueryFilter = up;
            PrincipalSearchResult<Principal> usersResult = null;

            try
            {
                usersResult = searcher.FindAll();
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            if (usersResult != null)
            {
                if (theContext.ContextType == ContextType.Machine)
                {
                    foreach (Principal principal in usersResult)
                    {
                        ADItem localADItem = new ADItem(
                            principal.SamAccountName, WIN_NT_PREFIX
                            + principal.Context.ConnectedServer + "/" + principal.SamAccountName, ADCategory.Person);
                        localADItem.FirstName = ((UserPrincipal)principal).GivenName;
                        localADItem.LastName = ((UserPrincipal)principal).Surname;
                        result.Add(localADItem);
                    }
                }
                else
                {
                    foreach (Principal principal in usersResult)
                    {
                        // Domain results drop names containing '$' or "service", and drop accounts
                        // whose Enabled is null or false. This mirrors the Person filter of
                        // GetFilter.
                        if (!principal.SamAccountName.Contains('$')
                            && !principal.SamAccountName.Contains("service")
                            && ((principal as UserPrincipal).Enabled).HasValue && ((principal as UserPrincipal).Enabled).Value)
                        {
                            ADItem adItem = new ADItem(
                                principal.SamAccountName, LDAP_PREFIX
                                + principal.DistinguishedName, ADCategory.Person);

                            adItem.FirstName = ((UserPrincipal)principal).GivenName;
                            adItem.LastName = ((UserPrincipal)principal).Surname;
                            result.Add(adItem);
                        }
                    }
                }
            }
            return result;
        }

        public static List<ADItem> FindLocalGroups(string theSearchString)
        {
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                // As with users, the result is built before the machine context is disposed.
                return FindAllGroups(context, theSearchString);
            }
        }

        public static List<ADItem> FindAllGroups(string theSearchString)
        {
            return FindAll(GetDefaultLdapRoot(), theSearchString, ADCategory.Group);
        }

        /// <summary>
        /// searching the groups in the given domains, support the sub domain to search for the parents groups.
        /// </summary>
        /// <param name="theSearchString"></param>
        /// <param name="theDomain"></param>
        /// <returns></returns>
        public static List<ADItem> FindAllGroups(string theSearchString, string theDomain)
        {
            theDomain = CheckedDomain(theDomain);

            string ldapRoot = LDAP_PREFIX + theDomain;

            return FindAll(ldapRoot, theSearchString, ADCategory.Group);
        }

        /// <summary>
        /// Searches groups by example on Name rather than SamAccountName. A failing search yields
        /// an empty list.
        /// </summary>
        static List<ADItem> FindAllGroups(PrincipalContext theContext, string theSearchString)
        {
            if (String.IsNullOrWhiteSpace(theSearchString))
                theSearchString = "*";

            List<ADItem> result = new List<ADItem>();

            GroupPrincipal gp = new GroupPrincipal(theContext);

            gp.Name = theSearchString;

            PrincipalSearcher searcher = new PrincipalSearcher();
            searcher.QueryFilter = gp;
            PrincipalSearchResult<Principal> grpResult = null;

            try
            {
                grpResult = searcher.FindAll();
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }

            if (grpResult != null)
            {
                if (theContext.ContextType == ContextType.Machine)
                {
                    foreach (Principal principal in grpResult)
                    {
                        result.Add(new ADItem(
                            principal.Name,
                            WIN_NT_PREFIX + principal.Context.ConnectedServer + "/" + principal.Name,
                            ADCategory.Group));
                    }
                }
                else
                {
                    // These variables are reused for each group. GetSDDLs resets them to null
                    // every call, so one group's failed lookup can't carry the previous group's
                    // SIDs.
                    string securityId1 = null;
                    string parentSecurityId1 = null;

                    foreach (Principal principal in grpResult)
                    {
                        // The return value is not checked. Whatever SIDs were read, possibly null,
                        // go into the item.
                        GetSDDLs(LDAP_PREFIX + principal.DistinguishedName, out securityId1, out parentSecurityId1);

                        result.Add(new ADItem(
                           principal.Name,
                           LDAP_PREFIX + principal.DistinguishedName,
                           ADCategory.Group, securityId1, parentSecurityId1));
                    }
                }
            }

            return result;
        }

        public static List<ADItem> FindAllComputers(string theSearchString)
        {
            // With no name, PrincipalContext binds its default domain.
            using (var context = new PrincipalContext(ContextType.Domain))
            {
                return FindAllComputers(context, theSearchString);
            }
        }

        public static List<ADItem> FindAllComputers(string theSearchString, string theDomain)
        {
            if (string.IsNullOrWhiteSpace(theDomain))
            {
                using (var context = new PrincipalContext(ContextType.Domain))
                {
                    return FindAllComputers(context, theSearchString);
                }
            }
            else
            {
                // A dotless name is widened with the current domain's suffix before the context is
                // bound.
                if (theDomain.IndexOf('.') == -1)
                {
                    theDomain = BuildFQDN(theDomain);
                }
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain, theDomain))
                {
                    return FindAllComputers(context, theSearchString);
                }
            }
        }

        static List<ADItem> FindAllComputers(PrincipalContext theContext, string theSearchString)
        {
            if (String.IsNullOrWhiteSpace(theSearchString))
                theSearchString = "*";

            List<ADItem> results = new List<ADItem>();

            ComputerPrincipal cp = new ComputerPrincipal(theContext);
            cp.SamAccountName = theSearchString;

            PrincipalSearcher seacher = new PrincipalSearcher();
            seacher.QueryFilter = cp;

            PrincipalSearchResult<Principal> computerResult = null;
            try
            {
                computerResult = seacher.FindAll();
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
            }
            if (computerResult != null)
            {
                foreach (Principal principal in computerResult)
                {
                    results.Add(new ADItem(
                    principal.Name,
                    LDAP_PREFIX + principal.DistinguishedName,
                    ADCategory.Computer));
                }
            }

            return results;
        }

        /// <summary>
        /// The BuiltinDomain category returns OUs whose name matches plus every builtinDomain
        /// object.
        /// </summary>
        public static List<ADItem> FindAllOUs(string theSearch)
        {
            return FindAll(GetDefaultLdapRoot(), theSearch, ADCategory.BuiltinDomain);
        }

        /// <summary>
        /// Same search as FindAllOUs, rooted at the given or current domain after CheckedDomain.
        /// </summary>
        public static List<ADItem> FindAllOUs(string theSearch, string theDomain)
        {
            theDomain = CheckedDomain(theDomain);
            string ldapRoot = LDAP_PREFIX + theDomain;
            return FindAll(ldapRoot, theSearch, ADCategory.BuiltinDomain);
        }

        public static List<ADItem> FindOUs(string theSearch, ADCategory theCategory)
        {
            // The LDAP root is passed as the domain. CheckedDomain keeps it because it contains
            // "DC=", and it is then used as the search root unchanged.
            return FindOUs(theSearch, GetDefaultLdapRoot(), theCategory);
        }

        public static List<ADItem> FindOUs(string theSearch, string theDomain, ADCategory theCategory)
        {
            theDomain = CheckedDomain(theDomain);
            string searchRoot = null;
            if (theDomain.Contains(LDAP_PREFIX))
            {
                searchRoot = theDomain;
            }
            else
            {
                searchRoot = LDAP_PREFIX + theDomain;
            }

            List<ADItem> adItems = FindAll(searchRoot, theSearch, ADCategory.BuiltinDomain);

            if (adItems != null)
            {
                // Items to drop are collected first. Removing from adItems while a foreach
                // enumerates it would throw.
                List<ADItem> removeItems = new List<ADItem>();
                foreach (ADItem adItem in adItems)
                {
                    // Only OUs for which ADItem.HasChild reports theCategory are kept.
                    if (!adItem.HasChild(theCategory))
                    {
                        removeItems.Add(adItem);
                    }
                }
                foreach (ADItem removeItem in removeItems)
                {
                    adItems.Remove(removeItem);
                }
            }

            adItems = AddDomainUsers(theDomain, adItems);

            return adItems;
        }

        static List<ADItem> AddDomainUsers(string theDomain, List<ADItem> theItems)
        {
            // A domain given as an LDAP path or in DC= form is turned into its dotted name first.
            if (theDomain.Contains("DC="))
            {
                theDomain = BuildPathName(theDomain.StartsWith(LDAP_PREFIX) ? theDomain : LDAP_PREFIX + theDomain);
            }
            string commonDC = BuildDomainDN(theDomain);

            // Add domain users...
            string searchRoot = LDAP_PREFIX + theDomain + "/CN=Users," + commonDC;

            List<ADItem> domainUsers = FindAll(searchRoot, "*", ADCategory.Unknown);

            if (domainUsers != null && domainUsers.Count > 0)
            {
                theItems.AddRange(domainUsers);
            }

            return theItems;
        }

        /// <summary>
        /// A blank domain becomes the current dotted domain, or null if rootDSE can't be read. A
        /// value with neither "DC=" nor a dot is widened. So "sales" becomes "sales.example.com",
        /// while "corp.com" and "DC=corp,DC=com" pass through unchanged.
        /// </summary>
        static string CheckedDomain(string theDomain)
        {
            if (string.IsNullOrWhiteSpace(theDomain))
            {
                theDomain = GetCurrentContext();

                if (theDomain == null)
                    return null;
            }

            // DN-form values skip widening even though they contain no dot.
            if (theDomain.IndexOf("DC=") == -1
                && theDomain.IndexOf('.') == -1)
            {
                theDomain = BuildFQDN(theDomain);
            }

            return theDomain;
        }

        /// <summary>
        /// The Printer filter matches printQueue objects by CN. Each hit's name is then replaced by
        /// printerName and its SID is recorded.
        /// </summary>
        public static List<ADItem> FindAllPrinters(string theSearch)
        {
            return FindAll(GetDefaultLdapRoot(), theSearch, ADCategory.Printer);
        }

        public static List<ADItem> FindAllPrinters(string theSearch, string theDomain)
        {
            theDomain = CheckedDomain(theDomain);
            string ldapRoot = LDAP_PREFIX + theDomain;
            return FindAll(ldapRoot, theSearch, ADCategory.Printer);
        }

        /// <summary>
        /// Lists the groups in the user's token, searching each SID under theSearchRoot. SIDs with
        /// no object under that root are skipped.
        /// </summary>
        private static List<ADItem> FindSecurityGroups(DirectoryEntry theUser, DirectoryEntry theSearchRoot)
        {
            List<ADItem> result = new List<ADItem>();

            // tokenGroups is a constructed attribute, so it is only present after it is requested
            // by name. It holds the binary SIDs of the user's groups, including those reached by
            // nesting.
            theUser.RefreshCache(new string[] { AD_PROP_TOKEN_GROUPS });

            foreach (byte[] item in theUser.Properties[AD_PROP_TOKEN_GROUPS])
            {
                SecurityIdentifier sid = new SecurityIdentifier(item, 0);
                // Each token SID costs a separate subtree search.
                DirectorySearcher ds = new DirectorySearcher(theSearchRoot);
                ds.Filter = string.Format("(objectSid={0})", sid.Value);
                ds.PropertiesToLoad.Add(AD_PROP_DISTINGUISHED_NAME);
                ds.PropertiesToLoad.Add("cn");
                SearchResult sr = ds.FindOne();

                if (sr != null)
                {
                    using (DirectoryEntry group = sr.GetDirectoryEntry())
                    {
                        // Each group item carries its own SID and its parent container's SID.
                        ADItem groupItem = new ADItem(
                            group.Name, group.Path, ADCategory.Group,
                            GetSDDL(group), GetSDDL(group.Parent));
                        result.Add(groupItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the user by escaped sAMAccountName, takes the groups from its token, then adds
        /// memberOf groups not already in the list. It returns null when the user is blank, the
        /// root doesn't exist, the user isn't found or anything throws.
        /// </summary>
        public static List<ADItem> GetGroupsOfUser(string theDomain, string theUser)
        {
            if (!string.IsNullOrWhiteSpace(theUser))
            {
                theDomain = CheckedDomain(theDomain);
                string ldapRoot = LDAP_PREFIX + theDomain;

                try
                {
                    if (DirectoryEntry.Exists(ldapRoot))
                    {
                        List<ADItem> result = null;

                        using (DirectoryEntry rootDE = new DirectoryEntry(ldapRoot))
                        {
                            DirectorySearcher searcher = new DirectorySearcher(rootDE);
                            searcher.Filter = string.Format(
                                "(&"
                                + "(&(objectCategory=person)(objectClass=user)(sAMAccountName={0}))"
                                + ")",
                                EscapeLdapFilterValue(theUser));
                            searcher.PropertiesToLoad.Add(AD_PROP_MEMBER_OF);
                            searcher.SearchScope = SearchScope.Subtree;
                            SearchResult searchResult = searcher.FindOne();
                            searcher.Dispose();

                            if (searchResult != null)
                            {
                                using (DirectoryEntry theUserDE = searchResult.GetDirectoryEntry())
                                {
                                    // The token groups come first. The memberOf entries below are
                                    // added only if ADItem.Equals finds no equal item already
                                    // present.
                                    result = FindSecurityGroups(theUserDE, rootDE);

                                    foreach (object o in theUserDE.Properties[AD_PROP_MEMBER_OF])
                                    {
                                        string group = o as string;
                                        if (group != null)
                                        {
                                            // The name is the text between the first '=' and the
                                            // first comma, so "CN=Sales,OU=G,DC=corp" gives
                                            // "Sales".
                                            int start = group.IndexOf('=') + 1;
                                            int end = group.IndexOf(',');
                                            string adName = group.Substring(start, end - start);

                                            ADItem groupItem = new ADItem(adName, LDAP_PREFIX + group, ADCategory.Group);
                                            if (!result.Exists(p =>
                                                {
                                                    return p.Equals(groupItem);
                                                }))
                                            {
                                                result.Add(groupItem);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        return result;
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }
            }

            return null;
        }

        /// <summary>
        /// Derives the domain from the entry's path and re-finds the group by its sAMAccountName in
        /// that domain. These lookups are not wrapped in a try, so their exceptions reach the
        /// caller. A null entry, an underivable domain or a missing group gives null.
        /// </summary>
        public static List<ADItem> GetGroupMembers(DirectoryEntry theGroupEntry)
        {
            if (theGroupEntry != null)
            {
                string domain = GetDomainFromPath(theGroupEntry.Path);

                if (domain != null)
                {
                    PrincipalContext context = new PrincipalContext(
                        ContextType.Domain, domain, GetDomainContainer(domain));

                    // The entry must carry a sAMAccountName value, because its Value is used
                    // directly.
                    GroupPrincipal groupPrincipal = GroupPrincipal.FindByIdentity(
                        context, IdentityType.SamAccountName, theGroupEntry.Properties[AD_PROP_SAM_ACCOUNT_NAME].Value.ToString());

                    if (groupPrincipal != null)
                    {
                        return GetGroupMembers(groupPrincipal);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A dotless domain is widened first. A group that can't be resolved reaches
        /// GetGroupMembers as null, which returns null.
        /// </summary>
        public static List<ADItem> GetGroupMembers(string theGroupName, string theGroupDomain)
        {
            if (!string.IsNullOrWhiteSpace(theGroupName) && !string.IsNullOrWhiteSpace(theGroupDomain))
            {
                if (theGroupDomain.IndexOf('.') == -1)
                {
                    theGroupDomain = BuildFQDN(theGroupDomain);
                }

                return GetGroupMembers(GetGroupPrincipal(theGroupName, theGroupDomain));
            }

            return null;
        }

        /// <summary>
        /// Lists members as ADItems carrying their SID and their parent's SID. An exception stops
        /// the loop and returns the items built so far. A null principal gives null.
        /// </summary>
        public static List<ADItem> GetGroupMembers(GroupPrincipal theGroupPrincipal)
        {
            if (theGroupPrincipal != null)
            {
                List<ADItem> result = new List<ADItem>();

                try
                {
                    // Passing true also returns members reached through nested groups, not just
                    // direct ones.
                    var members = theGroupPrincipal.GetMembers(true);

                    string adsPath = null;
                    string parentSDDL = null;

                    foreach (Principal principal in members)
                    {
                        adsPath = LDAP_PREFIX + principal.DistinguishedName;
                        parentSDDL = GetParentSDDL(adsPath);

                        // The category comes from the first objectCategory value of the member's
                        // underlying DirectoryEntry.
                        ADCategory cat = ADItem.GetCategory(
                            (principal.GetUnderlyingObject() as DirectoryEntry).Properties[AD_PROP_OBJECT_CATEGORY][0].ToString());

                        ADItem adItem = new ADItem(
                            principal.SamAccountName,
                            adsPath,
                            cat, principal.Sid.Value, parentSDDL);

                        result.Add(adItem);
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Resolves the group by name in the given domain, widened when dotless, and expands it.
        /// Blank arguments give null.
        /// </summary>
        public static List<ADItem> GetGroupMembersNested(
          string theGroupName, string theGroupDomain)
        {
            if (!string.IsNullOrWhiteSpace(theGroupDomain) && !string.IsNullOrWhiteSpace(theGroupName))
            {
                if (theGroupDomain.IndexOf('.') == -1)
                {
                    theGroupDomain = BuildFQDN(theGroupDomain);
                }

                return GetGroupMembersNested(GetGroupPrincipal(theGroupName, theGroupDomain));
            }

            return null;
        }
        /// <summary>
        /// Lists the entry's members, then expands any groups among them.
        /// </summary>
        public static List<ADItem> GetGroupMembersNested(DirectoryEntry theGroupEntry)
        {
            List<ADItem> members = GetGroupMembers(theGroupEntry);
            return GetGroupMembersNested(members);
        }

        /// <summary>
        /// Lists the principal's members, then expands any groups among them.
        /// </summary>
        public static List<ADItem> GetGroupMembersNested(GroupPrincipal theGroupPrincipal)
        {
            List<ADItem> members = GetGroupMembers(theGroupPrincipal);
            return GetGroupMembersNested(members);
        }

        /// <summary>
        /// Keeps every item in order. After each group item it appends that group's expanded
        /// members that List.Contains doesn't already find. A null list gives an empty result.
        /// </summary>
        public static List<ADItem> GetGroupMembersNested(List<ADItem> theItems)
        {
            List<ADItem> result = new List<ADItem>();

            if (theItems != null)
            {
                foreach (ADItem adItem in theItems)
                {
                    result.Add(adItem);

                    if (adItem.Category == ADCategory.Group)
                    {
                        // The group is looked up again by its Name and Domain. If it can't be
                        // found, the null principal leads to a null member list, which this
                        // overload turns into an empty one.
                        var nestedMembers = GetGroupMembersNested(
                            GetGroupPrincipal(adItem.Name, adItem.Domain));

                        foreach (ADItem member in nestedMembers)
                        {
                            if (!result.Contains(member))
                            {
                                result.Add(member);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the object's access rules, explicit and inherited, with SIDs as identities. It
        /// keeps rules whose rights hold every bit of the mask, then maps each SID to a directory
        /// item keyed by the SID string. Groups are expanded to their nested members. Any exception
        /// returns what was gathered so far.
        /// </summary>
        public static Dictionary<string, ADItem> GetPrinterAccessList(
            string theAdsPath, PrinterSecurity.PrinterAccessMask theAccessMask)
        {
            Dictionary<string, ADItem> result = new Dictionary<string, ADItem>();

            if (!string.IsNullOrWhiteSpace(theAdsPath))
            {
                try
                {
                    if (DirectoryEntry.Exists(theAdsPath))
                    {
                        using (DirectoryEntry enterPrise = new DirectoryEntry(theAdsPath))
                        {
                            string domain = GetDomainFromPath(theAdsPath);
                            string adspath = null;

                            // The rules are the entry's own, but each SID is resolved in the
                            // domain taken from theAdsPath.
                            AuthorizationRuleCollection rules = enterPrise.ObjectSecurity.GetAccessRules(
                                true, true, typeof(SecurityIdentifier));

                            foreach (ActiveDirectoryAccessRule rule in rules)
                            {
                                // Every bit of the mask must be present: with mask 0x4, rights 0x6
                                // match and 0x2 do not.
                                if (((int)rule.ActiveDirectoryRights & (int)theAccessMask) == (int)theAccessMask)
                                {
                                    ADCategory cat = ADCategory.Unknown;
                                    string principalName = null;
                                    string parentSDDL = null;
                                    // rule.IdentityReference.Value => principalSid
                                    adspath = GetAdsPathBySid(rule.IdentityReference.Value, domain);

                                    // A resolved SID gets an item only inside the objectCategory
                                    // branch below. Its name and category come from the bound
                                    // entry.
                                    if (adspath != null)
                                    {
                                        using (DirectoryEntry ps = new DirectoryEntry(adspath))
                                        {
                                            if (ps != null)
                                            {
                                                principalName = ps.Name;
                                                parentSDDL = GetParentSDDL(ps);

                                                if (ps.Properties[AD_PROP_OBJECT_CATEGORY] != null)
                                                {
                                                    IEnumerator catEnum = ps.Properties[AD_PROP_OBJECT_CATEGORY].GetEnumerator();
                                                    if (catEnum != null && catEnum.MoveNext())
                                                    {
                                                        cat = ADItem.GetCategory(catEnum.Current.ToString());
                                                    }

                                                    ADItem newAD = new ADItem(
                                                        principalName, adspath, cat,
                                                        rule.IdentityReference.Value, parentSDDL);
                                                    // A SID of a second rule, or one already added as
                                                    // a group's member, takes this entry's place.
                                                    result[rule.IdentityReference.Value] = newAD;

                                                    // Nested members are added only under SIDs not yet
                                                    // present, so an entry set directly from a rule is
                                                    // not replaced by a member.
                                                    if (cat == ADCategory.Group)
                                                    {
                                                        var members = GetGroupMembersNested(ps);
                                                        foreach (ADItem m in members)
                                                        {
                                                            if (!result.ContainsKey(m.SDDL))
                                                            {
                                                                result.Add(m.SDDL, m);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An unresolved SID is still recorded, with the SID as its
                                        // name, a null path and the Unknown category.
                                        principalName = rule.IdentityReference.Value;
                                        ADItem adItem = new ADItem(
                                            principalName, adspath, cat,
                                            rule.IdentityReference.Value, parentSDDL);
                                        result[rule.IdentityReference.Value] = adItem;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }
            }

            return result;
        }

        /// <summary>
        /// Filters the full access list down to one category.
        /// </summary>
        public static Dictionary<string, ADItem> GetPrinterAccessList(
            string theAdsPath, PrinterSecurity.PrinterAccessMask theAccessMask, ADCategory theFilterCategory)
        {
            Dictionary<string, ADItem> allList = GetPrinterAccessList(theAdsPath, theAccessMask);

            Dictionary<string, ADItem> filterList = new Dictionary<string, ADItem>();

            // Matching items are re-keyed by their SDDL in the new dictionary.
            foreach (ADItem value in allList.Values)
            {
                if (value.Category == theFilterCategory)
                {
                    filterList.Add(value.SDDL, value);
                }
            }

            return filterList;
        }

        public static List<ADItem> GetPrinterAccessControls(string thePrinterSDDL,
            PrinterSecurity.PrinterAccessMask theAccessMask)
        {
            // The current dotted domain is used for SID resolution. If it can't be read, the null
            // domain makes the target overload return null.
            return GetPrinterAccessControls(thePrinterSDDL, theAccessMask, GetCurrentContext());
        }

        /// <summary>
        /// Parses the descriptor string and walks its DACL, keeping allow entries whose mask holds
        /// every bit of theAccessMask. Each SID is resolved in the domain, which is widened when
        /// dotless. Groups are expanded into the list. Blank arguments give null, and any exception
        /// returns the entries gathered so far.
        /// </summary>
        public static List<ADItem> GetPrinterAccessControls(string thePrinterSDDL,
            PrinterSecurity.PrinterAccessMask theAccessMask, string theDomain)
        {
            if (!string.IsNullOrWhiteSpace(thePrinterSDDL) && !string.IsNullOrWhiteSpace(theDomain))
            {
                if (theDomain.IndexOf('.') == -1)
                {
                    theDomain = BuildFQDN(theDomain);
                }

                List<ADItem> list = new List<ADItem>();

                try
                {
                    string adspath = null;
                    string name = null;
                    string parentSDDL = null;

                    // Passing false, false describes a non-container, non-directory descriptor. A
                    // malformed string throws here, which returns an empty list.
                    var printerSD = new CommonSecurityDescriptor(false, false, thePrinterSDDL);

                    AceEnumerator ts = printerSD.DiscretionaryAcl.GetEnumerator();

                    while (ts.MoveNext())
                    {
                        CommonAce ace = (CommonAce)ts.Current;

                        // Only AccessAllowed entries count. With mask 0x4, an entry mask of 0x6
                        // matches and 0x2 does not.
                        if (ace.AceQualifier == AceQualifier.AccessAllowed && (ace.AccessMask & (int)theAccessMask) == (int)theAccessMask)
                        {
                            // These are reset for every entry, so an unresolved SID can't inherit
                            // the name or parent SID of the entry before it.
                            name = null;
                            parentSDDL = null;

                            adspath = GetAdsPathBySid(ace.SecurityIdentifier.Value, theDomain);

                            ADCategory cat = ADCategory.Unknown;

                            if (adspath != null)
                            {
                                using (DirectoryEntry ps = new DirectoryEntry(adspath))
                                {
                                    if (ps != null)
                                    {
                                        name = ps.Name;

                                        parentSDDL = GetParentSDDL(ps);

                                        if (ps.Properties[AD_PROP_OBJECT_CATEGORY] != null)
                                        {
                                            IEnumerator catEnum = ps.Properties[AD_PROP_OBJECT_CATEGORY].GetEnumerator();
                                            if (catEnum != null && catEnum.MoveNext())
                                            {
                                                cat = ADItem.GetCategory(catEnum.Current.ToString());
                                            }
                                        }

                                        ADItem newAD = new ADItem(
                                            name, adspath, cat, ace.SecurityIdentifier.Value,
                                            parentSDDL);
                                        newAD.Domain = theDomain;

                                        list.Add(newAD);

                                        // Nested members are added only when List.Contains finds
                                        // no equal item. The directly granted item itself is
                                        // always added.
                                        if (cat == ADCategory.Group)
                                        {
                                            var grpNestedMembers = GetGroupMembersNested(ps);

                                            foreach (ADItem item in grpNestedMembers)
                                            {
                                                if (!list.Contains(item))
                                                {
                                                    list.Add(item);
                                                }
                                            }
                                        }
                                    }
                                }
                                continue;
                            }
                            else
                            {
                                // An unresolved SID keeps the SID as its name, with a null path
                                // and the Unknown category.
                                name = ace.SecurityIdentifier.Value;

                                ADItem newAD = new ADItem(
                                    name, adspath, cat, ace.SecurityIdentifier.Value,
                                    parentSDDL);
                                list.Add(newAD);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex.InnerException;
                }

                return list;
            }
            return null;
        }

        /// <summary>
        /// Uses the current domain and keeps items of one category. The result is an empty list,
        /// never null, even when the underlying call returns null.
        /// </summary>
        public static List<ADItem> GetPrinterAccessControls(string thePrinterSDDL,
           PrinterSecurity.PrinterAccessMask theAccessMask, ADCategory theFilterCategory)
        {
            List<ADItem> all = GetPrinterAccessControls(thePrinterSDDL, theAccessMask);

            List<ADItem> result = new List<ADItem>();

            if (all != null)
            {
                foreach (ADItem item in all)
                {
                    if (item.Category == theFilterCategory)
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
