/*
 * Declares change-log recording for assets and their custom data. The overloads take either domain
 * objects and asset ids, or a DataRow plus an asset id. Every recording call names the
 * AssetChangeSource responsible and accepts an optional per-field source map that defaults to
 * null. The changed-asset calls receive the update itself as a delegate, so the implementation
 * decides when, relative to its recording, that update is invoked.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;

namespace PrineMex.IBL.AssetChangeLog
{
    public interface IAssetChangeTracker
    {
        bool IsAssetFieldUpdatedBySource(int assetId, AssetField assetField, AssetChangeSource assetChangeSource);
        /// <summary>
        /// The Asset overload needs no separate id, while the DataRow overload takes the asset id
        /// alongside the row.
        /// </summary>
        void AddChangeLogForNewAsset(Asset asset, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);
        void AddChangeLogForNewAsset(DataRow dataRow, int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// The Func form hands the updated Asset back to the implementation; the DataRow forms take
        /// an Action, which returns nothing.
        /// </summary>
        void AddChangeLogForChangedAsset(int assetId, AssetChangeSource changedBy, System.Func<Asset> updateAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);
        void AddChangeLogForChangedAsset(DataRow dataRow, int assetId, AssetChangeSource changedBy, System.Action updateAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);
        /// <summary>
        /// Takes Asset and AssetCustom objects directly instead of an id and a delegate, and has no
        /// DataRow counterpart.
        /// </summary>
        void AddChangeLogForChangedAsset(Asset origAsset, AssetCustom origAssetCustom, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// Unlike the changed-custom overloads, these take no delegate, only the asset id or a
        /// DataRow.
        /// </summary>
        void AddChangeLogForNewAssetCustom(int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);
        void AddChangeLogForNewAssetCustom(DataRow dataRow, int assetId, AssetChangeSource changedBy, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        void AddChangeLogForChangedAssetCustom(int assetId, AssetChangeSource changedBy, System.Func<AssetCustom> updateAssetCustom, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);
        void AddChangeLogForChangedAssetCustom(DataRow dataRow, int assetId, AssetChangeSource changedBy, System.Action updateAssetCustom, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// Takes the AssetCustom as it stood before the merge alongside the old and new ids, and
        /// unlike the other calls takes no AssetChangeSource.
        /// </summary>
        void MergeAssetChangeLogOnAssetMerge(int oldAssetId, int newAssetId, AssetCustom assetCustomBeforeMerge);

        /// <summary>
        /// The only call here that takes a database context, written with its full namespace
        /// instead of an import.
        /// </summary>
        void CreateChangeLogsForExistingAsset(Asset asset, DeviceRecognition deviceRecognition, Ralvorix.EF.Toolkit.IDbContext context);
    }
}
