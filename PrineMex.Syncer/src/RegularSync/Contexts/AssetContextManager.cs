// The context manager of the "Asset" context, as UserContextManager is; ContainerExtension registers it.
using static Ralvorix.Asset.GRPC.SyncAsset;
using Ralvorix.Model.Asset;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;
using PrineMex.Syncer.Schema;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    internal class AssetContextManager : BasePolicyContextManager<SyncAssetClient>
    {
        private readonly IList<string> _rootEntitiesInOrder = new JsonSchemaProvider(AssetFileLoader.LoadFile()).GetRootEntityNames().ToList();

        public AssetContextManager(IEntityServiceFactory entityServiceFactory, IGrpcSender<SyncAssetClient> grpcSender, IChangeTrackingRepository changeTrackingRepository, ISendPoliciesFactory sendPoliciesFactory) : base(entityServiceFactory.Create(AssetFileLoader.LoadFile()), grpcSender, changeTrackingRepository, sendPoliciesFactory)
        {
        }

        public override string Context => "Asset";

        protected override object GetDefaultEntity(GrpcHeadersData headers)
        {
            return AssetMapper.GetDefaultEntity(headers);
        }

        /// <summary>
        /// In the order of the Asset schema's roots, so that an entity is sent before those that name it.
        /// </summary>
        protected override IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext)
        {
            return entitiesInContext.OrderBy(g => _rootEntitiesInOrder.IndexOf(g.Key));
        }

        protected override object ParseEntity(object entity, string entityName, GrpcHeadersData headers)
        {
            return AssetMapper.DynamicToEntityRequest(entity, entityName, headers);
        }
    }
}
