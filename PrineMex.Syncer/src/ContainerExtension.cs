/*
 * Wires the syncer's services into a SimpleInjector container, which must happen before anything
 * is resolved from it. Plain Register calls bind one interface to one implementation.
 * Collection.Register with an assembly scans that assembly for every concrete implementation of
 * the interface, so a new limit calculator, filter strategy, stage, context manager or entities
 * group in the same assembly joins its collection without edits here. Consumers take these
 * collections as a whole. The gRPC senders are bound per generated client type, so each remote
 * service resolves its own sender.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.FilterStrategy;
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.FullSync;
using PrineMex.Syncer.FullSync.Stages;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.PendingChanges;
using PrineMex.Syncer.RegularSync;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.Contexts;
using PrineMex.Syncer.RegularSync.PendingChanges.EntitiesGroup;
using Ralvorix.ScanningAPI.GRPC;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;
using Ralvorix.Sync.GRPC;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Tracking;
using SimpleInjector;
using Ralvorix.Configuration.GRPC;

namespace PrineMex.Syncer
{
    public static class ContainerExtension
    {
        /// <summary>
        ///     Register dependencies of service PrineMex.Syncer
        /// </summary>
        public static void RegisterSyncer(this Container container)
        {
            //RegularSync
            container.Register<LimitCalculator>();
            container.Register<IDatabaseMetadataService, DatabaseMetadataService>();
            container.Register<IEntityServiceFactory, EntityServiceFactory>();

            // The scan uses the assembly containing AssetLimitCalculator, not only that class. An
            // implementation in another assembly would be left out of the collection.
            container.Collection.Register<IEntityLimitCalculator>(typeof(AssetLimitCalculator).Assembly);

            container.Collection.Register<IFilterStrategy>(typeof(AssetGroupFilterStrategy).Assembly);

            // Every IStage found in this assembly is registered, and FullSync consumers receive
            // them as a group rather than as named stages.
            container.Collection.Register<IStage>(typeof(AssetStage).Assembly);

            container.Register<IFullSyncService, FullSyncService>();

            container.Register<ITrackingService, TrackingService>();

            container.Register<IRegularSyncService, RegularSyncService>();

            container.Register<IResyncService, ResyncService>();

            container.Register<ISendPoliciesFactory, SendPoliciesFactory>();

            // The policy context managers are scanned the same way as the other collections above,
            // using the assembly that holds AssetContextManager.
            container.Collection.Register<IPolicyContextManager>(typeof(AssetContextManager).Assembly);

            container.Register<IChangeTrackingRepository, ChangeTrackingRepository>();

            container.Register<ITrackingRepository, TrackingRepository>();

            container.Register<IPendingChangesService, PendingChangesService>();

            container.Collection.Register<IEntitiesGroup>(typeof(AssetGroup).Assembly);

            //GrpcSender
            container.Register<IGrpcSender<SyncAsset.SyncAssetClient>, AssetGrpcSender>();
            // Each sender is keyed by its generated client type. Resolving a client type with no
            // binding here fails at resolve time.
            container.Register<IGrpcSender<SyncScanningService.SyncScanningServiceClient>, ScanningGrpcSender>();
            container.Register<IGrpcSender<SyncAsServerService.SyncAsServerServiceClient>, AsServerGrpcSender>();
            container.Register<IGrpcSender<SyncAssetCommon.SyncAssetCommonClient>, AssetCommonGrpcSender>();
            container.Register<IGrpcSender<SyncConfiguration.SyncConfigurationClient>, ConfigurationGrpcSender>();
        }
    }
}
