using System;
using System.Runtime.InteropServices;

namespace Ralvorix.Echo.Client.Tools
{
    /// <summary>
    /// The netapi32 calls of the Windows scan (Windows only: elsewhere the library does not load and
    /// the call throws DllNotFoundException).
    /// </summary>
    public static class Winapi
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WKSTA_INFO_100
        {
            public int platform_id;
            public string computername;
            public string langroup;
            public int ver_major;
            public int ver_minor;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetWkstaGetInfo(string serverName, int level, ref IntPtr bufPtr);

        [DllImport("netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// The domain or workgroup this computer belongs to (NetWkstaGetInfo level 100), or empty.
        /// </summary>
        public static string GetCurrentNetBiosDomainAPI()
        {
            var bufPtr = IntPtr.Zero;
            try
            {
                if (NetWkstaGetInfo(null, 100, ref bufPtr) != 0)
                    return string.Empty;
                return Marshal.PtrToStructure<WKSTA_INFO_100>(bufPtr).langroup;
            }
            finally
            {
                if (bufPtr != IntPtr.Zero)
                    NetApiBufferFree(bufPtr);
            }
        }
    }
}
