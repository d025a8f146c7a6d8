/*
 * Reads a database's schema through its INFORMATION_SCHEMA views and builds one TableSchema per
 * table listed by the injected ITableInfoReader. The string overloads open a connection from IDB,
 * delegate to the IDbConnection overloads and dispose the connection when they return.
 * GetTableSchema fills the seeded schemas in three passes on one connection: columns, then foreign
 * keys, then primary keys. The foreign-key pass looks columns up by name, so it depends on the
 * column pass having run first. In every pass, a row whose table is not in the reader's list is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.DBProducer;
using PrineMex.IDL.DBProducer;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;

namespace PrineMex.DL.DBProducer
{
    public class DatabaseSqlCeRepository : IDatabaseSqlCeRepository
    {
        private readonly IDB _db;
        private readonly ITableInfoReader _tableInfoReader;

        /// <summary>
        /// Both dependencies are required, so a null one throws ArgumentNullException at
        /// construction rather than on first use.
        /// </summary>
        public DatabaseSqlCeRepository(IDB db, ITableInfoReader tableInfoReader)
        {
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _tableInfoReader = tableInfoReader ?? throw new ArgumentNullException(nameof(tableInfoReader));
        }

        public List<TableInfo> CreateTableList(IDbConnection conn, bool printResult = true)
        {
            return _tableInfoReader.CreateTableList(conn, printResult);
        }

        /// <summary>
        /// The connection is opened before delegating and disposed as the list is returned, so the
        /// caller gets only the data and never a live connection.
        /// </summary>
        public List<TableInfo> CreateTableList(string connectionString, bool printResult = true)
        {
            using (var conn = _db.NewDbConnection(connectionString))
            {
                conn.Open();

                return CreateTableList(conn, printResult);
            }
        }

        public List<TableSchema> GetTableSchema(string connectionString, bool printResult = true)
        {
            using (var conn = _db.NewDbConnection(connectionString))
            {
                conn.Open();

                return GetTableSchema(conn, printResult);
            }
        }

        /// <summary>
        /// The result starts as one empty TableSchema per entry of the reader's list, built from
        /// DbName and TypeName, and it keeps that list's order; the three passes below only add to
        /// these objects.
        /// </summary>
        public List<TableSchema> GetTableSchema(IDbConnection connection, bool printResult = true)
        {
            var result = _tableInfoReader.CreateTableList(connection, printResult).Select(x => new TableSchema(x.DbName, x.TypeName)).ToList();

            // FIRST PASS LOAD SIMPLE TABLE DEFINITION
            using (var cmd = _db.NewDbCommand(@"
SELECT c.TABLE_NAME
      ,c.COLUMN_NAME
      ,c.COLUMN_DEFAULT
      ,c.IS_NULLABLE
      ,c.DATA_TYPE
      ,c.CHARACTER_MAXIMUM_LENGTH
      ,CAST(COLUMNPROPERTY(OBJECT_ID(c.TABLE_NAME), c.COLUMN_NAME, 'IsIdentity'                        ) AS int) AS IS_IDENTITY
FROM   INFORMATION_SCHEMA.COLUMNS AS c
WHERE  OBJECTPROPERTY(OBJECT_ID(c.TABLE_NAME), 'IsUserTable') = 1
", connection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Rows come only from user tables and are matched to a schema by exact
                        // TABLE_NAME equality, so columns of tables the reader did not list are
                        // dropped. DefaultValue is null when the column has no default. Length is
                        // 0 when CHARACTER_MAXIMUM_LENGTH is null, as for an int column.
                        // IsNullable is true only for the exact string "YES". IsIdentity is true
                        // only when the cast property equals 1.
                        var table = result.FirstOrDefault(x => x.TableName == reader.GetString(0));
                        if (table != null)
                            table.Columns.Add(new ColumnSchema
                            {
                                ColumnName = reader.GetString(1),
                                DefaultValue = reader.IsDBNull(2) ? null : StringHelpers.RemoveBrackets(reader.GetString(2)),
                                IsNullable = reader.GetString(3) == "YES",
                                ColumnType = reader.GetString(4),
                                Length = reader.IsDBNull(5) ? 0 : reader.GetInt32(5),
                                IsIdentity = reader.GetInt32(6) == 1
                            });
                    }
                }
            }

            // SECOND PASS LOAD FOREIGN KEYS
            using (var cmd = _db.NewDbCommand(@"
SELECT tc.CONSTRAINT_NAME, kcu.COLUMN_NAME, kcu2.TABLE_NAME FK_TABLE, kcu2.COLUMN_NAME FK_COLUMN, tc.TABLE_NAME TABLE_NAME, kcu.COLUMN_NAME COLUMN_NAME , rc.DELETE_RULE
FROM            INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS tc INNER JOIN
                             INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS kcu ON tc.CONSTRAINT_CATALOG = kcu.CONSTRAINT_CATALOG AND tc.CONSTRAINT_SCHEMA = kcu.CONSTRAINT_SCHEMA AND tc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME LEFT OUTER JOIN
                             INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS rc ON tc.CONSTRAINT_NAME = rc.CONSTRAINT_NAME LEFT OUTER JOIN
                             INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS tc3 ON rc.UNIQUE_CONSTRAINT_NAME = tc3.CONSTRAINT_NAME LEFT OUTER JOIN
                             INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS kcu2 ON tc3.CONSTRAINT_CATALOG = kcu2.CONSTRAINT_CATALOG AND tc3.CONSTRAINT_SCHEMA = kcu2.CONSTRAINT_SCHEMA AND tc3.CONSTRAINT_NAME = kcu2.CONSTRAINT_NAME
WHERE        (tc.CONSTRAINT_TYPE = 'FOREIGN KEY')
", connection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var table = result.FirstOrDefault(x => x.TableName == reader.GetString(4));
                        if (table != null)
                        {
                            string columnName = reader.GetString(1);
                            // The constraint column is found by name among the columns loaded in
                            // the first pass, and a row whose column was not loaded is ignored;
                            // the column's IsNullable is copied into the relation.
                            var constraint = table.Columns.FirstOrDefault(x => x.ColumnName == columnName);
                            if (constraint != null)
                            {
                                string constraintName = reader.GetString(0);
                                var foreignKey = table.ForeignKeys.FirstOrDefault(x => x.Name == constraintName);
                                if (foreignKey == null)
                                {
                                    // Rows of one constraint share CONSTRAINT_NAME, so the first
                                    // row creates the ForeignKeySchema and fixes its
                                    // CascadeOnDelete and ForeignTableName, and later rows only
                                    // add column pairs. A two-column key therefore yields one
                                    // ForeignKeySchema with two RelationSchema entries.
                                    foreignKey = new ForeignKeySchema
                                    {
                                        Name = constraintName,
                                        CascadeOnDelete = reader.GetString(6) == "CASCADE",
                                        ForeignTableName = reader.GetString(2)
                                    };
                                    table.ForeignKeys.Add(foreignKey);
                                }

                                foreignKey.Columns.Add(new RelationSchema
                                {
                                    ColumnName = constraint.ColumnName,
                                    IsNullable = constraint.IsNullable,
                                    ForeignColumnName = reader.GetString(3)
                                });
                            }
                        }
                    }
                }
            }

            // THIRD LOAD PRIMARY KEYS
            using (var cmd = _db.NewDbCommand(@"
SELECT        tc.CONSTRAINT_NAME, kcu.COLUMN_NAME, tc.TABLE_NAME
FROM            INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS tc INNER JOIN
                            INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS kcu ON tc.CONSTRAINT_CATALOG = kcu.CONSTRAINT_CATALOG AND tc.CONSTRAINT_SCHEMA = kcu.CONSTRAINT_SCHEMA AND tc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME
WHERE        (tc.CONSTRAINT_TYPE = 'PRIMARY KEY')
", connection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var table = result.FirstOrDefault(x => x.TableName == reader.GetString(2));
                        if (table != null)
                        {
                            string column = reader.GetString(1);
                            // A column name is added to PrimaryKey only once even if several rows
                            // name it, and the names stay in the order the rows arrive.
                            if (!table.PrimaryKey.Contains(column))
                                table.PrimaryKey.Add(column);
                        }
                    }
                }
            }

            // Tables with no column, key or foreign-key rows stay in the result with empty lists.
            return result;
        }
    }
}
