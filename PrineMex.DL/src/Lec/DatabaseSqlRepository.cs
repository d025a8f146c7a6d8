/*
 * Reads size figures and a schema description of the user tables from a SQL Server database.
 * GetTableSchema queries the same open connection four times in a fixed order: tables keyed by
 * object_id, then their columns, then foreign keys, then identity and column-set columns. Column
 * types are first checked against a whitelist and then mapped to a smaller set of names. Each
 * default value is rewritten into a quoted form. The tables are finally ordered by the dependency
 * sort that the injected ITableInfoReader produces, so the two must agree on table names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Lec;

public class DatabaseSqlRepository(IDB db, ITableInfoReader tableInfoReader) : IDatabaseSqlRepository, IDatabaseRepository
{
    private readonly IDB db_ = db ?? throw new ArgumentNullException(nameof(db));
    private readonly ITableInfoReader tableInfoReader_ = tableInfoReader ?? throw new ArgumentNullException(nameof(tableInfoReader));

    #region Public methods

    // sys.database_files counts sizes in 8 KB pages; a max_size of -1 is a file without limit.
    public DbSizeInfo GetDbSizeInfo()
    {
        // Type 0 selects only the data files. With no such rows, SUM yields NULL and the DBNull
        // check turns it into 0. For example, 1280 pages × 8 / 1024 gives 10 MB.
        var sizes = db_.ExecuteDataset("SELECT SUM(CAST(size AS bigint)) AS size, SUM(CAST(max_size AS bigint)) AS max_size FROM sys.database_files WHERE type = 0");
        var row = sizes.Rows[0];
        return new DbSizeInfo
        {
            CurrentSizeInMb = Convert.ToDecimal(row["size"] is DBNull ? 0 : row["size"]) * 8 / 1024,
            MaxSizeInMb = Convert.ToDecimal(row["max_size"] is DBNull ? 0 : row["max_size"]) * 8 / 1024
        };
    }

    /// <summary>
    /// Returns true only when no data file has a fixed max_size. It also returns true when there
    /// are no data files at all.
    /// </summary>
    public bool IsDatabaseUnlimited() =>
        Convert.ToInt32(db_.ExecuteScalar("SELECT COUNT(*) FROM sys.database_files WHERE type = 0 AND max_size <> -1")) == 0;

    /// <summary>
    /// The whitelist used by CheckAllowedType, compared ignoring case. A column whose type is
    /// missing from it makes GetTableSchema throw, and the remaining tables are lost with it.
    /// </summary>
    private static readonly string[] ArrayText =
    [
        "datetime",
        "binary",
        "bit",
        "geometry",
        "nchar",
        "nvarchar",
        "ntext",
        "bigint",
        "tinyint",
        "int",
        "varchar",
        "uniqueidentifier",
        "time",
        "text",
        "date",
        "smallint",
        "double",
        "smalldatetime",
        "datetime2",
        "timestamp",
        "sql_variant",
        "xml",
        "decimal",
        "numeric",
        "real",
        "money",
        "float",
        "datetimeoffset",
        "hierarchyid"
    ];

    public List<TableInfo> CreateTableList(IDbConnection connection)
    {
        return tableInfoReader_.CreateTableList(connection);
    }

    public List<TableInfo> CreateTableList(string connectionString)
    {
        // The connection is disposed when this method returns, after the list has been built from
        // it.
        using var connection = db_.NewDbConnection(connectionString, 30);
        connection.Open();
        return CreateTableList(connection);
    }

    public List<TableSchema> GetTableSchema(string connectionString)
    {
        using var connection = db_.NewDbConnection(connectionString);
        connection.Open();
        return GetTableSchema(connection);
    }

    /// <summary>
    /// Each reader is disposed at the end of its block, before the next command runs on the same
    /// connection.
    /// </summary>
    public List<TableSchema> GetTableSchema(IDbConnection connection)
    {
        // The dictionary is keyed by object_id, so the later column and foreign-key rows can be
        // attached by id.
        var tables = new Dictionary<int, TableSchema>();

        // The join matches tables on name only. System-shipped tables and PersistenceHistory are
        // excluded here, which also keeps them out of the final join.
        const string sql = "SELECT [TABLE_SCHEMA], [TABLE_NAME], [object_id] FROM [sys].[tables] INNER JOIN [information_schema].[tables] ON [tables].name = [information_schema].[tables].TABLE_NAME WHERE table_type = 'BASE TABLE' AND [tables].[is_ms_shipped] = 0 and [sys].[tables].[object_id] <> object_id('[dbo].[PersistenceHistory]')";

        using (var command = db_.NewDbCommand(sql, connection))
        {
            command.CommandTimeout = 300;
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Dictionary.Add throws if the same object_id arrives twice. The table name is
                // passed first, then the schema.
                tables.Add(reader.GetInt32(2), new(reader.GetString(1), reader.GetString(0)));
            }
        }

        // set columns
        const string sqlColumns = "SELECT [sc].[object_id] AS [TABLEID], [sc].[name] AS [COLUMNNAME], [isc].[ORDINAL_POSITION] AS [ORDINALPOSITION], CONVERT(BIT, [sc].[is_nullable]) AS [ISNULLABLE], CONVERT(BIT, [sc].[is_identity]) AS [ISIDENTITY], [sp].[name] AS [COLUMNTYPE], [isc].[COLUMN_DEFAULT] AS [DEFAULTVALUE], [sc].[is_case_sensitive] AS [ISCASESENSITIVE] FROM [sys].[columns] AS [sc] INNER JOIN [sys].[types] AS [sp] ON [sc].[system_type_id] = [sp].[system_type_id] INNER JOIN [sys].[tables] AS [t] ON [t].[object_id] = [sc].[object_id] INNER JOIN [INFORMATION_SCHEMA].[COLUMNS] AS [isc] ON [isc].[TABLE_NAME] = [t].[name] AND [isc].[COLUMN_NAME] = [sc].[name] WHERE [sp].[name] <> 'sysname'";

        using (var command = db_.NewDbCommand(sqlColumns, connection))
        {
            command.CommandTimeout = 300;
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Columns of tables that are not in the dictionary are ignored.
                if (tables.TryGetValue(reader.GetInt32(0), out TableSchema? table))
                {
                    var column = new ColumnSchema
                    {
                        ColumnName = reader.GetString(1),
                        IsNullable = reader.GetBoolean(3),
                        IsIdentity = reader.GetBoolean(4),
                        IsCaseSensitive = reader.GetInt32(7) == 1
                    };

                    // The type is lowercased so the comparisons below are exact.
                    var columnType = reader.GetString(5)?.ToLowerInvariant();
                    // A missing default becomes an empty string, which EvaluateDefaultValue
                    // returns unchanged.
                    var defaultValue = reader.IsDBNull(6) ? "" : reader.GetString(6);

                    CheckAllowedType(columnType);

                    // The whitelisted SQL types are folded into a smaller set. For example, bigint
                    // becomes integer, datetime2 becomes date and uniqueidentifier becomes
                    // varchar. Types with no branch, such as nvarchar or bit, keep their own name.
                    if (columnType is "bigint" or "smallint" or "tinyint" or "int" or "decimal")
                        columnType = "integer";
                    else if (columnType is "numeric" or "double" or "money" or "real" or "float")
                        columnType = "numeric";
                    else if (columnType is "datetimeoffset" or "datetime2" or "smalldatetime")
                        columnType = "date";
                    else if (columnType == "timestamp")
                        columnType = "binary";
                    else if (columnType == "time")
                        columnType = "timespan";
                    else if (columnType == "xml")
                        columnType = "ntext";
                    else if (columnType == "sql_variant")
                        columnType = "variant";
                    else if (columnType == "uniqueidentifier")
                        columnType = "varchar";
                    else if (columnType == "hierarchyid")
                        columnType = "text";

                    // For bit and datetime columns, getutcdate is replaced by getdate and an
                    // explicit NULL default is cleared. EvaluateDefaultValue then turns
                    // "(getdate())" into "('getdate')".
                    if (columnType == "bit" || columnType == "datetime")
                    {
                        if (defaultValue == "(getutcdate())")
                        {
                            defaultValue = "(getdate())";
                        }
                        else if (defaultValue == "(NULL)")
                        {
                            defaultValue = "";
                        }
                    }

                    column.ColumnType = columnType;
                    column.DefaultValue = EvaluateDefaultValue(defaultValue);
                    table.Columns.Add(column);
                }
            }
        }

        // set foreign keys
        const string fkSql = "SELECT [sfk].[parent_object_id] AS [TABLEID], [sfk].[name] AS [NAME], [sfk].[delete_referential_action_desc] COLLATE DATABASE_DEFAULT AS [DELETEOPTION], [sfkc].[constraint_column_id] AS [COLUMNNO], OBJECT_NAME ([sfkc].[parent_object_id]) AS [FROMTABLENAME], OBJECT_NAME ([sfkc].[referenced_object_id]) AS [TOTABLENAME], [sc].[name] AS [TOCOLUMNNAME] FROM [sys].[foreign_keys] AS [sfk] INNER JOIN [sys].[foreign_key_columns] AS [sfkc] ON [sfkc].[constraint_object_id] = [sfk].[object_id] INNER JOIN [sys].[columns] AS [sc] ON [sc].[column_id] = [sfkc].[referenced_column_id] AND [sc].[object_id] = [sfkc].[referenced_object_id]";

        using (var command = db_.NewDbCommand(fkSql, connection))
        {
            command.CommandTimeout = 300;
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // The row's constraint_column_id minus one is used as an index into the column
                // list, in the order the columns were added. Rows whose index falls beyond that
                // list are skipped.
                if (tables.TryGetValue(reader.GetInt32(0), out TableSchema? table)
                    && (table.Columns.Count > reader.GetInt32(3) - 1))
                {
                    var column = table.Columns[reader.GetInt32(3) - 1];
                    var name = reader.GetString(1);
                    // A key over several columns comes back as several rows with the same name.
                    // The first row creates the key and later rows only append columns to it.
                    var fk = table.ForeignKeys.FirstOrDefault(f => f.Name == name);
                    if (fk == null)
                    {
                        fk = new()
                        {
                            Name = name,
                            CascadeOnDelete = reader.GetString(2) == "CASCADE",
                            ForeignTableName = reader.GetString(5)
                        };
                        table.ForeignKeys.Add(fk);
                    }

                    fk.Columns.Add(new()
                    {
                        ColumnName = column.ColumnName,
                        ForeignColumnName = reader.GetString(6),
                        IsNullable = column.IsNullable
                    });
                }
            }
        }

        // set primary keys
        const string pkSql = "SELECT [COLUMN_NAME] AS [COLUMNNAME], [TABLE_NAME] AS [TABLENAME] FROM [information_schema].[COLUMNS] AS [isc] WHERE COLUMNPROPERTY (OBJECT_ID ([TABLE_SCHEMA] + '.' + [TABLE_NAME]), [COLUMN_NAME], 'IsIdentity') = 1 OR COLUMNPROPERTY (OBJECT_ID ([TABLE_SCHEMA] + '.' + [TABLE_NAME]), [COLUMN_NAME], 'IsColumnSet') = 1";

        using (var command = db_.NewDbCommand(pkSql, connection))
        {
            command.CommandTimeout = 300;
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Tables are matched by name only, and the first match wins. A column already
                // listed is not added again.
                if (tables.Values.FirstOrDefault(t => t.Name == reader.GetString(1)) is { } table)
                {
                    var columnName = reader.GetString(0);
                    if (!table.PrimaryKey.Contains(columnName))
                        table.PrimaryKey.Add(columnName);
                }
            }
        }

        // The table list is joined to the schemas by name and keeps the reader's dependency order.
        // A table that appears on only one side is dropped.
        return tableInfoReader_.CreateTableList(connection)
                          .Select((t, index) => new { Order = index, TableName = t.Name })
                          .Join(tables.Values, t => t.TableName, t => t.Name, (o, t) => new { o.Order, Table = t })
                          .OrderBy(t => t.Order).Select(t => t.Table).ToList();
    }

    #region Private methods

    /// <summary>
    /// Throws ApplicationException for any type name not in ArrayText.
    /// </summary>
    private static void CheckAllowedType(string type)
    {
        if (!ArrayText.Contains(type, StringComparer.InvariantCultureIgnoreCase))
        {
            throw new ApplicationException("column type " + type +
                " not handled as text. Please check the database structure for special column types.");
        }
    }

    /// <summary>
    /// If the text holds at least two single quotes, everything from the first quote to the last is
    /// returned. For example, "(N'abc')" becomes "'abc'". Otherwise all parentheses are removed and
    /// any remaining text is wrapped as ('…'), so "((0))" becomes "('0')".
    /// </summary>
    private static string EvaluateDefaultValue(string columnValue)
    {
        var trimed = columnValue.Trim();

        var firstIndex = -1;
        var lastIndex = -1;

        // firstIndex stays at the first quote, while lastIndex moves forward to the last quote.
        for (var index = 0; index < trimed.Length; index++)
        {
            if (trimed[index] == '\'' && firstIndex == -1)
            {
                firstIndex = index;
            }

            if (trimed[index] == '\'' && firstIndex != -1 && index > lastIndex)
            {
                lastIndex = index;
            }
        }

        // A single quote alone does not qualify, because lastIndex then equals firstIndex.
        if (firstIndex != -1 && lastIndex > firstIndex)
        {
            return trimed.Substring(firstIndex, lastIndex - firstIndex + 1);
        }

        var result = new StringBuilder();
        var hasUsedParen = false;
        for (var index = 0; index < trimed.Length; index++)
        {
            if (trimed[index] is not '(' and not ')')
            {
                result.Append(trimed[index]);
                hasUsedParen = true;
            }
        }

        // The flag is set whenever a character other than a parenthesis was kept. Text made only
        // of parentheses, or empty text, is returned as an empty string.
        if (hasUsedParen)
            return "('" + result + "')";

        return result.ToString();
    }

    #endregion
    #endregion
}
