using Microsoft.Win32;
using LS.Controllers;

namespace LS.WS.Exclude
{
    /// <summary>
    /// Marks first-run steps as values of the installer's uninstall entry (the "Inno Setup
    /// CodeFile: ..." values the installer itself keeps there).
    /// </summary>
    public static class Tracker
    {
        private const string InstallerKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Ralvorix_is1";

        public static void SetValue(string name, string value)
        {
            RegistryController.Write32BitStringToRegistry(RegistryHive.LocalMachine, InstallerKey, name, value);
        }
    }
}
