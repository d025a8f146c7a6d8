using System.Collections;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL;

/// <summary>
/// Provides cleanup capabilities
/// </summary>
[System.CLSCompliant(false)]
public interface ICleanup
{
    /// <summary>
    /// Will execute all cleanup methods based on the settings in the database.
    /// </summary>
    void CleanUp();
        
    /// <summary>
    /// Removes the machines that are no longer in AD.
    /// </summary>
    /// <param name="cleanUpSqlConnection">The SQL con used in the clean-up</param>
    /// <param name="domainsNotAvailableList">The domains not available list.</param>
    /// <param name="delRmadcomp">if set to <c>true</c> [del rmadcomp].</param>
    /// <param name="throttleTime">A throttle time so that we can throttle the performance.</param>
    void RemoveMachinesNotInAd(IDbConnection cleanUpSqlConnection, Hashtable domainsNotAvailableList, bool delRmadcomp, int throttleTime);

    /// <summary>
    /// Removes the provided assets
    /// The method removes the assets with all the other linked table rows
    /// </summary>
    /// <param name="cleanUpSqlConnection">The SQL connection used in the clean-up</param>
    /// <param name="context">The data context</param>
    /// <param name="assetIds">The asset ids that need to be removed</param>
    void DeleteAssetList(IDbConnection cleanUpSqlConnection, IDbContext context, List<int> assetIds);

    /// <summary>
    /// Deletes the assets that corresponds with the provided assetUnique.
    /// The method removes the asset with all the other linked table rows
    /// </summary>
    /// <param name="cleanUpSqlConnection">The SQL connection used in the clean-up</param>
    /// <param name="assetUnique">The unique identifier that identifies an asset</param>
    /// <returns>How many rows are deleted</returns>
    int DeleteByAssetUnique(IDbConnection cleanUpSqlConnection, string assetUnique); 

    /// <summary>
    /// Removes the machines that are disabled in AD.
    /// </summary>
    /// <param name="throttleTime">A throttle time so that we can throttle the performance</param>
    void RemoveMachinesDisabledInAd(IDbConnection cleanUpSqlCon, Hashtable domainsNotAvailableList, bool delRmdicomp, int throttleTime);

}
