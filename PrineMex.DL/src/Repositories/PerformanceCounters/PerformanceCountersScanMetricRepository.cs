/*
 * Adds no members of its own: a repository for ScanMetric entities that passes the context factory
 * to RepositoryBase and exposes it through IPerformanceCountersScanMetricRepository.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public class PerformanceCountersScanMetricRepository :
        RepositoryBase<ScanMetric>,
        IPerformanceCountersScanMetricRepository
    {
        public PerformanceCountersScanMetricRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
