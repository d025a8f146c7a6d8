/*
 * Reads the database's tables and foreign keys and returns them as TableInfo objects sorted into
 * creation order. GetSchema runs two queries on the caller's connection through the injected IDB
 * and links the two result tables by table name. CreateTableList then makes two passes over the
 * table rows. The first creates every TableInfo, so the second can look up any table that a key
 * names. The second records in each table's ReferencedBy the tables holding foreign keys to it and
 * sets RefType flags on both sides. The DataSet is disposed before TableInfoComparer sorts the
 * list.
 */
using PrineMex.Domain.DBProducer;
using PrineMex.IDL.DBProducer;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace PrineMex.DL.DBProducer
{
    public class TableInfoReader : ITableInfoReader
    {
        private readonly IDB db;

        public TableInfoReader(IDB db)
        {
            this.db = db;
        }

        public List<TableInfo> CreateTableList(IDbConnection conn, bool printResult = true)
        {
            // Keys ignore case under the invariant culture, so a second name that differs only in
            // case makes Add throw ArgumentException.
            var tables = new SortedList<string, TableInfo>(StringComparer.InvariantCultureIgnoreCase);
            TableInfo currentTable;

            DataSet schema = GetSchema(conn);
            try
            {
                // This pass only creates the entries, so that a reference to a table whose row
                // comes later can still be resolved.
                foreach (DataRow row in schema.Tables[Constants.TABLES].Rows)
                {
                    var newTable = new TableInfo(row[Constants.TABLE_NAME].ToString());
                    tables.Add(newTable.Name, newTable);
                }

                foreach (DataRow row in schema.Tables[Constants.TABLES].Rows)
                {
                    currentTable = tables[row[Constants.TABLE_NAME].ToString()];

                    // Child rows are the REFTABLES rows whose FK_TABLE_NAME is this table, so each
                    // refRow is a foreign key pointing at currentTable, and TableName is the table
                    // that owns it.
                    foreach (DataRow refRow in row.GetChildRows(Constants.TABLES_REFTABLES))
                    {
                        string refTable = refRow["TableName"].ToString();

                        // Self-references are skipped. The Contains check stops a table from being
                        // listed twice, since a multi-column key gives one row per column. Equals
                        // here is case-sensitive, although the dictionary keys are not.
                        if (!refTable.Equals(currentTable.Name) && !currentTable.ReferencedBy.Contains(refTable)){
                            currentTable.ReferencedBy.Add(refTable);
                            currentTable.AddRefType(RefType.Referenced);
                            // The owning table is marked Subordinate. The lookup throws
                            // KeyNotFoundException if that table is not among the rows that were
                            // read.
                            tables[refTable].AddRefType(RefType.Subordinate);
                        }
                    }

                    // Sorting fixes the order in which TableInfoComparer walks ReferencedBy.
                    currentTable.ReferencedBy.Sort();
                }
            }
            finally
            {
                // The DataSet is disposed even when a lookup in either pass throws.
                schema?.Dispose();
            }

            var tableList = new List<TableInfo>(tables.Values);
            // The comparer gets the full keyed list so its recursive walk can resolve names.
            tableList.Sort(new TableInfoComparer(tables, printResult));

            return tableList;

        }

        private DataSet GetSchema(IDbConnection conn)
        {
            DataSet ds = new DataSet();

            {
                DbDataAdapter da = db.NewDbDataAdapter();
                // db.IsSqlServer selects which of the two query variants runs; the DataTable is
                // named Constants.TABLES.
                da.SelectCommand = db.NewDbCommand(db.IsSqlServer ? Queries.SelectTablesSQLServer2014Up : Queries.SelectTablesSQLServer);
                da.SelectCommand.Connection = (DbConnection)conn;
                da.Fill(ds, Constants.TABLES);
                // Only the adapter is disposed; the connection belongs to the caller.
                da.Dispose();

                DbDataAdapter da2 = db.NewDbDataAdapter();
                da2.SelectCommand = db.NewDbCommand(db.IsSqlServer ? Queries.SelectRefTablesSQLServer2014Up : Queries.SelectRefTablesSQLServer);
                da2.SelectCommand.Connection = (DbConnection)conn;
                da2.Fill(ds, Constants.REFTABLES);
                da2.Dispose();

                // Create Relations
                DataRelation r = new DataRelation(Constants.TABLES_REFTABLES,
                    ds.Tables[Constants.TABLES].Columns[Constants.TABLE_NAME],
                    ds.Tables[Constants.REFTABLES].Columns[Constants.FK_TABLE_NAME],
                    true);

                // With createConstraints true, the relation adds a unique constraint on the parent
                // column and a foreign key constraint on the child. Adding it throws if the table
                // names repeat, or if a REFTABLES row names a table missing from TABLES.
                ds.Relations.Add(r);
            }


            return ds;
        }

        /// <summary>
        /// Query pairs: the reference queries return one row per foreign key column, with the
        /// owning table as TableName and the referenced table as FK_TableName. The table queries
        /// return objects of type 'u' or 'll' that are not shipped with the server.
        /// </summary>
        private static class Queries
        {
            public static readonly string SelectRefTablesSQLServer =
                "SELECT" +
                 "    f.name AS ForeignKey," +
                 "    OBJECT_NAME(f.parent_object_id) AS TableName," +
                 "    COL_NAME(fc.parent_object_id, fc.parent_column_id) AS ColumnName," +
                 "    OBJECT_NAME (f.referenced_object_id) AS FK_TableName," +
                 "    COL_NAME(fc.referenced_object_id, fc.referenced_column_id) AS FK_ColumnName" +
                " FROM" +
                 "    sys.foreign_keys AS f" +
                 " INNER JOIN" +
                 "    sys.foreign_key_columns AS fc" +
                 "    ON f.OBJECT_ID = fc.constraint_object_id";

            /// <summary>
            /// COALESCE gives row_count 0 to objects with no matching sys.partitions row, and the
            /// type is lower-cased.
            /// </summary>
            public static readonly string SelectTablesSQLServer =
                 "SELECT DISTINCT" +
                 "    sys.objects.name," +
                 "    LOWER(sys.objects.type) AS type," +
                 "    COALESCE(p.rows, 0) AS row_count" +
                 " FROM" +
                 "    sys.objects" +
                 " LEFT JOIN" +
                 "    sys.partitions AS p" +
                 "    ON sys.objects.object_id = p.object_id" +
                 " WHERE" +
                 "    (sys.objects.type = 'u' OR sys.objects.type = 'll') AND" +
                 "    sys.objects.is_ms_shipped = 0";

            /// <summary>
            /// Same columns and join as SelectRefTablesSQLServer, laid out differently.
            /// </summary>
            public static readonly string SelectRefTablesSQLServer2014Up =
                "SELECT" +
                 "    f.name AS ForeignKey," +
                 "    OBJECT_NAME(f.parent_object_id) AS TableName," +
                 "    COL_NAME(fc.parent_object_id, fc.parent_column_id) AS ColumnName," +
                 "    OBJECT_NAME(f.referenced_object_id) AS FK_TableName," +
                 "    COL_NAME(fc.referenced_object_id, fc.referenced_column_id) AS FK_ColumnName" +
                " FROM" +
                 "    sys.foreign_keys AS f" +
                 " INNER JOIN" +
                 "    sys.foreign_key_columns AS fc" +
                 " ON" +
                 "    f.OBJECT_ID = fc.constraint_object_id";

            /// <summary>
            /// Same result as SelectTablesSQLServer, with bracketed aliases.
            /// </summary>
            public static readonly string SelectTablesSQLServer2014Up =
                "SELECT DISTINCT" +
                 "    sys.objects.name AS [name]," +
                 "    LOWER(sys.objects.type) AS [type]," +
                 "    COALESCE(p.rows, 0) AS [row_count]" +
                 " FROM" +
                 "    sys.objects" +
                 " LEFT JOIN" +
                 "    sys.partitions AS p" +
                 " ON" +
                 "    sys.objects.object_id = p.object_id" +
                 " WHERE" +
                 "    (sys.objects.type = 'u' OR sys.objects.type = 'll') AND" +
                 "    sys.objects.is_ms_shipped = 0";

        }
    }
}
