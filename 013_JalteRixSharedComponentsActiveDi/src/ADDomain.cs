/*
 * Represents an Active Directory domain together with the domains trusted by the current domain,
 * using trust data from System.DirectoryServices.ActiveDirectory. GetDomains asks for the current
 * domain, stores this instance under its own Name, then adds one new ADDomain for each trust that
 * is not outbound-only. TrustDomains caches that list on first read, minus this domain's own
 * entry, while the static GetDomain builds a fresh instance and searches the list by name. The
 * Find methods forward to the base-class searches unchanged. Failures are swallowed and returned
 * as null.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    public class ADDomain : ADObject
    {
        /// <summary>
        /// Filled on the first read of TrustDomains; it stays null when loading fails, so each
        /// later read tries the lookup again.
        /// </summary>
        private Dictionary<string, ADDomain> mTrustDomains;
        public Dictionary<string, ADDomain> TrustDomains
        {
            get
            {
                if (mTrustDomains == null)
                {
                    mTrustDomains = GetTrustedDomains();
                }
                return mTrustDomains;
            }
            private set { mTrustDomains = value; }
        }

        /// <summary>
        /// Initializes a new instance of the ADDomain class.
        /// </summary>
        public ADDomain()
        {
            Name = Domain;
        }

        /// <summary>
        /// Returns null for a null or empty name, for no match, or for any exception while listing
        /// domains; when several keys match, the first one in dictionary enumeration order is
        /// returned.
        /// </summary>
        public static ADDomain GetDomain(string theDomainName)
        {
            try
            {
                if (!string.IsNullOrEmpty(theDomainName))
                {
                    // A new instance is made on every call, so the TrustDomains cache is not used
                    // and each call queries the directory again.
                    ADDomain domain = new ADDomain();
                    Dictionary<string, ADDomain> doms = domain.GetDomains();
                    foreach (string key in doms.Keys)
                    {
                        // The whole name or its first label is compared, ignoring case, so a short
                        // name such as "corp" matches "corp.example.com" but not "corporate.example.com".
                        if (string.Compare(key, 0, theDomainName, 0, theDomainName.Length, true) == 0 && (key.Length == theDomainName.Length || key[theDomainName.Length] == '.'))
                        {
                            return doms[key];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the ADDomain class.
        /// </summary>
        /// <param name="theName"></param>
        /// <param name="theAdsPath"></param>
        internal ADDomain(string theName, string theAdsPath) : base(theAdsPath, theName, ADCategory.Domain)
        {
            HasChildren = true;
        }

        /// <summary>
        /// The result is null when the current domain is unavailable or anything throws, including
        /// Add hitting a duplicate name, for example a trust whose target equals this domain's
        /// Name.
        /// </summary>
        public Dictionary<string, ADDomain> GetDomains()
        {
            Dictionary<string, ADDomain> list = null;
            try
            {
                Domain currDomain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain();
                if (currDomain != null)
                {
                    list = new Dictionary<string, ADDomain>();
                    // Put first, so GetTrustedDomains can drop this domain again by its Name.
                    list.Add(Name, this);

                    TrustRelationshipInformationCollection trusted = currDomain.GetAllTrustRelationships();
                    foreach (TrustRelationshipInformation trust in trusted)
                    {
                        // Inbound and bidirectional trusts are kept; only outbound-only trusts are
                        // skipped.
                        if (trust.TrustDirection != TrustDirection.Outbound)
                        {
                            // The trust target name is used both as the display name and, after
                            // LDAP_PREFIX, as the directory path.
                            ADDomain domain = new ADDomain(trust.TargetName, LDAP_PREFIX + trust.TargetName);
                            list.Add(domain.Name, domain);
                        }
                    }
                    
                    return list;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public Dictionary<string, ADObject> GetDomainUsers()
        {
            // The path is built from LDAP_PREFIX, the result of GetDomain(), "/CN=Users," and
            // GetDN(); the one-level "*" search returns only direct children of that Users
            // container.
            string domainUsersPath = LDAP_PREFIX + GetDomain() + "/CN=Users," + GetDN();
            return FindAll(domainUsersPath, "*", ADCategory.Unknown, ADSearchScope.OneLevel);
        }

        #region Find
        public new Dictionary<string, ADOu> FindOUs(ADSearchScope theScope)
        {
            // An empty search string is passed, so this overload searches with no name filter.
            return base.FindOUs(string.Empty, theScope);
        }
        public new Dictionary<string, ADOu> FindOUs(string theSearch, ADSearchScope theScope)
        {
            return base.FindOUs(theSearch, theScope);
        }
        public new Dictionary<string, ADOu> FindOUs(string theSearch, ADCategory theCategory, ADSearchScope theScope)
        {
            return base.FindOUs(theSearch, theCategory, theScope);
        }
        public new ADOu FindOU(string theSearch, ADSearchScope theScope)
        {
            return base.FindOU(theSearch, theScope);
        }
        public new Dictionary<string, ADGroup> FindGroups(ADSearchScope theScope)
        {
            return base.FindGroups(string.Empty, theScope);
        }
        public new Dictionary<string, ADGroup> FindGroups(string theSearch, ADSearchScope theScope)
        {
            return base.FindGroups(theSearch, theScope);
        }
        public new Dictionary<string, ADGroup> FindGroups(string theSearch, ADCategory theCategory, ADSearchScope theScope)
        {
            return base.FindGroups(theSearch, theCategory, theScope);
        }
        /// <summary>
        /// Without a scope argument the search covers the whole subtree.
        /// </summary>
        public new ADGroup FindGroup(string theSearch, ADSearchScope theScope = ADSearchScope.SubTree)
        {
            return base.FindGroup(theSearch, theScope);
        }
        public new Dictionary<string, ADUser> FindUsers(string theSearch, ADSearchScope theScope)
        {
            return base.FindUsers(theSearch, theScope);
        }
        public new ADUser FindUser(string theSearch, ADSearchScope theScope = ADSearchScope.SubTree)
        {
            return base.FindUser(theSearch, theScope);
        }
        public new Dictionary<string, ADComputer> FindComputers(string theSearch, ADSearchScope theScope)
        {
            return base.FindComputers(theSearch, theScope);
        }
        public new ADComputer FindComputer(string theSearch, ADSearchScope theScope)
        {
            return base.FindComputer(theSearch, theScope);
        }
        public new Dictionary<string, ADPrintQueue> FindPrinters(string theSearch, ADSearchScope theScope)
        {
            return base.FindPrinters(theSearch, theScope);
        }
        public new ADPrintQueue FindPrinter(string theSearch, ADSearchScope theScope)
        {
            return base.FindPrinter(theSearch, theScope);
        }
        #endregion

        /// <summary>
        /// Works on the fresh dictionary GetDomains returns, so removing this domain's own name
        /// changes no other list; Remove does nothing if the name is absent.
        /// </summary>
        private Dictionary<string, ADDomain> GetTrustedDomains()
        {
            Dictionary<string, ADDomain> trustedDomains = GetDomains();
            if (trustedDomains != null)
            {
                trustedDomains.Remove(Name);
            }
            return trustedDomains;
        }
    }
}
