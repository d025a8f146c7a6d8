using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IChromeOsScanningTargetRepository : IScanningTargetRepository<ChromeOsScanningTarget>
    {
        List<ChromeOsScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
