namespace LS.Enums
{
    /// <summary>Value of htblhistory.status: 1 marks a new (unread) history row, as the inserts write it.</summary>
    public enum HistoryStatus
    {
        New = 1,
        /// <summary>The service sent the history row's mail (TkHistory.StatusCode).</summary>
        DateSent = 2,
        /// <summary>The service gave up sending the history row's mail after its retries.</summary>
        SendingFailed = 3
    }

    /// <summary>Value of htblhistory.luceneadded: 1 once the row is in the ticket search index (or needs none).</summary>
    public enum LuceneAdded
    {
        Added = 1
    }
}
