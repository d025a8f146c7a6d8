/*
 * Reads user table names and foreign-key pairs into a DataSet, linked by a DataRelation from each
 * table to the keys that reference it. A TableInfo is created for every table. Each TableInfo is
 * then given the names of the tables that reference it and RefType flags on both sides. The result
 * is sorted with TableInfoComparer over the same name lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Lec;

public class TableInfoReader : ITableInfoReader
{
    private readonly IDB db_;

    public TableInfoReader(IDB db)
    {
        db_ = db;
    }

    public List<TableInfo> CreateTableList(IDbConnection conn)
    {
        // Names are keyed ignoring case. Add throws if two tables share a name.
        var tableInfo = new SortedList<string, TableInfo>(StringComparer.InvariantCultureIgnoreCase);

        using (var tablesDs = GetTableFieldForeignInfo(conn))
        {
            foreach (var dr in tablesDs.Tables["TableField"].Rows)
            {
                var ti = new TableInfo(((DataRow)dr)["TableName"].ToString());

                tableInfo.Add(
                    ti.Name,
                    ti);
            }

            foreach (DataRow drti in tablesDs.Tables["TableField"].Rows)
            {
                var ti = tableInfo[drti["TableName"].ToString()];
                // The child rows are the foreign keys whose referenced table is ti. Their
                // TableName is the table that holds the key.
                foreach (var dr in drti.GetChildRows("TableFieldForeingRef"))
                {
                    var tableName = dr["TableName"].ToString();
                    // Self-references and repeated referencing tables are skipped.
                    if (!tableName.Equals(ti.Name) && !ti.ReferencedBy.Contains(tableName))
                    {
                        ti.ReferencedBy.Add(tableName);
                        ti.AddRefType(RefType.HasDependency);
                        // The indexer throws if the referencing table is not in the list.
                        tableInfo[tableName].AddRefType(RefType.UsedAsForeign);
                    }
                }

                ti.ReferencedBy.Sort();
            }
        }

        var tableList = new List<TableInfo>(tableInfo.Values);
        tableList.Sort(new TableInfoComparer(tableInfo));
        return tableList;
    }

    private DataSet GetTableFieldForeignInfo(IDbConnection conn)
    {
        var ds = new DataSet();

        var da = db_.NewDbDataAdapter();
        da.SelectCommand = db_.NewDbCommand("SELECT [name] AS [TableName] FROM [sys].[tables] WHERE [is_ms_shipped] = 0");
        da.SelectCommand.Connection = (DbConnection)conn;
        da.Fill(ds, "TableField");
        // Disposing the adapters does not close the connection the caller passed in.
        da.Dispose();

        var da1 = db_.NewDbDataAdapter();
        da1.SelectCommand = db_.NewDbCommand("SELECT OBJECT_NAME([parent_object_id]) AS [TableName], OBJECT_NAME([referenced_object_id]) AS [ForeignTableId] FROM [sys].[foreign_keys]");
        da1.SelectCommand.Connection = (DbConnection)conn;
        da1.Fill(ds, "TableFieldForeing");
        da1.Dispose();

        // Because createConstraints is true, table names must be unique and every referenced table
        // must appear in TableField. Otherwise Relations.Add throws.
        var strRelTable = new DataRelation(
            "TableFieldForeingRef",
            ds.Tables["TableField"].Columns["TableName"],
            ds.Tables["TableFieldForeing"].Columns["ForeignTableId"],
            true);
        ds.Relations.Add(strRelTable);

        return ds;
    }
}
