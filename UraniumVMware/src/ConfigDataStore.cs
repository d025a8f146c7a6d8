/*
 * Keeps a DataSet of two tables that round-trip through XML. Table 0 is a header table whose first
 * row is read back, holding two names, a marked flag and a tick count. Table 1 holds one row per
 * path. A store is either built by the tableName constructor and filled with AddTimestampedRow and
 * AddPathRow before SaveXml, or built by the parameterless constructor and filled by LoadXml
 * before any getter runs. Every reader and writer addresses tables by index and fills rows by
 * column position, so the table and column order set up in the constructor must hold.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CommonLogic.Components;

public sealed class ConfigDataStore {
    // Fields
    private System.Data.DataSet dataSet;
    // Methods
    public ConfigDataStore(string tableName) {
        this.dataSet = null;
        this.dataSet = new System.Data.DataSet();
        this.dataSet.DataSetName = StringTable.gw(201402545);
        this.dataSet.Tables.Add(tableName + StringTable.gw(201402589));
        this.dataSet.Tables[tableName + StringTable.gw(201402589)].Columns.Add(StringTable.gw(201402577));
        this.dataSet.Tables[tableName + StringTable.gw(201402589)].Columns.Add(StringTable.gw(201402596));
        this.dataSet.Tables[tableName + StringTable.gw(201402589)].Columns.Add(StringTable.gw(201402611));
        this.dataSet.Tables[tableName + StringTable.gw(201402589)].Columns.Add(StringTable.gw(201402370));
        // The second table keeps tableName unchanged, so GetSecondTableName returns the caller's
        // tableName for a store built here.
        this.dataSet.Tables.Add(tableName);
        this.dataSet.Tables[tableName].Columns.Add(StringTable.gw(201402391));
        this.dataSet.Tables[tableName].Columns.Add(StringTable.gw(201402404));
        this.dataSet.Tables[tableName].Columns.Add(StringTable.gw(201402420));
        this.dataSet.Tables[tableName].Columns.Add(StringTable.gw(201402439));
    }

    /// <summary>
    /// Leaves the DataSet with no tables, so LoadXml must run first; otherwise the Tables[0] or
    /// Tables[1] indexers in the readers throw.
    /// </summary>
    public ConfigDataStore() {
        this.dataSet = null;
        this.dataSet = new System.Data.DataSet();
    }

    public void LoadXml(string fileName) {
        this.dataSet.ReadXml(fileName);
    }

    public bool IsMarked() {
        bool r;
        // A header table with exactly two columns counts as unmarked without touching any row;
        // otherwise the first row must exist or the indexer throws.
        if (dataSet.Tables[0].Columns.Count == 2) {
            r = false;
        } else {
            // Compares the third header column, which AddTimestampedRow writes as
            // marked.ToString(), with a fixed string; the false argument selects a case-sensitive
            // binary text comparison.
            if (Operators.ConditionalCompareObjectEqual(dataSet.Tables[0].Rows[0][StringTable.gw(201402611)], StringTable.gw(201402456), false)) {
                r = true;
            } else {
                r = false;
            }
        }

        return r;
    }

    public string GetSecondTableName() {
        return dataSet.Tables[1].TableName;
    }

    /// <summary>
    /// The first and second header columns hold the primaryName and secondaryName that
    /// AddTimestampedRow stores.
    /// </summary>
    public string GetPrimaryName() {
        return Conversions.ToString(dataSet.Tables[0].Rows[0][StringTable.gw(201402577)]);
    }

    public string GetSecondaryName() {
        string result = Conversions.ToString(dataSet.Tables[0].Rows[0][StringTable.gw(201402596)]);
        return result;
    }

    /// <summary>
    /// Builds a ResourceGroup from the path table. Rows become FileEntry items with empty
    /// descriptions. A row whose first column ends with one suffix also supplies result.name from
    /// its fourth column, the value AddPathRow stores from HashHelper; a later matching row
    /// overwrites an earlier one.
    /// </summary>
    public ResourceGroup LoadEntries(string basePath) {
        ResourceGroup result = new ResourceGroup();

        foreach (System.Data.DataRow row in dataSet.Tables[1].Rows) {
            try {
                // The & operator evaluates both sides, so the fourth column is read for every row,
                // not only for rows with the suffix.
                if (row[StringTable.gw(201402391)].ToString().EndsWith(StringTable.gw(201402477)) & !(row[StringTable.gw(201402439)] is System.DBNull)) {
                    result.name = row[StringTable.gw(201402439)].ToString();
                }

                // Rows whose lower-cased first column ends with either of two suffixes are left
                // out of entries; the name check above still runs for them.
                if (!(row[StringTable.gw(201402391)].ToString().ToLowerInvariant().EndsWith(StringTable.gw(201402470))) & !(row[StringTable.gw(201402391)].ToString().ToLowerInvariant().EndsWith(StringTable.gw(201405365)))) {
                    if (row[StringTable.gw(201402391)].ToString().EndsWith(StringTable.gw(201402727))) {
                        // Joins basePath and the first column with a separator, or uses the column
                        // alone when basePath is empty. CompareString treats a null basePath as
                        // empty too, so null also yields the bare column value.
                        result.entries.Add(new FileEntry(Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(Interaction.IIf(Microsoft.VisualBasic.CompilerServices.Operators.CompareString(basePath, string.Empty, false) == 0, string.Empty, basePath + StringTable.gw(201406707)), row[StringTable.gw(201402391)])), string.Empty));
                    } else {
                        result.entries.Add(new FileEntry(Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(Interaction.IIf(Microsoft.VisualBasic.CompilerServices.Operators.CompareString(basePath, string.Empty, false) == 0, string.Empty, basePath + StringTable.gw(201406707)), row[StringTable.gw(201402391)])), string.Empty));
                    }
                }
            }
            catch (Exception ex) {
                // A failure in this row is recorded and cleared through ProjectData, so the loop
                // moves on. The row is still added if it passes the same suffix filter, but it is
                // joined with the separator key StringTable.gw(201406448) instead.
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                if (!(row[StringTable.gw(201402391)].ToString().ToLowerInvariant().EndsWith(StringTable.gw(201402470))) & !(row[StringTable.gw(201402391)].ToString().ToLowerInvariant().EndsWith(StringTable.gw(201405365)))) {
                    result.entries.Add(new FileEntry(Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(Interaction.IIf(Microsoft.VisualBasic.CompilerServices.Operators.CompareString(basePath, string.Empty, false) == 0, string.Empty, basePath + StringTable.gw(201406448)), row[StringTable.gw(201402391)])), string.Empty));
                }

                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first-column value of the first path-table row that ends with a given suffix, or
    /// an empty string when none does. The finally block disposes the enumerator even on the early
    /// return.
    /// </summary>
    public string FindMatchingName() {
        string result;
        System.Collections.IEnumerator enumerator = default(System.Collections.IEnumerator);
        try {
            enumerator = dataSet.Tables[1].Rows.GetEnumerator();
            System.Data.DataRow row;
            while (enumerator.MoveNext()) {
                row = (System.Data.DataRow)enumerator.Current;
                if (row[StringTable.gw(201402391)].ToString().EndsWith(StringTable.gw(201402484))) {
                    result = row[StringTable.gw(201402391)].ToString();
                    return result;
                }
            }
        } finally {
            if (enumerator is System.IDisposable)
                (enumerator as System.IDisposable).Dispose();
        }

        result = string.Empty;
        return result;
    }

    public long GetSizeValue() {
        long result;
        try {
            // Reads the fourth header column, which AddTimestampedRow fills with DateTime.Now
            // ticks. Any failure, such as a missing row or a DBNull value, yields 0.
            result = Convert.ToInt64(dataSet.Tables[0].Rows[0][StringTable.gw(201402370)]);
            return result;
        } catch (Exception ex1) {
            Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex1);
            result = 0L;
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
        }

        return result;
    }

    public void AddTimestampedRow(string primaryName, string secondaryName, bool marked) {
        DateTime now = System.DateTime.Now;
        // Values go in column order: the two names, marked as "True" or "False", and the current
        // local time in ticks. Only the first header row is read back by the getters.
        dataSet.Tables[0].Rows.Add(new string[] { primaryName, secondaryName, marked.ToString(), now.Ticks.ToString() });
    }

    public void AddPathRow(string path, string value) {
        // Substring's second argument is a length. So b starts just after the first occurrence of
        // one marker and runs LastIndexOf(other marker) - 1 characters. For example, markers at
        // indexes 2 and 10 give a 9-character slice from index 3, and the call throws if that
        // reaches past the end.
        string b = path.Substring(path.IndexOf(StringTable.gw(201403278)) + 1, path.LastIndexOf(StringTable.gw(201403270)) - 1);
        // c is the text after the last separator, or the whole path when there is none.
        string c = path.Substring(path.LastIndexOf(StringTable.gw(201406448)) + 1);
        // d is HashHelper's result for the text before the last separator; with no separator,
        // LastIndexOf returns -1 and Substring throws.
        string d = HashHelper.EncryptMD5standardPelnorix(path.Substring(0, path.LastIndexOf(StringTable.gw(201406448))), false);
        // This order matches the path table's columns, so LoadEntries and FindMatchingName read c
        // as the first column and d as the fourth.
        dataSet.Tables[1].Rows.Add(new string[] { c, b, value, d });
    }

    public void SaveXml(string fileName) {
        // WriteXml with only a file name writes the data without a schema.
        dataSet.WriteXml(fileName);
    }
}
