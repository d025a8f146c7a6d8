/*
 * Looks up an asset type's name through an AssetTypeRepository, which must be non-null or
 * construction throws ArgumentException.
 */
using LS.DAL;
using LS.Models;
using System;
using System.Web.UI.WebControls;

namespace LS.Controllers
{
    public class AssetTypeController
    {
        private readonly AssetTypeRepository _assetTypeRepository;

        public AssetTypeController(AssetTypeRepository assetTypeRepository)
        {
            _assetTypeRepository = assetTypeRepository ?? throw new ArgumentException(nameof(assetTypeRepository));
        }

        public string GetAssetTypename(int assetType)
        {
            // The repository decides what comes back for an unknown type.
            return _assetTypeRepository.GetAssetTypename(assetType);
        }
    }
}
