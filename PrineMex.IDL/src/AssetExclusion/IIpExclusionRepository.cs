using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IIpExclusionRepository : IRepositoryBase<Domain.AssetExclusion.IpExclusion>
    {
    }
}
