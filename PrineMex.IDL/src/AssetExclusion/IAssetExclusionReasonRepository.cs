using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IAssetExclusionReasonRepository : IRepositoryBase<Domain.AssetExclusion.AssetExclusionReason>
    {
    }
}
