using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.Roundtrip.GRPC;

namespace PrineMex.Roundtrip;

/// <summary>
/// Sends round-trip messages over the installation's gRPC channel, with the same headers as the status executor.
/// </summary>
public sealed class RoundtripJobExecutor : IRoundtripJobExecutor
{
    private readonly IRoundtripServiceIntegrationConfiguration _config;
    private readonly RoundtripProducer.RoundtripProducerClient _client;

    public RoundtripJobExecutor(IRoundtripServiceIntegrationConfiguration config, GrpcChannel grpcChannel)
    {
        if (grpcChannel == null) throw new ArgumentNullException(nameof(grpcChannel));
        _config = config;
        _client = new RoundtripProducer.RoundtripProducerClient(grpcChannel);
    }

    public Task SendRoundtripMessageAsync(RoundtripEntity entity) => SendRoundtripMessageAsync(new[] { entity });

    public async Task SendRoundtripMessageAsync(IEnumerable<RoundtripEntity> entities)
    {
        var request = new SendRoundtripRequest { InstallKey = _config.InstallKey ?? string.Empty, ClientKey = _config.ClientKey ?? string.Empty };
        request.Messages.AddRange(entities.Select(e => new RoundtripMessage
        {
            App = e.App ?? string.Empty,
            Target = e.Target ?? string.Empty,
            Path = e.Path ?? string.Empty,
            PushEntityJson = e.PushEntityJson ?? string.Empty,
            ApiOption = e.ApiOption,
            FinishedStatus = e.FinishedStatus,
            MetricsEntityJson = e.MetricsEntityJson ?? string.Empty
        }));
        if (request.Messages.Count == 0) return;

        var headers = new Metadata { { "authorization", _config.GrpcAuthenticationToken ?? string.Empty }, { "onPremVersion", _config.LSVersion ?? string.Empty }, { "origin", "IT" } };
        await _client.SendRoundtripAsync(request, headers, DateTime.UtcNow.AddMinutes(5));
    }

    public void Dispose()
    {
    }
}
