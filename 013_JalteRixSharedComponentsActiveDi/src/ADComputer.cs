using System.Collections.Generic;
using System.DirectoryServices;
using System.Security.Principal;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    /// <summary>
    /// Object for holding ADS computer information
    /// </summary>
    public class ADComputer : ADObject, ISid
    {
        private string _DNSHostName;
        private string _SDDL;

        public string DNSHostName
        {
            get { return _DNSHostName; }
            internal set { _DNSHostName = value; }
        }//end property DNSHostName

        /// <summary>
        /// Every AD User needs a unique SID, since the windows system does not distinguish between users by their name,
        /// but by their id. So Windows requires a unique id for every user in the frame of a machine (or a domain if the
        /// machine is configured as a domain member).
        /// </summary>
        public string SDDL
        {
            get { return _SDDL; }
            internal set { _SDDL = value; }
        }//end porperty SID

        /// <summary>
        /// The base constructor runs first with the Computer category, so Domain and the search
        /// helper are set before the computer-specific fields.
        /// </summary>
        public ADComputer(DirectoryEntry theEntry): base(theEntry.Path, theEntry.Name, ADCategory.Computer)
        {
            System.Collections.IEnumerator enumerator;

            if (theEntry.Children != null)
            {
                enumerator = theEntry.Children.GetEnumerator();

                if ((enumerator != null) && enumerator.MoveNext())
                {
                    HasChildren = true;
                }
            }

            /*
             * axe #4: We actually need to reload all those values ByTest. If the AD configuration is updated
             * dynamically or on-the-fly, the properties are not updated when browsing the Active Directory.
             * Enumerating the childrens forces the update of the DirectoryEntry but a minima.
             */
            string[] properties = { AD_PROP_DNS_HOST_NAME, AD_PROP_OBJECT_SID };
            // Only these two attributes are reloaded from the server into the cache.
            theEntry.RefreshCache(properties);

            if (theEntry.Properties[AD_PROP_DNS_HOST_NAME] != null)
            {
                enumerator = theEntry.Properties[AD_PROP_DNS_HOST_NAME].GetEnumerator();

                if ((enumerator != null) && enumerator.MoveNext())
                {
                    DNSHostName = enumerator.Current.ToString();
                }//end if enumerator not null
            }//end if has a DNSHostName

            if (theEntry.Properties[AD_PROP_OBJECT_SID] != null)
            {
                enumerator = theEntry.Properties[AD_PROP_OBJECT_SID].GetEnumerator();

                if ((enumerator != null) && enumerator.MoveNext())
                {
                    byte[] sidByte = enumerator.Current as byte[];
                    // objectSid is stored in binary form, which this constructor converts to its
                    // S-1-… string form; a non-byte value makes sidByte null and the constructor
                    // throw.
                    SecurityIdentifier sid = new SecurityIdentifier(sidByte, 0);

                    if (sid != null)
                    {
                        SDDL = sid.Value;
                    }

                }//end if enumerator not null
            }//end if has an objectSid
        }//end construct

        /// <summary>
        /// This exposes the protected base search publicly for computers, with the search root
        /// being this computer's path.
        /// </summary>
        public new Dictionary<string, ADPrintQueue> FindPrinters(string theSearch, ADSearchScope theScope)
        {
            return base.FindPrinters(theSearch, theScope);        
        }//end method FindPrinters
    }//end class ADComputer
}//end namespace JalteRix.SharedComponents.ActiveDirectory
