using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;

namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// The IP scanner's save of scanned rows: the rows a table holds for an asset are merged with the scanned ones
    /// (matched on the key columns of IpScanner.KeyColumnSet the table has) and only the differences are written.
    /// </summary>
    internal static class DataTableMerging
    {
        private const string KeyColumnsProperty = "KeyColumns";

        /// <summary>
        /// Merges the scanned rows (remote) into the stored ones (local): a stored row with the same key takes the
        /// scanned values, a scanned row with none is added, and a stored row the scan no longer holds is deleted.
        /// The table is named and its key columns noted for UpdateTable.
        /// </summary>
        public static void FillTablesSetMetadataForRows(this DataTable local, DataTable remote, string tableName)
        {
            local.TableName = tableName;
            var keys = IpScanner.KeyColumnSet.Columns.Where(local.Columns.Contains).ToArray();
            local.ExtendedProperties[KeyColumnsProperty] = keys;
            var matched = new HashSet<DataRow>();
            foreach (DataRow scanned in remote.Rows)
            {
                var stored = local.Rows.Cast<DataRow>().FirstOrDefault(row => !matched.Contains(row) && keys.All(key => Equals(row[key], scanned[key])));
                if (stored == null)
                {
                    stored = local.NewRow();
                    local.Rows.Add(stored);
                }
                matched.Add(stored);
                foreach (DataColumn column in remote.Columns)
                    if (scanned[column] != DBNull.Value && !Equals(stored[column.ColumnName], scanned[column]))
                        stored[column.ColumnName] = scanned[column];
            }
            foreach (var gone in local.Rows.Cast<DataRow>().Where(row => !matched.Contains(row)).ToList())
                gone.Delete();
        }

        /// <summary>
        /// Writes the table's added, changed and deleted rows to the table it is named after (rows found by their
        /// key columns). With continueUpdateOnError a failing row is logged and marked and the others are written.
        /// </summary>
        public static int UpdateTable(this DbDataAdapter dataAdapter, string name, DataTable table, IDbConnection connection, bool continueUpdateOnError)
        {
            var keys = table.ExtendedProperties[KeyColumnsProperty] as string[] ?? Array.Empty<string>();
            var written = 0;
            foreach (var row in table.Rows.Cast<DataRow>().ToList())
            {
                try
                {
                    written += Write(row, table.TableName, keys, connection);
                }
                catch (Exception ex) when (continueUpdateOnError)
                {
                    row.RowError = ex.Message;
                    Logger.DBG(ex, $"{name}: a row of {table.TableName} could not be saved");
                }
            }
            table.AcceptChanges();
            return written;
        }

        private static int Write(DataRow row, string tableName, string[] keys, IDbConnection connection)
        {
            var db = DB.Instance;
            var parameters = new List<IDbDataParameter>();
            string Parameter(object value)
            {
                parameters.Add(db.NewDBParameter("@p" + parameters.Count, value));
                return "@p" + (parameters.Count - 1);
            }
            string Where(DataRowVersion version) =>
                string.Join(" AND ", keys.Select(key => $"[{key}] = {Parameter(row[key, version])}"));

            string sql;
            switch (row.RowState)
            {
                case DataRowState.Added:
                    var columns = row.Table.Columns.Cast<DataColumn>().Where(column => row[column] != DBNull.Value).ToList();
                    sql = $"INSERT INTO {tableName} ({string.Join(", ", columns.Select(column => $"[{column.ColumnName}]"))}) " +
                          $"VALUES ({string.Join(", ", columns.Select(column => Parameter(row[column])))})";
                    break;
                case DataRowState.Modified:
                    var changed = row.Table.Columns.Cast<DataColumn>()
                        .Where(column => !Equals(row[column, DataRowVersion.Original], row[column, DataRowVersion.Current])).ToList();
                    if (changed.Count == 0 || keys.Length == 0)
                        return 0;
                    sql = $"UPDATE {tableName} SET {string.Join(", ", changed.Select(column => $"[{column.ColumnName}] = {Parameter(row[column])}"))} " +
                          $"WHERE {Where(DataRowVersion.Original)}";
                    break;
                case DataRowState.Deleted:
                    if (keys.Length == 0)
                        return 0;
                    sql = $"DELETE FROM {tableName} WHERE {Where(DataRowVersion.Original)}";
                    break;
                default:
                    return 0;
            }
            return db.ExecuteNonQuery(connection, sql, parameters.ToArray());
        }
    }
}
