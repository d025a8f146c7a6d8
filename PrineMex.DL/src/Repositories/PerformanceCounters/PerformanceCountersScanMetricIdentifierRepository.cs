using Ralvorix.EF.Toolkit;
using PrineMex.DL.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.Logging;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    /// <summary>
    /// Represents the database operation for a single instance of the <see cref="ScanMetricIdentifier"/> type. 
    /// </summary>
    public class PerformanceCountersScanMetricIdentifierRepository : RepositoryBase<ScanMetricIdentifier>, IPerformanceCountersScanMetricIdentifierRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceCountersScanMetricIdentifierRepository"/> class.
        /// </summary>
        public PerformanceCountersScanMetricIdentifierRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }
    }
}
