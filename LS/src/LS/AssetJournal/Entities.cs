/*
 * Data holders for asset journal entries and for the key layout of the tables they refer to.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Enums;

namespace LS.AssetJournal {
    /// <summary>
    /// One journal entry: the row and table it concerns, who changed it and when, the action, plus
    /// Object and Query text.
    /// </summary>
    public class AssetJournalRecord {
        public int Id { get; set; }
        public string EntityId { get; set; }
        public string EntityTable { get; set; }
        public string ChangedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public AssetJournalCrudAction Action { get; set; }
        public string Object { get; set; }
        public string Query { get; set; }
    }

    public class AssetJournalTableDefinition {
        /// <summary>
        /// When omitted, the alternative keys default to null and HasDefaults defaults to true.
        /// </summary>
        public AssetJournalTableDefinition(string tableName, List<string> primaryKeyNames, List<string> alternativeKeyNames = null, bool hasDefaults = true) {
            TableName = tableName;
            PrimaryKeyNames = primaryKeyNames;
            AlternativeKeyNames = alternativeKeyNames;
            HasDefaults = hasDefaults;
        }

        public List<string> PrimaryKeyNames { get; set; }
        public bool HasDefaults { get; set; }
        public string TableName { get; set; }
        public List<string> AlternativeKeyNames { get; set; }

        /// <summary>
        /// Lists only the primary key columns, each followed by a comma, for example "Table:
        /// Asset", a newline, then " PkColumns: Id,Rev,"; a null PrimaryKeyNames makes the loop
        /// throw.
        /// </summary>
        public override string ToString() {
            string retval = $"Table: {TableName}\n PkColumns: ";
            foreach (string pkName in PrimaryKeyNames) {
                retval += $"{pkName},";
            }
            return retval;
        }
    }
}
