using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.PerformanceCounters
{
    public interface IPerformanceCounterTargetScanRepository : IRepositoryBase<PerformanceCounterTargetScan>
    {
    }
}
