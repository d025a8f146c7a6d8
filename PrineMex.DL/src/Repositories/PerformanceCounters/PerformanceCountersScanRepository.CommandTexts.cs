using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public partial class PerformanceCountersScanRepository : RepositoryBase<PerformanceCountersScan>, IPerformanceCountersScanRepository
    {
        // GetLastScanDateTimes puts a comma-separated list of asset ids between these two parts:
        // one row (asset id, latest scan time) per asset that has scans (dbo.PerformanceCounters_Scan
        // as PerformanceCountersScanMap maps it).
        private const string GetLastScanDateTimesCommandText =
            "SELECT assetID, MAX(scanDateTime) FROM dbo.PerformanceCounters_Scan WHERE assetID IN (";

        private const string GetLastScanDateTimesCommandTextWhere = ") GROUP BY assetID";
    }
}
