/*
 * Declares reading, adding and removing AssetError rows by asset id and error type through an
 * IDbContext; DeleteOldScanErrors instead works on a raw IDbConnection with an IDB.
 */
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.IBL;

public interface IAssetErrorManager
{
    IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context);
    void RemoveAndSaveMultiple(IList<AssetError> oldErrors, IDbContext context);
    void Add(AssetError assetError, IDbContext context);
    void RemoveErrorByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context);
    void DeleteOldScanErrors(int assetId, IDB db, IDbConnection sqlCon);
}
