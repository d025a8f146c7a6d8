/*
 * Declares HyperVLog queries and cleanups over the shared repository base. Logs are found by host
 * scan id or event message id, compared pairwise for existence, and removed by asset ids or guest
 * id.
 */
using PrineMex.Domain.HyperV;
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.HyperV;

public interface IHyperVLogRepository : IRepositoryBase<HyperVLog>
{
    DateTime? GetLastHyperVLogScanDateByHyperVHostScannedId(int hyperVHostScannedId, IDbContext context);

    HyperVLog GetLastHyperVLogByEventMessageId(int eventMessageId, IDbContext context);

    /// <summary>
    /// Takes two log instances plus a context, so the comparison can involve both the given entries
    /// and stored rows.
    /// </summary>
    bool HyperVLogExists(HyperVLog hyperVLog, HyperVLog hyperVLogToCompare, IDbContext context);

    void RemoveAndCleanupHyperVLogByAssetIds(List<int> assetIds, IDbContext context);

    void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context);
}
