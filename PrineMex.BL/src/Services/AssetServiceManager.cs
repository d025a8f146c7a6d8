/*
 * Passes requests for the distinct asset-service uni IDs straight through to the asset-service
 * repository and adds no filtering or logic of its own. The caller supplies the database context
 * for each call.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.Services;
using PrineMex.IDL.Services;

namespace PrineMex.BL.Services
{
    public class AssetServiceManager : IAssetServiceManager
    {
        #region Fields
        private readonly IAssetServiceRepository _assetServiceRepository;
        #endregion //Fields

        #region Methods - Constructor

        public AssetServiceManager(IAssetServiceRepository assetServiceRepository)
        {
            // A null repository fails fast with ArgumentNullException at construction rather than
            // on the first query.
            _assetServiceRepository = assetServiceRepository ?? throw new ArgumentNullException(nameof(assetServiceRepository));
        }
        #endregion //Methods - Constructor

        #region Method - GetAllDistinctAssetServiceUniIds
        public IEnumerable<int> GetAllDistinctAssetServiceUniIds(IDbContext dbContext)
        {
            return _assetServiceRepository.GetAllDistinctAssetServiceUniIds(dbContext);
        }
        #endregion //Method - GetAllDistinctAssetServiceUniIds
    }
}
