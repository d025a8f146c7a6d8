using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.Domain.v2;
using PrineMex.IDL.Base;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for scan servers.
    /// </summary>
    public interface IAsServerRepository : IRepositoryBase<AsServer>
    {
        /// <summary>
        /// Determines if at least one asset has assetRadar enabled
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Asset Radar enabled boolean.</returns>
        bool HasAnyServerAssetRecognitionEnabled(IDbContext context);

        /// <summary>
        /// Returns an updated AsServer with or without asset radar compatibility mode
        /// </summary>
        /// <returns>Server With Asset Radar Enabled or Disabled.</returns>
        bool ToggleAssetRadarCompatibility(AsServer server, IDbContext context, System.DateTime? currentDateTime, bool enableCompatibility = true);

        /// <summary>
        /// Gets an AsServer Entity by ServerName.
        /// </summary>
        /// <returns>AsServer</returns>
        AsServer GetAsServerByServerName(string serverName, IDbContext context);

        /// <summary>
        /// Updates the configurable properties of an as server.
        ///  Can be set to null.
        /// </summary>
        /// <param name="server">The AS server entity being updated.</param>
        /// <param name="properties">The propertiest to update.</param>
        /// <param name="context">The entity framework context.</param>
        void UpdateMultipleConfigProperties(AsServer server, Dictionary<string, object> properties, IDbContext context);

        /// <summary>Stores the auto-update feedback message shown for the server.</summary>
        void UpdateAutoUpdateFeedbackMessage(AsServer server, string message, IDbContext context = null);

        /// <summary>Gives the named scanning servers the fetcher's auto-update type.</summary>
        void SetAutoUpdateTypeAndMaintenanceTimeFrameForServers(List<string> serverNames, PrineMex.Domain.Enums.AutoUpdateType autoUpdateType, IDbContext context = null);

        /// <summary>
        /// Gets the total scanned and scanned last 30 days for as server.
        /// </summary>
        /// <param name="serverData">The server data.</param>
        /// <param name="database">The database.</param>
        /// <param name="context">The context</param>
        /// <returns>scan server data model</returns>
        ScanServerData GetTotalScannedAndScannedLast30DaysByAsServerName(ScanServerData serverData, IDB database, IDbContext context);

        /// <summary>
        /// Gets the date and type of last scan for the scans server data model.
        /// </summary>
        /// <param name="serverData">The server data.</param>
        /// <param name="database">The database.</param>
        /// <param name="context">The context</param>
        /// <returns>Scan server data model</returns>
        ScanServerData GetScanServerLastScannedDateAndType(ScanServerData serverData, IDB database, IDbContext context);
    }
}
