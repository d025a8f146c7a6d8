using System.Collections.Generic;
using System.Data;


using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL
{
	/// <summary>
	/// Interface for asset errors
	/// </summary>
    public interface IAssetErrorRepository : IRepositoryBase<AssetError>
    {
        /// <summary>
        /// Gets the errors by asset id.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IList<AssetError> GetErrorsByAssetId(int assetId, IDbContext context);

        /// <summary>
        /// Gets the errors from an asset by the type of error.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="type">The type of error.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context);

        /// <summary>
        /// Removes all credentials and connection, ldap, remote errors from an asset.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        void RemoveCredentialAndConnectionAndVmwareErrors(int assetId, IDbContext context);

        /// <summary>
        /// Gets the amount of errors by server name.
        /// </summary>
        /// <param name="serverName">The server name.</param>
        /// <param name="database">The database.</param>
        /// <param name="context">The context</param>
        /// <returns>Amount of errors</returns>
        int GetTotalErrorsByServerName(string serverName, IDB database, IDbContext context);

        /// <summary>
        /// remove error by asset id and error type
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="type">The error type.</param>
        /// <param name="context">The context.</param>
        void RemoveErrorByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context);

        /// <summary>
        /// Delete all old scan errors form the asset errors table.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="db">The database model.</param>
        /// <param name="sqlCon">The database connection</param>
        void DeleteOldScanErrors(int assetId, IDB db, IDbConnection sqlCon);
    }
}
