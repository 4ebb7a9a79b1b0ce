// Stand-in for WMI (System.Management) off Windows, where Mono's own assembly throws
// NotImplementedException. Only what IxveTec's WmiQuery calls: WQL
// "SELECT * | prop, ... FROM class [WHERE prop = 'value']" answered from this machine's live
// state for Win32_OperatingSystem, Win32_Process and Win32_NetworkAdapterConfiguration.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public enum ImpersonationLevel { Default, Anonymous, Identify, Impersonate, Delegate }

    public class ManagementException : Exception
    {
        public ManagementException(string Message) : base(Message) { }
    }

    public class ConnectionOptions
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public ImpersonationLevel Impersonation { get; set; }
    }

    public class ManagementScope
    {
        private readonly string mPath;

        public ManagementScope(string Path, ConnectionOptions Options)
        {
            // The options are dropped, so credentials play no part in Connect, unlike
            // System.Management, which passes them when connecting.
            mPath = Path;
        }

        /// <summary>
        /// Succeeds for \\NAME\root\cimv2 where NAME is this machine, and fails as an unreachable
        /// host does elsewhere.
        /// </summary>
        public void Connect()
        {
            Match m = Regex.Match(mPath, @"^\\\\([^\\]+)\\root\\cimv2$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new ManagementException("Invalid namespace");
            }
            IPAddress[] Local = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(u => u.Address).ToArray();
            IPAddress[] Host;
            try
            {
                Host = Dns.GetHostAddresses(m.Groups[1].Value);
            }
            catch (Exception)
            {
                Host = new IPAddress[0];
            }
            if (!Host.Any(a => IPAddress.IsLoopback(a) || Local.Contains(a)))
            {
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
            }
        }
    }

    public class ObjectQuery
    {
        public string QueryString { get; private set; }

        public ObjectQuery(string Query)
        {
            QueryString = Query;
        }
    }

    public class PropertyData
    {
        public string Name { get; private set; }
        public object Value { get; private set; }
        public bool IsArray { get { return Value is Array; } }

        public PropertyData(string Name, object Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
    }

    /// <summary>
    /// A plain list indexed by position, unlike the library's collection, which is looked up by
    /// property name.
    /// </summary>
    public class PropertyDataCollection : List<PropertyData> { }

    public class ManagementObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> mObjects;

        internal ManagementObjectCollection(List<ManagementObject> Objects)
        {
            mObjects = Objects;
        }

        public int Count { get { return mObjects.Count; } }
        public IEnumerator GetEnumerator() { return mObjects.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly ObjectQuery mQuery;

        public ManagementObjectSearcher(ManagementScope Scope, ObjectQuery Query)
        {
            // The scope is ignored and Get never connects it, unlike System.Management, whose
            // searcher connects an unconnected scope itself; here a host is checked only when the
            // caller runs Connect.
            mQuery = Query;
        }

        /// <summary>
        /// Does nothing, where the library releases the WMI objects it holds.
        /// </summary>
        public void Dispose() { }

        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(mQuery.QueryString,
                @"^\s*SELECT\s+(\*|\w+(?:\s*,\s*\w+)*)\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*'([^']*)')?\s*$",
                RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new ManagementException("Invalid query");
            }
            List<Dictionary<string, object>> Rows = Instances(m.Groups[2].Value);
            string[] Names = m.Groups[1].Value == "*" ? Rows.Count == 0 ? new string[0] : Rows[0].Keys.ToArray()
                : m.Groups[1].Value.Split(',').Select(s => s.Trim()).ToArray();
            List<ManagementObject> Objects = new List<ManagementObject>();
            foreach (Dictionary<string, object> Row in Rows)
            {
                if (m.Groups[3].Success && !string.Equals(Convert.ToString(Find(Row, m.Groups[3].Value).Value), m.Groups[4].Value, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                ManagementObject Object = new ManagementObject();
                foreach (string Name in Names)
                {
                    KeyValuePair<string, object> Pair = Find(Row, Name);
                    Object.Properties.Add(new PropertyData(Pair.Key, Pair.Value));
                }
                Objects.Add(Object);
            }
            return new ManagementObjectCollection(Objects);
        }

        private static KeyValuePair<string, object> Find(Dictionary<string, object> Row, string Name)
        {
            foreach (KeyValuePair<string, object> Pair in Row)
            {
                if (Pair.Key.Equals(Name, StringComparison.OrdinalIgnoreCase))
                {
                    return Pair;
                }
            }
            throw new ManagementException("Invalid query");
        }

        /// <summary>
        /// This machine's instances of a class, read now.
        /// </summary>
        private static List<Dictionary<string, object>> Instances(string ClassName)
        {
            List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
            switch (ClassName.ToLowerInvariant())
            {
                case "win32_operatingsystem":
                    Rows.Add(new Dictionary<string, object> {
                        { "Caption", Environment.OSVersion.VersionString },
                        { "Version", Environment.OSVersion.Version.ToString() },
                        { "CSName", Environment.MachineName },
                        { "NumberOfProcesses", Process.GetProcesses().Length } });
                    break;
                case "win32_process":
                    foreach (Process p in Process.GetProcesses())
                    {
                        Rows.Add(new Dictionary<string, object> { { "Name", p.ProcessName }, { "ProcessId", p.Id } });
                    }
                    break;
                case "win32_networkadapterconfiguration":
                    foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        Rows.Add(new Dictionary<string, object> { { "Description", n.Description },
                            { "IPAddress", n.GetIPProperties().UnicastAddresses.Select(u => u.Address.ToString()).ToArray() } });
                    }
                    break;
                default:
                    throw new ManagementException("Invalid class");
            }
            return Rows;
        }
    }
}
