// The stage interface and base class of the staged full sync, which the stages (AssetStage, AsServerStage,
// AssetCommonStage, UserStage) derive from and src/ContainerExtension.cs registers as a collection. A stage reads
// every row of each root entity of its schema, in the order the stage gives, and streams them in batches of its
// LimitCalculator limit, counting them in the push's FullSyncStatus (an entity already completed is skipped; a
// resumed one continues after the rows it had counted).
using Grpc.Core;
using Grpc.Net.Client;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.Extensions;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.Triggers;

namespace PrineMex.Syncer.FullSync.Stages
{
    internal interface IStage
    {
        string Context { get; }

        Task RunAsync(SyncConfiguration syncConfiguration, GrpcChannel channel, FullSyncStatus status);
    }

    internal abstract class BaseStage<TGRPCClient> : IStage where TGRPCClient : ClientBase
    {
        private readonly LimitCalculator _limitCalculator;
        private readonly IGrpcSender<TGRPCClient> _grpcSender;

        protected BaseStage(IEntityService entityService, LimitCalculator limitCalculator, IGrpcSender<TGRPCClient> grpcSender)
        {
            EntityService = entityService ?? throw new ArgumentNullException(nameof(entityService));
            _limitCalculator = limitCalculator ?? throw new ArgumentNullException(nameof(limitCalculator));
            _grpcSender = grpcSender ?? throw new ArgumentNullException(nameof(grpcSender));
        }

        protected IEntityService EntityService { get; }

        public abstract string Context { get; }

        protected abstract IEnumerable<string> GetRootEntitiesNameInOrder();

        protected abstract object ParseEntity(object entity, string entityName, string installKey, string clientKey, GrpcHeadersData headersData = null);

        public async Task RunAsync(SyncConfiguration syncConfiguration, GrpcChannel channel, FullSyncStatus status)
        {
            var client = _grpcSender.CreateClient(channel);
            foreach (var entityName in GetRootEntitiesNameInOrder())
            {
                if (status.IsEntityAlreadyProcessed(entityName, Context))
                    continue;
                var rows = EntityService.GetEntities(entityName, new EntityFilter(), syncConfiguration.ConnectionString, syncConfiguration.DateTimeInfo, syncConfiguration.EnableAssetRecognition).ToList();
                if (status.GetEntitiesProcessedFromEntity(entityName, Context) == null)
                    status.AddTotalByEntity(new Dictionary<string, int> { { entityName, rows.Count } }, Context);
                var idColumn = TriggerInfo.CreationInfoList.FirstOrDefault(t => t.RootEntity.ToString() == entityName && t.ChildCollection == ChildCollection.Root)?.OnPremId;
                var toSend = rows.Skip(status.GetEntitiesProcessedFromEntity(entityName, Context) ?? 0);
                foreach (var batch in toSend.Slice(_limitCalculator.GetLimit(Context, entityName)))
                {
                    var entities = batch.ToList();
                    using (var stream = _grpcSender.GetStream(client, syncConfiguration.AuthToken, syncConfiguration.OnPremVersion, syncConfiguration.TransactionSyncId))
                    {
                        foreach (var entity in entities)
                        {
                            var headers = new GrpcHeadersData(syncConfiguration, SyncType.FullSync, DateTime.UtcNow)
                            {
                                EntityName = entityName,
                                EntityId = idColumn == null ? null : entity.GetValue(idColumn)?.ToString(),
                                CloudId = entity.GetValue("CloudId")?.ToString(),
                                Action = ActionType.INSERT
                            };
                            await _grpcSender.SendToStream(stream, ParseEntity(entity, entityName, syncConfiguration.InstallKey, syncConfiguration.ClientKey, headers));
                        }
                        await _grpcSender.CompleteStream(stream);
                        await _grpcSender.GetStreamResponse(stream);
                    }
                    status.UpdateEntityStatus(entityName, Context, entities.Count);
                }
            }
        }
    }
}
