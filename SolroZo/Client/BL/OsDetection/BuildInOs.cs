/*
 * Holds the fixed catalogue of operating system descriptors that the detector hands out. Each
 * entry pairs a Version, used as an order key, with a short label and either a Windows
 * client/server/other type or an OS family. The detector returns these same static objects rather
 * than copies, so every caller shares them. Because the properties have setters, a change made
 * through any returned object is seen everywhere. Several entries share an order key and differ
 * only in type and label.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using System;

namespace Ralvorix.Echo.Client.BL.OsDetection
{
    public class BuildInOs
    {
        /// <summary>
        /// Fallback for unrecognised platforms. Its 0.0 key sorts below every real Windows entry.
        /// </summary>
        public static WindowsOperatingSytstemVersion Unknown = new WindowsOperatingSytstemVersion(new Version(0, 0), "Unknown", WindowsOsType.Other);
        public static WindowsOperatingSytstemVersion Win95 = new WindowsOperatingSytstemVersion(new Version(4, 0), "Win95", WindowsOsType.Client);
        /// <summary>
        /// Nt4 has the same 4.0 key as Win95. The detector tells them apart only by the platform ID
        /// check, not by this key.
        /// </summary>
        public static WindowsOperatingSytstemVersion Nt4 = new WindowsOperatingSytstemVersion(new Version(4, 0), "Nt4", WindowsOsType.Server);
        public static WindowsOperatingSytstemVersion Win98 = new WindowsOperatingSytstemVersion(new Version(4, 10), "Win98", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion WinMe = new WindowsOperatingSytstemVersion(new Version(4, 90), "WinMe", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion Win2000 = new WindowsOperatingSytstemVersion(new Version(5, 0), "Win2000", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion WinXp = new WindowsOperatingSytstemVersion(new Version(5, 1), "WinXp", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion Win2003 = new WindowsOperatingSytstemVersion(new Version(5, 2), "Win2003", WindowsOsType.Server);
        public static WindowsOperatingSytstemVersion Vista = new WindowsOperatingSytstemVersion(new Version(6, 0), "Vista", WindowsOsType.Client);
        /// <summary>
        /// From Vista onward, client and server editions come in pairs with identical keys (Vista
        /// and Win2008 are both 6.0), so only WindowsOsType distinguishes them.
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2008 = new WindowsOperatingSytstemVersion(new Version(6, 0), "Win2008", WindowsOsType.Server);
        public static WindowsOperatingSytstemVersion Win7 = new WindowsOperatingSytstemVersion(new Version(6, 1), "Win7", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion Win2008R2 = new WindowsOperatingSytstemVersion(new Version(6, 1), "Win2008R2", WindowsOsType.Server);
        public static WindowsOperatingSytstemVersion Win8 = new WindowsOperatingSytstemVersion(new Version(6, 2), "Win8", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion Win2012 = new WindowsOperatingSytstemVersion(new Version(6, 2), "Win2012", WindowsOsType.Server);
        public static WindowsOperatingSytstemVersion Win81 = new WindowsOperatingSytstemVersion(new Version(6, 3), "Win81", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion Win2012R2 = new WindowsOperatingSytstemVersion(new Version(6, 3), "Win2012R2", WindowsOsType.Server);
        public static WindowsOperatingSytstemVersion Win10 = new WindowsOperatingSytstemVersion(new Version(10, 0), "Win10", WindowsOsType.Client);
        public static WindowsOperatingSytstemVersion Win2016 = new WindowsOperatingSytstemVersion(new Version(10, 0), "Win2016", WindowsOsType.Server);
        /// <summary>
        /// Linux carries a 0.0 key because no Linux version is read; the detector returns this one
        /// entry for every Linux host.
        /// </summary>
        public static OperatingSystemVersion Linux = new OperatingSystemVersion(new Version(0, 0), "Linux", OperatingSystemFamily.Linux);
        public static OperatingSystemVersion MacOs10 = new OperatingSystemVersion(new Version(10, 0), "MacOs10", OperatingSystemFamily.Mac);
        public static OperatingSystemVersion MacOs11 = new OperatingSystemVersion(new Version(11, 0), "MacOs11", OperatingSystemFamily.Mac);
        /// <summary>
        /// Sentinel with a 1000.0 key, above any real major version. The detector returns it for
        /// Windows versions its switch does not map.
        /// </summary>
        public static WindowsOperatingSytstemVersion WinFuture = new WindowsOperatingSytstemVersion(new Version(1000, 0), "WinFuture", WindowsOsType.Client);
        /// <summary>
        /// Mac counterpart with the same 1000.0 sentinel key.
        /// </summary>
        public static OperatingSystemVersion MacOsFuture = new OperatingSystemVersion(new Version(1000, 0), "MacOsFuture", OperatingSystemFamily.Mac);
    }
}
