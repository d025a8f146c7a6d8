using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IIpRangeScanningTargetRepository : IRepositoryBase<IpRangeScanningTarget>
    {
        List<IpRangeScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
