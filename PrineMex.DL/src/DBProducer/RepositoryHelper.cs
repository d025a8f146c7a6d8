/*
 * Merges per-column foreign-key rows into one Constraint per constraint name and referenced table,
 * and makes the resulting names unique. Rows are grouped by ConstraintName, in order of first
 * appearance, and then by UniqueConstraintTableName. A one-row group reuses and changes the input
 * object; a larger group is copied into a new Constraint whose Columns and UniqueColumns list the
 * group's columns in row order. One counter, fkc, numbers every rename in the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.DBProducer;

namespace PrineMex.DL.DBProducer
{
    public class RepositoryHelper
    {
        public static List<Constraint> GetGroupForeingKeys(List<Constraint> foreignKeys, List<string> allTables)
        {
            var groupedFK = new List<Constraint>();
            var onlyOne = foreignKeys.Select(x => x.ConstraintName).Distinct().ToList();
            // fkc starts at 1 and only grows, so the first rename appends "1" and the next,
            // whatever its name, appends "2".
            int fkc = 1;
            foreach (var item in onlyOne)
                foreach (string tableNameRef in foreignKeys.Where(y => y.ConstraintName == item).Select(y => y.UniqueConstraintTableName).Distinct().ToList())
                {
                    var group = foreignKeys.Where(x => x.ConstraintName == item && x.UniqueConstraintTableName == tableNameRef).ToList();
                    // Example: rows named FK_X that point at two different tables form two groups,
                    // so the first keeps FK_X and the second is renamed FK_X1.
                    if (group.Count == 1)
                    {
                        // The input row itself is changed and returned: its own column names are
                        // added to its Columns and UniqueColumns, and any rename is written to its
                        // ConstraintName.
                        var fk = group[0];
                        fk.Columns.Add(fk.ColumnName);
                        fk.UniqueColumns.Add(fk.UniqueColumnName);
                        // if FK has its name in other unique table (or equal to another unique constraint).
                        if (groupedFK.Where(x => x.ConstraintName == fk.ConstraintName).Any())
                        {
                            fk.ConstraintName += fkc.ToString();
                            fkc++;
                        }
                        else
                        // OR if FK has its name in table (as a table name)
                        if (allTables.Where(x => x.Equals(fk.ConstraintName)).Any())
                        {
                            // Only one-row groups are also checked against allTables, using exact,
                            // case-sensitive equality. In both checks a single suffix is appended
                            // and the new name is not checked again.
                            fk.ConstraintName += fkc.ToString();
                            fkc++;
                        }
                        groupedFK.Add(fk);
                    }
                    else
                    {
                        // Multiple FK associated to a single constraint
                        var fkNew = new Constraint
                        {
                            ConstraintTableName = group[0].ConstraintTableName,
                            ConstraintName = group[0].ConstraintName,
                            UniqueConstraintTableName = group[0].UniqueConstraintTableName,
                            UniqueConstraintName = group[0].UniqueConstraintName,
                            DeleteRule = group[0].DeleteRule,
                            UpdateRule = group[0].UpdateRule,
                            Columns = new ColumnList(),
                            UniqueColumns = new ColumnList()
                        };
                        // The header fields come from the group's first row, and the column pairs
                        // are added in group order, so Columns[i] matches UniqueColumns[i].
                        foreach (var x in group)
                        {
                            fkNew.Columns.Add(x.ColumnName);
                            fkNew.UniqueColumns.Add(x.UniqueColumnName);
                        }
                        // if FK has its name in other unique table (or equal to another unique constraint)
                        if (groupedFK.Where(x => x.ConstraintName == fkNew.ConstraintName).Any())
                        {
                            fkNew.ConstraintName += fkc.ToString();
                            fkc++;
                        }
                        groupedFK.Add(fkNew);
                    }
                }

            // The output holds one Constraint per group, in grouping order.
            return groupedFK;
        }
    }
}
