/*
 * Builds the T-SQL text of AFTER INSERT, AFTER UPDATE and AFTER DELETE triggers for one table.
 * Init must run first: it stores the table, the creation infos and the ignored columns, and
 * records whether the table has CloudId. Each trigger is a header, then a change-tracking block
 * with one MERGE into tblChangeTracking per creation info, then the closing END. Each of these
 * parts is virtual, so a subclass can replace any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrineMex.Syncer.Triggers
{
    public class TriggerCreator : ITriggerCreator
    {
        private ITableInfo _table;
        private HashSet<string> _fieldsToIgnore;
        private const string Encryption = "WITH ENCRYPTION";
        protected const string NewLine = "\r\n";

        public IEnumerable<TriggerCreationInfo> TriggersCreationInfo { get; private set; }
        protected bool CanUseTriggerTables { get; set; }
        protected bool HasCloudId { get; set; }

        public void Init(ITableInfo table, IEnumerable<TriggerCreationInfo> triggersCreationInfo, IList<string> fieldsToIgnore = null)
        {
            _table = table ?? throw new ArgumentNullException(nameof(table));
            TriggersCreationInfo = triggersCreationInfo;
            // CloudId presence is checked case-insensitively and, together with each info's
            // EmitCloudId, decides whether CloudId is copied into tblChangeTracking.
            HasCloudId = _table.GetColumns().Any(x => x.Equals("CloudId", StringComparison.InvariantCultureIgnoreCase));
            CanUseTriggerTables = _table.CanUseTriggerTables;
            // A null or empty list leaves _fieldsToIgnore null, which later makes the update
            // trigger skip column filtering.
            if (fieldsToIgnore is { Count: > 0 })
            {
                _fieldsToIgnore = new HashSet<string>(fieldsToIgnore, StringComparer.InvariantCultureIgnoreCase);
            }
        }
        public string GetInsertTrigger(bool encrypt)
        {
            return CreateFirstPartForInsert(encrypt) + CreateChangeTrackingPart("inserted") + CreateFinalPart();
        }

        public string GetUpdateTrigger(bool encrypt)
        {
            return CreateFirstPartForUpdate(encrypt) + CreateChangeTrackingPart("inserted") + CreateFinalPart();
        }

        public string GetDeleteTrigger(bool encrypt)
        {
            return CreateFirstPartForDelete(encrypt) + CreateChangeTrackingPart("deleted", true) + CreateFinalPart();
        }

        protected virtual string CreateFirstPartForInsert(bool encrypt)
        {
            return $"CREATE TRIGGER [{_table.SchemaName}].[{_table.TableName}_I] ON [{_table.SchemaName}].[{_table.TableName}] {GetEncryptionText(encrypt)} AFTER INSERT{NewLine}AS{NewLine}BEGIN{NewLine}SET NOCOUNT ON;{NewLine}";
        }

        protected virtual string CreateFirstPartForUpdate(bool encrypt)
        {
            // When inserted holds one row and its UNION with deleted also collapses to one row,
            // the update changed nothing and the trigger returns early; e.g. setting a column to
            // its current value gives two identical rows, so the union count is 1.
            var result = $"CREATE TRIGGER [{_table.SchemaName}].[{_table.TableName}_U] ON [{_table.SchemaName}].[{_table.TableName}] {GetEncryptionText(encrypt)} AFTER UPDATE{NewLine}AS{NewLine}BEGIN{NewLine}SET NOCOUNT ON;{NewLine}" +
                         (CanUseTriggerTables ? "IF ((SELECT COUNT(1) FROM Inserted) = 1 AND (SELECT COUNT(1) FROM (SELECT * FROM Inserted UNION SELECT * FROM Deleted) SQ) = 1) RETURN;\r\n" : string.Empty);
            if (_fieldsToIgnore == null) return result;
            // SELECT * is narrowed to the remaining columns only if the table really has an
            // ignored column, so an update touching only LastSeen, say, still unions to one row
            // and is skipped.
            if (!CanUseTriggerTables || !_table.GetColumns().Any(x => _fieldsToIgnore.Contains(x))) return result;
            var fields = string.Join(",", GetTriggerFields());
            // Both SELECT * occurrences in the early-return check are replaced; the header text
            // before it contains none.
            result = result.Replace("SELECT * FROM ", "SELECT " +  fields + " FROM ");
            return result;
        }

        protected virtual string CreateFirstPartForDelete(bool encrypt)
        {
            return $"CREATE TRIGGER [{_table.SchemaName}].[{_table.TableName}_D] ON [{_table.SchemaName}].[{_table.TableName}] {GetEncryptionText(encrypt)} AFTER DELETE{NewLine}AS{NewLine}BEGIN{NewLine}SET NOCOUNT ON;{NewLine}";
        }

        protected virtual string CreateChangeTrackingPart(string triggerTable, bool forDelete = false)
        {
            var result = new StringBuilder();
            result.AppendLine("DECLARE @AppName NVARCHAR(128);");
            result.AppendLine("DECLARE @SendNow BIT;");
            result.AppendLine("SET @AppName = APP_NAME();");
            // SendNow is 1 when the connection's application name equals the literal checked here
            // or is longer and begins with it, and 0 otherwise.
            result.AppendLine("SET @SendNow = CASE WHEN @AppName = 'LsWebsite' THEN 1 WHEN LEN(@AppName) > 9 AND LEFT(@AppName, 9) = 'LsWebsite' THEN 1 ELSE 0 END;");
            // One MERGE is emitted per creation info, so a table feeding several root entities
            // marks each of them.
            foreach (var triggerCreationInfo in TriggersCreationInfo)
            {
                var partitionKey = GetPartitionKey(triggerCreationInfo);
                result.AppendLine($"MERGE [tblChangeTracking] AS TARGET");
                // The partition key is cast to nvarchar(256) so root ids compare as text, and
                // DISTINCT collapses many affected rows sharing a root into one source row.
                result.AppendLine($"USING (SELECT DISTINCT {(int)triggerCreationInfo.RootEntity} AS RootEntityId, CAST({partitionKey} AS nvarchar(256)) AS RootId, {(int)triggerCreationInfo.ChildCollection} AS ChildCollectionId");
                var emitCloudId = HasCloudId && triggerCreationInfo.EmitCloudId;
                result.AppendLine($"{(emitCloudId ? ",T.[CloudId]" : string.Empty)}");
                // Rows with a null partition key are skipped; when no PartitionKey is set,
                // GetPartitionKey returns the literal null, the WHERE is never true and this MERGE
                // touches nothing.
                result.AppendLine($"       FROM {triggerTable} T {triggerCreationInfo.PartitionKeyJoins} WHERE {partitionKey} IS NOT NULL) AS SOURCE");
                result.AppendLine($"ON ([TARGET].[RootEntityId]=[SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId]=[SOURCE].[ChildCollectionId] AND [TARGET].[RootId]=[SOURCE].[RootId])");
                result.AppendLine($"WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated]=GETUTCDATE(), [TARGET].[FirstUpdated]=CASE WHEN [TARGET].[FirstUpdated] IS NULL THEN GETUTCDATE() ELSE [TARGET].[FirstUpdated] END,");
                // On a match SendNow can rise from 0 to 1 but never falls back, and FirstUpdated
                // keeps its first value.
                result.AppendLine($"[TARGET].[SendNow]=CASE WHEN [TARGET].[SendNow] = 1 THEN 1 ELSE @SendNow END, [TARGET].Context = '{triggerCreationInfo.Context}'");
                result.AppendLine($"{(emitCloudId ? ",[TARGET].[CloudId]=[SOURCE].[CloudId]" : string.Empty)}");
                result.AppendLine($"WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId],[RootId],[ChildCollectionId],[LastUpdated],[FirstUpdated],[SendNow],[Context]");
                result.AppendLine($"{(emitCloudId ? ",[CloudId]" : string.Empty)})");
                result.AppendLine($"VALUES ([SOURCE].[RootEntityId],[SOURCE].[RootId],[SOURCE].[ChildCollectionId],GETUTCDATE(),GETUTCDATE(), @SendNow, '{triggerCreationInfo.Context}'");
                result.AppendLine($"{(emitCloudId ? ",[SOURCE].[CloudId]" : string.Empty)});");

                // When a root row itself is deleted, tracking rows for it that were never sent
                // and, if the table has CloudId, have none are removed right after the MERGE, so a
                // root added and removed before any send leaves no tracking row.
                if (forDelete && triggerCreationInfo.ChildCollection == ChildCollection.Root)
                {
                    result.AppendLine("DELETE ct FROM [tblChangeTracking] ct");
                    result.AppendLine($"WHERE ct.RootEntityId = {(int)triggerCreationInfo.RootEntity} AND ct.LastSent IS NULL {(HasCloudId ? " AND ct.CloudId IS NULL " : string.Empty)} ");
                    result.AppendLine($"AND EXISTS(SELECT 1 FROM {triggerTable} T {triggerCreationInfo.PartitionKeyJoins} WHERE {partitionKey} IS NOT NULL AND CAST({partitionKey} AS nvarchar(256)) = ct.RootId);");
                }
            }

            return result.ToString();
        }

        protected virtual string CreateFinalPart()
        {
            return $"{NewLine}END;";
        }

        private IEnumerable<string> GetTriggerFields()
        {
            return _table.GetColumns().Where(x => !_fieldsToIgnore.Contains(x)).Select(x => "[" + x + "]");
        }

        private static string GetEncryptionText(bool encrypt)
        {
            return !encrypt ? string.Empty : Encryption;
        }

        protected static string GetPartitionKey(TriggerCreationInfo triggerCreation)
        {
            // e.g. alias A with key Id gives A.[Id], no alias gives T.[Id], and a blank key gives
            // the literal null.
            var partitionKey = (string.IsNullOrWhiteSpace(triggerCreation.PartitionTableAlias) ? "T." : triggerCreation.PartitionTableAlias + ".") + "[" + triggerCreation.PartitionKey + "]";
            return !string.IsNullOrWhiteSpace(triggerCreation.PartitionKey) ? partitionKey : "null";
        }
    }
}
