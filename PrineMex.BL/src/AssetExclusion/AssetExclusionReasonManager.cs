/*
 * Reads every asset exclusion reason through a repository, opening its own database context for
 * the call instead of taking one from the caller.
 */
using PrineMex.Domain.AssetExclusion;
using PrineMex.DL;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IBL.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.BL.AssetExclusion
{
    public class AssetExclusionReasonManager : IAssetExclusionReasonManager
    {
        private readonly IAssetExclusionReasonRepository assetExclusionReasonRepository;

        public AssetExclusionReasonManager(IAssetExclusionReasonRepository assetExclusionReasonRepository)
        {
            this.assetExclusionReasonRepository = assetExclusionReasonRepository ?? throw new ArgumentNullException("assetExclusionReasonRepository");
        }

        public List<AssetExclusionReason> GetAll()
        {
            using var databaseContext = new DatabaseContext(23, "AssetExclusionReasonManager.cs", "DORRABEX.Service.BL.AssetExclusion");

            // ToList runs the query while the context is still open, and the using declaration
            // disposes the context only after the return value is built, so the caller receives
            // loaded objects.
            return this.assetExclusionReasonRepository.GetDbSet(databaseContext).ToList();
        }
    }
}
