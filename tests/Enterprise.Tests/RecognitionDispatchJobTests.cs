using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.Configuration;
using PrineMex.BL.Jobs;
using PrineMex.BL.Recognition;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Recognition;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.IBL.QuickFixes;
using PrineMex.IBL.Recognition;
using PrineMex.ISA.Recognition;
using PrineMex.SA.Recognition;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using SimpleInjector;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The recognition dispatch on the database of stubs/SqlServer/start.sh, with the recognition service at a local
/// listener (appSettings RecognitionApiUrl).
/// </summary>
public class RecognitionDispatchJobTests
{
    /// <summary>The device catalog job runs only with the FingV3 toggle on (an AppContext switch, read once).</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void EnableFingV3() => AppContext.SetSwitch("Ralvorix.FeatureToggles.IsFingV3Enabled", true);

    private static readonly Lazy<RecognitionService> Service = new(() => new RecognitionService());

    public RecognitionDispatchJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// A queued device's fingerprint goes to the recognition service; its answer is stored as the device's
    /// recognition and the device leaves the queue.
    /// </summary>
    [Fact]
    public void RecognitionDispatchJob_SendsAQueuedDevicesFingerprint_AndStoresTheAnswer()
    {
        var mac = "02:" + string.Join(":", Guid.NewGuid().ToByteArray()[..5].Select(b => b.ToString("X2")));
        DispatchQueuedDevice(mac, token =>
        {
            var request = Service.Value.Requests.Single(body => body.Contains(mac));
            Assert.Contains("pc7", request);
            Assert.Equal("Acme", Scalar("SELECT Brand FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac)));
            Assert.Equal(((int)PrineMex.Utilities.BaseClasses.AssetTypes.Printer).ToString(), Scalar("SELECT Type FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SystemRecognitionQueue WHERE MacAddress = @mac", ("@mac", mac))));
            Assert.False((bool)Scalar("SELECT IsDirty FROM Recognition.DeviceFingerPrint WHERE MacAddress = @mac", ("@mac", mac)));
        });
    }

    /// <summary>
    /// A service that doesn't know the address it is sent to (404) counts as unreachable: the configuration is marked
    /// without internet access and nothing is stored for the device.
    /// </summary>
    [Fact]
    public void RecognitionDispatchJob_MarksTheConfigurationOffline_WhenTheServiceIsNotFound()
    {
        var mac = RecognitionService.NotFoundMac + string.Join(":", Guid.NewGuid().ToByteArray()[..4].Select(b => b.ToString("X2")));
        DispatchQueuedDevice(mac, token =>
        {
            Assert.Contains(Service.Value.Requests, body => body.Contains(mac));
            Assert.False((bool)Scalar("SELECT HasInternetAccess FROM PrineMex.recognitionConfiguration WHERE Token = @token", ("@token", token)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac))));
        });
    }

    /// <summary>
    /// The device catalog job asks the catalog service for a brand a recognition names and the catalog lacks, and stores it.
    /// </summary>
    [Fact]
    public void UpdateDeviceCatalogDataJob_FetchesAndStoresANewBrand()
    {
        var brandId = 900000000 + new Random().Next(99999999);
        var mac = "02:" + string.Join(":", Guid.NewGuid().ToByteArray()[..5].Select(b => b.ToString("X2")));
        _ = Service.Value;
        Execute("INSERT INTO recognition.DEVICE_RECOGNITION (MacAddress, RecognitionDate, Type, BrandId) VALUES (@mac, @now, '16', @brand)", ("@mac", mac), ("@now", DateTime.Now), ("@brand", brandId));
        var token = Token();
        Execute("INSERT INTO PrineMex.recognitionConfiguration (Environment, Token, LastChanged, HasInternetAccess, LastInternetAccessCheck) VALUES (4, @token, @now, 1, @now)", ("@token", token), ("@now", DateTime.Now));
        try
        {
            var license = Fake<ILicenseCache>.Of((m, a) => Fake<ILicense>.Of((n, b) => n == "HasAccessToFeatures" ? true : null));
            Container(Fake<IScanConfig>.Of((m, a) => m == "LicenseCache" ? license : null)).GetInstance<UpdateDeviceCatalogDataJob>().Execute(new JobExecutionResultEventArgs());

            Assert.Contains(Service.Value.Requests, body => body.Contains(brandId.ToString()));
            Assert.Equal($"Acme {brandId}", Scalar("SELECT Name FROM rec.tblRecognitionBrands WHERE Id = @id", ("@id", brandId)));
        }
        finally
        {
            Execute("DELETE FROM rec.tblRecognitionBrands WHERE Id = @id", ("@id", brandId));
            Execute("DELETE FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM PrineMex.recognitionConfiguration WHERE Token = @token", ("@token", token));
        }
    }

    /// <summary>
    /// A risk insight lookup adds the NVD ratings of the vulnerabilities it finds when appSettings IncludeNvdInformation
    /// is true, and leaves them out when the setting is unset.
    /// </summary>
    [Theory]
    [InlineData("true", "NETWORK")]
    [InlineData(null, null)]
    public async Task RiskInsightRequest_AddsTheNvdRatings_OnlyWhenIncludeNvdInformationIsTrue(string include, string attackVector)
    {
        _ = Service.Value;
        var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        config.AppSettings.Settings.Remove("IncludeNvdInformation");
        if (include != null)
            config.AppSettings.Settings.Add("IncludeNvdInformation", include);
        config.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("appSettings");

        var result = await Container(Fake<IScanConfig>.Of((m, a) => null)).GetInstance<IRecognitionApiCommunicator>().SendRiskInsightRequest(
            new PrineMex.Domain.Configuration.RecognitionConfiguration { Token = Token() }, new PrineMex.SA.Recognition.Dtos.RiskInsight.RiskInsightOSInformation(), new List<string> { "cpe:/a:acme:mail:1" });

        Assert.Equal(attackVector, result.DetectedRiskInsightMatch.DetectedRiskInsightMatchAsset.Vulnerabilities["CVE-2024-0001"].AttackVector);
    }

    /// <summary>The service's token for this installation (a JWT the configuration manager reads the expiry of).</summary>
    private static string Token() => new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler().WriteToken(
        new System.IdentityModel.Tokens.Jwt.JwtSecurityToken(issuer: "recognition-test", expires: DateTime.UtcNow.AddHours(1)));

    /// <summary>
    /// Queues a device with a NetBIOS fingerprint, gives recognition a configuration (a token of the service's) and runs
    /// the dispatch job once; then checks, and removes the rows.
    /// </summary>
    private static void DispatchQueuedDevice(string mac, Action<string> check)
    {
        _ = Service.Value;
        Execute("INSERT INTO Recognition.DeviceFingerPrint (MacAddress, Protocol, MessageType, Data, IsDirty, LastChanged) VALUES (@mac, 8192, 1, @data, 1, @now)",
            ("@mac", mac), ("@data", "{\"HostName\":\"pc7\"}"), ("@now", DateTime.Now));
        Execute("INSERT INTO SystemRecognitionQueue (MacAddress, Priority, DateAdded) VALUES (@mac, 1, @now)", ("@mac", mac), ("@now", DateTime.Now));
        var token = Token();
        Execute("INSERT INTO PrineMex.recognitionConfiguration (Environment, Token, LastChanged, HasInternetAccess, LastInternetAccessCheck) VALUES (2, @token, @now, 1, @now)", ("@token", token), ("@now", DateTime.Now));
        try
        {
            var server = Fake<ITsysASServersCachedRow>.Of((m, a) => m == "EnableAssetRecognition" ? true : null);
            var servers = Fake<ITsysASServersCache>.Of((m, a) => m == "ThisServer" ? server : null);
            Container(Fake<IScanConfig>.Of((m, a) => m == "TsysAsServersCache" ? servers : null)).GetInstance<RecognitionDispatchJob>().Execute(new JobExecutionResultEventArgs());
            check(token);
        }
        finally
        {
            Execute("DELETE FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM SystemRecognitionQueue WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM Recognition.DeviceFingerPrint WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM PrineMex.recognitionConfiguration WHERE Token = @token", ("@token", token));
        }
    }

    /// <summary>The DL's repositories and the BL's and SA's recognition classes, as the service's container joins them.</summary>
    private static Container Container(IScanConfig scanConfig)
    {
        var container = new Container();
        container.Options.ResolveUnregisteredConcreteTypes = true;
        var repositories = typeof(DeviceFingerPrintRepository).Assembly.GetExportedTypes()
            .Where(type => type.IsClass && !type.IsAbstract && type.Namespace?.StartsWith("PrineMex.DL.Repositories") == true)
            .SelectMany(type => type.GetInterfaces().Where(service => !service.IsGenericType && service.Namespace?.StartsWith("PrineMex.IDL") == true), (type, service) => (type, service))
            .GroupBy(pair => pair.service).Where(group => group.Count() == 1).Select(group => group.Single());
        foreach (var (type, service) in repositories)
            container.Register(service, type);
        container.RegisterInstance(scanConfig);
        container.RegisterInstance<IDatabase>(DB.Instance);
        container.RegisterInstance<IDB>(DB.Instance);
        container.RegisterInstance(Fake<IDateTimeService>.Of((m, a) => DateTime.Now));
        container.Register<IDbContextFactory>(() => new DbContextFactory());
        container.RegisterInstance(Fake<IFirstRunHelper>.Of((m, a) => m == "WaitForFirstRun" ? Task.CompletedTask : null));
        container.RegisterInstance(Fake<IAssetRadarManager>.Of((m, a) => null));
        container.RegisterInstance(Fake<IAssetManager>.Of((m, a) => null));
        container.RegisterInstance(Fake<IScannedAssetRecognitionManager>.Of((m, a) => null));
        container.RegisterInstance(Fake<ICreateLicenseTokenManager>.Of((m, a) => null));
        container.Register<IRecognitionDataDispatcher, RecognitionDataDispatcher>();
        container.Register<IRecognitionManager, RecognitionManager>();
        container.Register<IRecognitionQueueManager, RecognitionQueueManager>();
        container.Register<IRecognitionResultApplier, RecognitionResultApplier>();
        container.Register<INegotiatedTermsManager, NegotiatedTermsManager>();
        container.Register<ISafePassiveFingerprintResolver, SafePassiveFingerprintResolver>();
        container.Register<IRecognitionConfigurationManager, RecognitionConfigurationManager>();
        container.Register<IQuickFixEngineeringManager, PrineMex.BL.QuickFixes.QuickFixEngineeringManager>();
        container.Register<IRecognitionApiCommunicator, RecognitionApiCommunicator>();
        container.Register<IAssetTypeMapper, AssetTypeMapper>();
        container.Register<IHttpClientFactory>(() => new HttpClientFactory(new PrineMex.BL.HTTP.ClientProxySettingsProvider()));
        container.Register<IJsonToFileSaver, JsonToFileSaver>();
        container.RegisterInstance(new RecognitionApiCommunicatorOptions("test") { TimeoutInSec = 10, MaxRetries = 1 });
        return container;
    }

    /// <summary>
    /// The recognition service's place in this test: a local listener at the appSettings' RecognitionApiUrl that
    /// answers each device it is sent as a printer of brand Acme (404 for the addresses of <see cref="NotFoundMac"/>), at
    /// CatalogApiUrl each brand id as the brand "Acme id", at RiskInsightApiUrl and RiskInsightNvdApiUrl one vulnerability and
    /// its NVD ratings, and keeps the requests.
    /// </summary>
    private sealed class RecognitionService
    {
        /// <summary>Devices whose MAC address starts so are answered 404.</summary>
        public const string NotFoundMac = "02:FF:";

        private readonly HttpListener listener = new();
        public readonly List<string> Requests = new();

        public RecognitionService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(url);
            listener.Start();
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (var (key, path) in new[] { ("RecognitionApiUrl", "recognition"), ("CatalogApiUrl", "catalog"), ("RiskInsightApiUrl", "riskinsight"), ("RiskInsightNvdApiUrl", "nvd?cves={0}") })
            {
                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, url + path);
            }
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                lock (Requests)
                    Requests.Add(body);
                if (context.Request.Url.AbsolutePath == "/riskinsight")
                {
                    // Each lookup finds CVE-2024-0001, caused by the CPE cpe:/a:acme:mail:1.
                    await Answer(context, "{\"DetectedRiskInsightMatch\":{\"DetectedRiskInsightMatchAsset\":{\"Vulnerabilities\":{\"CVE-2024-0001\":{\"CausedByCpes\":[[\"cpe:/a:acme:mail:1\"]]}}}}}");
                    continue;
                }
                if (context.Request.Url.AbsolutePath == "/nvd")
                {
                    await Answer(context, "{\"CVE-2024-0001\":{\"AttackComplexity\":\"LOW\",\"AttackVector\":\"NETWORK\"}}");
                    continue;
                }
                if (context.Request.Url.AbsolutePath == "/catalog")
                {
                    // Each brand asked for is "Acme <id>".
                    var brands = Newtonsoft.Json.Linq.JObject.Parse(body)["brands"]?.Select(id => (long)id) ?? Enumerable.Empty<long>();
                    await Answer(context, "{\"brands\":{" + string.Join(",", brands.Select(id => $"\"{id}\":{{\"id\":{id},\"name\":\"Acme {id}\"}}")) + "}}");
                    continue;
                }

                var macs = Newtonsoft.Json.Linq.JObject.Parse(body)["devices"]?.Select(device => (string)device["mac"]) ?? Enumerable.Empty<string>();
                var answer = "{\"devices\":[" + string.Join(",", macs.Select(mac =>
                    "{\"mac\":\"" + mac + "\",\"device-id\":\"" + Guid.NewGuid() + "\",\"recognition\":{\"brand\":\"Acme\",\"model\":\"LaserJet 9\",\"type\":\"Printer\",\"type-name\":\"Printer\"}}")) + "]}";
                if (body.Contains(NotFoundMac))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }

                await Answer(context, answer);
            }
        }

        private static async Task Answer(HttpListenerContext context, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }
}
