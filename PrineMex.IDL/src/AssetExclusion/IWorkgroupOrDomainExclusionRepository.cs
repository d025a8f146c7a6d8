using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IWorkgroupOrDomainExclusionRepository : IRepositoryBase<Domain.AssetExclusion.WorkgroupOrDomainExclusion>
    {
    }
}
