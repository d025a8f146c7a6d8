/*
 * Handles QuickFixEngineeringUni entries that no QuickFixEngineering row refers to: it lists them
 * through LINQ and deletes stale ones with raw SQL. Both methods work through a ContextManager
 * built from the factory and the caller's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.QuickFixes;
using PrineMex.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.QuickFixes
{
	[System.CLSCompliant(false)]
	public class QuickFixEngineeringUniRepository : RepositoryBase<QuickFixEngineeringUni>, IQuickFixEngineeringUniRepository
	{
		public QuickFixEngineeringUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
		{
		}

		public IEnumerable<QuickFixEngineeringUni> GetAllUnusedQuickFixEngineeringUnis(IDbContext dbContext)
		{
			using (var contextManager = new ContextManager(DbContextFactory, dbContext))
			{
				// Unused means no QuickFixEngineering row points at the entry. ToList runs
				// the query here, while the context is still open.
				return GetDbSet(contextManager.Context).Where(i => !i.QuickFixEngineerings.Any()).ToList();
			}
		}

		public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
		{
			using (var contextManager = new ContextManager(DbContextFactory, dbContext))
			{
				// Sets the most rows one call removes, from DeleteOldRecordBatchThreshold with
				// 10000 passed as the default; a larger backlog needs repeated calls.
				var batchSize = ConfigurationReader.GetIntSetting("DeleteOldRecordBatchThreshold", 10000, default(int?));
				// With numberOfDays 30, only orphans last seen more than 30 days before now (UTC)
				// qualify.
				var fromDate = DateTime.UtcNow.AddDays(-numberOfDays);

				var sqlStatement = @"
			        DELETE TOP (@BatchSize)
			        FROM QuickFixEngineeringUni
			        WHERE Id IN (
				        SELECT uni.Id 
				        FROM QuickFixEngineeringUni uni
				        WHERE uni.Id NOT IN (SELECT DISTINCT QuickFixEngineeringUniId FROM QuickFixEngineering)
				        AND uni.LastSeenDate < @FromDate)";

				var sqlParameters = new[] { new SqlParameter("FromDate", fromDate), new SqlParameter("BatchSize", batchSize) };

				// The cast reaches EF Core's Database facade; the delete runs at once and its row
				// count is discarded.
				_ = ((DbContext)(object)contextManager.Context).Database.ExecuteSqlRaw(sqlStatement, sqlParameters);
			}
		}
	}
}
