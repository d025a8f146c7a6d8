using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;

namespace Rebex
{
    internal static partial class DnsHelper
    {
        [SecuritySafeCritical]
        public static string[] GetDnsServers()
        {
            if (PlatformHelper.IsNonWindows)
            {
                throw new NotSupportedException("This method is not supported on this platform.");
            }
            // The first call passes no buffer, only to learn the required size. A size of 0 is
            // treated as failure.
            int size = 0;
            int result = IpHelperApi.GetNetworkParams(IntPtr.Zero, ref size);
            if (size == 0)
            {
                throw new Exception("Unable to determine DNS servers.");
            }
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                if (IpHelperApi.GetNetworkParams(buffer, ref size) != 0)
                {
                    throw new Exception("Unable to determine DNS servers.");
                }
                List<string> servers = new List<string>();
                // The first entry sits 264 bytes plus one pointer into the block: 268 on 32-bit,
                // 272 on 64-bit.
                IntPtr entry = new IntPtr(buffer.ToInt64() + 128L + 4L + 128L + 4L + IntPtr.Size);
                // Each entry begins with a pointer to the next, and the address text follows one
                // pointer later. A zero next pointer ends the list.
                while (entry != IntPtr.Zero)
                {
                    string address = UnmanagedMemory.ReadAnsiString(new IntPtr(entry.ToInt64() + IntPtr.Size));
                    entry = UnmanagedMemory.ReadIntPtr(entry, 0);
                    servers.Add(address);
                }
                return servers.ToArray();
            }
            finally
            {
                // Freed in finally so the throw paths do not leak the buffer.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
