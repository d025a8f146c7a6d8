/*
 * Registers the syncer's services in either a Simple Injector container or a
 * Microsoft.Extensions.DependencyInjection service collection, and the two RegisterSyncer
 * overloads list the same services in the same order. Most services map one interface to one
 * class. The plugin-style interfaces (limit calculators, filter strategies, stages, context
 * managers and entity groups) are instead filled by scanning the assembly that holds a marker
 * type. Simple Injector does that scan itself, while the service-collection path scans through
 * RegisterCollection and GetTypesAssignableFrom. Every registration in the service-collection path
 * is a singleton.
 */
using System.Reflection;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.FilterStrategy;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.FullSync;
using PrineMex.Syncer.FullSync.Stages;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.PendingChanges;
using PrineMex.Syncer.RegularSync;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.Contexts;
using PrineMex.Syncer.RegularSync.PendingChanges.EntitiesGroup;
using PrineMex.Syncer.RegularSync.SendPolicies.Factory;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Tracking;
using Microsoft.Extensions.DependencyInjection;
using SimpleInjector;

namespace PrineMex.Syncer.Extensions;

// The gRPC namespaces the registrations name by their short form.
using Asset = Ralvorix.Asset;
using ScanningAPI = Ralvorix.ScanningAPI;
using AsServer = Ralvorix.AsServer;
using AssetCommon = Ralvorix.AssetCommon;
using Configuration = Ralvorix.Configuration;

/// <summary>
/// https://github.com/simpleinjector/SimpleInjector/wiki/Assembly-Scanning-and-Open-Generics-Registration
/// </summary>
public static class ContainerExtension
{
    /// <summary>
    /// Register is called without an explicit lifestyle, so each service gets the container's
    /// configured default lifestyle rather than the singleton lifetime the IServiceCollection
    /// overload uses.
    /// </summary>
    public static void RegisterSyncer(this Container container)
    {
        // Limit calculators
        container.Register<LimitCalculator>();
        container.Register<IDatabaseMetadataService, DatabaseMetadataService>();
        container.Register<IEntityServiceFactory, EntityServiceFactory>();

        // Register services
        container.Collection.Register<IEntityLimitCalculator>(typeof(AssetLimitCalculator).Assembly);
        // The marker type only picks which assembly to scan. Simple Injector registers the
        // implementations of the interface it finds there, so a new filter strategy added to that
        // assembly is picked up without editing this method.
        container.Collection.Register<IFilterStrategy>(typeof(AdGroupFilterStrategy).Assembly);
        // The stages of the staged full sync (src/ContainerExtension.cs, a copy of this class, registers them so).
        container.Collection.Register<IStage>(typeof(AssetStage).Assembly);

        // Register main services
        container.Register<IFullSyncService, FullSyncService>();
        container.Register<ITrackingService, TrackingService>();
        container.Register<IRegularSyncService, RegularSyncService>();
        container.Register<IResyncService, ResyncService>();

        // Register factories
        container.Register<ISendPoliciesFactory, SendPoliciesFactory>();

        // Register context managers
        container.Collection.Register<IPolicyContextManager>(typeof(AssetContextManager).Assembly);

        // Register change tracking repository
        container.Register<IChangeTrackingRepository, ChangeTrackingRepository>();

        // Register tracking repository
        container.Register<ITrackingRepository, TrackingRepository>();

        // Register pending changes
        container.Register<IPendingChangesService, PendingChangesService>();
        container.Collection.Register<IEntitiesGroup>(typeof(AssetGroup).Assembly);

        // Register grpc senders
        container.Register<IGrpcSender<Asset.GRPC.SyncAsset.SyncAssetClient>, AssetGrpcSender>();
        container.Register<IGrpcSender<ScanningAPI.GRPC.SyncScanningService.SyncScanningServiceClient>, ScanningGrpcSender>();
        container.Register<IGrpcSender<AsServer.GRPC.SyncAsServerService.SyncAsServerServiceClient>, AsServerGrpcSender>();
        container.Register<IGrpcSender<AssetCommon.GRPC.SyncAssetCommon.SyncAssetCommonClient>, AssetCommonGrpcSender>();
        container.Register<IGrpcSender<Configuration.GRPC.SyncConfiguration.SyncConfigurationClient>, ConfigurationGrpcSender>();
    }

    /// <summary>
    /// Counterpart of the Simple Injector overload for Microsoft's container. Every service,
    /// including each scanned implementation, is added as a singleton, so one instance lives as
    /// long as the provider and is shared by every consumer.
    /// </summary>
    public static void RegisterSyncer(this IServiceCollection services)
    {
        // Limit calculators
        services.AddSingleton<LimitCalculator>();
        services.AddSingleton<IDatabaseMetadataService, DatabaseMetadataService>();
        services.AddSingleton<IEntityServiceFactory, EntityServiceFactory>();

        // Register services
        RegisterCollection(services, typeof(AssetLimitCalculator).Assembly, typeof(IEntityLimitCalculator));
        RegisterCollection(services, typeof(AdGroupFilterStrategy).Assembly, typeof(IFilterStrategy));
        // Called once per plugin interface. Resolving IEnumerable<IStage> yields every class added
        // here, while resolving a single IStage returns only the last one registered.
        RegisterCollection(services, typeof(AssetStage).Assembly, typeof(IStage));

        // Register main services
        services.AddSingleton<IFullSyncService, FullSyncService>();
        services.AddSingleton<ITrackingService, TrackingService>();
        services.AddSingleton<IRegularSyncService, RegularSyncService>();
        services.AddSingleton<IResyncService, ResyncService>();

        // Register factories
        services.AddSingleton<ISendPoliciesFactory, SendPoliciesFactory>();

        // Register context managers
        RegisterCollection(services, typeof(AssetContextManager).Assembly, typeof(IPolicyContextManager));

        // Register change tracking repository
        services.AddSingleton<IChangeTrackingRepository, ChangeTrackingRepository>();

        // Register tracking repository
        services.AddSingleton<ITrackingRepository, TrackingRepository>();

        // Register pending changes
        services.AddSingleton<IPendingChangesService, PendingChangesService>();
        RegisterCollection(services, typeof(AssetGroup).Assembly, typeof(IEntitiesGroup));

        // Register grpc senders
        services.AddSingleton<IGrpcSender<Asset.GRPC.SyncAsset.SyncAssetClient>, AssetGrpcSender>();
        services.AddSingleton<IGrpcSender<ScanningAPI.GRPC.SyncScanningService.SyncScanningServiceClient>, ScanningGrpcSender>();
        services.AddSingleton<IGrpcSender<AsServer.GRPC.SyncAsServerService.SyncAsServerServiceClient>, AsServerGrpcSender>();
        services.AddSingleton<IGrpcSender<AssetCommon.GRPC.SyncAssetCommon.SyncAssetCommonClient>, AssetCommonGrpcSender>();
        services.AddSingleton<IGrpcSender<Configuration.GRPC.SyncConfiguration.SyncConfigurationClient>, ConfigurationGrpcSender>();
    }

    /// <summary>
    /// Adds one singleton descriptor per implementation under baseType, in the order
    /// assembly.DefinedTypes yields them. Nothing removes duplicates, so calling this twice for the
    /// same interface registers each class twice.
    /// </summary>
    private static void RegisterCollection(IServiceCollection services, Assembly assembly, Type baseType)
    {
        foreach (var implementation in GetTypesAssignableFrom(assembly, baseType))
        {
            services.AddSingleton(baseType, implementation);
        }
    }

    private static IEnumerable<Type> GetTypesAssignableFrom(Assembly assembly, Type compareType)
    {
        // Keeps concrete types only. IsAbstract drops abstract classes and also interfaces,
        // including compareType itself when it is an interface, and the Equals check drops
        // compareType when it is a concrete class. For example, with compareType IStage, a derived
        // interface of IStage is skipped while a class implementing IStage is kept.
        return assembly.DefinedTypes
                .Where(x => !x.IsAbstract)
                .Where(x => !compareType.Equals(x))
                .Where(x => compareType.IsAssignableFrom(x));
    }

}
