// Stands in for Active Directory (no domain controller here): System.DirectoryServices.ActiveDirectory,
// the current domain and its trusts, from the directory file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace System.DirectoryServices.ActiveDirectory
{
    public enum TrustDirection
    {
        Inbound = 1,
        Outbound = 2,
        Bidirectional = 3
    }

    public class Domain
    {
        private readonly DirectoryNode mNode;

        private Domain(DirectoryNode node)
        {
            mNode = node;
        }

        public string Name { get { return (string)mNode.Attributes["dnsName"][0]; } }

        /// <summary>
        /// The domain of the account that runs the program: the one that holds a user with its
        /// name. A local account belongs to no domain.
        /// </summary>
        public static Domain GetCurrentDomain()
        {
            DirectoryNode domain = DirectoryData.Current.Domains.FirstOrDefault(d => d.Subtree().Any(n => n.SchemaClass == "user"
                && n.GetValues("sAMAccountName").Any(v => string.Equals((string)v, Environment.UserName, StringComparison.OrdinalIgnoreCase))));
            if (domain == null) throw new InvalidOperationException("Current security context is not associated with an Active Directory domain or forest.");
            return new Domain(domain);
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry("LDAP://" + Name);
        }

        public TrustRelationshipInformationCollection GetAllTrustRelationships()
        {
            return new TrustRelationshipInformationCollection(mNode.Trusts.Select(t => new TrustRelationshipInformation(t)));
        }
    }

    public class TrustRelationshipInformation
    {
        internal TrustRelationshipInformation(XElement trust)
        {
            TargetName = (string)trust.Attribute("name");
            TrustDirection = (TrustDirection)Enum.Parse(typeof(TrustDirection), (string)trust.Attribute("direction"));
        }

        public string TargetName { get; private set; }

        public TrustDirection TrustDirection { get; private set; }
    }

    public class TrustRelationshipInformationCollection : ReadOnlyCollectionBase
    {
        internal TrustRelationshipInformationCollection(IEnumerable<TrustRelationshipInformation> trusts)
        {
            InnerList.AddRange(trusts.ToList());
        }
    }
}
