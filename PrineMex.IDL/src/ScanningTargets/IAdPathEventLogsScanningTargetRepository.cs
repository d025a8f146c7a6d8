using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAdPathEventLogsScanningTargetRepository : IRepositoryBase<BaseEventLogScanningTarget>
    {
        System.Collections.Generic.List<Domain.ScanningTargets.BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
