using System.Management;

namespace PrineMex.Utilities.Wmi
{
    public static partial class WmiUtils
    {
        // The registry reads of any hive (a RegHive: its numbers are the WMI hive handles), in the 64-bit view when asked.

        /// <summary>
        /// The value hive\path\valueName (the key's default value when valueName is empty): a DWORD as uint, else the
        /// string; null when there is no such value.
        /// </summary>
        public static object GetRegistryValueWithWmi(string path, string valueName, ManagementScope scope, ConnectionOptions connectionOptions, Enum hive, bool use64Bit)
        {
            using var registry = GetRegistryProvider(scope, connectionOptions);
            foreach (var (method, field) in new[] { ("GetDWORDValue", "uValue"), ("GetStringValue", "sValue") })
            {
                using var output = InvokeRegistryMethod(registry, method, hive, path, use64Bit, valueName);
                if (output != null && Convert.ToUInt32(output["ReturnValue"]) == 0)
                    return output[field];
            }

            return null;
        }

        /// <summary>
        /// The names of the values of hive\path; null when the key can't be read.
        /// </summary>
        public static List<string> GetRegistryValuesWithWmi(string path, ManagementScope scope, ConnectionOptions connectionOptions, Enum hive, bool use64Bit)
        {
            return EnumerateRegistry(scope, connectionOptions, "EnumValues", hive, path, use64Bit);
        }

        /// <summary>
        /// The names of the subkeys of hive\path; null when the key can't be read.
        /// </summary>
        public static List<string> GetRegistryKeysWithWmi(string path, ManagementScope scope, ConnectionOptions connectionOptions, Enum hive, bool use64Bit)
        {
            return EnumerateRegistry(scope, connectionOptions, "EnumKey", hive, path, use64Bit);
        }

        private static List<string> EnumerateRegistry(ManagementScope scope, ConnectionOptions connectionOptions, string method, Enum hive, string path, bool use64Bit)
        {
            using var registry = GetRegistryProvider(scope, connectionOptions);
            using var output = InvokeRegistryMethod(registry, method, hive, path, use64Bit);
            return output != null && Convert.ToUInt32(output["ReturnValue"]) == 0 ? new List<string>((string[])output["sNames"] ?? Array.Empty<string>()) : null;
        }

        private static ManagementBaseObject InvokeRegistryMethod(ManagementClass registry, string method, Enum hive, string path, bool use64Bit, string valueName = null)
        {
            var input = registry.GetMethodParameters(method);
            input["hDefKey"] = Convert.ToUInt32(hive);
            input["sSubKeyName"] = path;
            if (valueName != null)
                input["sValueName"] = valueName;

            var options = new InvokeMethodOptions();
            if (use64Bit)
            {
                options.Context.Add("__ProviderArchitecture", 64);
                options.Context.Add("__RequiredArchitecture", true);
            }

            return registry.InvokeMethod(method, input, options);
        }
    }
}
