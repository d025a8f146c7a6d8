// Stand-in for the vendor's cloud (not the real service): the gRPC services the Syncer calls, answering from CloudStore.
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.InstallationData.GRPC;
using Ralvorix.ServiceStatusAPI.GRPC;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Sync.GRPC;
using AssetCommon = Ralvorix.AssetCommon.GRPC;
using Configuration = Ralvorix.Configuration.GRPC;

namespace Cloud;

public class SyncService(CloudStore store) : Sync.SyncBase
{
    public override Task<StartSyncResponse> StartSync(StartSyncRequest request, ServerCallContext context)
    {
        var count = store.StartSync(request.SyncId, request.InstallName);
        return Task.FromResult(new StartSyncResponse { Message = $"sync {request.SyncId} started ({count} syncs)" });
    }

    public override Task<EndSyncResponse> EndSync(EndSyncRequest request, ServerCallContext context)
    {
        if (!store.EndSync(request.SyncId))
            throw new RpcException(new Status(StatusCode.NotFound, $"sync {request.SyncId} was not started"));
        return Task.FromResult(new EndSyncResponse { Message = $"sync {request.SyncId} ended" });
    }

    public override Task<LogErrorResponse> LogError(LogErrorRequest request, ServerCallContext context)
    {
        var count = store.LogError(request.Process, request.LogLevel, request.Message);
        return Task.FromResult(new LogErrorResponse { Message = $"{count} errors logged" });
    }

    public override Task<PendingChangesResponse> PendingChanges(PendingChangesRequest request, ServerCallContext context)
    {
        var previous = store.SetPendingChanges(request.TotalChanges);
        return Task.FromResult(new PendingChangesResponse { Message = $"{request.TotalChanges} pending changes (was {previous})" });
    }
}

public class AssetService(CloudStore store) : SyncAsset.SyncAssetBase
{
    public override Task<EntityResponse> SendOne(EntityRequest request, ServerCallContext context)
    {
        store.AddEntity("Asset", request.EntityName, request.Headers, request);
        return Task.FromResult(new EntityResponse { Message = request.Headers?.EntityKey ?? request.EntityName });
    }

    public override async Task<EntityResponse> SendStream(IAsyncStreamReader<EntityRequest> requestStream, ServerCallContext context)
    {
        var count = 0;
        await foreach (var request in requestStream.ReadAllAsync())
        {
            store.AddEntity("Asset", request.EntityName, request.Headers, request);
            count++;
        }
        return new EntityResponse { Message = $"{count} received" };
    }
}

public class AsServerService(CloudStore store) : SyncAsServerService.SyncAsServerServiceBase
{
    public override Task<SyncAsServerServiceSendOneResponse> SendOne(SyncAsServerServiceSendOneRequest request, ServerCallContext context)
    {
        store.AddEntity("AsServer", request.EntityName, request.Headers, request);
        return Task.FromResult(new SyncAsServerServiceSendOneResponse { Message = request.Headers?.EntityKey ?? request.EntityName });
    }

    public override async Task<SyncAsServerServiceSendOneResponse> SendStream(IAsyncStreamReader<SyncAsServerServiceSendOneRequest> requestStream, ServerCallContext context)
    {
        var count = 0;
        await foreach (var request in requestStream.ReadAllAsync())
        {
            store.AddEntity("AsServer", request.EntityName, request.Headers, request);
            count++;
        }
        return new SyncAsServerServiceSendOneResponse { Message = $"{count} received" };
    }
}

public class ScanningService(CloudStore store) : SyncScanningService.SyncScanningServiceBase
{
    public override Task<SyncScanningServiceSendOneResponse> SendOne(SyncScanningServiceSendOneRequest request, ServerCallContext context)
    {
        store.AddEntity("Scanning", request.EntityCase.ToString(), request.Headers, request);
        return Task.FromResult(new SyncScanningServiceSendOneResponse { Message = request.Headers?.EntityKey ?? request.EntityCase.ToString() });
    }

    public override async Task<SyncScanningServiceSendOneResponse> SendStream(IAsyncStreamReader<SyncScanningServiceSendOneRequest> requestStream, ServerCallContext context)
    {
        var count = 0;
        await foreach (var request in requestStream.ReadAllAsync())
        {
            store.AddEntity("Scanning", request.EntityCase.ToString(), request.Headers, request);
            count++;
        }
        return new SyncScanningServiceSendOneResponse { Message = $"{count} received" };
    }
}

public class AssetCommonService(CloudStore store) : AssetCommon.SyncAssetCommon.SyncAssetCommonBase
{
    public override Task<AssetCommon.SendOneResponse> SendOne(AssetCommon.SendOneRequest request, ServerCallContext context)
    {
        store.AddEntity("AssetCommon", request.EntityName, request.Headers, request);
        return Task.FromResult(new AssetCommon.SendOneResponse { Message = request.Headers?.EntityKey ?? request.EntityName });
    }

    public override async Task<AssetCommon.SendOneResponse> SendStream(IAsyncStreamReader<AssetCommon.SendOneRequest> requestStream, ServerCallContext context)
    {
        var count = 0;
        await foreach (var request in requestStream.ReadAllAsync())
        {
            store.AddEntity("AssetCommon", request.EntityName, request.Headers, request);
            count++;
        }
        return new AssetCommon.SendOneResponse { Message = $"{count} received" };
    }
}

public class ConfigurationService(CloudStore store) : Configuration.SyncConfiguration.SyncConfigurationBase
{
    public override Task<Configuration.Response> SendOne(Configuration.Request request, ServerCallContext context)
    {
        store.AddEntity("Configuration", request.EntityName, request.Headers, request);
        return Task.FromResult(new Configuration.Response { Message = request.Headers?.EntityKey ?? request.EntityName });
    }

    public override async Task<Configuration.Response> SendStream(IAsyncStreamReader<Configuration.Request> requestStream, ServerCallContext context)
    {
        var count = 0;
        await foreach (var request in requestStream.ReadAllAsync())
        {
            store.AddEntity("Configuration", request.EntityName, request.Headers, request);
            count++;
        }
        return new Configuration.Response { Message = $"{count} received" };
    }
}

public class InstallationDataStatusService(CloudStore store) : InstallationDataService.InstallationDataServiceBase
{
    public override Task<SendInstallationDataResponse> SendInstallationData(SendInstallationDataRequest request, ServerCallContext context)
    {
        store.AddStatus("InstallationData", request.Message?.InstallationMessageType.ToString(), request.Message);
        return Task.FromResult(new SendInstallationDataResponse { Message = $"{request.Message?.ScanServersData.Count ?? 0} scan servers, {request.Message?.TotalScannedAssets ?? 0} assets" });
    }
}

public class ScanningQueueStatusService(CloudStore store) : ScanningStatus.ScanningStatusBase
{
    public override Task<SendQueueInfoResponse> SendQueueInfo(SendQueueInfoRequest request, ServerCallContext context)
    {
        store.AddStatus("ScanningQueue", request.InstallKey, request.Message);
        return Task.FromResult(new SendQueueInfoResponse { Message = $"{request.Message?.Data.Count ?? 0} queue entries" });
    }
}
