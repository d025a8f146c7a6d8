using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IWindowsComputerExclusionRepository : IRepositoryBase<Domain.AssetExclusion.WindowsComputerExclusion>
    {
    }
}
