using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IWindowsEventExclusionRepository : IRepositoryBase<Domain.AssetExclusion.WindowsEventExclusion>
    {
    }
}
