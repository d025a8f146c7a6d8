// The interfaces of the Syncer's services.
using Grpc.Net.Client;
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Triggers;

// The services are internal, joined by ContainerExtension: the tests build them as it does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]

namespace PrineMex.Syncer.FullSync
{
    public interface IFullSyncService
    {
        Task StartFullSyncV2(SyncConfiguration syncConfiguration, GrpcChannel grpcChannel, bool resyncAll = true);
    }
}

namespace PrineMex.Syncer.Resync
{
    public interface IResyncService
    {
        Task Resync(string connectionString, RootEntity entityType, string entityId, string cloudId, string operationId);
        Task ResyncAll(string connectionString, bool syncNow, bool shouldUpdate);
        // The cloud's "sync" command of one entity type (071's EntityMessageHandler): every row of that root, sent now.
        Task ResyncEntityType(string connectionString, RootEntity entityType);
    }
}

namespace PrineMex.Syncer.Tracking
{
    public interface ITrackingService
    {
        Task StartTrackingAsync(Guid syncId, SyncConfiguration syncConfiguration, GrpcChannel channel);
        Task EndTrackingAsync(Guid syncId, SyncConfiguration syncConfiguration, GrpcChannel channel);
    }

    public interface ITrackingRepository
    {
        Task<long> GetNumberOfAssetsWithSoftware(string connectionString);
    }
}

namespace PrineMex.Syncer.ErrorLoging
{
    public interface IErrorLoggingService
    {
        Task LogErrorToCloud(LogLevel logLevel, string message);
        Task LogErrorToCloud(Exception ex, LogLevel logLevel, string message);
        Task LogErrorToCloud(Exception ex, LogLevel logLevel);
    }
}
