using PrineMex.Domain;
using PrineMex.Domain.Sccm;
using PrineMex.IBL.DatabaseCache;

namespace PrineMex.BL
{
    /// <summary>
    /// The parts of SccmScanningManager its file uses: the software identity a Linux package name is
    /// parsed into, the antivirus match and the workgroup label.
    /// </summary>
    public partial class SccmScanningManager
    {
        /// <summary>
        /// An imported server is saved as a scan's result; who asked for the scan changes nothing in the save.
        /// </summary>
        public bool HandleScanResult(SccmServer sccmServer, bool scanRequestedByUser, bool scanFromTimeConstraint)
        {
            return SaveScanResult(new SccmScanResult { SccmServer = sccmServer });
        }

        /// <summary>
        /// Whether an installed product is the antivirus product of a tsysantivirus row (its Like pattern, as the
        /// software manager matches it).
        /// </summary>
        private bool InstalledSoftwareMatchesAntivirus(string displayName, SysAntivirus antivirus)
        {
            return !string.IsNullOrWhiteSpace(displayName) && _softwareManager.MatchesAntivirus(antivirus, displayName);
        }

        private static class Strings
        {
            /// <summary>The domain of an asset that names none.</summary>
            public const string WORKGROUP_LABEL = "WORKGROUP";
        }

        /// <summary>
        /// A Linux package's application, architecture, release and version: each read with no argument and set with
        /// one.
        /// </summary>
        private sealed partial class SoftwareIdentity
        {
            public string Application() => _application;

            public void Application(string value) => _application = value;

            public string Architecture() => _architecture;

            public void Architecture(string value) => _architecture = value;

            public string Release() => _release;

            public void Release(string value) => _release = value;

            public string Version() => _version;

            public void Version(string value) => _version = value;
        }
    }

    /// <summary>
    /// The exclusion rows an SCCM asset is checked against: a do-not-scan row by the asset's name, an IP exclusion by
    /// its address.
    /// </summary>
    internal static class SccmExclusionChecks
    {
        public static bool Check(this ITsysDoNotScanCachedRow row, SccmAsset asset)
        {
            return !string.IsNullOrEmpty(asset.Name) && row.IsMatch(asset.Name);
        }

        public static bool Check(this ITsysIPExcludeCachedRow row, SccmAsset asset)
        {
            return !string.IsNullOrEmpty(asset.IpAddress) && row.InRange(asset.IpAddress);
        }
    }
}
