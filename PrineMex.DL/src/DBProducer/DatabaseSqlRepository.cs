/*
 * Reads a SQL Server database's schema from the sys catalog views and returns one TableSchema per
 * user table or view, with column types mapped onto a smaller set. GetTableSchema runs four
 * queries on one connection: objects keyed by object_id, then columns, then foreign keys, then
 * primary keys. The last two passes find columns by their position in the list built by the column
 * pass, so that pass must run first. Each column type is validated against ValidTypes and mapped
 * to a target name, and each default is reduced by StripParenthesis. The result is then filtered
 * and ordered by the injected ITableInfoReader's list, and the string overloads open and dispose a
 * connection around the IDbConnection ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PrineMex.Domain.DBProducer;
using PrineMex.IDL.DBProducer;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.DBProducer
{
    public class DatabaseSqlRepository : IDatabaseSqlRepository
    {
        private readonly IDB _db;
        private readonly ITableInfoReader _tableInfoReader;

        /// <summary>
        /// Both dependencies are required, so a null one throws ArgumentNullException at
        /// construction.
        /// </summary>
        public DatabaseSqlRepository(IDB db, ITableInfoReader tableInfoReader)
        {
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _tableInfoReader = tableInfoReader ?? throw new ArgumentNullException(nameof(tableInfoReader));
        }

        /// <summary>
        /// These are the catalog types CheckTypeName accepts, compared without regard to case. A
        /// column of any other type, such as ntext or varbinary, makes GetTableSchema throw, and
        /// nothing is returned.
        /// </summary>
        private static readonly string[] ValidTypes =
        {
            "bigint", "int", "smallint", "tinyint", "bit", "decimal", "numeric", "money", "smallmoney", "float",
            "real", "char", "varchar", "nchar", "nvarchar", "text", "date", "datetime", "datetime2", "smalldatetime",
            "datetimeoffset", "image", "geometry", "geography", "hierarchyid", "timestamp", "uniqueidentifier", "xml"
        };

        public List<TableInfo> CreateTableList(IDbConnection connection, bool printResult = true)
        {
            return _tableInfoReader.CreateTableList(connection, printResult);
        }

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

        public List<TableSchema> GetTableSchema(IDbConnection connection, bool printResult = true)
        {
            // Schemas are keyed by object_id while loading, so each later catalog row finds its
            // owner with one lookup. Only objects of type 'U' or 'V' that are not shipped with the
            // server get a key.
            var tables = new Dictionary<int, TableSchema>();
            using (var cmd = _db.NewDbCommand(@"SELECT object_id, name, type FROM sys.objects WHERE [type]  in ('U', 'V') AND [is_ms_shipped] = 0", connection))
            {
                // Each catalog query in this method gets a CommandTimeout of 300 seconds.
                cmd.CommandTimeout = 300;
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        // Dictionary.Add throws on a repeated key, and object_id is unique in
                        // sys.objects, so each object is added once.
                        tables.Add(
                            reader.GetInt32(0),
                            new TableSchema(reader.GetString(1), reader.GetString(2))
                        );
                    }
            }

            using (var cmd = _db.NewDbCommand(@"
SELECT [table].object_id
     , type.name AS type_name
     , [column].name AS column_name
     , [column].is_nullable
     , [column].is_identity
     , LOWER([type].name) AS [type]
     , CASE
           WHEN [type].name IN ('varchar', 'char') THEN '(' + CONVERT(VARCHAR, [column].max_length) + ')'
           WHEN [type].name IN ('decimal', 'numeric') THEN '(' + CONVERT(VARCHAR, [column].[precision]) + ',' + CONVERT(VARCHAR, [column].[scale]) + ')'
           ELSE ''
       END AS [len]
     , [column].collation_name
     , CASE WHEN isnull([column].is_computed, 0) = 0 THEN (CASE [type].NAME WHEN 'money' THEN yy.definition WHEN 'smallmoney' THEN yy.definition WHEN 'bit' THEN yy.definition WHEN 'tinyint' THEN yy.definition WHEN 'smallint' THEN yy.definition WHEN 'int' THEN yy.definition WHEN 'bigint' THEN yy.definition WHEN 'char' THEN yy.definition WHEN 'varchar' THEN yy.definition WHEN 'text' THEN yy.definition WHEN 'nchar' THEN yy.definition WHEN 'nvarchar' THEN yy.definition WHEN 'ntext' THEN yy.definition WHEN 'decimal' THEN yy.definition WHEN 'numeric' THEN yy.definition WHEN 'float' THEN yy.definition WHEN 'real' THEN yy.definition WHEN 'smalldatetime' THEN yy.definition WHEN 'datetime' THEN yy.definition WHEN 'datetime2' THEN yy.definition ELSE '' END) ELSE '' END AS [default]
FROM sys.columns [column]
    INNER JOIN sys.types type
        ON [column].system_type_id = type.system_type_id
           AND [column].user_type_id = type.user_type_id
    INNER JOIN sys.objects [table]
        ON [column].object_id = [table].object_id
    LEFT OUTER JOIN sys.default_constraints [yy]
        ON [column].default_object_id = yy.object_id
WHERE [table].type IN ('U', 'V')
      OR [table].type = 'P'
      AND [table].[is_ms_shipped] = 0
", connection))
            {
                cmd.CommandTimeout = 300;
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        // Column rows whose object_id was not keyed above are skipped. The other
                        // columns are appended in the order the rows arrive, and the key passes
                        // below look them up by that position.
                        if (tables.TryGetValue(
                                reader.GetInt32(0),
                                out TableSchema table))
                        {
                            // Case sensitivity is read from the collation name:
                            // "Latin1_General_CS_AS", or any name containing "_BIN", gives true,
                            // and a null collation, as on numeric columns, gives false.
                            var column = new ColumnSchema
                            {
                                ColumnName = reader.GetString(2),
                                IsNullable = reader.GetBoolean(3),
                                IsIdentity = reader.GetBoolean(4),
                                IsCaseSensitive = !reader.IsDBNull(7) && (reader.GetString(7).Contains("_CS_") || reader.GetString(7).Contains("_BIN"))
                            };

                            var typeName = reader.GetString(5)?.ToLowerInvariant();
                            // A column with no default constraint gets "", which StripParenthesis
                            // returns as "".
                            string defaultValue = reader.IsDBNull(8) ? "" : reader.GetString(8);

                            // The check runs on the catalog type before mapping, so mapped results
                            // such as varbinary need not be in ValidTypes.
                            CheckTypeName(typeName);

                            // Types are collapsed to a smaller target set. For example, decimal
                            // becomes float, money becomes decimal, bit becomes bigint and char
                            // becomes nvarchar. Types with no branch, such as int, varchar or
                            // datetime2, keep their name.
                            if (typeName == "char" || typeName == "xml" || typeName == "geometry" || typeName == "geography" || typeName == "hierarchyid")
                                typeName = "nvarchar";
                            else if (typeName == "float" || typeName == "real" || typeName == "numeric" || typeName == "decimal")
                                typeName = "float";
                            else if (typeName == "date")
                                typeName = "datetime";
                            else if (typeName == "bit")
                                typeName = "bigint";
                            else if (typeName == "nchar")
                                typeName = "nvarchar";
                            else if (typeName == "image")
                                typeName = "varbinary";
                            else if (typeName == "smallint")
                                typeName = "int";
                            else if (typeName == "money")
                                typeName = "decimal";
                            else if (typeName == "tinyint")
                                typeName = "int";

                            if (typeName == "nvarchar" || typeName == "binary")
                            {
                                if (defaultValue == "('')")
                                    defaultValue = "('') COLLATE Latin1_General_CI_AI_KS_WS";
                                else if (defaultValue == "('')")
                                    defaultValue = "('') COLLATE Latin1_General_100_CI_AI_KS_WS";
                            }

                            column.ColumnType = typeName;
                            // Example: StripParenthesis turns a catalog default of "((0))" into
                            // "(0)" and "('abc')" into "'abc'".
                            column.DefaultValue = StripParenthesis(defaultValue);

                            table.Columns.Add(column);
                        }
                    }
            }

            // get the foreign keys
            using (var cmd = _db.NewDbCommand(@"
SELECT
    f.parent_object_id
    , f.name AS FK_NAME
    , delete_referential_action_desc AS CascadeOnDelete
    , parent_column_id
    , OBJECT_NAME(parent_object_id) AS TABLE_NAME
    , OBJECT_NAME(referenced_object_id) AS FK_TABLE
    , c2.name AS COLUMN_NAME
FROM
    sys.foreign_keys AS f
    INNER JOIN
    sys.foreign_key_columns AS fc
    ON f.OBJECT_ID = fc.constraint_object_id
    INNER JOIN
    sys.columns AS c
    ON c.object_id = fc.parent_object_id AND c.column_id = fc.parent_column_id
    LEFT JOIN
    sys.columns AS c2
    ON c2.object_id = fc.referenced_object_id AND c2.column_id = fc.referenced_column_id

UNION
SELECT
    fk.parent_object_id
    , fk.name AS FK_NAME
    , delete_referential_action_desc AS CascadeOnDelete
    , NULL AS parent_column_id
    , OBJECT_NAME(fk.parent_object_id) AS TABLE_NAME
    , OBJECT_NAME(fk.referenced_object_id) AS FK_TABLE
    , NULL AS COLUMN_NAME
FROM   sys.foreign_keys fk, sys.foreign_key_columns fkc
WHERE  fk.OBJECT_ID = fkc.constraint_object_id
AND    NOT EXISTS (SELECT 1 FROM sys.columns c WHERE c.object_id = fkc.parent_object_id AND c.column_id = fkc.parent_column_id)
", connection))
            {
                cmd.CommandTimeout = 300;
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        if (tables.TryGetValue(
                            reader.GetInt32(0),
                            out TableSchema table))
                        {
                            // parent_column_id is turned into a list position by subtracting one,
                            // so column_id 3 reads Columns[2]. An id beyond the columns loaded for
                            // that table is skipped with continue.
                            var index = reader.GetInt32(3) - 1;
                            if (table.Columns.Count <= index)
                                continue;

                            var constraint = table.Columns[index];

                            string constraintName = reader.GetString(1);

                            // Rows of one constraint share FK_NAME. The first row creates the
                            // ForeignKeySchema, with CascadeOnDelete true only when
                            // delete_referential_action_desc is "CASCADE" and ForeignTableName set
                            // from the referenced object's name. Later rows only add column pairs.
                            var foreignKey = table.ForeignKeys.FirstOrDefault(x => x.Name == constraintName);
                            if (foreignKey == null)
                            {
                                foreignKey = new ForeignKeySchema
                                {
                                    Name = constraintName,
                                    CascadeOnDelete = reader.GetString(2) == "CASCADE",
                                    ForeignTableName = reader.GetString(5)
                                };
                                table.ForeignKeys.Add(foreignKey);
                            }

                            // The relation pairs the local column with the referenced column's
                            // name and copies the local column's IsNullable.
                            foreignKey.Columns.Add(new RelationSchema
                            {
                                ColumnName = constraint.ColumnName,
                                ForeignColumnName = reader.GetString(6),
                                IsNullable = constraint.IsNullable
                            });
                        }
            }

            using (var cmd = _db.NewDbCommand(@"
SELECT ic.object_id
     , ic.column_id
FROM   sys.indexes i
    INNER JOIN sys.index_columns ic
        ON i.index_id = ic.index_id
WHERE i.is_primary_key = 1
", connection))
            {
                cmd.CommandTimeout = 300;
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        if (tables.TryGetValue(reader.GetInt32(0), out TableSchema table))
                        {
                            // The same position rule applies here: column_id minus one picks the
                            // column, ids past the end are skipped, and each column name is added
                            // to PrimaryKey once.
                            int index = reader.GetInt32(1) - 1;
                            if (table.Columns.Count <= index)
                                continue;

                            var column = table.Columns[index];

                            if (!table.PrimaryKey.Contains(column.ColumnName))
                                table.PrimaryKey.Add(column.ColumnName);
                        }
            }

            // The result keeps only schemas whose TableName equals a DbName in the reader's list,
            // in that list's order: if the reader returns B then A, the output is B then A. Keyed
            // objects the reader does not list are dropped, and a name listed twice yields its
            // schema twice.
            return _tableInfoReader.CreateTableList(connection, printResult)
                .Select((x, i) => new { Index = i, Name = x.DbName })
                .Join(tables.Values, x => x.Name, x => x.TableName, (info, table) => new { info.Index, Table = table })
                .OrderBy(x => x.Index)
                .Select(x => x.Table)
                .ToList();
        }

        /// <summary>
        /// True only when the first '(' is closed by the last character. The depth is tracked up
        /// to, but not including, the last character and must never fall to 0. So "((0))" is
        /// wrapped, but "(1)+(2)" is not, because its depth reaches 0 at the first ')'. Strings
        /// shorter than two characters are never wrapped.
        /// </summary>
        private static bool IsWrappedInParenthesis(string s)
        {
            if (s.Length < 2 || s[0] != '(' || s[s.Length - 1] != ')')
                return false;
            int depth = 0;
            for (int i = 0; i < s.Length - 1; i++)
            {
                if (s[i] == '(')
                    depth++;
                else if (s[i] == ')')
                    depth--;
                if (depth == 0)
                    return false;
            }
            return true;
        }

        private static void CheckTypeName(string type)
        {
            // The comparison ignores case, the message names the rejected type, and the exception
            // is not caught anywhere in this class.
            if (!ValidTypes.Contains(type, StringComparer.InvariantCultureIgnoreCase))
                throw new ApplicationException("The type " + type + " is not known.");
        }

        /// <summary>
        /// A quoted default keeps only the span from the first to the last single quote, so
        /// "(N'x')" gives "'x'", and anything before or after the quotes is dropped.
        /// </summary>
        private static string StripParenthesis(string value)
        {
            string s = value.Trim();
            int firstQuote = -1;
            int lastQuote = -1;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'' && firstQuote == -1)
                    firstQuote = i;

                if (s[i] == '\'' && firstQuote != -1 && i > lastQuote)
                    lastQuote = i;
            }

            // A value with a single quote leaves lastQuote equal to firstQuote, so it falls
            // through to the parenthesis handling below.
            if (firstQuote != -1 && lastQuote > firstQuote)
                return s.Substring(firstQuote, lastQuote - firstQuote + 1);

            // Otherwise the enclosing parentheses are removed and one pair is put back, e.g.
            // "((getdate()))" gives "(getdate())".
            var builder = new StringBuilder();
            bool hadParenthesis = false;
            // Each round removes one enclosing pair and trims. "( (1) )" becomes "(1)" and then
            // "1", and "(1)" is what comes back.
            while (IsWrappedInParenthesis(s))
                s = s.Substring(1, s.Length - 2).Trim();
            builder.Append(s);
            hadParenthesis = s.Length > 0;
            // This flag is set when anything is left inside, so a blank or parentheses-only
            // value comes back without brackets.
            if (hadParenthesis)
                return "(" + builder + ")";
            
            return builder.ToString();
        }
    }
}
