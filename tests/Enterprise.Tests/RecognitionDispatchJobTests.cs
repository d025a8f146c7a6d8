using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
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
    private static readonly Lazy<RecognitionService> Service = new(() => new RecognitionService());

    public RecognitionDispatchJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// A queued device's fingerprint goes to the recognition service; its answer is stored as the device's
    /// recognition and the device leaves the queue.
    /// </summary>
    [Fact]
    public void RecognitionDispatchJob_SendsAQueuedDevicesFingerprint_AndStoresTheAnswer()
    {
        var service = Service.Value;
        var mac = "02:" + string.Join(":", Guid.NewGuid().ToByteArray()[..5].Select(b => b.ToString("X2")));
        Execute("INSERT INTO Recognition.DeviceFingerPrint (MacAddress, Protocol, MessageType, Data, IsDirty, LastChanged) VALUES (@mac, 8192, 1, @data, 1, @now)",
            ("@mac", mac), ("@data", "{\"HostName\":\"pc7\"}"), ("@now", DateTime.Now));
        Execute("INSERT INTO SystemRecognitionQueue (MacAddress, Priority, DateAdded) VALUES (@mac, 1, @now)", ("@mac", mac), ("@now", DateTime.Now));
        Execute("INSERT INTO PrineMex.recognitionConfiguration (Environment, Token, LastChanged, HasInternetAccess, LastInternetAccessCheck) VALUES (2, 'test-token', @now, 1, @now)", ("@now", DateTime.Now));
        try
        {
            Dispatcher().Execute(new JobExecutionResultEventArgs());

            var request = service.Requests.Single(body => body.Contains(mac));
            Assert.Contains("pc7", request);
            Assert.Equal("Acme", Scalar("SELECT Brand FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac)));
            Assert.Equal("Printer", Scalar("SELECT Type FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SystemRecognitionQueue WHERE MacAddress = @mac", ("@mac", mac))));
            Assert.False((bool)Scalar("SELECT IsDirty FROM Recognition.DeviceFingerPrint WHERE MacAddress = @mac", ("@mac", mac)));
        }
        finally
        {
            Execute("DELETE FROM recognition.DEVICE_RECOGNITION WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM SystemRecognitionQueue WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM Recognition.DeviceFingerPrint WHERE MacAddress = @mac", ("@mac", mac));
            Execute("DELETE FROM PrineMex.recognitionConfiguration WHERE Token = 'test-token'");
        }
    }

    /// <summary>The dispatch job with the DL's repositories and the BL's and SA's recognition classes, as the service's container joins them.</summary>
    private static RecognitionDispatchJob Dispatcher()
    {
        var container = new Container();
        container.Options.ResolveUnregisteredConcreteTypes = true;
        var repositories = typeof(DeviceFingerPrintRepository).Assembly.GetExportedTypes()
            .Where(type => type.IsClass && !type.IsAbstract && type.Namespace?.StartsWith("PrineMex.DL.Repositories") == true)
            .SelectMany(type => type.GetInterfaces().Where(service => !service.IsGenericType && service.Namespace?.StartsWith("PrineMex.IDL") == true), (type, service) => (type, service))
            .GroupBy(pair => pair.service).Where(group => group.Count() == 1).Select(group => group.Single());
        foreach (var (type, service) in repositories)
            container.Register(service, type);
        var server = Fake<ITsysASServersCachedRow>.Of((m, a) => m == "EnableAssetRecognition" ? true : null);
        var servers = Fake<ITsysASServersCache>.Of((m, a) => m == "ThisServer" ? server : null);
        container.RegisterInstance(Fake<IScanConfig>.Of((m, a) => m == "TsysAsServersCache" ? servers : null));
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
        return container.GetInstance<RecognitionDispatchJob>();
    }

    /// <summary>
    /// The recognition service's place in this test: a local listener at the appSettings' RecognitionApiUrl that
    /// answers each device it is sent as a printer of brand Acme, and keeps the requests.
    /// </summary>
    private sealed class RecognitionService
    {
        private readonly HttpListener listener = new();
        public readonly List<string> Requests = new();

        public RecognitionService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var url = $"http://127.0.0.1:{port}/recognition/";
            listener.Prefixes.Add(url);
            listener.Start();
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("RecognitionApiUrl");
            config.AppSettings.Settings.Add("RecognitionApiUrl", url);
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
                var macs = Newtonsoft.Json.Linq.JObject.Parse(body)["devices"]?.Select(device => (string)device["mac"]) ?? Enumerable.Empty<string>();
                var answer = "{\"devices\":[" + string.Join(",", macs.Select(mac =>
                    "{\"mac\":\"" + mac + "\",\"device-id\":\"" + Guid.NewGuid() + "\",\"recognition\":{\"brand\":\"Acme\",\"model\":\"LaserJet 9\",\"type\":\"Printer\",\"type-name\":\"Printer\"}}")) + "]}";
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        }
    }
}
