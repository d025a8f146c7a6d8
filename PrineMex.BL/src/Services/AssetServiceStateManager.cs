/*
 * Delegates bulk removal of asset-service state entities to its repository and passes the caller's
 * database context through unchanged, so the deletion runs on whichever context the caller owns.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;
using PrineMex.IBL.Services;
using PrineMex.IDL.Services;

namespace PrineMex.BL.Services
{
    public class AssetServiceStateManager : IAssetServiceStateManager
    {
        #region Fields
        private readonly IAssetServiceStateRepository _assetServiceStateRepository;
        #endregion //Fields

        #region Methods - Constructor

        public AssetServiceStateManager(IAssetServiceStateRepository assetServiceStateRepository)
        {
            // A null repository throws ArgumentNullException here, so every later call can assume
            // the field is set.
            _assetServiceStateRepository = assetServiceStateRepository ?? throw new ArgumentNullException(nameof(assetServiceStateRepository));
        }
        #endregion //Method - Constructor

        #region Method - RemoveAndSaveMultiple
        public void RemoveAndSaveMultiple(IEnumerable<AssetServiceState> assetServiceStates, IDbContext dbContext)
        {
            _assetServiceStateRepository.RemoveAndSaveMultiple(assetServiceStates, dbContext);
        }
        #endregion //Method - RemoveAndSaveMultiple
    }
}
