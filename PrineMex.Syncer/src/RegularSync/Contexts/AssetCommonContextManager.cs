// The context manager of the AssetCommon context (TriggerInfo's "AssetCommon" roots), as its neighbours are: it hands
// on the AssetCommon schema, AssetCommonGrpcSender and AssetCommonMapper.
using Ralvorix.AssetCommon.GRPC;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    internal class AssetCommonContextManager : BasePolicyContextManager<SyncAssetCommon.SyncAssetCommonClient>
    {
        public AssetCommonContextManager(IEntityServiceFactory entityServiceFactory, IGrpcSender<SyncAssetCommon.SyncAssetCommonClient> grpcSender, IChangeTrackingRepository changeTrackingRepository, ISendPoliciesFactory sendPoliciesFactory) : base(entityServiceFactory.Create(Ralvorix.Model.AssetCommon.AssetCommonFileLoader.LoadFile()), grpcSender, changeTrackingRepository, sendPoliciesFactory)
        {
        }

        public override string Context => "AssetCommon";

        protected override object GetDefaultEntity(GrpcHeadersData headers)
        {
            return AssetCommonMapper.GetDefaultEntity(headers);
        }

        protected override IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext)
        {
            return entitiesInContext;
        }

        protected override object ParseEntity(object entity, string entityName, GrpcHeadersData headers)
        {
            return AssetCommonMapper.DynamicToEntityRequest(entity, entityName, headers);
        }
    }
}
