/*
 * Contract for asset change-log records keyed by asset id and field id. It covers reads, an add,
 * an age check and an age-based purge, and it does not extend IRepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AssetChangeLog;
using PrineMex.Logging;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.AssetChangeLog
{
    public interface IAssetChangeLogRepository
    {
        /// <summary>
        /// The name Domain.AssetChangeLog.AssetChangeLog is written out in full because inside this
        /// namespace the bare name AssetChangeLog binds to the namespace, not to the entity class.
        /// </summary>
        IList<Domain.AssetChangeLog.AssetChangeLog> GetChangeLogsForAssetId(IDbContext context, int assetId);

        void AddAssetChangeLogWithoutSave(IDbContext context, int assetId, int fieldId, int changedById, DateTime? changedAt = null);

        bool HasOldChangeLogs(IDbContext context, DateTime checkDate);

        void RemoveAllLogsOlderThan(IDbContext context, DateTime checkDate, LogSection logSection);

        Domain.AssetChangeLog.AssetChangeLog GetLatestChangeLogForAssetField(IDbContext context, int assetId, int fieldId);

        IList<Domain.AssetChangeLog.AssetChangeLog> GetLatestChangeLogForAssetFields(IDbContext context, int assetId, params int[] fieldIds);
    }
}
