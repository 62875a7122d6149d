namespace JalteRix.SharedComponents.ActiveDirectory
{
    using JalteRix.SharedComponents.ActiveDirectory;
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Security.AccessControl;

    /// <summary>
    /// Represents an Active Directory print queue.
    /// </summary>
    public class ADPrintQueue : ADObject
    {
        private string _PrinterName;
        private string _ServerName;
        private string _ShortServerName;
        private string _UNCName;
        private string _DACLsddl = null;
        private CommonSecurityDescriptor _CSD = null;
        private Dictionary<string, Ace> _AccsessControlList = null;
        private bool _cachedACL = false;

        /// <summary>
        /// Gets the SDDL.
        /// </summary>
        public string SDDL
        {
            get { return _DACLsddl; }
            internal set { _DACLsddl = value; }
        }

        /// <summary>
        /// Gets the printer name.
        /// </summary>
        /// <value>As specified in AD.</value>
        public string PrinterName
        {
            get { return _PrinterName; }
            internal set { _PrinterName = value; }
        }

        /// <summary>
        /// Gets the full name of the server the printer is located on.
        /// </summary>
        public string ServerName
        {
            get { return _ServerName; }
            internal set { _ServerName = value; }
        }

        /// <summary>
        /// Gets the short server name.
        /// </summary>
        public string ShortServerName
        {
            get { return _ShortServerName; }
            internal set { _ShortServerName = value; }
        }

        /// <summary>
        /// Gets the UNC-Name.
        /// </summary>
        /// <value>As it would be typed to map the printer.</value>
        public string UNCName
        {
            get { return _UNCName; }
            internal set { _UNCName = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADPrintQueue"/> class using the informations of an existing directory entry.
        /// </summary>
        /// <param name="theEntry">The the entry.</param>
        public ADPrintQueue(DirectoryEntry theEntry)
            : base(theEntry.Path, theEntry.Name, ADCategory.Printer)
        {
            if (theEntry.Children != null)
            {
                System.Collections.IEnumerator e = theEntry.Children.GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    HasChildren = true;
                }
            }

            // Only these four attributes are reloaded. Other values come from the constructor's
            // base call.
            string[] props = new string[] { AD_PROP_PRINTER_NAME, AD_PROP_SERVER_NAME, AD_PROP_SHORT_SERVER_NAME, AD_PROP_UNC_NAME };
            // Reloading the cache makes the reads below use current directory values for these
            // attributes, not ones cached earlier on the entry.
            theEntry.RefreshCache(props);
            // Each attribute may be multi-valued. Only the first value is taken, and a property
            // with no values leaves the field null.
            if (theEntry.Properties[AD_PROP_PRINTER_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_PRINTER_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    PrinterName = e.Current.ToString();
                }
            }

            if (theEntry.Properties[AD_PROP_SERVER_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_SERVER_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    ServerName = e.Current.ToString();
                }
            }

            if (theEntry.Properties[AD_PROP_SHORT_SERVER_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_SHORT_SERVER_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    ShortServerName = e.Current.ToString();
                }
            }
            if (theEntry.Properties[AD_PROP_UNC_NAME] != null)
            {
                System.Collections.IEnumerator e = theEntry.Properties[AD_PROP_UNC_NAME].GetEnumerator();
                if (e != null && e.MoveNext())
                {
                    UNCName = e.Current.ToString();
                }
            }
            // Only the Access (DACL) section is read, so the owner, group and SACL are absent from
            // the stored SDDL.
            this._DACLsddl = theEntry.ObjectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access);
            // The two false flags parse the SDDL as a non-container, non-directory-service
            // descriptor. Malformed SDDL throws here and the object is never created.
            this._CSD = new CommonSecurityDescriptor(false, false, this._DACLsddl);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADPrintQueue"/> class.
        /// </summary>
        /// <param name="theDACLasSDDL">The DACL as SDDL.</param>
        /// <param name="theDomain">The domain.</param>
        internal ADPrintQueue(string theDACLasSDDL, ADDomain theDomain)
            : base(theDomain.Domain, ADCategory.Printer)
        {
            // This instance is built from SDDL alone, not from a directory entry, so it is flagged
            // as not an AD object and has no children.
            this.IsADObject = false;
            this.HasChildren = false;
            // The domain object becomes the parent because no directory path is available.
            this.mParent = theDomain;
            this._DACLsddl = theDACLasSDDL;
            this._CSD = new CommonSecurityDescriptor(false, false, this._DACLsddl);
        }

        /// <summary>
        /// Gets the print queue.
        /// </summary>
        /// <param name="theDACLasSDDL">The DACL as SDDL.</param>
        /// <param name="theDomain">The domain.</param>
        /// <returns>A generated ADPrintQueue instance</returns>
        public static ADPrintQueue GetPrintQueue(string theDACLasSDDL, ADDomain theDomain)
        {
            ADPrintQueue aeu = null;
            try
            {
                // Null or empty SDDL yields null rather than an instance.
                if (!string.IsNullOrEmpty(theDACLasSDDL))
                {
                    aeu = new ADPrintQueue(theDACLasSDDL, theDomain);
                }
            }
            catch (Exception ex)
            {
                Exception exe = ex.InnerException;
            }
            return aeu;
        }

        /// <summary>
        /// Parses the access control list (ACL).
        /// </summary>
        private void EvaluateAcl()
        {
            // The result is cached after the first run. A change to the DACL after that is not
            // picked up.
            if (!this._cachedACL)
            {
                this._AccsessControlList = new Dictionary<string, Ace>();
                // Needs a search helper already registered for this object's Domain. A missing key
                // throws KeyNotFoundException.
                ADSearchHelper ash = mSearchHelpers[Domain];
                foreach (KnownAce kace in this._CSD.DiscretionaryAcl)
                {
                    Ace ace = new Ace();
                    ace.AccessMask = kace.AccessMask;
                    ace.Denied = (kace is QualifiedAce) && (((QualifiedAce)kace).AceQualifier == AceQualifier.AccessDenied);
                    ace.SDDL = kace.SecurityIdentifier.Value;
                    // These well-known SIDs are not looked up in the directory. A placeholder
                    // group stands in for each, so the lookup below is skipped.
                    if ((ace.SDDL == SID_EVERYONE) || (ace.SDDL == SID_LOCAL_SYSTEM) || (ace.SDDL == SID_PRINCIPAL_SELF))
                    {
                        ace.Object = new ADGroup(ace.SDDL, ADCategory.Dummy);
                        // The placeholder is created as Dummy and then shown as a Group, so
                        // callers treat it like any other group.
                        ace.Object.Category = ADCategory.Group;
                        ace.Object.Domain = this.Domain;
                    }
                    else
                    {
                        ace.Object = ash.GetObject(ace.SDDL);
                        if (ace.Object is ADGroup)
                        {
                            // GetGroupMembers can return null when the group cannot be resolved,
                            // and the foreach would then throw.
                            Dictionary<string, ADObject> groupMembers = ash.GetGroupMembers((ace.Object as ADGroup).SDDL);
                            foreach (ADObject member in groupMembers.Values)
                            {
                                Ace ace2 = new Ace();
                                ace2.Object = member;
                                ace2.AccessMask = kace.AccessMask;
                                ace2.Denied = ace.Denied;
                                if (member is ADGroup)
                                {
                                    ace2.SDDL = (member as ADGroup).SDDL;
                                }
                                else if (member is ADUser)
                                {
                                    ace2.SDDL = (member as ADUser).SDDL;
                                }
                                else if (member is ADForeignSecurityPrincipal)
                                {
                                    ace2.SDDL = (member as ADForeignSecurityPrincipal).SDDL;
                                }
                                else
                                {
                                    // Members of any other type share the one SID_UNKNOWN key, so
                                    // only the first of them is kept.
                                    ace2.SDDL = SID_UNKNOWN;
                                }
                                // First entry wins. If a member appears under two ACEs, it keeps
                                // the mask of the ACE processed first, and the masks are not
                                // OR-ed.
                                if (!this._AccsessControlList.ContainsKey(ace2.SDDL))
                                {
                                    this._AccsessControlList.Add(ace2.SDDL, ace2);
                                }
                            }
                        }
                    }
                    // A principal already added as a member of an earlier group keeps that group's
                    // mask, so its own ACE here is ignored.
                    if (!this._AccsessControlList.ContainsKey(ace.SDDL))
                    {
                        this._AccsessControlList.Add(ace.SDDL, ace);
                    }
                }
                this._cachedACL = true;
            }
        }

        /// <summary>
        /// Checks if a user is authorized to use a certain printer.
        /// </summary>
        /// <param name="theSDDL">The SDDL of the user.</param>
        /// <param name="theMask">The bitmask</param>
        /// <returns>true if authorized</returns>
        public bool IsAuthorized(string theSDDL, PrinterAccessMask theMask)
        {
            bool isAuthorized = false;
            this.EvaluateAcl();
            // Everyone grants the right to any SID, including SIDs not in the list.
            if ((this._AccsessControlList.ContainsKey(SID_EVERYONE)) && !this._AccsessControlList[SID_EVERYONE].Denied && ((this._AccsessControlList[SID_EVERYONE].AccessMask & (int)theMask) == (int)theMask))
            {
                isAuthorized = true;
            }
            // Only the exact SID is looked up. Membership in groups is covered only because
            // EvaluateAcl expanded the groups' members earlier.
            if ((this._AccsessControlList.ContainsKey(theSDDL)) && !this._AccsessControlList[theSDDL].Denied && ((this._AccsessControlList[theSDDL].AccessMask & (int)theMask) == (int)theMask))
            {
                isAuthorized = true;
            }
            // A deny entry for the SID or for Everyone that covers any requested right overrides a grant.
            if ((this._AccsessControlList.ContainsKey(theSDDL)) && this._AccsessControlList[theSDDL].Denied && ((this._AccsessControlList[theSDDL].AccessMask & (int)theMask) != 0))
            {
                isAuthorized = false;
            }
            if ((this._AccsessControlList.ContainsKey(SID_EVERYONE)) && this._AccsessControlList[SID_EVERYONE].Denied && ((this._AccsessControlList[SID_EVERYONE].AccessMask & (int)theMask) != 0))
            {
                isAuthorized = false;
            }
            return isAuthorized;
        }

        /// <summary>
        /// Gets the access list.
        /// </summary>
        /// <param name="theMask">The mask.</param>
        /// <returns>
        /// The access/security list as pair of SDDL and object as dictionary
        /// </returns>
        public Dictionary<string, ADObject> GetAccessList(PrinterAccessMask theMask)
        {
            Dictionary<string, ADObject> accessList = new Dictionary<string, ADObject>();
            this.EvaluateAcl();
            foreach (Ace ace in this._AccsessControlList.Values)
            {
                if (!ace.Denied && ((ace.AccessMask & (int)theMask) == (int)theMask))
                {
                    // Keys come from the cached dictionary, so Add cannot meet a duplicate here.
                    accessList.Add(ace.SDDL, ace.Object);
                }
            }
            return accessList;
        }

        /// <summary>
        /// We need this structure to save some data about a certain ACE in the dacls.
        /// Since we don't need the structures attributes somewhere else we get the result structure down here - below the code.
        /// </summary>
        private struct Ace
        {
            public string SDDL;
            public int AccessMask;
            public ADObject Object;
            public bool Denied;
        }
    }
}
