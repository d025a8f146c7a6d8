using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAdComputerScanningTargetRepository : IRepositoryBase<WindowsComputerBaseScanningTarget>
    {
        List<WindowsComputerBaseScanningTarget> GetByServerName(string? serverName, IDbContext context);
    }
}
