/*
 * Records and prunes per-asset field change logs. New entries are staged with AddNoSave, so they
 * are written when the caller saves its context. Reads look up the newest log for an asset-field
 * pair without tracking. The cleanup deletes logs older than a cutoff in one set-based
 * ExecuteDelete, excluding the newest log of every asset-field pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetChangeLog;
using PrineMex.IDL.AssetChangeLog;
using PrineMex.Logging;
using PrineMex.Utilities;
using Microsoft.EntityFrameworkCore;
using DbContext = PrineMex.DL.DatabaseContext;

namespace PrineMex.DL.Repositories.AssetChangeLog
{
	public class AssetChangeLogRepository : RepositoryBase<Domain.AssetChangeLog.AssetChangeLog>, IAssetChangeLogRepository
	{
		private readonly IDateTimeService dateTimeService;

		public AssetChangeLogRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService) : base(dbContextFactory)
		{
			// A missing date service fails at construction rather than at the first added log.
			this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
		}

		public void AddAssetChangeLogWithoutSave(IDbContext context, int assetId, int fieldId,
			int changedById, DateTime? changedAt = null)
		{
			var assetChangeLog = new Domain.AssetChangeLog.AssetChangeLog
			{
				AssetId = assetId, ChangedBy = changedById, FieldId = fieldId, ChangedAt = changedAt ?? dateTimeService.GetDatabaseDateTime()
			};
			AddNoSave(assetChangeLog, context);
		}

		public IList<Domain.AssetChangeLog.AssetChangeLog> GetChangeLogsForAssetId(IDbContext context, int assetId)
		{
			return FindBy(log => log.AssetId == assetId, context);
		}

		public bool HasOldChangeLogs(IDbContext context, DateTime checkDate)
		{
			return GetDbSet(context).Any(log => log.ChangedAt < checkDate);
		}

		public Domain.AssetChangeLog.AssetChangeLog GetLatestChangeLogForAssetField(IDbContext context, int assetId, int fieldId)
		{
			return GetDbSet(context)
				.AsNoTracking()
				.Where(log => log.AssetId == assetId && log.FieldId == fieldId)
				.OrderByDescending(log => log.ChangedAt)
				.FirstOrDefault();
		}

		public IList<Domain.AssetChangeLog.AssetChangeLog> GetLatestChangeLogForAssetFields(IDbContext context, int assetId, params int[] fieldIds)
		{
			// Each field id runs its own query. Fields with no log are dropped, so the result can
			// be shorter than fieldIds, and it keeps their order.
			return fieldIds.Select(fieldId => GetLatestChangeLogForAssetField(context, assetId, fieldId))
				.Where(log => log != null)
				.ToList();
		}

		/// <summary>
		/// The latest log of each asset field is kept, however old, so the last change of every
		/// field stays known.
		/// </summary>
		public void RemoveAllLogsOlderThan(IDbContext context, DateTime checkDate, LogSection logSection)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			// latestIds stays an unexecuted query, so it is composed into the delete below as a
			// subquery.
			var latestIds = GetAllLatestChangeLogs(contextManager.Context).Select(log => log.Id);
			var removed = GetAllOldChangeLogs(contextManager.Context, checkDate)
				.Where(log => !latestIds.Contains(log.Id))
				.ExecuteDelete();
			Logger.LogSection(logSection, LogLevel.Info, $"Removed {removed} asset change logs older than {checkDate}.");
		}

		internal IQueryable<Domain.AssetChangeLog.AssetChangeLog> GetAllLatestChangeLogs(IDbContext context)
		{
			return GetDbSet(context)
				.AsNoTracking()
				.GroupBy(log => new { log.AssetId, log.FieldId }) // Latest change log for each {AssetId, FieldId} combination
				.Select(group => group.OrderByDescending(log => log.ChangedAt).First());
		}

		internal IQueryable<Domain.AssetChangeLog.AssetChangeLog> GetAllOldChangeLogs(IDbContext context, DateTime checkDate)
		{
			return GetDbSet(context)
				.AsNoTracking()
				.Where(log => log.ChangedAt < checkDate);
		}
	}
}
