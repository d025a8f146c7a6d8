/*
 * Declares checking an IScanningAsset for duplicates over a connection, which returns a
 * DuplicateCheckResult, and marking an asset unique.
 */
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using System.Data;

namespace PrineMex.IBL.DuplicateMerging
{
    public interface IDuplicateChecker
    {
        DuplicateCheckResult CheckForDuplicates(IScanningAsset scanningAsset, IDbConnection dbConnection);
        void SetAssetUnique(IScanningAsset scanningAsset);
    }
}
