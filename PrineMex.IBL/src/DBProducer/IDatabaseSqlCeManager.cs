/*
 * Contract for SQL CE database work by connection string or file path: table names in sorted
 * order, a compact backup copy, a JSON export with its row count, row batches bounded by a byte
 * size, and database info.
 */
using System.Collections.Generic;
using PrineMex.Domain.DBProducer;
using PrineMex.Utilities.Data;

namespace PrineMex.IBL.DBProducer
{
    public interface IDatabaseSqlCeManager
    {
        List<string> GetAllTableNamesSorted(string connectionString);
        List<string> GetAllTableNamesSorted(string connectionString, string firstTables);
        string CreateCompactBackup(string sourcePath, string backupPath);
        IEnumerable<List<RowData>> BackupAsSizedList(string connectionString, int maxBytes, string firstTables = "ALL",
            bool printResult = true);

        string BackupAsJson(string connectionString, out int rowCount);
        DatabaseInfo GetInfo(string databasePath);
    }
}
