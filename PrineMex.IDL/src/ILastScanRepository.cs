/*
 * LastScan repository contract that reads rows for an asset id, either all of them or the single
 * row that matches a WaitTimeType.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ILastScanRepository : IRepositoryBase<LastScan>
    {
        LastScan GetLastScanByAssetIdAndCode(int assetId, WaitTimeType type, IDbContext context);

        IList<LastScan> GetLastScanByAssetId(int assetId, IDbContext context);
    }
}
