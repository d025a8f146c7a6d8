/*
 * Builds and caches one gRPC channel to an edge endpoint, and rebuilds it whenever the target URL
 * or the proxy settings change. Each GetChannel call reads the current proxy settings and target
 * URL and compares their combined hash with the one stored for the cached channel. On a mismatch
 * it shuts down the old channel and creates a new channel and health client. A single background
 * loop, started when the first channel is built, checks health every ten minutes through whichever
 * health client is current, until Dispose cancels the shared token.
 */
namespace PrineMex.LECServiceAgent.BL.Factories;

using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Net.Client;
using global::Ralvorix.Health.GRPC;
using global::PrineMex.BL;
using global::PrineMex.BL.Proxy;
using global::PrineMex.LECServiceAgent.Extensions;
using global::PrineMex.LECServiceAgent.Interfaces.IBL;
using global::PrineMex.Logging;
using global::PrineMex.Utilities.HttpClient;

public sealed class GrpcChannelFactory : IGrpcChannelFactory, IDisposable
{
    private readonly IScanConfig scanConfig;
    private readonly CancellationTokenSource cancellationTokenSource = new();
    private readonly IMultiregionManager multiregionManager;

    private GrpcChannel? channel;
    /// <summary>
    /// Hash of the URL and proxy settings that the current channel was built with; a differing hash
    /// on a later call triggers a rebuild.
    /// </summary>
    private int channelProxySettingsHashCode;
    private Task? monitorTask;
    private Health.HealthClient? healthClient;

    public GrpcChannelFactory(IScanConfig scanConfig, IMultiregionManager multiregionManager)
    {
        this.scanConfig = scanConfig;
        this.multiregionManager = multiregionManager;
    }

    public GrpcChannel GetChannel(string? url = null)
    {
        // Proxy settings are read again on every call, so a change in server configuration is
        // picked up the next time the channel is requested.
        var proxySettings = ProxyHelper.GetProxySettings(this.scanConfig.TsysAsServersCache.ThisServer, this.scanConfig.CredentialEncryption);
        var targetUrl = url ?? this.multiregionManager.GetConfig().EdgeGrpcUrl;

        this.SetProxySettingsAndTargetUrlOnHandler(targetUrl, proxySettings);
        // Not null here, because the call above either keeps an existing channel or assigns a new
        // one.
        return this.channel!;
    }

    private int GetProxySettingsHashCode(string? url, ClientProxySettings? proxySettings)
    {
        // A null URL or null settings contributes 1 to the XOR, so with both null the result is 1
        // ^ 1 = 0.
        return (url?.GetHashCode() ?? 1) ^ (proxySettings?.GetHashCode() ?? 1);
    }

    private void SetProxySettingsAndTargetUrlOnHandler(string url, ClientProxySettings? proxySettings)
    {
        var newProxyChannelSettingsHashCode = this.GetProxySettingsHashCode(url, proxySettings);
        // A channel is built on the first call, or when the URL or proxy hash differs from the one
        // recorded for the current channel.
        if (this.channel == null || newProxyChannelSettingsHashCode != this.channelProxySettingsHashCode)
        {
            var handler = this.CreateHttpClientHandler();
            this.channelProxySettingsHashCode = newProxyChannelSettingsHashCode;

            if (proxySettings != null)
            {
                handler.Proxy = proxySettings.GenerateWebProxy();
            }

            var channelOptions = new GrpcChannelOptions
            {
                HttpHandler = handler,
            };

            // The old channel is shut down synchronously and set to null before it is replaced.
            this.DisposeAsync().GetAwaiter().GetResult();
            this.channel = GrpcChannel.ForAddress("https://" + url, channelOptions);
            // The health client is recreated so that the monitor loop, which reads this field on
            // each pass, checks the new channel.
            this.healthClient = new Health.HealthClient(this.channel);

            this.EnsureOneMonitorTaskIsRunning();
        }
    }

    private HttpClientHandler CreateHttpClientHandler()
    {
        var handler = new HttpClientHandler();

        // When the setting is on, the handler is returned with no certificates added.
        if (LecSettings.LecSkipCertificates)
        {
            return handler;
        }

        // Every certificate in the local machine Root store is added to the handler's client
        // certificates.
        var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
        store.Open(OpenFlags.ReadOnly);
        foreach (var cert in store.Certificates)
        {
            handler.ClientCertificates.Add(cert);
        }

        return handler;
    }

    private void EnsureOneMonitorTaskIsRunning()
    {
        if (this.monitorTask != null)
        {
            return; // Only one background monitor should be running at any time.
        }

        // Later rebuilds do not start another task, because the existing loop picks up the
        // replaced health client.
        this.monitorTask = Task.Run(this.MonitorChannelAsync);
    }

    private async Task MonitorChannelAsync()
    {
        // 10 minutes
        var delay = TimeSpan.FromMinutes(10);

        while (!this.cancellationTokenSource.Token.IsCancellationRequested)
        {
            try
            {
                try
                {
                    // The first check runs immediately, and later checks run after each delay.
                    await this.CheckHealthAsync();
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged at information level and the loop continues.
                    LoggerExtensions.Log($"Could not send heartbeat: {ex.Message}", ex, LogLevel.INFORMATION, LogSection.SERVICE_CONNECTION, false);
                }
            }
            finally
            {
                // The delay sits in finally so that every pass waits, including one that failed;
                // once the token is cancelled the delay throws, which ends the task.
                await Task.Delay(delay, this.cancellationTokenSource.Token);
            }
        }
    }

    private async Task CheckHealthAsync()
    {
        var result = await this.healthClient!.CheckAsync(new HealthCheckRequest(), cancellationToken: this.cancellationTokenSource.Token);
        this.LogInformation($"GrpcChannel Status = {result.Status}");
    }

    /// <summary>
    /// Only shuts down and clears the channel; the monitor loop and token source are left running.
    /// </summary>
    private async Task DisposeAsync()
    {
        if (this.channel is not null)
        {
            await this.channel.ShutdownAsync();
        }

        this.channel = null;
    }

    public void Dispose()
    {
        // Cancelling first stops the monitor's pending delay or health call before the channel is
        // disposed.
        this.cancellationTokenSource.Cancel();
        this.cancellationTokenSource.Dispose();
        this.channel?.Dispose();
    }
}
