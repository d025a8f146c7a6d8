/*
 * Identifies the running operating system and maps it to one of the shared descriptors in
 * BuildInOs. The public entry point probes the runtime platform in a fixed order (macOS, then
 * Linux, then Windows), delegates to a per-platform helper, and otherwise keeps Unknown. The
 * Windows helper reads major and minor numbers from Environment.OSVersion. For the 6.x and 10.0
 * families, where client and server share numbers, it asks ntdll's RtlGetVersion for the product
 * type through a locally declared interop struct. The result is logged and written to the console
 * before being returned.
 */
using System;
using System.Runtime.InteropServices;
using Ralvorix.Echo.Client.Tools;

namespace Ralvorix.Echo.Client.BL.OsDetection
{
    public class OperatingSystemDetector
    {
        /// <summary>
        /// Gets the operating system version.
        /// </summary>
        ///
        /// <returns> the version. <see cref="OperatingSystemVersion"/></returns>
        public OperatingSystemVersion GetOperatingSystem()
        {
            // Starts as Unknown so that a platform matching none of the three checks still yields
            // a descriptor.
            OperatingSystemVersion version = BuildInOs.Unknown;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                version = GetMacVersion();
            }
            else
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    version = GetLinuxVersion();
                }
                else
                {
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    {
                        version = GetWindowsVersion();
                    }
                }
            }
            // The detected family is written both to the application log and to standard output.
            Log.Verbose("Detected OS: "+version?.Os);
            Console.WriteLine("Console: Detected OS: "+version?.Os);

            return version;
        }

        /// <summary>
        /// Gets the windows version from the OSversion object
        /// </summary>
        ///
        /// <returns> the windows version. <see cref="WindowsOperatingSytstemVersion"/></returns>
        private OperatingSystemVersion GetWindowsVersion()
        {
            // Environment.OSVersion supplies both the version numbers and the PlatformID. Only the
            // major and minor parts drive the mapping; the build number is ignored.
            OperatingSystem osInfo = Environment.OSVersion;
            int minorVersion = osInfo.Version.Minor;

            switch (osInfo.Version.Major)
            {
                // Major 4: minor 0 is split into Nt4 or Win95 by PlatformID, minor 10 is Win98,
                // and any other minor (such as 4.90) falls to WinMe.
                case 4:
                    {
                        switch (minorVersion)
                        {
                            case 0:
                                if (osInfo.Platform == PlatformID.Win32NT)
                                    return BuildInOs.Nt4;
                                else
                                    return BuildInOs.Win95;
                            case 10:
                                return BuildInOs.Win98;
                            default:
                                return BuildInOs.WinMe;
                        }
                    }
                // Major 5 has no server check. 5.0 is Win2000, 5.1 is WinXp, and every other minor
                // (such as 5.2) maps to Win2003.
                case 5:
                    {
                        switch (minorVersion)
                        {
                            case 0:
                                return BuildInOs.Win2000;
                            case 1:
                                return BuildInOs.WinXp;
                            default:
                                return BuildInOs.Win2003;
                        }
                    }
                // Minors 0 to 3 each pick a client or server entry through IsServerEdition. For
                // example, 6.1 on a workstation gives Win7 and on a server gives Win2008R2.
                case 6:
                    {
                        switch (minorVersion)
                        {
                            case 0:
                                if (IsServerEdition())
                                {
                                    return BuildInOs.Win2008;
                                }
                                else
                                {
                                    return BuildInOs.Vista;
                                }
                            case 1:
                                if (IsServerEdition())
                                {
                                    return BuildInOs.Win2008R2;
                                }
                                else
                                {
                                    return BuildInOs.Win7;
                                }
                            case 2:
                                if (IsServerEdition())
                                {
                                    return BuildInOs.Win2012;
                                }
                                else
                                {
                                    return BuildInOs.Win8;
                                }
                            case 3:
                                if (IsServerEdition())
                                {
                                    return BuildInOs.Win2012R2;
                                }
                                else
                                {
                                    return BuildInOs.Win81;
                                }
                        }

                        // Reached only for a 6.x minor above 3, such as 6.4, which then ends as
                        // WinFuture.
                        break;
                    }
                // Only 10.0 is mapped, to Win10 or Win2016. A 10.x version with any other minor
                // breaks out to WinFuture.
                case 10:
                    {
                        switch (minorVersion)
                        {
                            case 0:
                                if (IsServerEdition())
                                {
                                    return BuildInOs.Win2016;
                                }
                                else
                                {
                                    return BuildInOs.Win10;

                                }

                            default:
                                break;
                        }

                        break;
                    }
                
            }

            // Catch-all for every unmapped combination, including majors other than 4, 5, 6 and
            // 10, such as 3 or 11.
            return BuildInOs.WinFuture;
        }

        /// <summary>
        /// Gets the mac version.
        /// </summary>
        ///
        /// <returns> the mac version. <see cref="OperatingSystemVersion"/></returns>
        private OperatingSystemVersion GetMacVersion()
        {
            // No Mac version is read; every macOS host is reported as MacOs10.
            return BuildInOs.MacOs10;
        }

        /// <summary>
        /// Gets the linux version.
        /// </summary>
        ///
        /// <returns> the linux version. <see cref="OperatingSystemVersion"/></returns>
        private OperatingSystemVersion GetLinuxVersion()
        {
            // Linux distributions and versions are not distinguished.
            return BuildInOs.Linux;
        }

        /// <summary>
        /// Managed mirror of the native extended version-info structure. Fields must keep this
        /// order and these sizes because the layout is sequential and the native call writes into
        /// it by position. The service-pack string is marshalled inline as 128 Unicode characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OsVersionInfoEx
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Declared directly against ntdll. It returns 0 on success and fills the struct passed by
        /// reference.
        /// </summary>
        [DllImport("ntdll.dll")]
        private static extern int RtlGetVersion(ref OsVersionInfoEx versionInfo);

        private static bool IsServerEdition()
        {
            var info = new OsVersionInfoEx();
            // The size field must be set before the call so the native side knows which structure
            // variant it received. Marshal.SizeOf gives the marshalled size, not the managed one.
            info.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OsVersionInfoEx));
            // A failed call counts as not-server, so detection falls back to the client entry. On
            // success, any product type other than 1 is treated as a server edition.
            return RtlGetVersion(ref info) == 0 && info.wProductType != 1;
        }
    }
}
