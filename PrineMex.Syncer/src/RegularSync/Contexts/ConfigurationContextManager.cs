// The context manager of the Configuration context (TriggerInfo's "Configuration" root, tsysConfig), as its
// neighbours are: it hands on the Configuration schema, ConfigurationGrpcSender and ConfigurationMapper.
using Ralvorix.Configuration.GRPC;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    internal class ConfigurationContextManager : BasePolicyContextManager<SyncConfiguration.SyncConfigurationClient>
    {
        public ConfigurationContextManager(IEntityServiceFactory entityServiceFactory, IGrpcSender<SyncConfiguration.SyncConfigurationClient> grpcSender, IChangeTrackingRepository changeTrackingRepository, ISendPoliciesFactory sendPoliciesFactory) : base(entityServiceFactory.Create(Ralvorix.Model.Configuration.ConfigurationFileLoader.LoadFile()), grpcSender, changeTrackingRepository, sendPoliciesFactory)
        {
        }

        public override string Context => "Configuration";

        protected override object GetDefaultEntity(GrpcHeadersData headers)
        {
            return ConfigurationMapper.GetDefaultEntity(headers);
        }

        protected override IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext)
        {
            return entitiesInContext;
        }

        protected override object ParseEntity(object entity, string entityName, GrpcHeadersData headers)
        {
            return ConfigurationMapper.DynamicToEntityRequest(entity, entityName, headers);
        }
    }
}
