// Stand-in for the vendor's cloud gRPC edge (not the real service). Serves, on 127.0.0.1 over HTTPS, the calls of the
// Syncer (Sync, SyncAsset, SyncAsServerService, SyncScanningService, SyncAssetCommon, SyncConfiguration) and of Status (InstallationDataService,
// ScanningStatus); keeps what it receives and answers from it. The service dials "https://" + EdgeGrpcUrl: the
// certificate is self-signed, made at start, so the service runs with LecSkipCertificates.
// GET /received[?service=Asset|AsServer|Scanning|AssetCommon|Configuration|InstallationData|ScanningQueue], /syncs, /errors and /pending show
// what it holds. Edge.cs adds what the cloud-link agent (LEC) calls. Start: dotnet Cloud.dll [--Port 5443]
// [--EdgeCommands commands.json] [--ClientId id --ClientSecret secret] [--MinimumServiceVersion 1.0.0.0] [--HttpPort 5480]
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Cloud;
using Microsoft.AspNetCore.Server.Kestrel.Core;

var builder = WebApplication.CreateBuilder(args);
var port = builder.Configuration.GetValue("Port", 5443);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port, listen =>
{
    listen.Protocols = HttpProtocols.Http1AndHttp2;
    listen.UseHttps(SelfSignedCertificate());
}));
// The user sign-in (DeviceSignIn.cs) for the web console on Mono, which doesn't trust the self-signed certificate.
if (builder.Configuration.GetValue<int?>("HttpPort") is int httpPort)
    builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, httpPort));
builder.Services.AddGrpc();
builder.Services.AddSingleton<CloudStore>();
builder.Services.AddSingleton<EdgeStore>();
builder.Services.AddSingleton<InstallationState>();
builder.Services.AddSingleton<DeviceSignInStore>();

var app = builder.Build();
app.MapGrpcService<SyncService>();
app.MapGrpcService<AssetService>();
app.MapGrpcService<AsServerService>();
app.MapGrpcService<ScanningService>();
app.MapGrpcService<AssetCommonService>();
app.MapGrpcService<ConfigurationService>();
app.MapGrpcService<InstallationDataStatusService>();
app.MapGrpcService<ScanningQueueStatusService>();
app.MapEdge();
app.MapDeviceSignIn();
app.MapGet("/received", (CloudStore store, string service) =>
    store.Entities(service).Select(e => new { e.Service, e.EntityName, e.EntityKey, e.Action, e.SyncType, data = Convert.ToBase64String(e.Data) }));
app.MapGet("/syncs", (CloudStore store) => store.Syncs());
app.MapGet("/errors", (CloudStore store) => store.Errors());
app.MapGet("/pending", (CloudStore store) => store.PendingChanges);
app.Run();

static X509Certificate2 SelfSignedCertificate()
{
    using var key = RSA.Create(2048);
    var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddIpAddress(IPAddress.Loopback);
    request.CertificateExtensions.Add(names.Build());
    using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
    return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
}
