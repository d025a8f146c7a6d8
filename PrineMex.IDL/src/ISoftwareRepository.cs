using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    ///     Represents a repository interface for managing software data.
    /// </summary>
    public interface ISoftwareRepository : IRepositoryBase<Software>
    {
        /// <summary>
        ///     Retrieves a list of software entities by asset ID.
        /// </summary>
        /// <param name="assetId">The ID of the asset.</param>
        /// <param name="context">The database context.</param>
        /// <returns>A list of software entities.</returns>
        IList<Software> GetByAssetId(int assetId, EF.Toolkit.IDbContext context);

        /// <summary>
        ///     Retrieves a software entity by its software ID.
        /// </summary>
        /// <param name="softwareId">The ID of the software.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The software entity.</returns>
        Software GetBySoftwareId(int softwareId, EF.Toolkit.IDbContext context);

        /// <summary>
        /// Retrieves a list of software entities by asset ID and software name.
        /// </summary>
        /// <param name="assetId">The ID of the asset.</param>
        /// <param name="softwareName">The name of the software.</param>
        /// <param name="context">The database context.</param>
        /// <returns>A list of software entities.</returns>
        IList<Software> GetByAssetIdAndSoftwareName(int assetId, string softwareName, EF.Toolkit.IDbContext context);
        /// <summary>
        /// Retrieves the most recent scan date and time for a specific asset identified by its asset ID.
        /// </summary>
        /// <param name="assetId">The unique identifier of the asset whose last scan date is to be retrieved. This identifies the specific asset in the system.</param>
        /// <param name="context">The database context that provides access to the data storage, typically an instance of the database context class used to query and manage asset-related data.</param>
        /// <returns>A <see cref="DateTime"/> value representing the date and time of the last scan recorded for the specified asset.</returns>
        DateTime GetLastScannedByAssetId(int assetId, EF.Toolkit.IDbContext context);

        /// <summary>
        /// Gets all distinct software uni IDs.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <returns>An enumerable collection of unique software uni IDs.</returns>
        IEnumerable<int> GetAllDistinctSoftwareUniIds(EF.Toolkit.IDbContext context);
    }
}
