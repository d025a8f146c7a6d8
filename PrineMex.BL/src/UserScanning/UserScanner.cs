using System.Collections.Generic;
using System.Management;
using Ralvorix.PowerShell;

namespace Ralvorix.Scanning.Windows.UserScanning
{
    /// <summary>The user a Windows machine reports as logged on.</summary>
    public sealed class UserLogon
    {
        public string User { get; set; }
    }

    /// <summary>
    /// Reads the logged-on user of a Windows machine from its computer system (Win32_ComputerSystem.UserName, as
    /// "DOMAIN\user") over WMI, trying each credential until one connects.
    /// </summary>
    public sealed class UserScanner
    {
        [SupportedOSPlatform("windows")]
        public UserLogon GetLastestUserLogon(string target, List<SecureCredentials> credentials)
        {
            foreach (var credential in credentials)
            {
                try
                {
                    var scope = new ManagementScope($@"\\{target}\root\cimv2", new ConnectionOptions { Username = credential.PlainUserName, SecurePassword = credential.Password });
                    scope.Connect();
                    using var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT UserName FROM Win32_ComputerSystem"));
                    foreach (ManagementObject system in searcher.Get())
                        using (system)
                            if (system["UserName"] is string user && !string.IsNullOrWhiteSpace(user))
                                return new UserLogon { User = user };
                    return null;
                }
                catch (ManagementException)
                {
                }
                catch (System.UnauthorizedAccessException)
                {
                }
            }
            return null;
        }
    }
}
