// Stand-in for WMI (System.Management), a Windows host that Mono does not implement. It answers the
// one query that GetActiveDirectoryInfo makes: Win32_ComputerSystem, whose UserName is DOMAIN\user
// of the logged-on user, from USERDOMAIN and USERNAME as Windows sets them, else from Environment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(string name, object value)
        {
            _properties[name] = value;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!_properties.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found");
                return value;
            }
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> _objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator() { return _objects.GetEnumerator(); }
    }

    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        /// <summary>
        /// Runs a "SELECT ... FROM class" query. This host knows Win32_ComputerSystem; any other class
        /// gives no objects, and text that is not such a query is refused as WMI refuses it.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match query = Regex.Match(_query, @"^\s*SELECT\s+.+?\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
                throw new ManagementException("Invalid query");
            var objects = new List<ManagementBaseObject>();
            if (string.Equals(query.Groups[1].Value, "Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase))
            {
                string domain = Environment.GetEnvironmentVariable("USERDOMAIN") ?? Environment.UserDomainName;
                string user = Environment.GetEnvironmentVariable("USERNAME") ?? Environment.UserName;
                objects.Add(new ManagementBaseObject("UserName", domain + "\\" + user));
            }
            return new ManagementObjectCollection(objects);
        }
    }
}
