namespace JalteRix.SharedComponents.ActiveDirectory
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Security.Principal;

    /// <summary>
    /// Represents an Active Directory user.
    /// </summary>
    public class ADUser : ADObject, ISid
    {
        private string mSDDL;
        private string msAMAccountName;
        private string mLastName;
        private string mFirstName;

        /// <summary>
        /// Gets the SDDL.
        /// </summary>
        /// <value>In SDDL (SID) format.</value>
        public string SDDL
        {
            get { return mSDDL; }
            internal set { mSDDL = value; }
        }

        /// <summary>
        /// Gets the name of user's SAM AccountName.
        /// </summary>
        /// <value>The one, the user uses for Windows authentication.</value>
        public string SAMAccountName
        {
            get { return msAMAccountName; }
            internal set { msAMAccountName = value; }
        }
        /// <summary>
        /// Gets the last name of the user.
        /// </summary>
        public string LastName
        {
            get { return mLastName; }
            internal set { mLastName = value; }
        }
        /// <summary>
        /// Gets the first name of the user.
        /// </summary>
        public string FirstName
        {
            get { return mFirstName; }
            internal set { mFirstName = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADUser"/> class.
        /// </summary>
        /// <param name="theEntry">The the entry.</param>
        public ADUser(DirectoryEntry theEntry)
            : base(theEntry.Path, theEntry.Name, ADCategory.Person)
        {
            string[] props = new string[] { 
                AD_PROP_GIVEN_NAME,
                AD_PROP_SUR_NAME,
                AD_PROP_SAM_ACCOUNT_NAME
            };
            theEntry.RefreshCache(props);

            if (theEntry.Properties[AD_PROP_GIVEN_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_GIVEN_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    this.FirstName = e.Current.ToString();
                }
            }
            if (theEntry.Properties[AD_PROP_SUR_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_SUR_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    this.LastName = e.Current.ToString();
                }
            }
            if (theEntry.Properties[AD_PROP_SAM_ACCOUNT_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_SAM_ACCOUNT_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    this.SAMAccountName = e.Current.ToString();
                }
            }
            if (theEntry.Properties[AD_PROP_OBJECT_SID] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    byte[] bytes = e.Current as byte[];
                    SecurityIdentifier sid = new SecurityIdentifier(bytes, 0);
                    if (sid != null)
                    {
                        this.SDDL = sid.Value;
                    }
                }
            }
            if (theEntry.Children != null)
            {
                System.Collections.IEnumerator e = theEntry.Children.GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    this.HasChildren = true;
                }
            }
        }

        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <returns>
        /// All the groups a user is a direct or indirect member of in a dictionary with SDDL as keys
        /// </returns>
        public Dictionary<string, ADGroup> GetGroups()
        {
            Dictionary<string, ADGroup> res = new Dictionary<string, ADGroup>();
            ADGroup fakeGroup = new ADGroup(SID_EVERYONE, ADCategory.Dummy);
            res.Add(SID_EVERYONE, fakeGroup);
            try
            {
                using (DirectoryEntry entry = new DirectoryEntry(this.AdsPath))
                {
                    // tokenGroups is a constructed attribute. It must be requested explicitly and
                    // holds the transitive group SIDs as binary values.
                    entry.RefreshCache(new string[] { AD_PROP_TOKEN_GROUPS });
                    using (DirectoryEntry root = new DirectoryEntry(LDAP_PREFIX + GetDomainFromPath(this.AdsPath)))
                    {
                        using (DirectorySearcher searcher = new DirectorySearcher(root))
                        {
                            foreach (byte[] oResult in entry.Properties[AD_PROP_TOKEN_GROUPS])
                            {
                                SecurityIdentifier intermediate = new SecurityIdentifier(oResult, 0);
                                // Needs a helper registered for this user's Domain. GetGroup
                                // returns null for SIDs that are not groups in that domain; they
                                // are skipped.
                                ADGroup gr = mSearchHelpers[this.Domain].GetGroup(intermediate.Value);
                                if (gr != null)
                                    res.Add(gr.SDDL, gr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exception ex2 = ex.InnerException;
            }
            return res;
        }

        /// <summary>
        /// Determines whether [is a member of] the given <see cref="ADGroup"/>.
        /// </summary>
        /// <param name="theGroup">The group.</param>
        /// <returns>
        /// <c>true</c> if [is a member of] the given <see cref="ADGroup"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMemberOf(ADGroup theGroup)
        {
            if (theGroup == null)
            {
                return false;
            }
            // Matching is by SID, so a group with the same name in another domain does not count.
            return this.IsMemberOfBySID(theGroup.SDDL);
        }

        /// <summary>
        /// Determines whether [is a member of by SID] using the specified group SDDL.
        /// </summary>
        /// <param name="groupSDDL">The group SDDL.</param>
        /// <returns>
        /// <c>true</c> if [is a member of by SID] the group by the given specified SDDL; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMemberOfBySID(string groupSDDL)
        {
            if (!string.IsNullOrEmpty(groupSDDL))
            {
                Dictionary<string, ADGroup> groups = this.GetGroups();
                if (groups.ContainsKey(groupSDDL))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is a member of] the group with the specified group name.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>
        /// <c>true</c> if [is a member of] the group with the specified group name; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMemberOf(string groupName)
        {
            if (!string.IsNullOrEmpty(groupName))
            {
                Dictionary<string, ADGroup> groups = this.GetGroups();
                foreach (ADGroup group in groups.Values)
                {
                    // The comparison ignores case.
                    if (string.Compare(group.Name, groupName, true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
