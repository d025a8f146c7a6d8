/*
 * Declares untracked reads of up to 100 scanning queue records and fills a gRPC queue message with
 * the queue totals.
 */
using PrineMex.Domain.Lec;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;
using ScanningQueueMessage = Ralvorix.ServiceStatusAPI.GRPC.ScanningQueueMessage;

namespace PrineMex.IDL.Lec;

public interface IScanningQueueStatusRepository : IRepositoryBase<ScanningQueueRecord>
{
    List<ScanningQueueRecord> GetTop100WithoutTrackingAndUncommitted(IDbContext context);

    void AttachQueueTotalsToScanningQueueMessage(ScanningQueueMessage scanningQueueMessage, IDbContext context);
}
