using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IIntuneScanningTargetRepository : IScanningTargetRepository<IntuneScanningTarget>
    {
        List<IntuneScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
