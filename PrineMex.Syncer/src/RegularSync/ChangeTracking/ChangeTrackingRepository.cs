/*
 * Reads and writes the tblChangeTracking table in SQL Server, where each row pairs a root entity
 * type, root id and child collection with LastUpdated, LastSent, SendNow and related columns. Most
 * queries are built with SqlKata, compiled for SQL Server, and prefixed with SET DATEFORMAT 'YMD';
 * their named bindings become SqlParameters, with null mapped to DBNull. The read methods pick
 * pending rows: one summarizes them per entity type, and the other returns the rows for a limited
 * batch of roots chosen by send policy and context. The upsert methods MERGE rows for each trigger
 * collection, either for one root id or for every key in an entity table, and the update methods
 * mark rows as sent. Each public method opens and disposes its own connection and wraps failures
 * in SyncException or System.Data.DataException.
 */
using Microsoft.Data.SqlClient;
using SqlKata;
using SqlKata.Compilers;
using System.Data;
using System.Data.Common;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Exceptions;
using PrineMex.Syncer.RegularSync.SendPolicies;
using PrineMex.Syncer.Triggers;
using PrineMex.Syncer.Entities.FilterStrategy;

namespace PrineMex.Syncer.RegularSync.ChangeTracking
{
    internal class ChangeTrackingRepository : IChangeTrackingRepository
    {
        /// <summary>
        /// One compiler is shared by all methods; its output carries the SQL text plus the named
        /// bindings that the parameter loops add to each command.
        /// </summary>
        private readonly Compiler _compiler = new SqlServerCompiler();
        private const string ChangeTrackingTable = "tblChangeTracking";

        /// <summary>
        /// Marks the given rows as sent: it stamps LastSent, resets SendNow to NoSend, and clears
        /// FirstUpdated and OperationId, so a row only becomes pending again once a later change
        /// pushes LastUpdated past LastSent.
        /// </summary>
        public async Task UpdateLastSendDateAsync(string connectionString, IEnumerable<Guid> idsToUpdate, DateTime lastSendDate)
        {
			// Declared outside the try so the catch message can include the query text; it is
			// still empty if compiling fails.
			var sql = string.Empty;
			var query = new Query(ChangeTrackingTable)
                .WhereIn("Id", idsToUpdate)
                .AsUpdate(new Dictionary<string, object>
                {
                    { "LastSent", lastSendDate },
                    { "SendNow", (int)SendNowOption.NoSend },
                    { "FirstUpdated" , null },
                    { "OperationId", null }
                });
            
            try
            {
                var compiled = _compiler.Compile(query);
                // DATEFORMAT fixes how date strings are read as year-month-day, whatever the
                // session language is.
                sql = "SET DATEFORMAT 'YMD'; " + compiled.Sql;
                await using var connection = new SqlConnection(connectionString);
                await using var cmd = new SqlCommand(sql, connection);
                foreach (var binding in compiled.NamedBindings)
                {
                    // A null Value on a SqlParameter counts as a parameter that was not supplied,
                    // so SQL NULL has to be passed as DBNull.Value.
                    cmd.Parameters.Add(new SqlParameter(binding.Key, binding.Value ?? DBNull.Value));
                }
                await connection.OpenAsync();
                await cmd.ExecuteNonQueryAsync();
            }
            catch (Exception exception)
            {
	            throw new SyncException($"Error updating last send date. Query: {sql}", exception);
            }
        }
        /// <summary>
        /// Returns one summary per RootEntityId over pending rows, meaning rows never sent, updated
        /// since their last send, or flagged SendNow=Send. SyncedAt is the earliest of each row's
        /// FirstUpdated and LastUpdated: with FirstUpdated 10:00 and LastUpdated 10:05 it takes
        /// 10:00, and when FirstUpdated is NULL the comparison is unknown, so LastUpdated is taken.
        /// Count is the number of distinct RootIds.
        /// </summary>
        public async Task<IList<NextChangesRecord>> GetNextChangesGroupByEntity(string connectionString)
        {
            var result = new List<NextChangesRecord>();

	        var query = new Query()
		        .Select("RootEntityId")
		        .SelectRaw("MIN(Case When LastUpdated > FirstUpdated Then FirstUpdated Else LastUpdated END) AS SyncedAt, COUNT(DISTINCT RootId) as Count")
		        .Where("LastSent", null)
		        .OrWhereColumns("LastUpdated", ">", "LastSent")
		        .OrWhere("SendNow", (int)SendNowOption.Send)
		        .FromRaw("tblChangeTracking WITH (NOLOCK)");
	        // Grouping only by RootEntityId gives one summary row per entity type, not one per
	        // root.
	        query.GroupBy("RootEntityId");

	        var compiled = _compiler.Compile(query);
	        var sql = "SET DATEFORMAT 'YMD'; " + compiled.Sql;
            await using var connection = new SqlConnection(connectionString);
            await connection.OpenAsync();
            await using var cmd = new SqlCommand(sql, connection);
            foreach (var binding in compiled.NamedBindings)
            {
                cmd.Parameters.Add(new SqlParameter(binding.Key, binding.Value ?? DBNull.Value));
            }
            await using var rdr = await cmd.ExecuteReaderAsync(System.Data.CommandBehavior.SingleResult);
            while (rdr.Read())
            {
                var record = new NextChangesRecord();
                // Columns are matched by name without regard to case, so their order in the result
                // does not matter; any column with another name is ignored.
                for (var i = rdr.FieldCount - 1; i >= 0; i--)
                {
                    var name = rdr.GetName(i);

                    if (string.Equals(name, nameof(NextChangesRecord.SyncedAt), StringComparison.InvariantCultureIgnoreCase))
                    {
                        record.SyncedAt = rdr.GetDateTime(i);
                    }
                    else if (string.Equals(name, nameof(NextChangesRecord.RootEntityId), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The integer is cast to RootEntity as it is, without checking that it
                        // names a defined member.
                        record.RootEntityId = (RootEntity) rdr.GetInt32(i);
                    }
                    else if (string.Equals(name, nameof(NextChangesRecord.Count), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if(!rdr.IsDBNull(i)) record.Count = rdr.GetInt32(i);
                    }
                }

                result.Add(record);
            }

            return result;
        }

        /// <summary>
        /// Works in two steps. The subquery picks up to limit distinct (RootEntityId, RootId) pairs
        /// that pass the policy and match the context. The outer query then joins back and returns
        /// every qualifying row of those roots, so the limit counts roots rather than rows. For
        /// example, limit 50 can return more than 50 rows when roots have several child collection
        /// rows.
        /// </summary>
        public async Task<IList<ChangeTrackingRecord>> GetEntitiesChangesAsync(string connectionString, PolicyConfig policyConfig, string context, DateTime referenceDate, int limit)
        {
            var subquery = new Query()
                .Select("RootEntityId", "RootId")
                .FromRaw("tblChangeTracking WITH (NOLOCK)")
                .GroupBy("RootEntityId", "RootId")
                .Limit(limit);

            ApplyPoliciesQuery(subquery, referenceDate, policyConfig);
            // Where here is ANDed after the policy condition, so the subquery yields (policy
            // condition) AND Context = context; the outer query is restricted to the same context
            // only through the join.
            subquery.Where("Context", context);

            // Outer filter: a row passes when it is pending (updated since LastSent, or never
            // sent). ApplyPoliciesQuery then ORs the policy condition onto this, so for
            // MANUAL_CHANGE a row with SendNow=Send also passes even when it was already sent.
            var query = new Query()
                .Clone()
                .Select("CT.*")
                .FromRaw("tblChangeTracking CT WITH (NOLOCK)")
                .Join(subquery.As("SQ"), j => j
                    .On("CT.RootEntityId", "SQ.RootEntityId")
                    .On("CT.RootId", "SQ.RootId")
                )
                .OrWhere(q => q.WhereColumns("LastUpdated", ">", "LastSent").OrWhere("LastSent", null));

            ApplyPoliciesQuery(query, referenceDate, policyConfig);

            var compiled = _compiler.Compile(query);
            var sql = "SET DATEFORMAT 'YMD'; " + compiled.Sql;

            try
            {
                await using var connection = new SqlConnection(connectionString);
                await connection.OpenAsync();

                // GetChanges reuses the open connection and stamps every record with the policy
                // that selected it.
                return await GetChanges(sql, compiled, connection, policyConfig.PolicyType);
            }
            catch (Exception exception)
            {
				throw new SyncException($"Error getting change tracking entities. Query: {sql}", exception);
			}
        }

        /// <summary>
        /// Adds the condition for policyConfig.PolicyType; only the When whose test is true adds
        /// anything, and any other policy type adds nothing. Each branch starts with OrWhere, which
        /// acts as a plain WHERE on an empty query but is ORed with any condition already present.
        /// The cutoff is referenceDate minus SendTimeSpan; with 12:00 and 5 minutes it is 11:55.
        /// POLICY_1 takes pending rows last updated before the cutoff, so a root is sent once it
        /// stays unchanged for the span. POLICY_2 uses FirstUpdated instead, so later edits do not
        /// delay the send. POLICY_3 takes rows last sent before the cutoff, MANUAL_CHANGE takes
        /// SendNow=Send, and NEW_CHANGE takes rows never sent.
        /// </summary>
        private void ApplyPoliciesQuery(Query query, DateTime referenceDate, PolicyConfig policyConfig)
        {
            query.When(policyConfig.PolicyType == PolicyType.POLICY_1, q => q.OrWhere(w => w.Where("LastSent", null)
                    .OrWhereColumns("LastUpdated", ">", "LastSent"))
                    .Where("LastUpdated", "<", referenceDate.Subtract(policyConfig.SendTimeSpan)));

            query.When(policyConfig.PolicyType == PolicyType.POLICY_2, q => q.OrWhere(w => w.Where("LastSent", null)
                    .OrWhereColumns("LastUpdated", ">", "LastSent"))
                    .Where("FirstUpdated", "<", referenceDate.Subtract(policyConfig.SendTimeSpan)));

            query.When(policyConfig.PolicyType == PolicyType.POLICY_3, q => q.OrWhere("LastSent", "<", referenceDate.Subtract(policyConfig.SendTimeSpan)));

            query.When(policyConfig.PolicyType == PolicyType.MANUAL_CHANGE, q => q.OrWhere("SendNow", "=", (int)SendNowOption.Send));

            query.When(policyConfig.PolicyType == PolicyType.NEW_CHANGE, q => q.OrWhere(w => w.WhereNull("LastSent")));
        }

        /// <summary>
        /// The caller owns the open connection; this method creates and disposes only the command
        /// and the reader.
        /// </summary>
        private async Task<IList<ChangeTrackingRecord>> GetChanges(string sql, SqlResult compiled, SqlConnection connection, PolicyType policy)
        {
            var result = new List<ChangeTrackingRecord>();
			
            await using var cmd = new SqlCommand(sql, connection);
            foreach (var binding in compiled.NamedBindings)
            {
                cmd.Parameters.Add(new SqlParameter(binding.Key, binding.Value ?? DBNull.Value));
            }
            await using var rdr = await cmd.ExecuteReaderAsync(System.Data.CommandBehavior.SingleResult);
            while (rdr.Read())
            {
                var record = new ChangeTrackingRecord
                {
                    Policy = policy
                };
                // The columns come from CT.*, and those not mapped by MapChangeTrackingRecord
                // (such as SendNow or Context) are skipped.
                for (var i = rdr.FieldCount - 1; i >= 0; i--)
                {
                    MapChangeTrackingRecord(rdr, record, i);
                }

                result.Add(record);
            }

            return result;
        }

        /// <summary>
        /// Sets at most one property per column, matched by name without regard to case. LastSent,
        /// RootId, CloudId and OperationId are checked for DBNull and stay at their defaults when
        /// NULL. Id, ChildCollectionId, LastUpdated and RootEntityId are read directly, so a NULL
        /// in them makes the reader throw.
        /// </summary>
        private void MapChangeTrackingRecord(DbDataReader rdr, ChangeTrackingRecord record, int i)
        {
            var name = rdr.GetName(i);

            if (string.Equals(name, nameof(ChangeTrackingRecord.Id), StringComparison.InvariantCultureIgnoreCase))
            {
                record.Id = rdr.GetGuid(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.ChildCollectionId), StringComparison.InvariantCultureIgnoreCase))
            {
                record.ChildCollectionId = (ChildCollection) rdr.GetInt32(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.LastSent), StringComparison.InvariantCultureIgnoreCase))
            {
                if (!rdr.IsDBNull(i)) record.LastSent = rdr.GetDateTime(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.LastUpdated), StringComparison.InvariantCultureIgnoreCase))
            {
                record.LastUpdated = rdr.GetDateTime(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.RootEntityId), StringComparison.InvariantCultureIgnoreCase))
            {
                record.RootEntityId = (RootEntity) rdr.GetInt32(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.RootId), StringComparison.InvariantCultureIgnoreCase))
            {
                if (!rdr.IsDBNull(i)) record.RootId = rdr.GetString(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.CloudId), StringComparison.InvariantCultureIgnoreCase))
            {
                if (!rdr.IsDBNull(i)) record.CloudId = rdr.GetString(i);
            }
            else if (string.Equals(name, nameof(ChangeTrackingRecord.OperationId), StringComparison.InvariantCultureIgnoreCase))
            {
                if (!rdr.IsDBNull(i)) record.OperationId = rdr.GetString(i);
            }
        }

        /// <summary>
        /// Deletes the tracking rows of one root across all its child collections, since
        /// ChildCollectionId is not part of the filter.
        /// </summary>
        public async Task DeleteEntityChangesAsync(string connectionString, ChangeTrackingKey trackingKey)
        {
            var query = new Query(ChangeTrackingTable)
                .Where("RootEntityId", trackingKey.RootEntityId)
                .Where("RootId", trackingKey.RootId)
                .AsDelete();
            var compiled = _compiler.Compile(query);
            var sql = "SET DATEFORMAT 'YMD'; " + compiled.Sql;
            try
            {
                await using var connection = new SqlConnection(connectionString);
                await using var cmd = new SqlCommand(sql, connection);
                foreach (var binding in compiled.NamedBindings)
                {
                    cmd.Parameters.Add(new SqlParameter(binding.Key, binding.Value ?? DBNull.Value));
                }

                await connection.OpenAsync();
                await cmd.ExecuteNonQueryAsync();
            }
            catch (Exception exception)
            {
				throw new DataException($"Error deleting entity. Query: {sql}", exception);
			}
        }

        /// <summary>
        /// Records a change to one root id in each given trigger collection, with one statement per
        /// collection on a single reused command. The parameters are added once, and the indexes
        /// used below (0 to 7) rely on this Add order. The statement runs the MERGE (insert or
        /// update) when the collection counts as the root or the root id still exists in the
        /// collection's table; otherwise it only updates an existing tracking row, so a key no
        /// longer found never gets a new row.
        /// </summary>
        public async Task UpsertChangeTrackingRecord(string connectionString, RootEntity rootEntity, string rootId, string cloudId, string operationId, IEnumerable<TriggerCreationInfo> triggerCreationInfos, bool sendNow = true)
        {
            try
            {
                await using var connection = new SqlConnection(connectionString);
                await using var cmd = connection.CreateCommand();
                cmd.Parameters.Add("@RootEntityId", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@RootId", System.Data.SqlDbType.NVarChar, 128);
                cmd.Parameters.Add("@OperationId", System.Data.SqlDbType.NVarChar, 128);
                cmd.Parameters.Add("@CloudId", System.Data.SqlDbType.NVarChar, 128);
                cmd.Parameters.Add("@ChildCollectionId", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@SendNowValue", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@RootCollectionId", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@Context", System.Data.SqlDbType.NVarChar, 128);

                cmd.Parameters[0].Value = (int)rootEntity;
                cmd.Parameters[1].Value = rootId;

                // A blank or whitespace-only operation id or cloud id is stored as NULL.
                if (string.IsNullOrWhiteSpace(operationId))
                {
                    cmd.Parameters[2].Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters[2].Value = operationId;
                }

                if (string.IsNullOrWhiteSpace(cloudId))
                {
                    cmd.Parameters[3].Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters[3].Value = cloudId;
                }

                await connection.OpenAsync();

                // @RootCollectionId is fixed at 1, so a collection whose ChildCollectionId is 1
                // skips the EXISTS lookup and always reaches the MERGE.
                var countOfRootCollection = 1;

                cmd.Parameters[6].Value = countOfRootCollection;

                foreach (var triggerCreationInfo in triggerCreationInfos)
                {
                    var keyValue = BuildKeyValue(triggerCreationInfo);

                    // The table name, joins and key expression are built into the SQL text, and
                    // only values go through parameters. Both branches set LastUpdated to
                    // GETUTCDATE(), which makes the row pending against LastSent.
                    cmd.CommandText =
                        $"IF (@ChildCollectionId = @RootCollectionId OR EXISTS(SELECT 1 FROM {triggerCreationInfo.EntityName} T WITH(NOLOCK) {triggerCreationInfo.PartitionKeyJoins} WHERE {keyValue}=@RootId))" +
                        $"BEGIN MERGE [tblChangeTracking] AS TARGET USING(SELECT DISTINCT @RootEntityId AS RootEntityId, @RootId AS RootId, @ChildCollectionId AS ChildCollectionId, @CloudId AS CloudId, @OperationId AS OperationId) AS SOURCE ON ([TARGET].[RootEntityId] = [SOURCE].[RootEntityId] AND [TARGET].[ChildCollectionId] = [SOURCE].[ChildCollectionId] AND [TARGET].[RootId] = [SOURCE].[RootId]) WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated] = GETUTCDATE(), [TARGET].[CloudId] = [SOURCE].[CloudId], [TARGET].[SendNow] = @SendNowValue, [TARGET].[OperationId] = [SOURCE].[OperationId], [TARGET].[Context] = @Context WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId], [RootId], [ChildCollectionId], [LastUpdated], [SendNow], [CloudId], [OperationId], [Context]) VALUES ([SOURCE].[RootEntityId], [SOURCE].[RootId], [SOURCE].[ChildCollectionId], GETUTCDATE(), @SendNowValue, [SOURCE].[CloudId], [SOURCE].[OperationId], @Context);END " +
                        $"ELSE BEGIN UPDATE [tblChangeTracking] SET [LastUpdated] = GETUTCDATE(), [CloudId] = @CloudId, [SendNow] = @SendNowValue, [Context]=@Context WHERE ([RootEntityId] = @RootEntityId AND [ChildCollectionId] = @ChildCollectionId AND [RootId] = @RootId);END ";

                    // Only the collection, SendNow and Context parameters change per loop; the
                    // root, id, cloud id, operation id and root-collection values were set once
                    // before the loop.
                    cmd.Parameters[4].Value = (int)triggerCreationInfo.ChildCollection;
                    cmd.Parameters[5].Value = sendNow;
                    cmd.Parameters[7].Value = triggerCreationInfo.Context;

                    await cmd.ExecuteNonQueryAsync();
                }
            }
            catch (Exception exception)
            {
                throw new DataException("Error Upserting ChangeTrackingRecords", exception);
            }
        }

        /// <summary>
        /// Updates every row of the table, as there is no WHERE. Passing a null lastSendDate writes
        /// NULL to LastSent, which makes every row count as never sent to the read queries above.
        /// </summary>
        public async Task UpdateLastSendAllTrackingRecords(string connectionString, DateTime lastUpdatedDate, DateTime? lastSendDate)
        {
            var sql = string.Empty;
            var query = new Query(ChangeTrackingTable)
                .AsUpdate(new Dictionary<string, object>
                {
                    { "LastUpdated", lastUpdatedDate },
                    { "LastSent", lastSendDate }
                });

            try
            {
                var compiled = _compiler.Compile(query);
                sql = "SET DATEFORMAT 'YMD'; " + compiled.Sql;
                await using var connection = new SqlConnection(connectionString);
                await using var cmd = new SqlCommand(sql, connection);
                foreach (var binding in compiled.NamedBindings)
                {
                    cmd.Parameters.Add(new SqlParameter(binding.Key, binding.Value ?? DBNull.Value));
                }

                await connection.OpenAsync();
                await cmd.ExecuteNonQueryAsync();
            }
            catch (Exception exception)
            {
				throw new SyncException($"Error updating last send date from all tracking records. Query: {sql}", exception);
			}
        }

        /// <summary>
        /// Creates tracking rows for every key found in the entity's tables, one MERGE per trigger
        /// collection from a SELECT DISTINCT of that table's key values. A Root collection is
        /// required, and a SyncException is thrown before any database work if it is missing. When
        /// shouldUpdate is false the WHEN MATCHED clause is left out, so existing rows are left
        /// untouched and only missing ones are inserted.
        /// </summary>
        public async Task UpsertChangeTrackingEntity(string connectionString, RootEntity rootEntity, IEnumerable<TriggerCreationInfo> triggerCreationInfos, IFilterStrategy filterStrategy, bool sendNow = true, bool shouldUpdate = true)
        {
            var rootTriggerCreationInfo = triggerCreationInfos.FirstOrDefault(x => x.ChildCollection == ChildCollection.Root);

            if (rootTriggerCreationInfo == null)
            {
                throw new SyncException($"Missing Root collection for entity {rootEntity} ");
            }

            try
            {
                await using var connection = new SqlConnection(connectionString);
                await using var cmd = connection.CreateCommand();
                cmd.Parameters.Add("@RootEntityId", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@ChildCollectionId", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@SendNowValue", System.Data.SqlDbType.Int);
                cmd.Parameters.Add("@Context", System.Data.SqlDbType.NVarChar, 128);

                cmd.Parameters[0].Value = (int)rootEntity;

                await connection.OpenAsync();

                foreach (var triggerCreationInfo in triggerCreationInfos)
                {
                    var keyValue = BuildKeyValue(triggerCreationInfo);
                    // A non-root collection is limited to keys that also exist in the root table,
                    // unless UseOnlyJoin is set. For example, with a root table Orders keyed by
                    // OrderId and a child key expression T.OrderId, this gives "INNER JOIN Orders
                    // P on P.OrderId=T.OrderId".
                    var joins = (triggerCreationInfo.ChildCollection != ChildCollection.Root && !triggerCreationInfo.UseOnlyJoin)
                        ? $"INNER JOIN {rootTriggerCreationInfo.EntityName} P on P.{rootTriggerCreationInfo.PartitionKey}={keyValue} "
                        : "";

                    var filter = BuildSpecificFilter(filterStrategy, triggerCreationInfo, keyValue);

                    cmd.CommandText =
                        "MERGE [tblChangeTracking] AS TARGET " +
                        $"USING(SELECT DISTINCT @RootEntityId AS RootEntityId, CAST({keyValue} AS NVARCHAR(256)) AS RootId, @ChildCollectionId AS ChildCollectionId " +
                        $"FROM {triggerCreationInfo.EntityName} T WITH(NOLOCK) {triggerCreationInfo.PartitionKeyJoins} {joins} {filter}) AS SOURCE " +
                        "ON ([TARGET].[RootEntityId] = [SOURCE].[RootEntityId] " +
                        "AND [TARGET].[ChildCollectionId] = [SOURCE].[ChildCollectionId] " +
                        "AND [TARGET].[RootId] = [SOURCE].[RootId]) ";

                    if (shouldUpdate) cmd.CommandText += "WHEN MATCHED THEN UPDATE SET [TARGET].[LastUpdated] = GETUTCDATE(), [TARGET].[SendNow] = @SendNowValue, [TARGET].[Context] = @Context ";

                    cmd.CommandText += "WHEN NOT MATCHED BY TARGET THEN INSERT ([RootEntityId], [RootId], [ChildCollectionId], [LastUpdated], [SendNow], [Context]) VALUES ([SOURCE].[RootEntityId], [SOURCE].[RootId], [SOURCE].[ChildCollectionId], GETUTCDATE(), @SendNowValue, @Context);";

                    cmd.Parameters[1].Value = (int)triggerCreationInfo.ChildCollection;
                    cmd.Parameters[2].Value = sendNow;
                    cmd.Parameters[3].Value = triggerCreationInfo.Context;
	        
                    await cmd.ExecuteNonQueryAsync();
                }
            }
            catch (Exception exception)
            {
                throw new DataException("Error Upserting ChangeTracking by Entity", exception);
            }
        }

        /// <summary>
        /// The strategy's filter text is used only for the Root collection, and the key is always
        /// required to be non-NULL. The check is a case-sensitive search for "WHERE" anywhere in
        /// the text. For example, "WHERE T.Active = 1" with key T.Id gives "WHERE T.Active = 1 AND
        /// T.Id IS NOT NULL", and an empty filter gives " WHERE T.Id IS NOT NULL".
        /// </summary>
        private static string BuildSpecificFilter(IFilterStrategy? filterStrategy, TriggerCreationInfo triggerCreationInfo, string keyValue)
        {
            var defaultFilter = (filterStrategy != null && triggerCreationInfo.ChildCollection == ChildCollection.Root)
                ? filterStrategy.Filter
                : string.Empty;

            return (defaultFilter.Contains("WHERE"))
                ? defaultFilter + $" AND {keyValue} IS NOT NULL"
                : defaultFilter + $" WHERE {keyValue} IS NOT NULL";
        }

        /// <summary>
        /// Qualifies the partition key with the collection's table alias, or with T (the alias
        /// given to the entity table in the generated SQL) when none is set. A key Id becomes
        /// "T.Id", or "U.Id" with alias U. For OnpremUser the bare PartitionKey is used without a
        /// prefix.
        /// </summary>
        private static string BuildKeyValue(TriggerCreationInfo triggerCreationInfo)
        {
            var keyValue = string.IsNullOrEmpty(triggerCreationInfo.PartitionTableAlias)
                ? $"T.{triggerCreationInfo.PartitionKey}"
                : $"{triggerCreationInfo.PartitionTableAlias}.{triggerCreationInfo.PartitionKey}";

            if (triggerCreationInfo.RootEntity == RootEntity.OnpremUser)
            {
                keyValue = triggerCreationInfo.PartitionKey;
            }

            return keyValue;
        }
	}
}
