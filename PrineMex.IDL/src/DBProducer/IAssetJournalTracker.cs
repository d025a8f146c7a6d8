/*
 * Contract for recording database commands in a journal, with a settable IsEnabled flag, a
 * bulk-delete entry by primary keys, and an ADO.NET row-updated handler.
 */
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IDL.DBProducer
{
    public interface IAssetJournalTracker
    {
        bool IsEnabled { get; set; }

        void AddToJournal(IDbCommand cmd);
        void AddBulkDeleteToJournal(string entityTableName, IEnumerable<string> primaryKeyValues, IDbCommand command);
        void RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e);
    }
}
