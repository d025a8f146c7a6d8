/*
 * Builds a SELECT column list for one TableSchema in which every column is aliased to its own
 * name. Date, numeric and text-like columns are wrapped in COALESCE casts, so that NULLs come back
 * as fixed values.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;

namespace PrineMex.DL.Lec;

public class SelectListGenerator
{
    public static string GetSelectList(TableSchema t)
    {
        // The filtered list only decides between "SELECT *" and an explicit list. The explicit
        // list is built from every column of t.
        var columns = t.Columns.Where(c => c.ColumnType != "timestamp").Select(c => c.ColumnName).ToList();
        var selectList = "SELECT *";
        if (columns.Count > 0)
            selectList = "SELECT " + CreateSelectList(t, columns);
        return selectList;
    }

    private static string CreateSelectList(TableSchema t, List<string> columns)
    {
        var dbColumns = t.Columns.Select(c =>
        {
            var columnName = c.ColumnName;
            // NULL dates fall back to '2000-01-01'. Non-nullable columns add their default, with
            // quotes stripped, as a third COALESCE argument. A nullable column D gives
            // "CAST(COALESCE([D],'2000-01-01') AS DATETIME2) AS [D]".
            if (c.ColumnType is "date" or "datetime" or "datetime2" or "datetimeoffset")
                columnName = "CAST(COALESCE([" + c.ColumnName + "],'2000-01-01')" + (c.IsNullable ? "" : $", '{c.DefaultValue.Replace("'", "")}'") + " AS DATETIME2)";
            // NULLs in int and numeric columns become 0.
            if (c.ColumnType is "int" or "numeric")
                columnName = "COALESCE([" + c.ColumnName + "],0)";
            // Text-like columns have NULL replaced by an empty string and are cast to NTEXT.
            if (c.ColumnType is "text" 
                           or "varchar" 
                           or "sysname"
                           or "ntext"
                           or "longvarchar" 
                           or "char" 
                           or "unique" 
                           or "nchar" 
                           or "nvarchar"
                )
                columnName = "CAST(COALESCE ([" + c.ColumnName + "],'') AS NTEXT)";

            return columnName + " AS [" + c.ColumnName + "]";
        }).ToList();
        return string.Join(", ", dbColumns);
    }
}
