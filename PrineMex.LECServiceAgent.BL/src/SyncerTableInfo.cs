/*
 * Exposes a TableSchema through ITableInfo: its key and column names, its schema and table name,
 * and whether trigger tables can be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.Syncer.Triggers;

namespace PrineMex.LECServiceAgent.BL
{
    public class SyncerTableInfo : ITableInfo
    {
        private readonly TableSchema _table;

        public SyncerTableInfo(TableSchema table)
        {
            // A null table fails here at construction rather than on first use of a member.
            _table = table ?? throw new ArgumentNullException(nameof(_table));
        }

        public IEnumerable<string> GetPrimaryKeyColumns()
        {
            return _table.PrimaryKey;
        }

        public IEnumerable<string> GetColumns()
        {
            return _table.Columns.Select(c => c.ColumnName);
        }

        public string SchemaName => _table.Schema;

        public string TableName => _table.Name;

        /// <summary>
        /// False once any column type contains hierarchyid, in any letter case, so a single
        /// HierarchyId column rules trigger tables out.
        /// </summary>
        public bool CanUseTriggerTables =>
            !_table.Columns.Any(c => c.ColumnType.Contains("hierarchyid", StringComparison.OrdinalIgnoreCase));
    }
}
