using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAirWatchScanningTargetRepository : IRepositoryBase<AirWatchScanningTarget>
    {
        List<AirWatchScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
