/*
 * Declares reading asset journal records in batches and finding the largest journal id.
 */
using PrineMex.Domain.DBProducer;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Lec;

public interface IAssetJournalRepository : IRepositoryBase<AssetJournalRecord>
{
    /// <summary>
    /// When the caller passes no row count, the batch size defaults to 5000.
    /// </summary>
    ICollection<AssetJournalRecord> Take(IDbContext context, int numberOfRows = 5000);

    long GetMaxId(IDbContext context);
}
