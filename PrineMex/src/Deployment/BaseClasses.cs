using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using PrineMex.BL;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// The registry hives as StdRegProv's hDefKey takes them.
    /// </summary>
    public static class RegHive
    {
        public const uint HKEY_CLASSES_ROOT = 0x80000000;
        public const uint HKEY_CURRENT_USER = 0x80000001;
        public const uint HKEY_LOCAL_MACHINE = 0x80000002;
        public const uint HKEY_USERS = 0x80000003;
        public const uint HKEY_CURRENT_CONFIG = 0x80000005;
    }

    /// <summary>
    /// Runs the calling thread under a deployment credential, so that the remote task scheduler and registry of the
    /// asset are opened as that user. Windows only: elsewhere no logon can be made and Impersonate gives null, which
    /// the deployers report as an impersonation error.
    /// </summary>
    public static class Token
    {
        private const int Logon32LogonNewCredentials = 9;
        private const int Logon32ProviderWinnt50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ImpersonateLoggedOnUser(IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true, EntryPoint = "RevertToSelf")]
        private static extern bool NativeRevertToSelf();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The impersonation of userName ("DOMAIN\user", "user@domain" or a local user of the asset); disposing it
        /// reverts the thread. Null when the logon or the impersonation fails.
        /// </summary>
        public static IDisposable Impersonate(IScanningAsset asset, string userName, SecureString password)
        {
            if (!OperatingSystem.IsWindows() || string.IsNullOrWhiteSpace(userName))
                return null;

            var domain = asset?.AssetName ?? ".";
            var user = userName;
            var slash = userName.IndexOf('\\');
            if (slash >= 0)
            {
                domain = userName.Substring(0, slash);
                user = userName.Substring(slash + 1);
            }
            else if (userName.Contains('@'))
                domain = null;

            if (!LogonUser(user, domain, MyStrings.SecureStringToString(password), Logon32LogonNewCredentials, Logon32ProviderWinnt50, out var token))
            {
                Logger.Info(asset, null, $"Could not log on as {userName}: error {Marshal.GetLastWin32Error()}");
                return null;
            }

            if (!ImpersonateLoggedOnUser(token))
            {
                CloseHandle(token);
                return null;
            }

            return new Context(token);
        }

        public static void RevertToSelf()
        {
            if (OperatingSystem.IsWindows())
                NativeRevertToSelf();
        }

        private sealed class Context : IDisposable
        {
            private IntPtr _token;

            public Context(IntPtr token) => _token = token;

            public void Dispose()
            {
                if (_token == IntPtr.Zero)
                    return;
                NativeRevertToSelf();
                CloseHandle(_token);
                _token = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// The package options a deployment ends with: Rescan queues the asset for a rescan by its scan server
    /// (tsysscanqueue, type 1 as the console's rescan queues it) and a ShutDown option is handed to the asset's
    /// Win32_OperatingSystem.Win32Shutdown as its flags. A failure is told in the log's message as a "Server Error".
    /// </summary>
    public static class Deploy
    {
        private const int RescanQueueType = 1;

        public static void DeploymentOptions(DeploymentPackage deploymentPackage, DeploymentLogging deploymentLogging, IDB db, IScanConfig scanConfig)
        {
            var asset = deploymentPackage.ThisScanningAsset;
            if (deploymentPackage.Rescan)
            {
                try
                {
                    db.ExecuteNonQuery("INSERT INTO tsysscanqueue (Scantarget, Type, Servername) VALUES (@Scantarget, @Type, @Servername)",
                        db.NewDBParameter("@Scantarget", asset.AssetIdNumeric),
                        db.NewDBParameter("@Type", RescanQueueType),
                        db.NewDBParameter("@Servername", scanConfig.ThisServer));
                }
                catch (Exception e)
                {
                    deploymentLogging.Errormessage += "Server Error: could not queue the rescan. " + e.Message;
                    Logger.Info(asset, e, "Deployment: could not queue the rescan");
                }
            }

            if (deploymentPackage.ShutDown == 0)
                return;

            try
            {
                var scope = new ManagementScope(@"\\" + asset.ScanDestination + @"\root\cimv2", asset.WmiInfo.Options);
                scope.Connect();
                using var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Win32_OperatingSystem"));
                foreach (ManagementObject os in searcher.Get())
                    using (os)
                        os.InvokeMethod("Win32Shutdown", new object[] { deploymentPackage.ShutDown, 0 });
            }
            catch (Exception e)
            {
                deploymentLogging.Errormessage += "Server Error: could not shut down or restart the asset. " + e.Message;
                Logger.Info(asset, e, "Deployment: could not shut down or restart the asset");
            }
        }
    }
}
