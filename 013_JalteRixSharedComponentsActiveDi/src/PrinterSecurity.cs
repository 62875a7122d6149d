/*
 * Decides which principals hold a given set of printer rights, using the security descriptor of a
 * printer obtained as a WMI management object. The SDDL property fetches that descriptor on first
 * read with the GetSecurityDescriptor method, converts it with Win32_SecurityDescriptorHelper and
 * keeps the string. CacheACL parses the SDDL once per distinct mask into the list of SIDs whose
 * allow entries carry every requested bit. HasUserAccess tests one user against that list, while
 * the GetPrinterAccessList overloads resolve each SID to an ADItem, expand groups into their
 * nested members and can filter by category. If no SDDL can be obtained, the checks return false
 * and the lists return null.
 */
namespace JalteRix.SharedComponents.ActiveDirectory
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Management;
    using System.DirectoryServices;
    using System.DirectoryServices.AccountManagement;
    using System.Security.Principal;
    using System.Security.AccessControl;

    /// <summary>
    /// Represents a security descriptor for a Windows printer, providing activity to search the access lists for the security principals.
    /// </summary>
    public class PrinterSecurity
    {
        /// <summary>
        /// The WMI printer whose descriptor is read; the constructor requires it to be non-null.
        /// </summary>
        private ManagementObject mPrinter;
        /// <summary>
        /// One cached entry per distinct mask value requested so far, filled by CacheACL and never
        /// cleared.
        /// </summary>
        private List<Acl> mAccsessControlList;
        /// <summary>
        /// Lazily filled SDDL string of the printer's descriptor; null until a fetch succeeds.
        /// </summary>
        private string mSDDL;
        /// <summary>
        /// Gets the SDDL.
        /// </summary>
        /// <value>
        /// The SDDL.
        /// </value>
        public string SDDL
        {
            get
            {
                // A null result from GetSDDL is not stored as a value, so every later read queries
                // WMI again until a descriptor is obtained.
                if (mSDDL == null)
                {
                    mSDDL = this.GetSDDL();
                }
                return mSDDL;
            }
        }
        /// <summary>
        /// Gets or sets the printer.
        /// </summary>
        /// <value>
        /// The printer.
        /// </value>
        public ManagementObject Printer
        {
            get { return mPrinter; }
            set { mPrinter = value; }
        }

        /// <summary>
        /// Checks the state of the get SD return value.
        /// As specified at http://msdn.microsoft.com/en-us/library/aa394330%28VS.85%29.aspx.
        /// </summary>
        /// <param name="returnValue">The return value.</param>
        [System.Diagnostics.Conditional("DEBUG")]
        private void CheckGetSDReturnValue(string returnValue)
        {
            // Because of the Conditional attribute, calls to this method are kept only in builds
            // that define DEBUG; the switch gives a place to stop on each documented return code.
            uint val = Convert.ToUInt32(returnValue);
            switch (val)
            {
                case 0:     //all OK
                    break;
                case 1:     //not supported
                    break;
                case 2:     //Access denied
                    break;
                case 8:     //Unknown failure
                    break;
                case 9:     //Privilege missing
                    break;
                case 21:    //Invalid parameter
                    break;
            }
        }

        /// <summary>
        /// Checks the state of the SDDL conversion return value.
        /// As specified at http://msdn.microsoft.com/en-us/library/aa393328%28v=vs.85%29.aspx.
        /// </summary>
        /// <param name="returnValue">The return value.</param>
        [System.Diagnostics.Conditional("DEBUG")]
        private void CheckSDToSDDLReturnValue(string returnValue)
        {
            // Nonzero codes are cast to int and rebased against the fixed constant, so cases 0 to
            // 4 match that constant and the four codes just above it.
            uint val = Convert.ToUInt32(returnValue);
            if (val != 0)
            {
                switch ((int)val - (-2147217404))
                {
                    case 0:     //-2147217404
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the SDDL.
        /// </summary>
        /// <returns>Evaluates the security descriptor for the given printer and converts it to SDDL semantics</returns>
        private string GetSDDL()
        {
            // The connection keeps the account that the printer's scope was given by its caller.
            this.Printer.Scope.Options.Impersonation = ImpersonationLevel.Impersonate;
            string sddl = null;
            // Get loads the object's current state before the method is invoked on it.
            this.Printer.Get();
            // The out parameters come back as properties of invokeResult: the descriptor object
            // and a numeric return code.
            ManagementBaseObject invokeResult = Printer.InvokeMethod("GetSecurityDescriptor", null, null);
            ManagementBaseObject securityDescriptor = null;
            foreach (PropertyData prop in invokeResult.Properties)
            {
                if (prop.Value != null)
                {
                    if (prop.Name == "Descriptor")
                    {
                        // Only a non-null Descriptor is kept; without one the method returns null
                        // and no conversion is attempted.
                        securityDescriptor = prop.Value as ManagementBaseObject;
                    }
                    else if (prop.Name == "ReturnValue")
                    {
                        this.CheckGetSDReturnValue(prop.Value.ToString());
                    }
                }
            }
            if (securityDescriptor != null)
            {
                // The helper class converts the WMI descriptor object into an SDDL string through
                // its Win32SDToSDDL method.
                ManagementClass security = new ManagementClass("Win32_SecurityDescriptorHelper");
                security.Get();
                ManagementBaseObject methodParams = security.GetMethodParameters("Win32SDToSDDL");
                // The descriptor obtained above is passed as the single input parameter of the
                // conversion.
                methodParams.Properties["Descriptor"].Value = securityDescriptor;
                ManagementBaseObject converted = security.InvokeMethod("Win32SDToSDDL", methodParams, null);
                foreach (PropertyData prop in converted.Properties)
                {
                    if (prop.Value != null)
                    {
                        if (prop.Name == "SDDL")
                        {
                            // If the conversion yields no SDDL property value, sddl stays null and
                            // the SDDL property will retry on its next read.
                            sddl = prop.Value.ToString();
                        }
                        else if (prop.Name == "ReturnValue")
                        {
                            this.CheckSDToSDDLReturnValue(prop.Value.ToString());
                        }
                    }
                }
            }
            return sddl;
        }

        /// <summary>
        /// Determines whether the <see cref="SecurityIdentifier"/> is in the acces control list regarding the given access mask.
        /// </summary>
        /// <param name="theAccessMask">The access mask.</param>
        /// <returns>
        /// Either the cached instance or a newly created.
        /// </returns>
        private Acl CacheACL(PrinterAccessMask theAccessMask)
        {
            // found tracks whether a cached entry for this exact mask exists; res starts as an
            // empty entry.
            bool found = false;
            Acl res = new Acl();
            res.AccessMask = 0;
            res.SIDs = null;
            foreach (Acl ac in this.mAccsessControlList)
            {
                // Matching is by exact enum value, so Print and ManagePrinters get separate
                // entries even though their bits overlap. Since Acl is a struct, res is a copy,
                // but it shares the cached SIDs list.
                if (ac.AccessMask == theAccessMask)
                {
                    found = true;
                    res = ac;
                }
            }
            if (!found)
            {
                // No cached entry: build one from the current SDDL and append it.
                res.AccessMask = theAccessMask;
                res.SIDs = new List<SecurityIdentifier>();
                // Reading this.SDDL here may trigger the WMI fetch; callers check it for null
                // first.
                CommonSecurityDescriptor sd = new CommonSecurityDescriptor(false, false, this.SDDL);
                foreach (CommonAce ace in sd.DiscretionaryAcl)
                {
                    // An allow ACE qualifies only if it holds all bits of the mask.
                    if (ace.AceQualifier == AceQualifier.AccessAllowed && (ace.AccessMask & (int)theAccessMask) == (int)theAccessMask)
                    {
                        // Example: an allow ACE with ManagePrinters (983052) against Print
                        // (131080) gives 983052 & 131080 = 131080, so it qualifies; one with
                        // ManageDocuments (983088) gives 131072, so it does not.
                        res.SIDs.Add(ace.SecurityIdentifier);
                    }
                }
                // Later calls with the same mask reuse this entry and its SID list.
                this.mAccsessControlList.Add(res);
            }
            return res;
        }

        /// <summary>
        /// Searches for a user in the acl by user principal.
        /// </summary>
        /// <param name="theDomain">The domain.</param>
        /// <param name="theUserPrincipal">The user principal.</param>
        /// <param name="theACL">The current acl.</param>
        /// <returns>True if found, false if not.</returns>
        private bool SearchByUserPrincipal(string theDomain, UserPrincipal theUserPrincipal, Acl theACL)
        {
            // SecurityIdentifier overloads ==, so SIDs are compared by value rather than by
            // reference.
            SecurityIdentifier everyOneSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            foreach (SecurityIdentifier sid in theACL.SIDs)
            {
                // The user's own SID in the ACL matches as Everyone does.
                if (sid == everyOneSID || (theUserPrincipal != null && sid == theUserPrincipal.Sid))
                {
                    return true;
                }
                // The SID is looked up in the caller's domain to find which domain the object
                // actually lives in.
                string adspath = ADFunctions.GetAdsPathBySid(sid.Value.ToString(), theDomain);
                string domain = ADFunctions.GetDomainFromPath(adspath);
                // An empty domain from the path falls back to the caller's domain, so the group
                // lookup still has a context.
                if (string.IsNullOrWhiteSpace(domain))
                {
                    domain = theDomain;
                }

                GroupPrincipal principalGroup = ADFunctions.GetGroupPrincipal(sid, domain);

                // Any other SID matches only when it resolves to a group of which the user is a
                // member.
                if (theUserPrincipal != null && principalGroup != null && ADFunctions.IsMemberOf(theUserPrincipal, principalGroup))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the by username.
        /// </summary>
        /// <param name="theUserName">Name of the user.</param>
        /// <param name="theACL">The current acl.</param>
        /// <returns>true if the user was found, false if not.</returns>
        private bool SearchByUserName(string theDomain, string theUserName, Acl theACL)
        {
            
            // Same Everyone shortcut as the principal search, but without a user SID there is no
            // direct match on the user's own entry.
            SecurityIdentifier everyOneSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            foreach (SecurityIdentifier sid in theACL.SIDs)
            {
                if (sid == everyOneSID)
                {
                    return true;
                }
                // The domain comes from the SID's directory path; unlike the principal search
                // there is no fallback, so a SID whose path yields no domain is skipped by the
                // test below.
                string path = ADFunctions.GetAdsPathBySid(sid.Value.ToString(), theDomain);
                string domain = ADFunctions.GetDomainFromPath(path);
                
                // The account name is read by SID first; only when that gives nothing is the SID
                // resolved as a group principal to take its name.
                string samAccountName = ADFunctions.GetsAMAccountNameBySid(sid);
                if (string.IsNullOrWhiteSpace(samAccountName))
                {
                    GroupPrincipal principalGroup = ADFunctions.GetGroupPrincipal(sid, domain);
                    if (principalGroup != null)
                    {
                        samAccountName = principalGroup.SamAccountName;
                    }
                }
                // Membership is checked by names: the group's domain and account name against the
                // caller's domain and user name.
                if (!string.IsNullOrWhiteSpace(domain) &&
                    !string.IsNullOrWhiteSpace(samAccountName) &&
                    ADFunctions.IsUserMemberOfGroup(domain, samAccountName, theDomain, theUserName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterSecurity"/> class.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <exception cref="System.ArgumentNullException">printer was null</exception>
        public PrinterSecurity(ManagementObject printer)
        {
            // Both fields must be set here, because CacheACL iterates mAccsessControlList and
            // GetSDDL uses Printer.
            if (printer != null)
            {
                this.Printer = printer;
                this.mAccsessControlList = new List<Acl>();
            }
            else
            {
                ArgumentNullException ane = new ArgumentNullException();
                throw ane;
            }
        }

        /// <summary>
        /// Determines whether a user has access to the printer.
        /// </summary>
        /// <param name="theUserName">Name of the user.</param>
        /// <param name="theDomain">The domain.</param>
        /// <param name="theAccessMask">Name of the access mask.</param>
        /// <returns>
        /// true if the given user has sufficient rights for the printer, false if not.
        /// </returns>
        public bool HasUserAccess(string theUserName, string theDomain, PrinterAccessMask theAccessMask)
        {
            // theDomain must be non-null. A name without a dot is treated as short and expanded by
            // BuildFQDN before any lookup.
            if (theDomain.IndexOf('.') == -1)
            {
                theDomain = ADFunctions.BuildFQDN(theDomain);
            }
            // Without a descriptor no entry can grant access, so the method returns false.
            if (this.SDDL != null)
            {
                Acl acl = CacheACL(theAccessMask);
                // If the user resolves to a principal, the SID-based search is used; otherwise it
                // falls back to searching by user name.
                UserPrincipal curUser = ADFunctions.GetUserPrincipal(theUserName, theDomain);
                if (curUser != null)
                {
                    if (this.SearchByUserPrincipal(theDomain, curUser, acl))
                    {
                        return true;
                    }
                }
                else
                {
                    if (this.SearchByUserName(theDomain, theUserName, acl))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Filters the unfiltered list for the same mask, keeping only items whose category
        /// matches. Keys are the item SDDL values, which match the keys used in the source list.
        /// </summary>
        public Dictionary<string, ADItem> GetPrinterAccessList(PrinterAccessMask theAccessMask, ADCategory theFilterCategory)
        {
            Dictionary<string, ADItem> all = this.GetPrinterAccessList(theAccessMask);
            Dictionary<string, ADItem> response = new Dictionary<string, ADItem>();
            foreach (ADItem item in all.Values)
            {
                if (item.Category == theFilterCategory)
                {
                    response.Add(item.SDDL, item);
                }
            }
            return response;
        }

        /// <summary>
        /// Same category filter, applied to the list resolved through the given domains.
        /// </summary>
        public Dictionary<string, ADItem> GetPrinterAccessList(PrinterAccessMask theAccessMask, ADCategory theFilterCategory, string[] theDomains)
        {
            Dictionary<string, ADItem> all = this.GetPrinterAccessList(theAccessMask, theDomains);
            Dictionary<string, ADItem> response = new Dictionary<string, ADItem>();
            foreach (ADItem item in all.Values)
            {
                if (item.Category == theFilterCategory)
                {
                    response.Add(item.SDDL, item);
                }
            }
            return response;
        }

        /// <summary>
        /// Returns a dictionary keyed by SID string covering every SID in the cached entry for the
        /// mask, plus the nested members of each SID that resolves to a group; null when no SDDL
        /// can be obtained.
        /// </summary>
        public Dictionary<string, ADItem> GetPrinterAccessList(PrinterAccessMask theAccessMask)
        {
            if (this.SDDL != null)
            {
                Dictionary<string, ADItem> response = new Dictionary<string, ADItem>();
                Acl acl = this.CacheACL(theAccessMask);

                foreach (SecurityIdentifier sid in acl.SIDs)
                {
                    string idsString = ADFunctions.GetCurrentContext();
                    string parentSDDL = null;
                    string name = null;
                    // The SID is resolved against the current context's domain; a null path means
                    // it could not be found there.
                    string adspath = ADFunctions.GetAdsPathBySid(sid.Value, idsString);
                    ADCategory category = ADCategory.Unknown;

                    if (adspath != null)
                    {
                        try
                        {
                            using (DirectoryEntry entry = new DirectoryEntry(adspath))
                            {
                                if (entry != null)
                                {
                                    name = entry.Name;
                                    // Name, parent SDDL and category all come from the bound
                                    // entry; category stays Unknown if objectCategory has no
                                    // value.
                                    parentSDDL = ADFunctions.GetParentSDDL(entry);
                                    if (entry.Properties["objectCategory"] != null)
                                    {
                                        IEnumerator e = entry.Properties["objectCategory"].GetEnumerator();
                                        if (e != null && e.MoveNext())
                                        {
                                            category = ADItem.GetCategory(e.Current.ToString());
                                        }
                                    }

                                    ADItem item = new ADItem(name, adspath, category, sid.Value, parentSDDL);
                                    // A SID already added as a member of an earlier group, or
                                    // listed twice, takes this entry's place.
                                    response[sid.Value] = item;

                                    if (category == ADCategory.Group)
                                    {
                                        // Nested members are added only when their SID is not yet
                                        // present, so an entry already in the result keeps its
                                        // place.
                                        List<ADItem> members = ADFunctions.GetGroupMembersNested(entry);
                                        foreach (ADItem member in members)
                                        {
                                            if (!response.ContainsKey(member.SDDL))
                                            {
                                                response.Add(member.SDDL, member);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception while binding or reading the entry is swallowed, so
                            // that SID is left out unless it was stored before the failure or
                            // already added as a group member.
                            Exception exe = ex.InnerException;
                        }
                    }
                    else
                    {
                        // An unresolved SID is still listed, named by its SID string, with a null
                        // path and Unknown category.
                        name = sid.Value;
                        ADItem item = new ADItem(name, adspath, category, sid.Value, parentSDDL);
                        response[sid.Value] = item;
                    }
                }
                return response;
            }
            return null;
        }

        /// <summary>
        /// Gets the printer access list.
        /// </summary>
        /// <param name="theAccessMask">The access mask.</param>
        /// <param name="theDomains">The domains.</param>
        /// <returns>a dictionary with <see cref="SharedComponents.ActiveDirectory.ADItem"/>-objects</returns>
        public Dictionary<string, ADItem> GetPrinterAccessList(PrinterAccessMask theAccessMask, string[] theDomains)
        {
            if (this.SDDL != null)
            {
                Dictionary<string, ADItem> response = new Dictionary<string, ADItem>();
                Acl acl = CacheACL(theAccessMask);

                foreach (SecurityIdentifier sid in acl.SIDs)
                {
                    string parentSDDL = null;
                    string name = null;
                    string adspath = null;
                    // Domains are tried in the given order and the first one that resolves the SID
                    // wins; with an empty array every SID stays unresolved.
                    foreach (string domain in theDomains)
                    {
                        adspath = ADFunctions.GetAdsPathBySid(sid.Value, domain);
                        if (adspath != null)
                        {
                            break;   
                        }
                    }
                    
                    ADCategory category = ADCategory.Unknown;

                    if (adspath != null)
                    {
                        try
                        {
                            using (DirectoryEntry entry = new DirectoryEntry(adspath))
                            {
                                if (entry != null)
                                {
                                    name = entry.Name;
                                    parentSDDL = ADFunctions.GetParentSDDL(entry);
                                    if (entry.Properties["objectCategory"] != null)
                                    {
                                        IEnumerator e = entry.Properties["objectCategory"].GetEnumerator();
                                        if (e != null && e.MoveNext())
                                        {
                                            category = ADItem.GetCategory(e.Current.ToString());
                                        }
                                    }

                                    ADItem item = new ADItem(name, adspath, category, sid.Value, parentSDDL);
                                    // As in the single-domain overload, a directly listed SID
                                    // replaces any member entry stored earlier under the same key.
                                    response[sid.Value] = item;

                                    if (category == ADCategory.Group)
                                    {
                                        List<ADItem> members = ADFunctions.GetGroupMembersNested(entry);
                                        foreach (ADItem member in members)
                                        {
                                            if (!response.ContainsKey(member.SDDL))
                                            {
                                                response.Add(member.SDDL, member);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Exception exe = ex.InnerException;
                        }
                    }
                    else
                    {
                        name = sid.Value;
                        ADItem item = new ADItem(name, adspath, category, sid.Value, parentSDDL);
                        response[sid.Value] = item;
                    }
                }
                return response;
            }
            return null;
        }

        /// <summary>
        /// We use the Acl-member both for structurizing our response and caching.
        /// </summary>
        private struct Acl
        {
            /// <summary>
            /// The exact mask value this entry was built for; it is the cache key that CacheACL
            /// matches on.
            /// </summary>
            public PrinterAccessMask AccessMask;
            /// <summary>
            /// SIDs of allow ACEs whose mask holds all bits of AccessMask, in DACL order.
            /// </summary>
            public List<SecurityIdentifier> SIDs;
        }

        /// <summary>
        /// Represents the access rights of a Windows printer.
        /// </summary>
        public enum PrinterAccessMask
        {
            /// <summary>
            /// Because this enum is nested, the name PrinterAccessMask inside this class refers to
            /// it rather than to the namespace-level enum, so callers pass
            /// PrinterSecurity.PrinterAccessMask values.
            /// </summary>
            ReadPermissions = 131072,
            Print = 131080,
            ChangePermissions = 262144,
            TakeOwnership = 524288,
            ManagePrinters = 983052,
            ManageDocuments = 983088,
        }
    }
}
