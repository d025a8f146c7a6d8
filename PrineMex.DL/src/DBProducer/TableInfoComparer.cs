/*
 * Orders TableInfo entries into a creation order: first by RefType value, then, for two tables
 * that are both RefType.Both, by whether one is reachable from the other through ReferencedBy, and
 * otherwise by name. The constructor keeps the name-keyed table list so the recursive walk can
 * turn each ReferencedBy name back into a TableInfo. It also stores the longest table name, which
 * sets the column width of the console lines each decision prints when printResult is true.
 */
using PrineMex.Domain.DBProducer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.DBProducer
{
    public class TableInfoComparer : IComparer<TableInfo>
    {
        private readonly SortedList<string, TableInfo> tablesList;

        private readonly int namePadding;
        private readonly bool printResult;

        public TableInfoComparer(SortedList<string, TableInfo> tableInfo, bool printResult = true)
        {
            // A null list becomes an empty one, so namePadding stays 0 and printed names are
            // padded to 2 characters.
            tablesList = tableInfo ?? new SortedList<string, TableInfo>(0);

            if (tablesList != null && tablesList.Count > 0)
                namePadding = tablesList.Values.Max(t => t.Name.Length);

            this.printResult = printResult;
        }

        public int Compare(TableInfo x, TableInfo y)
        {
            // The object casts compare references directly, so no equality operator that TableInfo
            // may define is used.
            if ((object)x == null || (object)y == null)
            {
                var errMsg = "Cannot compare null objects";
                throw new ArgumentException(errMsg);
            }
            else if ((object)x == (object)y)
            {
                PrintResult(x.Name, " no relation to ", y.Name);
                return 0;
            }
            else if(x.RefType < y.RefType)
            {
                return -1;
            }
            else if (x.RefType > y.RefType)
            {
                return 1;
            }
            else if (x.RefType == RefType.Both)
            {
                // RefOrSub(y.Name, x) is true when y appears anywhere in x's ReferencedBy chain,
                // and then x sorts first.
                if(RefOrSub(y.Name, x))
                {
                    PrintResult(x.Name, " is created before ", y.Name);
                    return -1;
                }
                else if(RefOrSub(x.Name, y))
                {
                    PrintResult(x.Name, " is created after ", y.Name);
                    return 1;
                }
            }

            // Reached when both RefTypes are equal but not Both, or when neither of two Both
            // tables reaches the other.
            return CompareByName(x, y);
        }

        private int CompareByName(TableInfo x, TableInfo y)
        {
            // string.CompareTo uses the current culture; a line is printed only for the results
            // -1, 0 and 1, and the result is returned as it is.
            switch (x.Name.CompareTo(y.Name))
            {
                case (-1):
                    PrintResult(x.Name, " is created before ", y.Name);
                    break;
                case (0):
                    PrintResult(x.Name, " no relation to ", y.Name);
                    break;
                case (1):
                    PrintResult(x.Name, " is created after ", y.Name);
                    break;
            }

            return x.Name.CompareTo(y.Name);
        }

        /// <summary>
        /// Walks ReferencedBy recursively; each table is visited at most once, so a cycle of
        /// foreign keys between tables ends the walk.
        /// </summary>
        private bool RefOrSub(string name, TableInfo y)
        {
            return RefOrSub(name, y, new HashSet<string>());
        }

        /// <summary>
        /// The shared visited set makes each name descend at most once per top-level call;
        /// tablesList[n] throws KeyNotFoundException if a ReferencedBy name is not a key of the
        /// list.
        /// </summary>
        private bool RefOrSub(string name, TableInfo y, HashSet<string> visited)
        {
            if (y.ReferencedBy.Count == 0)
                return false;
            else if (y.ReferencedBy.Contains(name))
                return true;
            else
            {
                foreach (string n in y.ReferencedBy)
                {
                    if (visited.Add(n) && RefOrSub(name, tablesList[n], visited))
                        return true;
                }
            }

            return false;
        }

        private void PrintResult(string x, string y, string z)
        {
            if (printResult)
            {
                // With namePadding 10 the format is "{0,-12}{1}{2}", so the first name is
                // left-aligned in 12 characters before the relation text.
                var msg = "{0,-" + (namePadding + 2) + "}{1}{2}";
                Console.WriteLine(msg, x, y, z);
            }
        }
    }
}
