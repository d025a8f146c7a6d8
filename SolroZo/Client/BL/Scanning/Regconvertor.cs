/*
 * Converts a registry root name such as HKEY_LOCAL_MACHINE into its numeric RegHive value, and
 * returns 0 for any name it does not recognize.
 */
namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class Regconvertor
    {
        public enum RegHive : uint
        {
            /// <summary>
            /// These values equal the Win32 predefined key handles starting at 0x80000000; for
            /// example, HKEY_LOCAL_MACHINE is 0x80000002.
            /// </summary>
            HKEY_CLASSES_ROOT = 2147483648u,
            HKEY_CURRENT_USER = 2147483649u,
            HKEY_LOCAL_MACHINE = 2147483650u,
            HKEY_USERS = 2147483651u,
            HKEY_CURRENT_CONFIG = 2147483653u
        }

        public static uint ConvertRoot(string rootvalue)
        {
            // Matching is exact and case-sensitive, so "HKLM", "hkey_users" or null all fall to
            // the default.
            switch (rootvalue)
            {
                case "HKEY_LOCAL_MACHINE":
                    return (uint)RegHive.HKEY_LOCAL_MACHINE;
                case "HKEY_CLASSES_ROOT":
                    return (uint)RegHive.HKEY_CLASSES_ROOT;
                case "HKEY_CURRENT_USER":
                    return (uint)RegHive.HKEY_CURRENT_USER;
                case "HKEY_USERS":
                    return (uint)RegHive.HKEY_USERS;
                case "HKEY_CURRENT_CONFIG":
                    return (uint)RegHive.HKEY_CURRENT_CONFIG;
                default:
                    // 0 matches no RegHive member, so callers can check for 0 to detect an unknown
                    // root.
                    return 0;
            }
        }
    }
}
