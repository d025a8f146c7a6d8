/*
 * Sets up the sync context named "User" on top of the shared policy-driven context manager, which
 * sends through a gRPC asset client. Its overrides fill in the user-specific steps: default
 * entities and entity parsing are both delegated to AssetMapper using the request headers, while
 * grouped change-tracking entities are passed on without reordering.
 */
using static Ralvorix.Asset.GRPC.SyncAsset;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    internal class UserContextManager : BasePolicyContextManager<SyncAssetClient>
    {
        /// <summary>
        /// The user model file is loaded and turned into an entity service each time this manager
        /// is constructed, before the base constructor receives it.
        /// </summary>
        public UserContextManager(IEntityServiceFactory entityServiceFactory, IGrpcSender<SyncAssetClient> grpcSender, IChangeTrackingRepository changeTrackingRepository, ISendPoliciesFactory sendPoliciesFactory) : base(entityServiceFactory.Create(Ralvorix.Model.User.UserFileLoader.LoadFile()), grpcSender, changeTrackingRepository, sendPoliciesFactory)
        {
        }

        public override string Context => "User";

        protected override object GetDefaultEntity(GrpcHeadersData headers)
        {
            return AssetMapper.GetDefaultEntity(headers);
        }

        /// <summary>
        /// Returns the groups unchanged, so they keep the order in which they arrive.
        /// </summary>
        protected override IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext)
        {
            return entitiesInContext;
        }

        protected override object ParseEntity(object entity, string entityName, GrpcHeadersData headers)
        {
            return AssetMapper.DynamicToEntityRequest(entity, entityName, headers);
        }
    }
}
