using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.MsStore;
using PrineMex.Domain.Softwares;

namespace PrineMex.IBL.Softwares
{
    /// <summary>
    /// Marked non CLS compliant, so callers written in other .NET languages may not be able to use
    /// every member.
    /// </summary>
    [CLSCompliant(false)]

    public interface ISoftwareManager
    {
        /// <summary>
        /// Gets all windows software of an asset.
        /// </summary>
        /// <param name="assetId">Id of the asset.</param>
        /// <param name="context">Database context.</param>
        /// <returns>List of software.</returns>
        IList<Service.Domain.Softwares.Software> GetWindowsSoftwareByAssetId(int assetId, IDbContext context);

        /// <summary>
        /// Removes a list of software from an asset.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <param name="softIds">A list of software ids.</param>
        /// <param name="context">Database context.</param>
        /// <returns>The number of software records deleted.</returns>
        int RemoveSoftware(Asset asset, IEnumerable<int> softIds, IDbContext context);

        /// <summary>
        /// Returns all the currently known <see cref="Service.Domain.Softwares.Software"/>ids for an <see cref="Asset"/>.
        /// </summary>
        IList<int> GetCurrentSoftware(Asset asset, IDbContext context);

        /// <summary>
        /// Gets all of the <see cref="SysAntivirus"/> from the database
        /// </summary>
        /// <param name="context">the database connection</param>
        IList<SysAntivirus> GetAntivirusList(IDbContext context = null);

        /// <summary>
        /// Checks a software name against an antivirus signature
        /// </summary>
        /// <param name="antivirus">Antivirus entry from Database</param>
        /// <param name="software">Software entry from Scan</param>
        /// <returns>True if the software string IS the antivirus software</returns>
        bool MatchesAntivirus(SysAntivirus antivirus, string software);

        /// <summary>
        /// Removes all entries related with antivirus from the software of an asset
        /// </summary>
        /// <param name="assetId">Id of the asset we are removing antivirus software</param>
        /// <param name="context">Database context.</param>
        void RemoveAntivirusFromAsset(int assetId, IDbContext context);

        /// <summary>
        /// Turns a Microsoft Store scan result into a software record for the given asset id.
        /// </summary>
        Service.Domain.Softwares.Software MapMsStoreScanResultToSoftware(MsStoreScanResult scanResult, int assetId, IDbContext context);

        /// <summary>
        /// Cleans up software duplicates
        /// </summary>
        /// <param name="context">The database context</param>
        /// <param name="amountOfAssetIdsToTakeForCleanup">Amount of Asset IDs taken for cleanup.</param>
        int CleanUpSoftwareDuplicates(IDbContext context, int amountOfAssetIdsToTakeForCleanup);
        /// <summary>
        /// Works the same way as the Windows software duplicate cleanup, but for Mac applications,
        /// and takes batches of the same size.
        /// </summary>
        int CleanUpMacApplicationDuplicates(IDbContext context, int amountOfAssetIdsToTakeForCleanup);

        /// <summary>
        /// Deletes the given Windows software records in bulk and saves.
        /// </summary>
        void BulkDeleteAndSaveWindowsSoftware(IEnumerable<Service.Domain.Softwares.Software> toDelete, IDbContext dbContext);

        /// <summary>
        /// Inserts the given Windows software records in bulk and saves.
        /// </summary>
        void BulkInsertAndSaveWindowsSoftware(IEnumerable<Service.Domain.Softwares.Software> toInsert, IDbContext dbContext);

        /// <summary>
        /// Updates the given Windows software records in bulk and saves.
        /// </summary>
        void BulkUpdateAndSaveWindowsSoftware(IEnumerable<Service.Domain.Softwares.Software> toUpdate, IDbContext dbContext);
    }
}
