using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IWindowsComputerEventLogScanningTargetRepository : IRepositoryBase<BaseEventLogScanningTarget>
    {
        List<BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
