using System.Collections.Generic;
using PrineMex.Domain.DBProducer;

namespace Ralvorix.DbProducer.SA
{
    /// <summary>
    /// The asset journal records of one installation, handed out one at a time to the batcher.
    /// </summary>
    internal class AssetJournalBatch
    {
        private readonly IList<AssetJournalRecord> _records;
        private readonly int _count;
        private int _next;

        public AssetJournalBatch(long clientKey, long installKey, IList<AssetJournalRecord> records, int count)
        {
            ClientKey = clientKey;
            InstallKey = installKey;
            _records = records;
            _count = count;
        }

        public long ClientKey { get; }

        public long InstallKey { get; }

        /// <summary>
        /// The next record in a one-element list; an empty list once all records were read.
        /// </summary>
        public IList<AssetJournalRecord> GetNextListOfRecords()
        {
            if (_records == null || _next >= _count || _next >= _records.Count)
                return new List<AssetJournalRecord>();

            return new List<AssetJournalRecord> { _records[_next++] };
        }
    }
}
