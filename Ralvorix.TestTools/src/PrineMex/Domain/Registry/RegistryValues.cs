using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Registry
{
    /// <summary>A registry value: its hive, key and value name.</summary>
    public class RegistryValue
    {
        public RegistryValue(RegHive regHive, string key, string value)
        {
            RegHive = regHive;
            Key = key;
            Value = value;
        }

        public RegHive RegHive { get; }
        public string Key { get; }
        public string Value { get; }
    }

    /// <summary>
    /// Where Windows keeps the values that tell its folder and release; the 32-bit forms are the WOW6432Node view
    /// that 32-bit programs read.
    /// </summary>
    public static class RegistryValues
    {
        private const string CurrentVersion = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string CurrentVersion32 = @"SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion";

        public static RegistryValue WinDir { get; } = new RegistryValue(RegHive.HKEY_LOCAL_MACHINE,
            @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment", "windir");

        public static RegistryValue SystemRoot { get; } = new RegistryValue(RegHive.HKEY_LOCAL_MACHINE, CurrentVersion, "SystemRoot");

        public static RegistryValue ReleaseId(bool is32Bit) => Current(is32Bit, "ReleaseId");

        public static RegistryValue Ubr(bool is32Bit) => Current(is32Bit, "UBR");

        public static RegistryValue DisplayVersion(bool is32Bit) => Current(is32Bit, "DisplayVersion");

        private static RegistryValue Current(bool is32Bit, string value) =>
            new RegistryValue(RegHive.HKEY_LOCAL_MACHINE, is32Bit ? CurrentVersion32 : CurrentVersion, value);
    }
}
