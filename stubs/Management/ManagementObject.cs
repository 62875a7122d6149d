// Stands in for WMI (System.Management is not implemented in Mono): WMI objects, their properties
// and their methods, which WmiData carries out on the data file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ObjectGetOptions
    {
    }

    public class InvokeMethodOptions
    {
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> mProperties = new List<PropertyData>();

        /// <summary>
        /// True for an instance read whole (SELECT *): a property that the data does not give is
        /// null, as a property without value is in WMI. Otherwise (a select list, method
        /// parameters) only the properties held can be read.
        /// </summary>
        internal bool AllProperties;

        /// <summary>
        /// Property names are not case-sensitive in WMI.
        /// </summary>
        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData property = mProperties.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
                if (property == null && !AllProperties)
                    throw new ManagementException("Not found");
                return property ?? new PropertyData(propertyName, null);
            }
        }

        internal void Add(string name, object value)
        {
            mProperties.Add(new PropertyData(name, value));
        }

        public IEnumerator GetEnumerator()
        {
            return mProperties.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        private readonly PropertyDataCollection mProperties = new PropertyDataCollection();

        internal ManagementBaseObject(string className)
        {
            ClassName = className;
        }

        internal string ClassName { get; private set; }

        public PropertyDataCollection Properties { get { return mProperties; } }

        public object this[string propertyName]
        {
            get { return mProperties[propertyName].Value; }
            set { mProperties[propertyName].Value = value; }
        }

        public object GetPropertyValue(string propertyName)
        {
            return this[propertyName];
        }

        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            this[propertyName] = propertyValue;
        }
    }

    /// <summary>
    /// An instance of a class on a machine of the data file (Key names it there), or a class itself
    /// (Key null).
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(ManagementScope scope, string className, string key) : base(className)
        {
            Scope = scope;
            Key = key;
        }

        internal string Key { get; set; }

        public ManagementScope Scope { get; private set; }

        /// <summary>
        /// Reads the instance's properties again from the data file.
        /// </summary>
        public void Get()
        {
            if (Key != null)
                WmiData.Read(this);
        }

        public void Delete()
        {
            WmiData.Delete(this);
        }

        /// <summary>
        /// The method's in-parameters, empty, or null for a method without any.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            string[] names;
            if (!WmiData.InParameters.TryGetValue(methodName, out names))
                return null;
            ManagementBaseObject parameters = new ManagementBaseObject("__PARAMETERS");
            foreach (string name in names)
                parameters.Properties.Add(name, null);
            return parameters;
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return WmiData.Invoke(this, methodName, inParameters);
        }

        /// <summary>
        /// The in-parameters come from args in their order, the out-parameters are written to
        /// args after them, and the method's return value is returned.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            ManagementBaseObject inParameters = GetMethodParameters(methodName);
            int index = 0;
            if (inParameters != null)
                foreach (PropertyData parameter in inParameters.Properties)
                    parameter.Value = args != null && index < args.Length ? args[index++] : null;
            ManagementBaseObject outParameters = InvokeMethod(methodName, inParameters, null);
            foreach (PropertyData parameter in outParameters.Properties)
                if (parameter.Name != "ReturnValue" && args != null && index < args.Length)
                    args[index++] = parameter.Value;
            return outParameters["ReturnValue"];
        }
    }

    public class ManagementClass : ManagementObject
    {
        /// <summary>
        /// A class of this machine.
        /// </summary>
        public ManagementClass(string path) : this(new ManagementScope(), new ManagementPath(path), null)
        {
        }

        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options) : base(scope, path.ClassName, null)
        {
        }
    }
}
