/*
 * Cleans up asset-service uni rows: it fetches the unis the repository reports as unused, removes
 * a given set of them, or removes those older than a day count. The repository does all the data
 * work on the caller's context. The manager's only decision is to check this server's entry in the
 * scan configuration before the age-based cleanup; it also serves as an IUniCleanupManager.
 */
using PrineMex.IBL.Services;
using PrineMex.IDL.Services;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;
using PrineMex.IBL.UniTables;

namespace PrineMex.BL.Services
{
    [CLSCompliant(false)]
    public class AssetServiceUniManager : IAssetServiceUniManager, IUniCleanupManager
    {
        #region Fields
        private readonly IAssetServiceUniRepository _assetServiceUniRepository;
        /// <summary>
        /// Read only in RemoveAndSaveMultipleOlderThanDays, to decide whether this server may clean
        /// asset-service unis.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        #endregion

        #region Methods - Constructor

        public AssetServiceUniManager(IAssetServiceUniRepository assetServiceUniRepository, IScanConfig scanConfig)
        {
            _assetServiceUniRepository = assetServiceUniRepository ?? throw new ArgumentNullException(nameof(assetServiceUniRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }
        #endregion //Methods - Constructor

        #region Method - GetAllUnusedAssetServiceUnis
        /// <summary>
        /// Get All AssetServiceUni that aren't used by tAssetService
        /// </summary>
        /// <returns>An enumeration of <see cref="AssetServiceUni">AssetServiceUni</see></returns>
        public IEnumerable<AssetServiceUni> GetAllUnusedAssetServiceUnis(IDbContext dbContext)
        {
            return _assetServiceUniRepository.GetAllUnusedAssetServiceUnis(dbContext);
        }
        #endregion //Method - GetAllUnusedAssetServiceUnis

        #region Method - RemoveAndSaveMultiple
        public void RemoveAndSaveMultiple(IEnumerable<AssetServiceUni> unusedAssetServiceUnis, IDbContext dbContext)
        {
            _assetServiceUniRepository.RemoveAndSaveMultiple(unusedAssetServiceUnis, dbContext);
        }
        #endregion //Method - RemoveAndSaveMultiple

        #region Method - RemoveAndSaveMultipleOlderThanDays
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // When this server's flag is off, the method returns without touching the database, so
            // age-based cleanup runs only on servers configured for it.
            if (!_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanAssetServiceUnis)
            {
                return;
            }
            _assetServiceUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
        #endregion //Method - RemoveAndSaveMultipleOlderThanDays
    }
}
