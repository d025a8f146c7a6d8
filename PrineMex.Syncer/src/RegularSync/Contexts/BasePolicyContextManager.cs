/*
 * Synchronizes one context's tracked database changes to a gRPC service. ProcessChanges collects
 * change rows from each send policy the factory yields for the context, merges them into one
 * entity per root key, groups those by entity name and hands the groups to a map-and-send pass run
 * under a retry policy. Each entity is loaded through the entity service and classed as insert,
 * update, delete, skip or error, and only inserts, updates and deletes are written to a single
 * client stream. Afterwards change rows are stamped with the process time, rows of deleted
 * entities are removed, and schema failures get their change tracking records upserted again.
 * Subclasses supply the context name, message parsing, the delete placeholder and the group order.
 */
using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.ErrorLoging;
using PrineMex.Syncer.Exceptions;
using PrineMex.Syncer.Extensions;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.Policies;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;
using PrineMex.Syncer.Triggers;
using Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    /// <summary>
    /// Base for one sync context bound to a gRPC client type; subclasses only decide how entities
    /// become messages and in what order entity groups are sent, while the collecting, retrying,
    /// stamping and cleanup stay here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal abstract class BasePolicyContextManager<TGRPCClient> : IPolicyContextManager where TGRPCClient : ClientBase
    {
        /// <summary>
        /// Protected so subclasses can reach the sender; here it creates the client and drives the
        /// stream open, write, complete and response sequence.
        /// </summary>
        protected readonly IGrpcSender<TGRPCClient> _grpcSender;
        private readonly IEntityService _entityService;
        private readonly IChangeTrackingRepository _changeTrackingRepository;
        /// <summary>
        /// Source of the send policies that pull change rows for this context; each policy is asked
        /// once per ProcessChanges call.
        /// </summary>
        private readonly ISendPoliciesFactory _sendPoliciesFactory;
        private const int Limit = 100; // Used to control memory allocation and streaming batch size for sqlClient

        /// <summary>
        /// Context name, passed to the policy factory and written into log and error messages.
        /// </summary>
        public abstract string Context { get; }
        /// <summary>
        /// Turns a loaded SyncObject into the message written to the stream, using the headers
        /// built in MapEntity; any exception it throws turns the entity into an ERROR.
        /// </summary>
        protected abstract object ParseEntity(object entity, string entityName, GrpcHeadersData headers);
        /// <summary>
        /// Builds the placeholder message sent for a DELETE, when the entity can no longer be
        /// loaded; it gets headers whose Action is already DELETE.
        /// </summary>
        protected abstract object GetDefaultEntity(GrpcHeadersData headers);
        /// <summary>
        /// Must return every group it is given, since groups it drops are neither mapped, sent,
        /// stamped nor counted.
        /// </summary>
        protected abstract IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext);

        protected BasePolicyContextManager(IEntityService entityService,
            IGrpcSender<TGRPCClient> grpcSender,
            IChangeTrackingRepository changeTrackingRepository,
            ISendPoliciesFactory sendPoliciesFactory)
        {
            _entityService = entityService ?? throw new ArgumentNullException(nameof(entityService));
            _grpcSender = grpcSender ?? throw new ArgumentNullException(nameof(grpcSender));
            _changeTrackingRepository = changeTrackingRepository ?? throw new ArgumentNullException(nameof(changeTrackingRepository));
            _sendPoliciesFactory = sendPoliciesFactory ?? throw new ArgumentNullException(nameof(sendPoliciesFactory));

        }

        /// <summary>
        /// Returns the raw change rows, duplicates included, while syncInfo only receives the
        /// per-entity-name summaries; when no policy finds a change nothing is sent and an empty
        /// list comes back.
        /// </summary>
        public async Task<IEnumerable<ChangeTrackingRecord>> ProcessChanges(SyncConfiguration syncConfiguration, RegularSyncInfo syncInfo, GrpcChannel channel, DateTime processTime, UpdateSyncConfiguration updateSyncConfiguration)
        {
            List<ChangeTrackingRecord> entitiesWithChanges = new();

            Logger.LogSection(LogSection.Service, LogLevel.Debug, $"Get changes for context {Context} to sync (in batches of {Limit})", LoggingType.File);
            // Rows from all policies go into one list, so the same root entity found by two
            // policies is merged by RemoveDuplicates instead of being sent twice.
            foreach (IContextSendPolicy policy in GetSendPolicies(updateSyncConfiguration))
                entitiesWithChanges.AddRange(await policy.GetEntitiesChangesAsync(syncConfiguration.ConnectionString, processTime, Limit));

            if (entitiesWithChanges.Any())
            {
                // Several change rows for the same root entity become one ChangeTrackingEntity
                // that still carries all their row ids.
                IList<ChangeTrackingEntity> entitiesInContext = RemoveDuplicates(entitiesWithChanges);

                Logger.LogSection(LogSection.Service, LogLevel.Debug, $"{entitiesInContext.Count} change(s) found to sync", LoggingType.File);

                var entitiesGroupByKey = entitiesInContext.ToLookup(e => e.EntityName); //Order doesn't matter, we'll order entities afterwards using OrderEntities

                syncInfo.AddOrUpdate(await ProcessAndSendEntitiesAsync(entitiesGroupByKey.ToList(), syncConfiguration, channel, processTime));
            }

            return entitiesWithChanges;
        }

        private IEnumerable<IContextSendPolicy> GetSendPolicies(UpdateSyncConfiguration updateSyncConfiguration)
        {
            return _sendPoliciesFactory.CreateContextPolicies(Context, updateSyncConfiguration);
        }

        /// <summary>
        /// Sending comes first and the database writes only follow once the retried map-and-send
        /// pass finishes; if it throws, no rows are stamped, deleted or re-tracked.
        /// </summary>
        private async Task<IList<RegularSyncRecord>> ProcessAndSendEntitiesAsync(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext, SyncConfiguration syncConfiguration, GrpcChannel channel, DateTime processTime)
        {
            TGRPCClient client = _grpcSender.CreateClient(channel);

            (IList<EntityWithAction> entitiesProcessed, IList<RegularSyncRecord> records) = await MapAndSendEntitiesAsync(entitiesInContext, syncConfiguration, client, processTime);

            //We were getting some entities deleted before we updated their cloud id and General state. Let's delete them last
            IEnumerable<ChangeTrackingKey> entitiesToDelete = entitiesProcessed.Where(e => e.Action == ActionType.DELETE).Select(e => e.EntityId);

            // Only schema errors are re-tracked; generic errors keep their change rows unstamped.
            IEnumerable<EntityWithAction> entitiesToFixContext = entitiesProcessed.Where(e => e.Action == ActionType.ERROR && e.ErrorType == ErrorType.Schema);

            // Rows of NONE, INSERT, UPDATE and DELETE entities are all stamped with processTime;
            // rows of ERROR entities keep their old LastSent.
            await UpdateLastSendAsync(syncConfiguration, processTime, entitiesProcessed.Where(e => e.Action != ActionType.ERROR).SelectMany(e => e.RowIds));

            // Runs after the stamping step, so the rows of deleted entities are updated first and
            // then removed.
            await DeleteChangesOfDeletedEntities(syncConfiguration, entitiesToDelete);

            await UpdateChangeTrackingContext(entitiesToFixContext, syncConfiguration.ConnectionString);

            return records;
        }

        /// <summary>
        /// For each schema failure, upserts a change tracking record for the root entity again with
        /// its cloud id, passing every trigger registered for that root entity type.
        /// </summary>
        private async Task UpdateChangeTrackingContext(IEnumerable<EntityWithAction> entitiesWithActions, string connectionString)
        {
            foreach(EntityWithAction entity in entitiesWithActions)
            {
                //These errors are emitted when a product doesn't exist on the cloud, and this is the source of the errors.
                //RootEntity is now passed so we can find the trigger and call it again, and recover from the error.
                RootEntity entityType = entity.EntityId.RootEntityId;
                string rootId = entity.EntityId.RootId;
                string cloudId = entity.CloudId;

                // Several triggers can share one RootEntity; all of them are passed in a single
                // upsert.
                IEnumerable<TriggerCreationInfo> triggers = TriggerInfo.CreationInfoList.Where(x => x.RootEntity == entityType); //Find all triggers for the entity type
                await _changeTrackingRepository.UpsertChangeTrackingRecord(connectionString, entityType, rootId, cloudId, null, triggers);
            }
        }

        /// <summary>
        /// Groups by (RootEntityId, RootId). For example, three rows for the same root with
        /// ChildCollectionIds A, A and B yield one entity whose FieldsChanged is [A, B] and whose
        /// RowIds holds the three distinct row ids. UpdateDate and LastSendDate take the earliest
        /// values of the group, CloudId the first non-empty one, and EntityName and OperationId
        /// come from the group's first row.
        /// </summary>
        private IList<ChangeTrackingEntity> RemoveDuplicates(IEnumerable<ChangeTrackingRecord> entitiesWithChanges)
        {
            return entitiesWithChanges.GroupBy(c => new ChangeTrackingKey(c.RootEntityId, c.RootId)).Select(g => new ChangeTrackingEntity
            {
                RowIds = g.Select(c=> c.Id).Distinct().ToList(),
                EntityName = g.First().RootEntityId.ToString(),
                EntityId = g.Key,
                FieldsChanged = g.Select(c => c.ChildCollectionId).Distinct().ToList(),
                UpdateDate = g.Min(c => c.LastUpdated),
                LastSendDate = g.Min(c => c.LastSent),
                Policies = g.Select(c => c.Policy).Distinct().ToList(),
                CloudId = g.FirstOrDefault(c => !string.IsNullOrEmpty(c.CloudId))?.CloudId,
                OperationId = g.First().OperationId
            }).ToList();
        }

        /// <summary>
        /// Maps and sends all groups as one unit inside the Polly policy from CustomPolicies; if
        /// the policy retries, every entity is loaded and parsed again and the whole stream is
        /// resent.
        /// </summary>
        private async Task<(IList<EntityWithAction>, IList<RegularSyncRecord> records)> MapAndSendEntitiesAsync(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext, SyncConfiguration syncConfiguration, TGRPCClient client, DateTime processTime)
        {
            List<RegularSyncRecord> records = new();
            List<EntityWithAction> entitiesProcessed = new();

            // The policy is built from syncConfiguration; which failures it retries and how often
            // is decided there.
            var policy = CustomPolicies.GetGrpcPolicy(syncConfiguration);

            await policy.ExecuteAsync(async context =>
            {
                // Without clearing, a retried attempt would append a second copy of every entity
                // and summary.
                entitiesProcessed.Clear(); //In case a retry is made we want to reset the list
                records.Clear();

                foreach (IGrouping<string, ChangeTrackingEntity> group in OrderEntities(entitiesInContext)) //We need to check the dependencies for each kind of entity, in reverse order, so the children are processed first
                {

                    // RetryCount is read from the Polly context, which starts it at 0, and goes
                    // into each entity's headers.
                    IList<EntityWithAction> entities = MapEntities(group.Key, group.ToList(), syncConfiguration, (int)context["RetryCount"], processTime);

                    entitiesProcessed.AddRange(entities);

                    // Records are cleared at the start of each attempt, so each group is counted
                    // once in the summary that goes to syncInfo.
                    records.Add(CreateSyncRecord(group.Key, entities));
                }
                // Sending happens inside the delegate, so a failure while streaming fails the
                // attempt as a whole.
                await SendEntitiesAsync(entitiesProcessed, syncConfiguration, client);
            }, new Context() { { "RetryCount", 0 } });

            return (entitiesProcessed, records);
        }

        /// <summary>
        /// Opens a stream only when there is at least one INSERT, UPDATE or DELETE to write; NONE
        /// and ERROR entities are never sent.
        /// </summary>
        private async Task SendEntitiesAsync(List<EntityWithAction> entitiesProcessed, SyncConfiguration syncConfiguration, TGRPCClient client)
        {
            var entitiesToSend = entitiesProcessed.Where(entity => entity.Action != ActionType.NONE && entity.Action != ActionType.ERROR);

            if (!entitiesToSend.Any())
                return;

            using IDisposable stream = _grpcSender.GetStream(client, syncConfiguration.AuthToken, syncConfiguration.OnPremVersion, syncConfiguration.TransactionSyncId);

            foreach (EntityWithAction entity in entitiesToSend)
            {
                await _grpcSender.SendToStream(stream, entity.Entity);
                Logger.LogSection(LogSection.Service, LogLevel.Debug, $"Sent action {entity.Action} for entity {entity.EntityName} with Id {entity.EntityId}", LoggingType.File);
            }

            // The stream is completed after the last write and then its response is awaited, so a
            // failing server response surfaces here before any change rows are stamped.
            await _grpcSender.CompleteStream(stream);
            await _grpcSender.GetStreamResponse(stream);
        }

        /// <summary>
        /// Maps entities one by one; MapEntity catches its own exceptions, so one bad entity yields
        /// an ERROR entry and the rest of the group still goes through.
        /// </summary>
        private IList<EntityWithAction> MapEntities(string entityName, List<ChangeTrackingEntity> entitiesWithChanges, SyncConfiguration syncConfiguration, int retryCount, DateTime processTime)
        {
            List<EntityWithAction> entitiesWithAction = new();
            // Process each entity in the current group
            foreach (var entity in entitiesWithChanges)
            {
                EntityWithAction parsedEntity = MapEntity(entityName, entity, syncConfiguration, retryCount, processTime);

                entitiesWithAction.Add(parsedEntity);
            }

            return entitiesWithAction;
        }

        private EntityWithAction MapEntity(string entityName, ChangeTrackingEntity entity, SyncConfiguration syncConfiguration, int retryCount, DateTime processTime)
        {
            try
            {
                // A merged entity with any last-send date counts as an UPDATE, one with none as an
                // INSERT; a missing row or a non-zero CloudStatusId later overrides this.
                ActionType action = entity.LastSendDate is not null ? ActionType.UPDATE : ActionType.INSERT;

                List<string> propertiesChanged = entity.FieldsChanged.Select(f => f.ToString()).ToList();

                // A null result is taken to mean the entity no longer exists in the source
                // database.
                SyncObject syncObject = _entityService.GetEntityById(entity.EntityId, entity.EntityName, propertiesChanged, syncConfiguration.ConnectionString, syncConfiguration.DateTimeInfo, syncConfiguration.EnableAssetRecognition);

                GrpcHeadersData grpcHeadersData = new(syncConfiguration, SyncType.RegularSync, processTime, retryCount)
                {
                    EntityId = entity.EntityId.RootId,
                    EntityName = entityName,
                    Action = action,
                    PropertiesChanged = propertiesChanged,
                    Policies = entity.Policies.Select(p => p.GetDescription()).ToList(),
                    CloudId = entity.CloudId ?? syncObject?.GetValue("CloudId")?.ToString(),
                    OperationId = entity.OperationId
                };

                if (syncObject == null)
                {
                    action = ActionType.DELETE;
                    grpcHeadersData.Action = action;
                    dynamic deleteDummy = GetDefaultEntity(grpcHeadersData);
                    if (syncConfiguration.EnableExtendedLogging)
                        FileLogger.LogPacketsAsJsonFilesLocally( syncConfiguration.LogPath, deleteDummy, grpcHeadersData);

                    return new EntityWithAction(entity.EntityId, entity.RowIds, entityName, action, ErrorType.Generic, deleteDummy);
                }
                // The unboxing cast reads a null status as 0, so the entity is parsed and sent;
                // any non-zero status skips it as NONE, whose rows are still stamped as sent.
                if (((int?)syncObject.GetValue("CloudStatusId")).GetValueOrDefault() != 0)
                {
                    return new EntityWithAction(entity.EntityId, entity.RowIds, entityName, ActionType.NONE);
                }

                object parsedEntity = ParseEntity(syncObject, entity.EntityName, grpcHeadersData);
                if (syncConfiguration.EnableExtendedLogging )
                    FileLogger.LogPacketsAsJsonFilesLocally(syncConfiguration.LogPath, parsedEntity, grpcHeadersData);

                return new EntityWithAction(entity.EntityId, entity.RowIds, entityName, action, ErrorType.Generic, parsedEntity);
            }
            catch (Exception e)
            {
                string message = $"Error processing entity: {entity} in Context {Context}";
                Logger.LogSection(LogSection.Service, LogLevel.Error, e, message, LoggingType.File);
                ErrorLoggingManager.Instance.LogErrorToCloud(e, LogLevel.Error, message);

                // Only SchemaNotFoundException yields the Schema error type that
                // UpdateChangeTrackingContext acts on; every other failure is Generic.
                ErrorType errorType = e is SchemaNotFoundException ? ErrorType.Schema : ErrorType.Generic;

                // CloudId is copied so that a schema failure can be re-tracked with the cloud id
                // that came from its change rows.
                return new EntityWithAction(entity.EntityId, entity.RowIds, entityName, ActionType.ERROR, errorType) { CloudId = entity.CloudId };
            }
        }

        /// <summary>
        /// Makes one repository call per chunk that Slice produces for Limit, all with the same
        /// processTime.
        /// </summary>
        private async Task UpdateLastSendAsync(SyncConfiguration syncConfiguration, DateTime processTime, IEnumerable<Guid> rowIds)
        {
            foreach (var chunk in rowIds.Slice(Limit))
            {
                await _changeTrackingRepository.UpdateLastSendDateAsync(syncConfiguration.ConnectionString, chunk, processTime);
            }
        }

        /// <summary>
        /// Deletes change rows one root entity key at a time.
        /// </summary>
        private async Task DeleteChangesOfDeletedEntities(SyncConfiguration syncConfiguration, IEnumerable<ChangeTrackingKey> entitiesToDelete)
        {
            foreach (ChangeTrackingKey entityId in entitiesToDelete)
            {
                await _changeTrackingRepository.DeleteEntityChangesAsync(syncConfiguration.ConnectionString, entityId);
            }
        }

        /// <summary>
        /// Summarizes one group's results; NONE entities appear in none of the four counts.
        /// </summary>
        private RegularSyncRecord CreateSyncRecord(string entityName, IEnumerable<EntityWithAction> entitiesProcessed)
        {
            return new RegularSyncRecord(entityName)
            {
                Inserted = entitiesProcessed.Count(e => e.Action == ActionType.INSERT),
                Updated = entitiesProcessed.Count(e => e.Action == ActionType.UPDATE),
                Deleted = entitiesProcessed.Count(e => e.Action == ActionType.DELETE),
                Failed = entitiesProcessed.Count(e => e.Action == ActionType.ERROR)
            };
        }

        /// <summary>
        /// Result of mapping one merged entity: its key, the change row ids it covers, the chosen
        /// action, the error kind and the message to send, which is null for NONE and ERROR.
        /// </summary>
        private class EntityWithAction
        {
            public EntityWithAction(ChangeTrackingKey entityId, IEnumerable<Guid> rowIds, string entityName, ActionType action, ErrorType errorType = ErrorType.Generic, object entity = null)
            {
                EntityId = entityId;
                RowIds = rowIds;
                Action = action;
                ErrorType = errorType;
                EntityName = entityName;
                Entity = entity;
            }

            public object Entity { get; }
            public ChangeTrackingKey EntityId { get; }
            public IEnumerable<Guid> RowIds { get; }
            public ActionType Action { get; }
            public ErrorType ErrorType { get; }
            public string EntityName { get; }
            /// <summary>
            /// Settable apart from the constructor because only the error path fills it in.
            /// </summary>
            public string CloudId { get; set; }
        }
    }
}
