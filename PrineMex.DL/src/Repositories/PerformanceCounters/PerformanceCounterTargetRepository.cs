using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.Logging;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    /// <summary>
    /// Represents the database operation for a single instance of the <see cref="PerformanceCounterTarget"/> type. 
    /// </summary>
    [CLSCompliant(false)]
    public class PerformanceCounterTargetRepository : RepositoryBase<PerformanceCounterTarget>, IPerformanceCounterTargetRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceCounterTargetRepository"/> class.
        /// </summary>
        public PerformanceCounterTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }

        /// <summary>
        /// Gets a <see cref="List{T}"/> containing all <see cref="PerformanceCounterTarget"/> objects, including 
        /// all child objects set to load.
        /// </summary>
        /// <param name="context">The <see cref="IDbContext"/> to use.</param>
        /// <returns>A <see cref="List{T}"/> containing all the <see cref="PerformanceCounterTarget"/> objects defined in the database.</returns>
        public IList<PerformanceCounterTarget> GetAllWithChildren(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // The target's children as PerformanceCounterTargetMap configures them: its assets and its scans.
            return GetDbSet(contextManager.Context)
                .Include(obj => obj.PerformanceCounterTargetAssets)
                .Include(obj => obj.PerformanceCounterTargetScans)
                .ToList();
        }

        /// <summary>
        /// Determines if there is a <see cref="PerformanceCounterTarget"/> for <see cref="PerformanceCounterTarget.AssetId"/>
        /// with the provided argument values.
        /// </summary>
        /// <param name="assetId">The AssetId to check for.</param>
        /// <param name="context">The <see cref="IDbContext"/> to use.</param>
        /// <returns>True if the object is found, false otherwise</returns>
        public bool HasTargetForAssetId(int assetId, IDbContext context)
        {
            var parameter_assetId = new SqlParameter("assetId", assetId);
            using var contextManager = new ContextManager(DbContextFactory, context);
            // The raw SQL calls need the EF Core DatabaseFacade, which is reached through the
            // concrete DatabaseContext type rather than IDbContext.
            var databaseFacade = ((DatabaseContext)contextManager.Context).Database;
            var HasCounterTarget = databaseFacade
                .SqlQueryRaw<int>("SELECT TOP(1) pct.PerfCounterTargetId FROM [dbo].[PerformanceCounterTarget] pct INNER JOIN [dbo].[PerformanceCounterGroup] pcg ON pct.PerfCounterGroupId = pcg.PerfCounterGroupId WHERE pcg.OwnerEntityBaseID = @assetId AND pcg.EntityTypeID = %RESOURCETYPE_ID%", parameter_assetId)
                .FirstOrDefault();
            // FirstOrDefault on int gives 0 when no row matches. This check relies on real target
            // ids always being greater than zero.
            if (HasCounterTarget > 0)
                return true;

            // A SqlParameter already attached to one command cannot be added to a second command,
            // so the second query gets a fresh parameter with the same name and value.
            parameter_assetId = new SqlParameter("assetId", assetId);

            // This query runs only when the first one found no target. An asset also counts as
            // having targets if any of its counter groups has a scanned metric identifier row,
            // even with no target rows.
            var HasScannedCounterTargetGroup = databaseFacade
                .SqlQueryRaw<int>("SELECT TOP(1) gmi.PerfCounterGroupID FROM [dbo].[GroupMetricIdentifier] gmi INNER JOIN [dbo].[PerformanceCounterGroup] pcg ON gmi.PerfCounterGroupID = pcg.PerfCounterGroupId WHERE pcg.OwnerEntityBaseID = @assetId", parameter_assetId)
                .FirstOrDefault();
            return (HasScannedCounterTargetGroup > 0);
        }
    }
}
