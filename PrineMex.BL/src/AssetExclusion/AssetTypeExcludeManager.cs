/*
 * Loads, saves and removes asset type exclusions through a repository. Each method creates its own
 * DatabaseContext, hands it to the repository and disposes it when the method returns. No context
 * or change tracking is shared between calls, so each save stands alone.
 */
using PrineMex.Domain.AssetExclusion;
using PrineMex.DL;
using System;
using PrineMex.IBL.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.BL.AssetExclusion
{
    public class AssetTypeExcludeManager : IAssetTypeExcludeManager
    {
        private readonly IAssetTypeExcludeRepository assetTypeExcludeRepository;

        public AssetTypeExcludeManager(IAssetTypeExcludeRepository assetTypeExcludeRepository)
        {
            this.assetTypeExcludeRepository = assetTypeExcludeRepository ?? throw new ArgumentNullException("assetTypeExcludeRepository");
        }

        public AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId)
        {
            using var databaseContext = new DatabaseContext(20, "AssetTypeExcludeManager.cs", "DORRABEX.Service.BL.AssetExclusion");

            // The returned entity outlives the context that loaded it, so later edits to it are
            // not tracked here; saving them goes through AddOrUpdateAndSave, which opens a fresh
            // context.
            return this.assetTypeExcludeRepository.GetAssetTypeExclude(assetTypeExclusionId, databaseContext);
        }

        public void AddOrUpdateAndSave(AssetTypeExclude assetTypeExclude)
        {
            using var databaseContext = new DatabaseContext(28, "AssetTypeExcludeManager.cs", "DORRABEX.Service.BL.AssetExclusion");

            this.assetTypeExcludeRepository.AddOrUpdateAndSave(assetTypeExclude, databaseContext);
        }

        public void RemoveAndSave(AssetTypeExclude assetTypeExclude)
        {
            using var databaseContext = new DatabaseContext(36, "AssetTypeExcludeManager.cs", "DORRABEX.Service.BL.AssetExclusion");

            this.assetTypeExcludeRepository.RemoveAndSave(assetTypeExclude, databaseContext);
        }
    }
}
