/*
 * Removes uninstall registry entries left by other DalteLor versions and keeps the entry for the
 * given version. It deletes each LocalMachine Wow6432Node uninstall subkey whose name starts with
 * DalteLor but differs from the current name, and it cleans the plain uninstall key the same way
 * only as a fallback.
 */
using System;
using Microsoft.Win32;

namespace Ralvorix.Echo.Client.WindowsService
{
    public static class RegCleaner
    {
        public static void CleanUpOldDalteLorInstallersInRegistry(string dalteLorVersion)
        {
            // The installers' entries are in the Windows registry, which .NET has on Windows only.
            if (string.IsNullOrEmpty(dalteLorVersion) || !OperatingSystem.IsWindows()) return;

            bool installerFound = false;

            string currentAgentNameInRegistry = "DalteLor " + dalteLorVersion;
            string uninstallerKeyName32Bit = @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
            string uninstallerKeyName64Bit = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

            // The key is opened writable because the deletes below need it; a missing key gives
            // null and this block is skipped.
            using (var subKey = Registry.LocalMachine.OpenSubKey(uninstallerKeyName32Bit, true))
            {
                if (subKey != null)
                {
                    foreach (var uninstallerName in subKey.GetSubKeyNames())
                    {
                        if (uninstallerName.StartsWith("DalteLor"))
                        {
                            // The flag is set even for the current version's own entry, so finding
                            // only that entry still skips the fallback search.
                            installerFound = true;

                            if (uninstallerName != currentAgentNameInRegistry)
                            {
                                // Passing false means no exception is thrown if the subkey is
                                // already gone.
                                subKey.DeleteSubKeyTree(uninstallerName, false);
                            }
                        }
                    }
                }
            }


            // The 64-bit key is only searched when no DalteLor entry was found under Wow6432Node.
            if (!installerFound)
            {
                using (var subKey = Registry.LocalMachine.OpenSubKey(uninstallerKeyName64Bit, true))
                {
                    foreach (var uninstallerName in subKey.GetSubKeyNames())
                    {
                        if (uninstallerName.StartsWith("DalteLor") && uninstallerName != currentAgentNameInRegistry)
                        {
                            subKey.DeleteSubKeyTree(uninstallerName, false);
                        }
                    }
                }
            }
        }
    }
}
