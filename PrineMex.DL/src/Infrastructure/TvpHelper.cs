/*
 * Builds table-valued SqlParameters that pass lists of ints, longs or strings to three server-side
 * table types. Each list becomes a one-column DataTable named "Value". Repeated values are
 * dropped, and the remaining rows keep the order in which each value first appears.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.Infrastructure;

public static class TvpHelper
{
    public static SqlParameter CreateIntListParameter(string parameterName, IEnumerable<int> values)
    {
        var table = new DataTable();
        table.Columns.Add("Value", typeof(int));

        // HashSet.Add returns false for a value already seen, so the input [3, 1, 3] produces the
        // rows 3 and 1.
        var seen = new HashSet<int>();
        foreach (var v in values)
        {
            if (seen.Add(v))
                table.Rows.Add(v);
        }

        // TypeName must match a table type on the server that has a compatible single column. An
        // empty input still produces a parameter, holding a table with zero rows.
        return new SqlParameter(parameterName, SqlDbType.Structured)
        {
            TypeName = "[dbo].[IntList]",
            Value = table
        };
    }

    public static SqlParameter CreateLongListParameter(string parameterName, IEnumerable<long> values)
    {
        var table = new DataTable();
        table.Columns.Add("Value", typeof(long));

        var seen = new HashSet<long>();
        foreach (var v in values)
        {
            if (seen.Add(v))
                table.Rows.Add(v);
        }

        return new SqlParameter(parameterName, SqlDbType.Structured)
        {
            TypeName = "[dbo].[BigIntList]",
            Value = table
        };
    }

    public static SqlParameter CreateMacListParameter(string parameterName, IEnumerable<string> values)
    {
        var table = new DataTable();
        table.Columns.Add("Value", typeof(string));

        var seen = new HashSet<string>();
        foreach (var v in values)
        {
            // Null, empty and whitespace-only strings are skipped. The default string comparer is
            // ordinal and case-sensitive, so "aa" and "AA" both become rows.
            if (!string.IsNullOrWhiteSpace(v) && seen.Add(v))
                table.Rows.Add(v);
        }

        return new SqlParameter(parameterName, SqlDbType.Structured)
        {
            TypeName = "[dbo].[MacAddressList]",
            Value = table
        };
    }
}
