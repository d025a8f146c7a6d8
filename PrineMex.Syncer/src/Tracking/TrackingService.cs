/*
 * Reports the start and end of a full sync to a remote Sync gRPC service. StartTrackingAsync
 * builds a StartSyncRequest before any call is made. The request carries the first "Configuration"
 * entity from the entity service and an asset count from the repository. EndTrackingAsync sends
 * only the sync id and install name. Both methods build the same FullSync header data and send
 * through the policy from CustomPolicies.GetGrpcPolicy. Both also share one static SyncClient,
 * which is built from the first channel either method receives.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.Policies;
using Ralvorix.Sync.GRPC;
using Grpc.Net.Client;

namespace PrineMex.Syncer.Tracking;

/// <summary>
/// Implementation of ITrackingService that handles tracking and synchronization operations.
/// </summary>
internal class TrackingService : ITrackingService
{
    private readonly IEntityService _entityService;
    private readonly ITrackingRepository _trackingRepository;
    /// <summary>
    /// The client is static, so all instances share it. It is bound to whichever channel was passed
    /// on the first call, and channels passed on later calls are ignored.
    /// </summary>
    private static Ralvorix.Sync.GRPC.Sync.SyncClient? _client;

    /// <summary>
    /// Initializes a new instance of the TrackingService class.
    /// </summary>
    public TrackingService(IEntityServiceFactory entityServiceFactory, ITrackingRepository trackingRepository)
    {
        // The configuration file is loaded and the entity service is created in the constructor. A
        // null factory raises ArgumentNullException instead of failing at first use.
        _entityService = entityServiceFactory?.Create(Ralvorix.Model.Configuration.ConfigurationFileLoader.LoadFile())
                         ?? throw new ArgumentNullException(nameof(entityServiceFactory));
        _trackingRepository = trackingRepository;
    }

    public async Task StartTrackingAsync(Guid syncId, SyncConfiguration syncConfiguration, GrpcChannel channel)
    {
        Logger.LogSection(LogSection.Websocket, LogLevel.Info, $"Start tracking full sync with Id {syncId}");

        var syncStatus = new StartSyncRequest
        {
            SyncId = syncId.ToString(),
            InstallName = syncConfiguration.InstallName,
            Config = GetConfiguration(syncConfiguration),
            AssetsWithSoftware = await GetNumberOfAssetsWithSoftware(syncConfiguration),
        };

        var headersData = new GrpcHeadersData(syncConfiguration, SyncType.FullSync, DateTime.UtcNow, 0);

        var grpcPolicy = CustomPolicies.GetGrpcPolicy(syncConfiguration, 0, headersData);
        var client = GetGrpcClient(channel);
        // The lambda starts a new StartSync call each time the policy invokes it. Each attempt
        // also rebuilds its own headers and deadline.
        await grpcPolicy.ExecuteAsync(
            () => client.StartSyncAsync(syncStatus, BuildHeaders(headersData, syncConfiguration.OnPremVersion), GrpcDeadline.Deadline).ResponseAsync);
    }

    private Task<long> GetNumberOfAssetsWithSoftware(SyncConfiguration syncConfiguration)
    {
        return _trackingRepository.GetNumberOfAssetsWithSoftware(syncConfiguration.ConnectionString);
    }

    /// <summary>
    /// Queries "Configuration" entities with an empty filter and takes the first one. When there
    /// are none, the null from FirstOrDefault is what DynamicToNullableConfiguration receives.
    /// </summary>
    private NullableConfiguration? GetConfiguration(SyncConfiguration syncConfiguration)
    {
        return _entityService
            .GetEntities("Configuration", new EntityFilter(), syncConfiguration.ConnectionString, syncConfiguration.DateTimeInfo, syncConfiguration.EnableAssetRecognition)
            .FirstOrDefault()
            .DynamicToNullableConfiguration();
    }
    public async Task EndTrackingAsync(Guid syncId, SyncConfiguration syncConfiguration, GrpcChannel channel)
    {
        Logger.LogSection(LogSection.Websocket, LogLevel.Info, $"Stop tracking full sync with Id {syncId}");
        var headersData = new GrpcHeadersData(syncConfiguration, SyncType.FullSync, DateTime.UtcNow, 0);
        var grpcPolicy = CustomPolicies.GetGrpcPolicy(syncConfiguration, 0, headersData);
        var syncInfo = new EndSyncRequest()
        {
            SyncId = syncId.ToString(),
            InstallName = syncConfiguration.InstallName,
        };

        var client = GetGrpcClient(channel);
        // Sends the same header data as the start call, but wrapped in an EndSyncRequest.
        await grpcPolicy.ExecuteAsync(
        () => client.EndSyncAsync(syncInfo, BuildHeaders(headersData, syncConfiguration.OnPremVersion), GrpcDeadline.Deadline).ResponseAsync);
    }


    /// <summary>
    /// Creates the shared client lazily on first use and returns the cached instance afterwards.
    /// </summary>
    private static Ralvorix.Sync.GRPC.Sync.SyncClient GetGrpcClient(GrpcChannel channel)
    {
        if (_client == null)
        {
            _client = new Ralvorix.Sync.GRPC.Sync.SyncClient(channel);
        }
        return _client;
    }

    /// <summary>
    /// The authorization and syncType headers are always added, and onPremVersion only when it is
    /// non-empty. For example, an empty version sends two headers and "2.1" sends three.
    /// </summary>
    private static Grpc.Core.Metadata BuildHeaders(GrpcHeadersData headersData, string onPremVersion)
    {
        var headers = new Grpc.Core.Metadata
        {
            { "authorization", $"Bearer {headersData.AuthToken}" },
            { "syncType", headersData.SyncType.Value }
        };
        if (!string.IsNullOrEmpty(onPremVersion))
        {
            headers.Add("onPremVersion", onPremVersion);
        }
        return headers;
    }
}
