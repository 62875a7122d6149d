/*
 * Wraps a directory entry as a foreign security principal object, recording its SID in string form
 * and whether it has children. The constructor reads the first value of the property named by
 * AD_PROP_OBJECT_SID and parses it as a binary SID. It then stores the string form in SDDL.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using System.Security.Principal;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    public class ADForeignSecurityPrincipal : ADObject, ISid
    {
        public ADForeignSecurityPrincipal(DirectoryEntry theEntry) : base(theEntry.Path, theEntry.Name, ADCategory.ForeignSecurityPrincipal)
        {
            if (theEntry.Properties[AD_PROP_OBJECT_SID] != null)
            {
                System.Collections.IEnumerator enumer = theEntry.Properties[AD_PROP_OBJECT_SID].GetEnumerator();
                if (enumer != null && enumer.MoveNext())
                {
                    byte[] curr1 = enumer.Current as byte[];
                    // Only the first property value is parsed, starting at offset 0; Value gives
                    // the SID's string form.
                    SecurityIdentifier sid = new SecurityIdentifier(curr1, 0);
                    if (sid != null)
                    {
                        SDDL = sid.Value;
                    }
                }
            }

            // Check to see if the entry has any children
            if (theEntry.Children != null)
            {
                System.Collections.IEnumerator myChildEnum = theEntry.Children.GetEnumerator();
                // One MoveNext is enough to know a child exists, so the remaining children are not
                // enumerated.
                if (myChildEnum != null && myChildEnum.MoveNext())
                {
                    HasChildren = true;
                }
            }
        }

        /// <summary>
        /// Holds the string SID, not a security descriptor, and stays null when the entry has no
        /// SID value.
        /// </summary>
        private string mSDDL;
        public string SDDL
        {
            get { return mSDDL; }
            internal set
            {
                mSDDL = value;
            }
        }
    }
}
