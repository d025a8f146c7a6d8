using System.Management;
using EnumerationOptions = System.Management.EnumerationOptions;

namespace PrineMex.Utilities.Wmi
{
    /// <summary>
    /// WMI helpers over System.Management (they work on Windows only).
    /// </summary>
    public static partial class WmiUtils
    {
        private const uint HKEY_LOCAL_MACHINE = 0x80000002;

        /// <summary>
        /// A scope for the given namespace path on the machine of the existing scope, with the given
        /// credentials; connected unless asked not to.
        /// </summary>
        public static ManagementScope GetScope(string namespacePath, ManagementScope scope, ConnectionOptions connectionOptions, bool connect = true)
        {
            var server = string.IsNullOrEmpty(scope?.Path?.Server) ? "." : scope.Path.Server;
            var result = new ManagementScope($"\\\\{server}\\{namespacePath}", connectionOptions);
            if (connect)
                result.Connect();
            return result;
        }

        /// <summary>
        /// Runs a WQL query; with use64Bit the 64-bit provider is asked for (needed for
        /// 64-bit-only classes when called from a 32-bit process).
        /// </summary>
        public static ManagementObjectCollection GetObjectCollection(string query, ManagementScope scope, bool use64Bit = false)
        {
            // The searcher is left to the collection: the caller disposes the collection.
            var searcher = new ManagementObjectSearcher(scope, new ObjectQuery(query), CreateEnumerationOptions(use64Bit, true));
            return searcher.Get();
        }

        /// <summary>
        /// All instances of a class, read once (forward only) and copied into dictionaries.
        /// </summary>
        public static IEnumerable<WmiResultDictionary> GetForwardOnlyObjectCollection(string className, ManagementScope scope, bool use64Bit)
        {
            var options = CreateEnumerationOptions(use64Bit, false);
            using var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM " + className), options);
            using var collection = searcher.Get();
            foreach (ManagementBaseObject managementObject in collection)
            {
                using (managementObject)
                {
                    var result = new WmiResultDictionary();
                    foreach (var property in managementObject.Properties)
                        result[property.Name] = property.Value?.ToString();
                    yield return result;
                }
            }
        }

        public static IEnumerable<Dictionary<string, object>> ManagementObjectToDictionary(ManagementObjectCollection collection)
        {
            foreach (ManagementBaseObject managementObject in collection)
            {
                var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (var property in managementObject.Properties)
                    result[property.Name] = property.Value;
                yield return result;
            }
        }

        /// <summary>
        /// The property value as T; default(T) when the property is empty.
        /// </summary>
        public static T GetPropertyValue<T>(this ManagementBaseObject managementObject, string propertyName)
        {
            var value = managementObject[propertyName];
            if (value == null)
                return default(T);
            if (value is T typed)
                return typed;
            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        /// <summary>
        /// The names of the subkeys of HKLM\path on the scope's machine (StdRegProv.EnumKey); null
        /// when the key can't be read.
        /// </summary>
        public static string[] GetRegistryKeysWithWmi(string path, ManagementScope scope, ConnectionOptions connectionOptions)
        {
            using var registry = GetRegistryProvider(scope, connectionOptions);
            var input = registry.GetMethodParameters("EnumKey");
            input["hDefKey"] = HKEY_LOCAL_MACHINE;
            input["sSubKeyName"] = path;
            using var output = registry.InvokeMethod("EnumKey", input, null);
            return output != null && Convert.ToUInt32(output["ReturnValue"]) == 0 ? (string[])output["sNames"] ?? Array.Empty<string>() : null;
        }

        /// <summary>
        /// The value HKLM\path\valueName on the scope's machine: a DWORD as uint, else the string;
        /// null when there is no such value.
        /// </summary>
        public static object GetRegistryValueWithWmi(string path, string valueName, ManagementScope scope, ConnectionOptions connectionOptions)
        {
            using var registry = GetRegistryProvider(scope, connectionOptions);
            foreach (var (method, field) in new[] { ("GetDWORDValue", "uValue"), ("GetStringValue", "sValue") })
            {
                var input = registry.GetMethodParameters(method);
                input["hDefKey"] = HKEY_LOCAL_MACHINE;
                input["sSubKeyName"] = path;
                input["sValueName"] = valueName;
                using var output = registry.InvokeMethod(method, input, null);
                if (output != null && Convert.ToUInt32(output["ReturnValue"]) == 0)
                    return output[field];
            }

            return null;
        }

        private static ManagementClass GetRegistryProvider(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var registryScope = GetScope(@"root\default", scope, connectionOptions);
            return new ManagementClass(registryScope, new ManagementPath("StdRegProv"), null);
        }

        private static EnumerationOptions CreateEnumerationOptions(bool use64Bit, bool rewindable)
        {
            var options = new EnumerationOptions { Rewindable = rewindable, ReturnImmediately = true };
            if (use64Bit)
            {
                options.Context.Add("__ProviderArchitecture", 64);
                options.Context.Add("__RequiredArchitecture", true);
            }

            return options;
        }
    }
}
