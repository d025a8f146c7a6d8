using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.BL.AWS {
/// <summary>
/// The part of AwsManager that drops the AWS records whose linked asset is gone.
/// </summary>
public partial class AwsManager {
   /// <summary>
   /// The stored containers of the scanned VPCs, and their instances, whose linked asset no longer exists (deleted
   /// since it was linked) lose their AWS records; the rest are kept for ResolveContainerAssets.
   /// </summary>
   private void RemoveNonExistentContainerAssets(List<Container> storedContainers, IDbContext dbContext) {
      var goneAssetIds = storedContainers.Select(x => x.AssetId)
         .Concat(storedContainers.SelectMany(x => x.Instances ?? new List<Instance>()).Select(x => x.AssetId))
         .Where(assetId => assetId != 0)
         .Distinct()
         .Where(assetId => assetRepository.GetAsset(assetId, dbContext) is null)
         .ToList();
      if (goneAssetIds.Count == 0) {
         return;
      }

      Log($"Removing the AWS records of {goneAssetIds.Count} asset(s) that no longer exist.");
      containerRepository.RemoveAwsRecordsByAssetIds(goneAssetIds, dbContext);
      dbContext.SaveChanges();
   }
}
}
