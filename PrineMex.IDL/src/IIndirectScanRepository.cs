/*
 * IndirectScan repository contract with add-or-update writes for one asset id or a list of them.
 * Each write is tagged with a ScannedBy value and takes an optional nullable DateTime; only the
 * single-asset form returns the IndirectScan.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    [CLSCompliant(false)]
    public interface IIndirectScanRepository : IRepositoryBase<IndirectScan>
    {
        IndirectScan AddOrUpdateAndSave(int assetId, ScannedBy scannedBy, IDbContext context, DateTime? dateTime = null);
        void AddOrUpdateBulkAndSave(List<int> assetIds, ScannedBy scannedBy, IDbContext context, DateTime? dateTime = null);
    }
}
