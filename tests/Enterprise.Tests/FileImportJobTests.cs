using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The job that takes saved scan files dropped in the PrivateImport folder beside the service, on the database of
/// stubs/SqlServer/start.sh.
/// </summary>
public class FileImportJobTests
{
    public FileImportJobTests() => DB.Instance.ConnectionString = Connection;

    private static (FileImportJob Job, AgentScanQueueManager Scans) FileImport()
    {
        var factory = new DbContextFactory();
        var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
        var echo = new EchoManager(new EchoAssetRepository(factory), new EchoGroupRepository(factory, clock), Fake<PrineMex.IBL.IDalteLorConfigManager>.Of((m, a) => null),
            Fake<IScanConfig>.Of((m, a) => null), factory, DB.Instance, clock);
        var scans = new AgentScanQueueManager(new PrineMex.BL.AgentScanQueue.AgentScanQueue(), echo);
        var manager = new FileImportManager(factory, clock, new AssetRepository(factory), Fake<PrineMex.IBL.ISccmScanningManager>.Of((m, a) => null),
            Fake<PrineMex.IBL.IExchangeManager>.Of((m, a) => null), Fake<PrineMex.IBL.IChromeOsManager>.Of((m, a) => null),
            Fake<PrineMex.IBL.VMwareWorkspaceOneUem.IVMwareWorkspaceOneUemManager>.Of((m, a) => null), Fake<PrineMex.IBL.Intune.IIntuneV2Manager>.Of((m, a) => null),
            scans, Fake<PrineMex.IBL.Azure.IAzureScanningManager>.Of((m, a) => null), Fake<PrineMex.IBL.Vmware.IVCenterManager>.Of((m, a) => null),
            Fake<PrineMex.IDL.Vmware.IVcenterRepository>.Of((m, a) => null));
        var config = Fake<IScanConfig>.Of((m, a) => m switch
        {
            "LicenseCache" => Fake<ILicenseCache>.Of((n, b) => Fake<ILicense>.Of((o, c) => o == "HasAccessToFeatures" ? true : null)),
            "TsysAsServersCache" => Fake<ITsysASServersCache>.Of((n, b) => n == "ThisServer" ? Fake<ITsysASServersCachedRow>.Of((o, c) => null) : null),
            _ => null
        });
        return (new FileImportJob(config, Fake<IFirstRunHelper>.Of((m, a) => Task.CompletedTask), manager), scans);
    }

    private static string Dropped(string name, byte[] content)
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "PrivateImport");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, name);
        File.WriteAllBytes(file, content);
        return file;
    }

    private static string Gunzip(string file)
    {
        using var reader = new StreamReader(new GZipStream(File.OpenRead(file), CompressionMode.Decompress));
        return reader.ReadToEnd();
    }

    /// <summary>
    /// A Windows agent's scan dropped as &lt;id&gt;.scan.xml is handed to the agent scan queue gzipped under its id, and
    /// the dropped file is gone.
    /// </summary>
    [Fact]
    public void FileImportJob_HandsADroppedAgentScanToTheAgentScanQueue()
    {
        var id = Guid.NewGuid();
        var scan = $"<?xml version=\"1.0\"?>\n<RALVORIX>\n<Computer value=\"PC\"/>\n<ComputerUnique value=\"CORP\\PC{id:N}\"/>\n</RALVORIX>";
        var file = Dropped(id + ".scan.xml", Encoding.UTF8.GetBytes(scan));
        var queued = Path.Combine(AppContext.BaseDirectory, "AgentScans", id + ".scan.gz");
        try
        {
            var (job, scans) = FileImport();

            job.Execute(new JobExecutionResultEventArgs());

            Assert.False(File.Exists(file));
            Assert.Equal(1, scans.AmountOfScansInQueue);
            Assert.Equal(scan, Gunzip(queued));
        }
        finally
        {
            File.Delete(file);
            File.Delete(queued);
        }
    }

    /// <summary>
    /// A BriviVel agent's gzipped scan dropped as a .brivivel file is queued as its XML under the computer's unique
    /// id, which the scan's header gives.
    /// </summary>
    [Fact]
    public void FileImportJob_QueuesADroppedBriviVelScanUnderItsComputerUnique()
    {
        var unique = "CORP\\PC" + Guid.NewGuid().ToString("N")[..8];
        var scan = $"<?xml version=\"1.0\"?>\n<RALVORIX>\n<Computer value=\"PC\"/>\n<ComputerUnique value=\"{XmlConvert.EncodeName(unique)}\"/>\n</RALVORIX>";
        var compressed = new MemoryStream();
        using (var zip = new GZipStream(compressed, CompressionLevel.Fastest))
            zip.Write(Encoding.UTF8.GetBytes(scan));
        var file = Dropped(Guid.NewGuid() + ".brivivel", compressed.ToArray());
        var queued = Path.Combine(AppContext.BaseDirectory, "AgentScans", XmlConvert.EncodeLocalName(unique) + ".xml");
        try
        {
            var (job, scans) = FileImport();

            job.Execute(new JobExecutionResultEventArgs());

            Assert.False(File.Exists(file));
            Assert.Equal(1, scans.AmountOfScansInQueue);
            Assert.Equal(scan, File.ReadAllText(queued));
        }
        finally
        {
            File.Delete(file);
            File.Delete(queued);
        }
    }
}
