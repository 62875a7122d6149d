// Stands in for WMI (System.Management is not implemented in Mono): connections to a machine of the
// data file, WQL queries and their results.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace System.Management
{
    public enum ImpersonationLevel
    {
        Impersonate = 3
    }

    public class ConnectionOptions
    {
        public ImpersonationLevel Impersonation { get; set; }

        public string Authority { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public SecureString SecurePassword { get; set; }
    }

    public class ManagementPath
    {
        public ManagementPath()
        {
        }

        /// <summary>
        /// A class path such as Win32_Printer.
        /// </summary>
        public ManagementPath(string path)
        {
            // The whole string is kept as the class name, not split into server, namespace and
            // class as the real ManagementPath does.
            ClassName = path;
        }

        internal string ClassName { get; private set; }

        public string Server { get; set; }

        public string NamespacePath { get; set; }
    }

    public class ManagementScope
    {
        /// <summary>
        /// This machine (\\.\root\cimv2).
        /// </summary>
        public ManagementScope() : this(new ManagementPath { Server = "." }, new ConnectionOptions())
        {
        }

        public ManagementScope(ManagementPath path, ConnectionOptions options)
        {
            Path = path;
            Options = options;
        }

        public ManagementPath Path { get; private set; }

        public ConnectionOptions Options { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Fails as WMI does when the machine cannot be reached: no machine of that name is in the
        /// data file.
        /// </summary>
        public void Connect()
        {
            // Options and Path.NamespacePath are not used, so a wrong user name or password never
            // fails here, unlike WMI, which checks the credentials when connecting.
            if (WmiData.Machine(Path.Server) == null)
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
            IsConnected = true;
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery()
        {
        }

        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; set; }
    }

    public class SelectQuery : ObjectQuery
    {
        public SelectQuery()
        {
        }

        public SelectQuery(string queryOrClassName) : base(queryOrClassName)
        {
        }
    }

    public class EnumerationOptions
    {
        public bool ReturnImmediately { get; set; }

        public bool Rewindable { get; set; }
    }

    public class ManagementObjectSearcher
    {
        private readonly ManagementScope mScope;

        private readonly ObjectQuery mQuery;

        public ManagementObjectSearcher(string queryString) : this(new ManagementScope(), new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            mScope = scope;
            mQuery = query;
            Options = new EnumerationOptions();
        }

        public EnumerationOptions Options { get; set; }

        /// <summary>
        /// Runs the query, connecting the scope first as WMI does.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            if (!mScope.IsConnected)
                mScope.Connect();
            return new ManagementObjectCollection(WmiData.Query(mScope, mQuery.QueryString));
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> mObjects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            mObjects = objects;
        }

        public int Count { get { return mObjects.Count; } }

        public IEnumerator GetEnumerator()
        {
            return mObjects.GetEnumerator();
        }
    }
}
