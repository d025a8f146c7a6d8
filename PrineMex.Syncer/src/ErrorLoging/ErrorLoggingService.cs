/*
 * Sends error reports to the sync server over gRPC. Each LogErrorToCloud overload funnels into
 * SendError, which builds a LogErrorRequest from the sync type, level and message. It attaches
 * auth and sync headers and runs the unary LogError call under the policy from CustomPolicies,
 * with the fixed gRPC deadline. Any failure that escapes the policy surfaces through the returned
 * task.
 */
using Grpc.Core;
using Grpc.Net.Client;
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Policies;
using Ralvorix.Sync.GRPC;
using Polly;

namespace PrineMex.Syncer.ErrorLoging;

internal class ErrorLoggingService : IErrorLoggingService
{
    private readonly SyncConfiguration _syncConfiguration;
    private readonly SyncType _syncType;
    private readonly GrpcChannel _channel;
    private readonly Ralvorix.Sync.GRPC.Sync.SyncClient _grpcClient;

    public ErrorLoggingService(SyncConfiguration syncConfiguration, SyncType syncType, GrpcChannel channel)
    {
        _syncConfiguration = syncConfiguration ?? throw new ArgumentNullException(nameof(syncConfiguration));
        _syncType = syncType ?? throw new ArgumentNullException(nameof(syncType));
        _channel = channel ?? throw new ArgumentNullException(nameof(channel));
        _grpcClient = new Ralvorix.Sync.GRPC.Sync.SyncClient(channel);
    }

    public Task LogErrorToCloud(LogLevel logLevel, string message)
    {
        return SendError(null, logLevel, message);
    }

    public Task LogErrorToCloud(Exception ex, LogLevel logLevel, string message)
    {
        return SendError(ex, logLevel, message);
    }

    public Task LogErrorToCloud(Exception ex, LogLevel logLevel)
    {
        // The exception's message becomes the report text, while the whole exception still goes
        // into StackTrace through SendError.
        return SendError(ex, logLevel, ex.Message);
    }

    private async Task SendError(Exception ex, LogLevel logLevel, string message)
    {
        ValidateParams(_syncConfiguration, _syncType, _channel);

        // StackTrace gets ex.ToString(), which carries the exception type, message and trace; with
        // no exception it is an empty string rather than null.
        var errorRequest = new LogErrorRequest
        {
            Process = _syncType.Value,
            LogLevel = logLevel.ToString(),
            Message = message,
            StackTrace = ex?.ToString() ?? string.Empty
        };

        // BuildHeaders and the call both run inside the lambda, so every execution the policy
        // makes sends a new request with its own fresh header set.
        await CustomPolicies.GetGrpcPolicy(_syncConfiguration)
                . ExecuteAsync(() => _grpcClient
                                        .LogErrorAsync(
                                            errorRequest,
                                            BuildHeaders(),
                                            GrpcDeadline.Deadline)
                                        .ResponseAsync);
    }

    private void ValidateParams(SyncConfiguration syncConfiguration, SyncType syncType, GrpcChannel channel)
    {
        if (syncConfiguration is null)
            throw new ArgumentNullException(nameof(syncConfiguration));

        if (syncType is null)
            throw new ArgumentNullException(nameof(syncType));

        if (channel is null)
            throw new ArgumentNullException(nameof(channel));
    }

    private Metadata BuildHeaders()
    {
        // The token is appended after the "Bearer " prefix as stored, and syncType repeats the
        // Process value sent in the request body.
        var headers = new Metadata
        {
            { "authorization", "Bearer " + _syncConfiguration.AuthToken },
            { "syncType", _syncType.Value }
        };

        // onPremVersion is added only when configured, so the server may receive either two or
        // three headers.
        if (!string.IsNullOrEmpty(_syncConfiguration.OnPremVersion))
        {
            headers.Add("onPremVersion", _syncConfiguration.OnPremVersion);
        }

        return headers;
    }
}
