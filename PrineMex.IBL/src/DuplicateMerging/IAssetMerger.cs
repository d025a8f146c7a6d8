/*
 * Declares merging an old asset id into a new one over a caller's IDbConnection, plus logging for
 * pairs of duplicate assets.
 */
using PrineMex.Domain.Scanning;
using System.Data;

namespace PrineMex.IBL.DuplicateMerging
{
    public interface IAssetMerger
    {
        /// <summary>
        /// mergeMessage defaults to an empty string.
        /// </summary>
        void MergeAssets(int oldAssetId, int newAssetId, IDbConnection dbConnection, string mergeMessage = "");
        void AddMergeLoggingAndComment(IScanningAsset duplicateAsset, IScanningAsset mainAsset, IDbConnection dbConnection, string message);
        /// <summary>
        /// Takes no connection, unlike MergeAssets and AddMergeLoggingAndComment.
        /// </summary>
        void LogNonWindowsAssetsToMerge(IScanningAsset duplicateAsset, IScanningAsset mainAsset, IEnumerable<string> sharedMacs);
        void LogWindowsAssetsToMerge(IScanningAsset scanningAsset, DataRow dataRow);
    }
}
