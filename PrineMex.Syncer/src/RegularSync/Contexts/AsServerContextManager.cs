// The context manager of the AsServer context (TriggerInfo's "Asserver" roots), as its neighbours are: it hands on
// the AsServer schema, AsServerGrpcSender and AsServerSyncMapper.
using Ralvorix.AsServer.GRPC;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    internal class AsServerContextManager : BasePolicyContextManager<SyncAsServerService.SyncAsServerServiceClient>
    {
        public AsServerContextManager(IEntityServiceFactory entityServiceFactory, IGrpcSender<SyncAsServerService.SyncAsServerServiceClient> grpcSender, IChangeTrackingRepository changeTrackingRepository, ISendPoliciesFactory sendPoliciesFactory) : base(entityServiceFactory.Create(Ralvorix.Model.AsServer.AsServerFileLoader.LoadFile()), grpcSender, changeTrackingRepository, sendPoliciesFactory)
        {
        }

        public override string Context => "Asserver";

        protected override object GetDefaultEntity(GrpcHeadersData headers)
        {
            return AsServerSyncMapper.GetDefaultEntity(headers);
        }

        protected override IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext)
        {
            return entitiesInContext;
        }

        protected override object ParseEntity(object entity, string entityName, GrpcHeadersData headers)
        {
            return AsServerSyncMapper.DynamicToEntityRequest(entity, entityName, headers);
        }
    }
}
