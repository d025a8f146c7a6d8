using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IDL.AssetChangeLog;
using PrineMex.Utilities;

namespace PrineMex.BL.AssetChangeLog
{
    /// <summary>
    /// Records in dbo.AssetChangeLog which source last set each tracked field of an asset (one row per
    /// field change, the latest counts), so a later recognition run knows whether it may overwrite a field.
    /// Each change is logged after the callback that applies it has run.
    /// </summary>
    [CLSCompliant(false)]
    public class AssetChangeTracker : IAssetChangeTracker
    {
        private readonly IAssetChangeLogRepository assetChangeLogRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;

        public AssetChangeTracker(IAssetChangeLogRepository assetChangeLogRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            this.assetChangeLogRepository = assetChangeLogRepository ?? throw new ArgumentNullException(nameof(assetChangeLogRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public bool IsAssetFieldUpdatedBySource(int assetId, AssetField assetField, AssetChangeSource assetChangeSource)
        {
            using var contextManager = new ContextManager(dbContextFactory);
            return assetChangeLogRepository.GetLatestChangeLogForAssetField(contextManager.Context, assetId, (int)assetField)?.ChangedBy == (int)assetChangeSource;
        }

        public void AddChangeLogForNewAsset(Asset asset, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(asset.Id, changedBy, fieldChanges);

        public void AddChangeLogForNewAsset(DataRow dataRow, int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges);

        public void AddChangeLogForChangedAsset(int assetId, AssetChangeSource changedBy, Func<Asset> updateAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges, () => updateAsset?.Invoke());

        public void AddChangeLogForChangedAsset(DataRow dataRow, int assetId, AssetChangeSource changedBy, Action updateAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges, updateAsset);

        public void AddChangeLogForChangedAsset(Asset origAsset, AssetCustom origAssetCustom, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(origAsset.Id, changedBy, fieldChanges);

        public void AddChangeLogForNewAssetCustom(int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges);

        public void AddChangeLogForNewAssetCustom(DataRow dataRow, int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges);

        public void AddChangeLogForChangedAssetCustom(int assetId, AssetChangeSource changedBy, Func<AssetCustom> updateAssetCustom, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges, () => updateAssetCustom?.Invoke());

        public void AddChangeLogForChangedAssetCustom(DataRow dataRow, int assetId, AssetChangeSource changedBy, Action updateAssetCustom, Dictionary<AssetField, AssetChangeSource> fieldChanges = null) => Log(assetId, changedBy, fieldChanges, updateAssetCustom);

        /// <summary>
        /// The merged asset takes over the old asset's history, each row with its own time.
        /// </summary>
        public void MergeAssetChangeLogOnAssetMerge(int oldAssetId, int newAssetId, AssetCustom assetCustomBeforeMerge)
        {
            using var contextManager = new ContextManager(dbContextFactory);
            foreach (var log in assetChangeLogRepository.GetChangeLogsForAssetId(contextManager.Context, oldAssetId))
            {
                assetChangeLogRepository.AddAssetChangeLogWithoutSave(contextManager.Context, newAssetId, log.FieldId, log.ChangedBy, log.ChangedAt);
            }

            contextManager.SaveChanges();
        }

        /// <summary>
        /// An asset that already holds what its device recognition says gets those fields logged as
        /// set by recognition.
        /// </summary>
        public void CreateChangeLogsForExistingAsset(Asset asset, DeviceRecognition deviceRecognition, IDbContext context)
        {
            if (asset == null || deviceRecognition == null)
            {
                return;
            }

            var custom = asset.AssetCustom?.FirstOrDefault();
            var fields = new Dictionary<AssetField, bool>
            {
                [AssetField.Model] = Same(deviceRecognition.Model, custom?.Model),
                [AssetField.Manufacturer] = Same(deviceRecognition.Brand, custom?.Manufacturer),
                [AssetField.SerialNumber] = Same(deviceRecognition.Serial, custom?.Serialnumber),
                [AssetField.BuildNumber] = Same(deviceRecognition.OsBuild, asset.BuildNumber),
                [AssetField.Version] = Same(deviceRecognition.OsVersion, asset.Version),
            };

            using var contextManager = new ContextManager(dbContextFactory, context);
            foreach (var field in fields.Where(field => field.Value))
            {
                assetChangeLogRepository.AddAssetChangeLogWithoutSave(contextManager.Context, asset.Id, (int)field.Key, (int)AssetChangeSource.Recognition, dateTimeService.GetDatabaseDateTime());
            }

            contextManager.SaveChanges();
        }

        private static bool Same(string recognized, string stored) => !string.IsNullOrEmpty(recognized) && recognized == stored;

        /// <summary>
        /// One row per changed field, with the source the change names, after the update (when given) has run.
        /// </summary>
        private void Log(int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges, Action update = null)
        {
            update?.Invoke();
            if (fieldChanges == null || fieldChanges.Count == 0)
            {
                return;
            }

            using var contextManager = new ContextManager(dbContextFactory);
            foreach (var change in fieldChanges)
            {
                assetChangeLogRepository.AddAssetChangeLogWithoutSave(contextManager.Context, assetId, (int)change.Key, (int)change.Value, dateTimeService.GetDatabaseDateTime());
            }

            contextManager.SaveChanges();
        }
    }
}
