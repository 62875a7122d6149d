/*
 * Wraps a directory group: the public constructor reads the group's SID, sAMAccountName and
 * whether it has any children from a DirectoryEntry, and GetMembers or GetNestedMembers then list
 * the group's members keyed by name. Member listing first walks the LDAP "member" attribute
 * through GetGroupMembers, which uses and fills the per-domain search helper cache in
 * ADObject.mSearchHelpers. When AdsPath contains USERS_BUILTIN, the result is merged with a second
 * listing taken through System.DirectoryServices.AccountManagement. Both private listers turn each
 * entry into an ADObject with CreateObject and keep the first object seen for each name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security.Principal;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    public class ADGroup : ADObject, ISid
    {
        #region Properties

        /// <summary>
        /// Holds the SID in its string form, taken from objectSid in the public constructor or
        /// passed as-is to the internal one.
        /// </summary>
        private string mSDDL;
        public string SDDL
        {
            get { return this.mSDDL; }
            internal set { this.mSDDL = value; }
        }

        private string msAMAccountName;
        public string SAMAccountName
        {
            get { return this.msAMAccountName; }
            internal set { this.msAMAccountName = value; }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// Only the first value of each multi-valued property is read; a property with no values
        /// leaves the matching field null.
        /// </summary>
        public ADGroup(DirectoryEntry theEntry)
            : base(theEntry.Path, theEntry.Name, ADCategory.Group)
        {
            //SID
            if (theEntry.Properties[ADObject.AD_PROP_OBJECT_SID] != null)
            {
                // objectSid arrives as a raw byte array, and SecurityIdentifier parses it from
                // offset 0 into its "S-1-..." string form.
                IEnumerator sidEnumerator = theEntry.Properties[ADObject.AD_PROP_OBJECT_SID].GetEnumerator();
                if (sidEnumerator != null &&
                    sidEnumerator.MoveNext())
                {
                    byte[] objectSid = sidEnumerator.Current as byte[];
                    SecurityIdentifier theSID = new SecurityIdentifier(objectSid, 0);

                    if (theSID != null)
                        this.SDDL = theSID.Value;
                }
            }

            //SAMAccountName
            if (theEntry.Properties[ADObject.AD_PROP_SAM_ACCOUNT_NAME] != null)
            {
                IEnumerator samNameEnumerator = theEntry.Properties[ADObject.AD_PROP_SAM_ACCOUNT_NAME].GetEnumerator();
                if (samNameEnumerator != null &&
                    samNameEnumerator.MoveNext())
                {
                    // The first sAMAccountName value becomes the account name that
                    // GetMembers(bool) later uses to find the group by identity.
                    this.SAMAccountName = samNameEnumerator.Current.ToString();
                }
            }

            //children
            if (theEntry.Children != null)
            {
                // Enumerating a single child is enough to set HasChildren; the children are not
                // counted or loaded.
                IEnumerator enumChildren = theEntry.Children.GetEnumerator();
                if (enumChildren != null &&
                    enumChildren.MoveNext())
                {
                    this.HasChildren = true;
                }
            }
        }

        /// <summary>
        /// Builds a group from a SID string alone, with no directory binding: the SID serves as
        /// path, name, SDDL and account name, so HasChildren is set to false.
        /// </summary>
        internal ADGroup(string theSID, ADCategory theCategory)
            : base(theSID, theSID, theCategory)
        {
            this.SDDL = theSID;
            this.SAMAccountName = theSID;
            this.HasChildren = false;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Queries active directory and returns group members and builtin group members.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ADObject> GetMembers()
        {
            Dictionary<string, ADObject> theMembers = new Dictionary<string, ADObject>();
            // The empty dictionary created above is replaced here by the LDAP member-attribute
            // listing, without nested expansion.
            theMembers = GetGroupMembers(false);
            if (this.AdsPath.Contains(USERS_BUILTIN))
                theMembers = theMembers.Union(GetMembers(false)).GroupBy(d => d.Key).ToDictionary(g => g.Key, g => g.First().Value);
            return theMembers;
        }

        /// <summary>
        /// Queries active directory and returns group members and builtin group members.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ADObject> GetNestedMembers()
        {
            Dictionary<string, ADObject> theMembers = new Dictionary<string, ADObject>();
            // Same steps as GetMembers, but both listings expand nested groups.
            theMembers = GetGroupMembers(true);
            if (this.AdsPath.Contains(USERS_BUILTIN))
                theMembers = theMembers.Union(GetMembers(true)).GroupBy(d => d.Key).ToDictionary(g => g.Key, g => g.First().Value);
            return theMembers;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the group's "member" DNs, resolves each DN to an ADObject through the domain's
        /// search helper cache, and adds it under its Name; an exception ends the walk and the
        /// members gathered so far are returned.
        /// </summary>
        private Dictionary<string, ADObject> GetGroupMembers(bool nested)
        {
            Dictionary<string, ADObject> theMembers = new Dictionary<string, ADObject>();

            try
            {
                using (DirectoryEntry groupEntry = new DirectoryEntry(this.AdsPath))
                {
                    if (groupEntry.Properties[ADObject.AD_PROP_MEMBER] != null)
                    {
                        IEnumerator memberEnumerator = groupEntry.Properties[ADObject.AD_PROP_MEMBER].GetEnumerator();

                        while (memberEnumerator != null &&
                                memberEnumerator.MoveNext())
                        {
                            string memberDN = memberEnumerator.Current as string;

                            // The cache is keyed by DN per domain, so a member seen before in this
                            // domain is not bound again.
                            ADObject theMember = ADObject.mSearchHelpers[this.Domain].GetObjectByDN(memberDN);

                            if (theMember == null)
                            {
                                // On a cache miss the member DN is bound with the LDAP prefix,
                                // turned into an ADObject, and that result is stored in the cache
                                // whether or not it is null.
                                using (DirectoryEntry memberEntry = new DirectoryEntry(ADObject.LDAP_PREFIX + memberDN))
                                {
                                    theMember = this.CreateObject(memberEntry);
                                }
                                ADObject.mSearchHelpers[this.Domain].AddObjectByDN(memberDN, theMember);
                            }

                            //verify member and add to collection
                            if (theMember != null &&
                                !theMembers.ContainsKey(theMember.Name))
                            {
                                theMembers.Add(theMember.Name, theMember);
                            }

                            if (nested &&
                                theMember is ADGroup)
                            {
                                string strGUID = (theMember as ADGroup).SDDL;
                                // Nested expansion goes through the search helper by SID rather
                                // than recursing here; a name that maps to different objects keeps
                                // the first one.
                                theMembers = theMembers.Union(ADObject.mSearchHelpers[this.Domain].GetGroupMembers(strGUID)).GroupBy(d => d.Key).ToDictionary(g => g.Key, g => g.First().Value);
                            }

                        }//while
                    }//if
                }
            }
            catch (Exception ex)
            {
                Exception exx = ex.InnerException;
            }
            return theMembers;
        }

        /// <summary>
        /// Lists members through AccountManagement: finds the group by sAMAccountName in this
        /// domain and converts each principal's underlying DirectoryEntry with CreateObject.
        /// </summary>
        private Dictionary<string, ADObject> GetMembers(bool nested)
        {
            Dictionary<string, ADObject> theMembers = new Dictionary<string, ADObject>();

            try
            {
                PrincipalContext ctx = new PrincipalContext(ContextType.Domain, this.Domain);
                // If no group matches, FindByIdentity yields null and the next call throws, which
                // is caught below, so an empty dictionary is returned.
                GroupPrincipal theGroupPrincipal = GroupPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, SAMAccountName);
                // Passing true makes AccountManagement expand members of nested groups
                // recursively; false returns direct members only.
                var theMemberResults = theGroupPrincipal.GetMembers(nested);
                ADObject theMember = null;

                foreach (Principal thePrincipal in theMemberResults)
                {
                    // The underlying DirectoryEntry is disposed once CreateObject has read it.
                    using (DirectoryEntry memberEntry = thePrincipal.GetUnderlyingObject() as DirectoryEntry)
                    {
                        theMember = this.CreateObject(memberEntry);
                        if (theMember != null &&
                            !theMembers.ContainsKey(theMember.Name))
                        {
                            theMembers.Add(theMember.Name, theMember);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exception exx = ex.InnerException;
            }
            return theMembers;
        }

        #endregion
    }
}
