/*
 * Declares one parameterless call returning a list of AssetExclusionReason.
 */
using PrineMex.Domain.AssetExclusion;
using System.Collections.Generic;

namespace PrineMex.IBL.AssetExclusion
{
    public interface IAssetExclusionReasonManager
    {
        List<AssetExclusionReason> GetAll();
    }
}
