/*
 * Forwards bulk removal of asset-service start-mode entities to its repository, handing over the
 * caller's database context along with the entities. The manager holds no state besides the
 * repository reference, which the constructor sets once.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;
using PrineMex.IBL.Services;
using PrineMex.IDL.Services;

namespace PrineMex.BL.Services
{
    public class AssetServiceStartModeManager : IAssetServiceStartModeManager
    {
        #region Fields
        private readonly IAssetServiceStartModeRepository _assetServiceStartModeRepository;
        #endregion //Fields

        #region Methods - Constructor

        public AssetServiceStartModeManager(IAssetServiceStartModeRepository assetServiceStartModeRepository)
        {
            _assetServiceStartModeRepository = assetServiceStartModeRepository ?? throw new ArgumentNullException(nameof(assetServiceStartModeRepository));
        }
        #endregion //Method - Constructor

        #region Method - RemoveAndSaveMultiple
        /// <summary>
        /// Both removal and saving happen inside the repository call; the manager does not check
        /// the passed collection first.
        /// </summary>
        public void RemoveAndSaveMultiple(IEnumerable<AssetServiceStartMode> assetServiceStartModes, IDbContext dbContext)
        {
            _assetServiceStartModeRepository.RemoveAndSaveMultiple(assetServiceStartModes, dbContext);
        }
        #endregion //Method - RemoveAndSaveMultiple
    }
}
