// The context manager of the Scanning context (TriggerInfo's "Scanning" roots), as its neighbours are: it hands on
// the Scanning schema, ScanningGrpcSender and ScanningMapper.
using Ralvorix.ScanningAPI.GRPC;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;

namespace PrineMex.Syncer.RegularSync.Contexts
{
    internal class ScanningContextManager : BasePolicyContextManager<SyncScanningService.SyncScanningServiceClient>
    {
        public ScanningContextManager(IEntityServiceFactory entityServiceFactory, IGrpcSender<SyncScanningService.SyncScanningServiceClient> grpcSender, IChangeTrackingRepository changeTrackingRepository, ISendPoliciesFactory sendPoliciesFactory) : base(entityServiceFactory.Create(Ralvorix.Model.Scanning.ScanningFileLoader.LoadFile()), grpcSender, changeTrackingRepository, sendPoliciesFactory)
        {
        }

        public override string Context => "Scanning";

        protected override object GetDefaultEntity(GrpcHeadersData headers)
        {
            return ScanningMapper.GetDefaultEntity(headers);
        }

        protected override IEnumerable<IGrouping<string, ChangeTrackingEntity>> OrderEntities(IEnumerable<IGrouping<string, ChangeTrackingEntity>> entitiesInContext)
        {
            return entitiesInContext;
        }

        protected override object ParseEntity(object entity, string entityName, GrpcHeadersData headers)
        {
            return ScanningMapper.DynamicToEntityRequest(entity, entityName, headers);
        }
    }
}
