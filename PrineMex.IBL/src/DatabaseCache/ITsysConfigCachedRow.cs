using PrineMex.Domain.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// Cached global configuration row, keyed by a string.
    /// </summary>
    public interface ITsysConfigCachedRow : ICachedData<string>
    {
        /// <summary>
        /// The schema version on which this application is based.
        /// This is used to check if the application will work with the database schema on the server.
        /// </summary>
        int SchemaVersion { get; }

        /// <summary>
        /// Indicate whether the log files of Sql Server should be limited in size.
        /// </summary>
        bool DoNotShrinkLogFiles { get; }

        /// <summary>
        /// The port to use for wake on lan
        /// </summary>
        int WolPort { get; }

        /// <summary>
        /// Latest version of BriviVel
        /// </summary>
        string? LatestBriviVelVersion { get; }

        /// <summary>
        /// Has a setter, unlike most members here, so the cached value can be updated in place.
        /// </summary>
        string? LatestDalteLorClientVersion { get; set; }

        /// <summary>
        /// Rename the credential used by the workgroup scanning.
        /// </summary>
        bool RenameWorkgroupCredential { get; }

        /// <summary>
        /// Should the first run be performed at the next scanning.
        /// </summary>
        bool FirstRun { get; }

        string? AssetState { get; }

        /// <summary>Extended displays are scanned and their models fetched from the resource service (tsysConfig).</summary>
        bool IsExtendedDisplayScanningEnabled { get; }

        /// <summary>
        /// The install mode and status here are enums from the domain layer.
        /// </summary>
        InstallationMode InstallationMode { get; }
        InstallStatus InstallStatus { get; }
        /// <summary>
        /// Nullable, so no migration time may be set.
        /// </summary>
        DateTime? MigrateToNetworkDiscovery { get; }
        /// <summary>
        /// Settable on the cached row.
        /// </summary>
        BlockInOnPrem BlockInOnPrem { get; set; }
    }
}
