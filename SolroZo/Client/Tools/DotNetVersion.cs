using Microsoft.Win32;

namespace Ralvorix.Echo.Client.Tools
{
    public static class DotNetVersion
    {
        /// <summary>
        /// .NET Framework 4.6.1 sets Release 394254 (394271 on other Windows builds) under the v4 Full
        /// setup key; off Windows there is no .NET Framework.
        /// </summary>
        public static bool IsVersion461Installed()
        {
            if (!System.OperatingSystem.IsWindows())
                return false;
            var release = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", null);
            return release is int value && value >= 394254;
        }
    }
}
