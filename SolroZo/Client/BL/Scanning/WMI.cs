using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.Tools;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// The agent's WMI reads (System.Management; Windows only: elsewhere each query throws
    /// PlatformNotSupportedException, which the scan sections catch and log).
    /// </summary>
    public static class WMI
    {
        private const string AdministratorsSid = "S-1-5-32-544";

        /// <summary>
        /// Runs the query in the scope; each object becomes a ScanCollection of its properties
        /// (name, value as text; a null value is written empty).
        /// </summary>
        public static List<ScanCollection> GetWMI(WindowsScan computerScan, Section section, string scope, string query)
        {
            if (computerScan != null && computerScan.ModeDebug)
                Log.Verbose($"WMI {section}: {query}");
            var result = new List<ScanCollection>();
            foreach (ManagementBaseObject item in Query(scope, query))
            {
                var collection = new ScanCollection();
                foreach (var property in item.Properties)
                    collection.Add(new ScanRecord { Key = property.Name, Value = property.Value?.ToString() ?? string.Empty });
                result.Add(collection);
            }
            return result;
        }

        /// <summary>
        /// Whether the query runs in the scope (the class and namespace exist).
        /// </summary>
        public static bool WMIQueryValid(string query, string scope)
        {
            try
            {
                Query(scope, query).Count();
                return true;
            }
            catch (Exception e)
            {
                Log.Verbose($"WMI query not valid ({scope}): {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// The members of the local groups (Win32_GroupUser); a member of the Administrators group
        /// (SID S-1-5-32-544) is flagged.
        /// </summary>
        public static List<UserInGroupInfo> GetTheUsersAndGroups(WindowsScan computerScan)
        {
            var adminGroups = Query(@"root\cimv2", "select Domain, Name from Win32_Group where SID = '" + AdministratorsSid + "'")
                .Select(g => g["Domain"] + "\\" + g["Name"]).ToList();
            var result = new List<UserInGroupInfo>();
            foreach (ManagementBaseObject link in Query(@"root\cimv2", "select GroupComponent, PartComponent from Win32_GroupUser"))
            {
                var group = new ManagementPath(link["GroupComponent"].ToString());
                var member = new ManagementPath(link["PartComponent"].ToString());
                var groupDomain = KeyOf(group, "Domain");
                var groupName = KeyOf(group, "Name");
                result.Add(new UserInGroupInfo
                {
                    GroupName = groupName,
                    IsAdminGroup = adminGroups.Contains(groupDomain + "\\" + groupName),
                    DomainName = KeyOf(member, "Domain"),
                    UserName = KeyOf(member, "Name"),
                    AccountType = member.ClassName
                });
            }
            return result;
        }

        /// <summary>
        /// The SQL Server instances the SQL WMI provider knows (root\Microsoft\SqlServer\ComputerManagementNN):
        /// the advanced properties of each database engine service.
        /// </summary>
        public static List<SqlServerInfo> GetSQLServerDatabases()
        {
            var result = new Dictionary<string, SqlServerInfo>();
            foreach (var ns in Query(@"root\Microsoft\SqlServer", "select Name from __NAMESPACE")
                         .Select(n => n["Name"].ToString()).Where(n => n.StartsWith("ComputerManagement")))
            {
                foreach (ManagementBaseObject property in Query(@"root\Microsoft\SqlServer\" + ns,
                             "select ServiceName, PropertyName, PropertyStrValue, PropertyNumValue from SqlServiceAdvancedProperty where SqlServiceType = 1"))
                {
                    var serviceName = property["ServiceName"].ToString();
                    if (!result.TryGetValue(serviceName, out var info))
                        result[serviceName] = info = new SqlServerInfo { ServiceName = serviceName };
                    var value = (property["PropertyStrValue"] ?? property["PropertyNumValue"])?.ToString();
                    switch (property["PropertyName"].ToString().ToUpperInvariant())
                    {
                        case "DATAPATH": info.DataPath = value; break;
                        case "FILEVERSION": info.FileVersion = value; break;
                        case "INSTALLPATH": info.InstallPath = value; break;
                        case "ISWOW64": info.isWow64 = value; break;
                        case "LANGUAGE": info.Language = value; break;
                        case "SKUNAME": info.SkuName = value; break;
                        case "SPLEVEL": info.SpLevel = value; break;
                        case "VERSION": info.Version = value; break;
                    }
                }
            }
            return result.Values.ToList();
        }

        /// <summary>
        /// The access entries of each share's security descriptor (Win32_LogicalShareSecuritySetting).
        /// </summary>
        public static List<SharePermissionInfo> GetSharePermissions()
        {
            const uint fullAccess = 0x1F01FF, readAccess = 0x1200A9, changeAccess = 0x1301BF;
            var result = new List<SharePermissionInfo>();
            using (var searcher = new ManagementObjectSearcher(@"root\cimv2", "select Name from Win32_LogicalShareSecuritySetting"))
            {
                foreach (ManagementObject share in searcher.Get())
                {
                    var info = new SharePermissionInfo();
                    var outParams = share.InvokeMethod("GetSecurityDescriptor", null, null);
                    var descriptor = (ManagementBaseObject)outParams["Descriptor"];
                    foreach (ManagementBaseObject ace in (ManagementBaseObject[])descriptor["DACL"] ?? Array.Empty<ManagementBaseObject>())
                    {
                        var trustee = (ManagementBaseObject)ace["Trustee"];
                        var mask = (uint)ace["AccessMask"];
                        info.Permissions.Add(new PermissionInfo
                        {
                            Name = share["Name"].ToString(),
                            Trustee = trustee["Domain"] + "\\" + trustee["Name"],
                            FullAccess = (mask & fullAccess) == fullAccess,
                            WriteAccess = (mask & changeAccess) == changeAccess,
                            ReadAccess = (mask & readAccess) == readAccess,
                            DenyAccess = ((uint)ace["AceType"] == 1).ToString()
                        });
                    }
                    result.Add(info);
                }
            }
            return result;
        }

        /// <summary>
        /// The devices on the USB controllers (Win32_USBControllerDevice's dependents).
        /// </summary>
        public static List<UsbDevice> GetUSBDevices()
        {
            var result = new List<UsbDevice>();
            foreach (ManagementBaseObject link in Query(@"root\cimv2", "select Dependent from Win32_USBControllerDevice"))
            {
                var deviceId = KeyOf(new ManagementPath(link["Dependent"].ToString()), "DeviceID");
                foreach (ManagementBaseObject device in Query(@"root\cimv2",
                             "select Name, DeviceID, Manufacturer from Win32_PnPEntity where DeviceID = '" + deviceId.Replace("\\", "\\\\").Replace("'", "\\'") + "'"))
                {
                    result.Add(new UsbDevice
                    {
                        DeviceKey = device["Name"]?.ToString(),
                        DeviceValue = device["DeviceID"]?.ToString(),
                        Manufacturer = device["Manufacturer"]?.ToString()
                    });
                }
            }
            return result;
        }

        private static IEnumerable<ManagementBaseObject> Query(string scope, string query)
        {
            using (var searcher = new ManagementObjectSearcher(scope, query))
            using (var results = searcher.Get())
                foreach (var item in results)
                    yield return item;
        }

        /// <summary>
        /// A key of a WMI object path, e.g. Name of Win32_Group.Domain="PC",Name="Users".
        /// </summary>
        private static string KeyOf(ManagementPath path, string key)
        {
            var relative = path.RelativePath;
            var start = relative.IndexOf(key + "=\"", StringComparison.Ordinal);
            if (start < 0)
                return string.Empty;
            start += key.Length + 2;
            var end = relative.IndexOf('"', start);
            return relative.Substring(start, end - start).Replace("\\\\", "\\");
        }
    }
}
