using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.Logging;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    /// <summary>
    /// Represents the database operation for a single instance of the <see cref="PerformanceCounterTargetScan"/> type. 
    /// </summary>
    public class PerformanceCounterTargetScanRepository : RepositoryBase<PerformanceCounterTargetScan>, IPerformanceCounterTargetScanRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceCounterTargetScanRepository"/> class.
        /// </summary>
        public PerformanceCounterTargetScanRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }
    }
}
