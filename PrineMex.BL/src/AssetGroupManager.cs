/*
 * Attaches an asset to the asset group with id 0 within the caller's context. The group is
 * fetched, the asset is appended to its Assets collection, and the group is passed to the
 * repository's Update.
 */
using PrineMex.Domain;
using System;
using PrineMex.IBL;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL
{
    public class AssetGroupManager : IAssetGroupManager
    {
        private readonly IAssetGroupRepository assetGroupRepository;
        public AssetGroupManager(IAssetGroupRepository assetGroupRepository)
        {
            this.assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException("assetGroupRepository");
        }

        public void AddAssetToDefaultAssetGroup(Asset asset, IDbContext dbContext)
        {
            AssetGroup assetGroupById = this.assetGroupRepository.GetAssetGroupById(0, dbContext);

            assetGroupById.Assets.Add(asset);

            this.assetGroupRepository.Update(assetGroupById, dbContext);
        }
    }
}
