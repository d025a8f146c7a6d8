/*
 * Orders TableInfo entries for a dependency-aware sort. The comparison uses RefType first. Among
 * entries with RefType None, it then follows the ReferencedBy chains through the name lookup
 * passed to the constructor. Anything still undecided is ordered by name. When printResult is set,
 * each decision is written to the console, padded to the longest table name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.DL.Lec;

public class TableInfoComparer : IComparer<TableInfo>
{
    /// <summary>
    /// Used by IsReferencedBy to resolve names in ReferencedBy. If a name is missing from it, the
    /// indexer throws.
    /// </summary>
    private readonly SortedList<string, TableInfo> tableInfo_;
    private readonly int resultChars_;
    private readonly bool printResult_;

    public TableInfoComparer(SortedList<string, TableInfo> tableInfo, bool printResult = false)
    {
        tableInfo_ = tableInfo ?? new SortedList<string, TableInfo>(0);

        // resultChars_ stays 0 when the list is empty.
        if (tableInfo_ != null && tableInfo_.Count > 0)
            resultChars_ = tableInfo_.Values.Max(t => t.Name.Length);
        printResult_ = printResult;
    }

    public int Compare(TableInfo x, TableInfo y)
    {
        if (x == null || y == null)
            throw new ArgumentException("TableInfo cannot be null");

        if (ReferenceEquals(x, y))
        {
            LogCompareResult(x.Name, "is equais to", y.Name);
            return 0;
        }

        // The enum's numeric order ranks the entries before any dependency check is made.
        if (x.RefType < y.RefType)
            return -1;
        if (x.RefType > y.RefType)
            return 1;

        if (x.RefType == RefType.None)
        {
            // This returns true when y's name is reachable from x through ReferencedBy, directly
            // or along a chain. In that case x sorts before y.
            if (IsReferencedBy(y.Name, x, null))
            {
                LogCompareResult(x.Name, "has dependedcy from", y.Name);
                return -1;
            }
            if (IsReferencedBy(x.Name, y, null))
            {
                LogCompareResult(x.Name, "has reference to", y.Name);
                return 1;
            }
        }

        return CompareNames(x, y);
    }

    /// <summary>
    /// The first argument is compared to the second with string.CompareTo, which is
    /// culture-sensitive. The log lines reuse the dependency wording for the name order.
    /// </summary>
    private int CompareNames(TableInfo y, TableInfo x)
    {
        switch (y.Name.CompareTo(x.Name))
        {
            case -1:
                LogCompareResult(y.Name, "has dependedcy from", x.Name);
                break;
            case 0:
                LogCompareResult(y.Name, "is equais to", x.Name);
                break;
            case 1:
                LogCompareResult(y.Name, "has reference to", x.Name);
                break;
        }

        return y.Name.CompareTo(x.Name);
    }

    /// <summary>
    /// A depth-first search for the name y along ReferencedBy. listOfVerified holds the names on
    /// the current path.
    /// </summary>
    private bool IsReferencedBy(string y, TableInfo x, List<string> listOfVerified)
    {
        if (x.ReferencedBy.Count == 0)
            return false;

        if (x.ReferencedBy.Contains(y))
            return true;

        foreach (var table in x.ReferencedBy)
        {
            // Meeting a name already on the path returns false at once. This abandons the
            // remaining siblings at this level too.
            if (listOfVerified?.Contains(table) == true)
                return false;

            // The path is copied for each branch, so sibling branches do not see each other's
            // names.
            var newListOfVerified = listOfVerified?.ToList() ?? new List<string>();
            newListOfVerified.Add(table);

            if (IsReferencedBy(y, tableInfo_[table], newListOfVerified))
                return true;
        }

        return false;
    }

    private void LogCompareResult(string x, string y, string z)
    {
        if (printResult_)
        {
            // The padding is built into the format string. A longest name of 10 characters gives
            // "{0,-12} {1} {2}".
            Console.WriteLine("{0,-" + (resultChars_ + 2).ToString() + "} {1} {2}", x, y, z);
        }
    }
}
