using System;
using System.Runtime.InteropServices;

namespace LS
{
    /// <summary>Whether this machine is joined to a Windows domain, and that domain's NetBIOS name (NetGetJoinInformation).</summary>
    public static class NetUtil
    {
        private const int NetSetupDomainName = 3;

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetGetJoinInformation(string server, out IntPtr nameBuffer, out int joinStatus);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        public static bool IsInDomain()
        {
            return GetJoinInformation(out _) == NetSetupDomainName;
        }

        /// <summary>The NetBIOS name of the machine's domain; empty when it is in none.</summary>
        public static string GetMachineNetBiosDomain()
        {
            return GetJoinInformation(out string name) == NetSetupDomainName ? name : "";
        }

        /// <summary>The join status (0 where it can't be read, as on hosts without netapi32).</summary>
        private static int GetJoinInformation(out string name)
        {
            name = "";
            try
            {
                if (NetGetJoinInformation(null, out IntPtr buffer, out int status) != 0)
                    return 0;
                name = Marshal.PtrToStringUni(buffer) ?? "";
                NetApiBufferFree(buffer);
                return status;
            }
            catch (DllNotFoundException)
            {
                return 0;
            }
            catch (EntryPointNotFoundException)
            {
                return 0;
            }
        }
    }
}
