/*
 * Contract for SQL Server upkeep: batch exports, backups, drops, size and row counts, and clearing
 * the asset journal.
 */
using PrineMex.Domain.DBProducer;
using PrineMex.Utilities.Data;
using System.Collections.Generic;

namespace PrineMex.IBL.DBProducer
{
    public interface IDatabaseSqlServerManager
    {
        IEnumerable<List<RowData>> BackupAsSizedList(string connectionString, int maxBytes, string firstTables = "ALL", bool printResult = true);
        void DropDatabase(string connectionString, string database);
        /// <summary>
        /// A call with a connection string and one bool binds to the other MakeBackup overload, so
        /// that bool means printResult.
        /// </summary>
        string MakeBackup(string connectionString, bool enableJournalTracking = false, bool printResult = true);
        void DropChangeTrackingTriggers(string connectionString);
        DatabaseInfo GetDbSize(string connectionString);
        int GetDbRowCount(string connectionString, bool printResult = true);
        string MakeBackup(string connectionString, bool printResult = true);
        void ClearAssetJournal(string connectionString);
    }
}
