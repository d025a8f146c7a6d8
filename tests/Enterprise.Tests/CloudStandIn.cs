using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Grpc.Net.Client;

namespace Enterprise.Tests;

/// <summary>stubs/Cloud's Cloud.dll (copied beside the tests by the project reference) on a free port, as the README starts it.</summary>
internal sealed class CloudStandIn : IDisposable
{
    private readonly Process _process;
    private readonly string _address;
    private readonly HttpClientHandler _handler = new() { ServerCertificateCustomValidationCallback = (_, _, _, _) => true };

    public CloudStandIn()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _address = "https://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _process = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Cloud.dll")}\" --Port {new Uri(_address).Port}")
            { RedirectStandardOutput = true, RedirectStandardError = true });
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        for (var until = DateTime.UtcNow.AddSeconds(60); ; Thread.Sleep(250))
        {
            try { Get("pending"); return; }
            catch (HttpRequestException) when (DateTime.UtcNow < until && !_process.HasExited) { }
        }
    }

    public GrpcChannel Channel() => GrpcChannel.ForAddress(_address, new GrpcChannelOptions { HttpHandler = _handler, DisposeHttpClient = false });

    /// <summary>What the stand-in kept, as its JSON pages show it (e.g. "received?service=Asset", "syncs").</summary>
    public JsonElement Get(string path)
    {
        using var client = new HttpClient(_handler, false);
        return JsonDocument.Parse(client.GetStringAsync(_address + "/" + path).GetAwaiter().GetResult()).RootElement.Clone();
    }

    /// <summary>Posts JSON to the stand-in (e.g. "edge/commands", "oauth/token") and gives its JSON answer.</summary>
    public JsonElement Post(string path, string json)
    {
        using var client = new HttpClient(_handler, false);
        using var response = client.PostAsync(_address + "/" + path, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
        response.EnsureSuccessStatusCode();
        return JsonDocument.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult()).RootElement.Clone();
    }

    public void Dispose()
    {
        _process.Kill();
        _process.WaitForExit();
        _process.Dispose();
        _handler.Dispose();
    }
}
