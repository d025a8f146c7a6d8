using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Queue;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Jobs;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The jobs that take pushed and dropped scans into the inventory, on the database of stubs/SqlServer/start.sh.
/// </summary>
public class ImportJobTests
{
    public ImportJobTests() => DB.Instance.ConnectionString = Connection;

    private static (PushScanning Push, AgentScanQueueManager Scans, ComputerWaitQueue Waiting) PushScanning()
    {
        var factory = new DbContextFactory();
        var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
        var echo = new EchoManager(new EchoAssetRepository(factory), new EchoGroupRepository(factory, clock), Fake<PrineMex.IBL.IDalteLorConfigManager>.Of((m, a) => null),
            Fake<IScanConfig>.Of((m, a) => null), factory, DB.Instance, clock);
        var scans = new AgentScanQueueManager(new PrineMex.BL.AgentScanQueue.AgentScanQueue(), echo);
        var waiting = new ComputerWaitQueue();
        return (new PushScanning(scans, echo, new LsFallBackListManager(), waiting, DB.Instance, factory, clock), scans, waiting);
    }

    private static byte[] WindowsScan(string unique, string fallback) => Gzip(
        $"<?xml version=\"1.0\"?>\n<RALVORIX>\n<Computer value=\"PC{unique}\"/>\n<Domain value=\"CORP\"/>\n<OScode value=\"10.0.19045\"/>\n" +
        $"<Manufacturer value=\"Acme\"/>\n<AssetType value=\"Windows\"/>\n<DalteLorVersion value=\"1.2\"/>\n<ComputerUnique value=\"{unique}\"/>\n" +
        $"<LastknownIP value=\"10.1.2.3\"/>\n<Fallback value=\"{fallback}\"/>\n<Details>\n</Details>\n</RALVORIX>");

    private static byte[] Gzip(string text)
    {
        var compressed = new MemoryStream();
        using (var zip = new GZipStream(compressed, CompressionLevel.Fastest))
            zip.Write(Encoding.UTF8.GetBytes(text));
        return compressed.ToArray();
    }

    /// <summary>
    /// A Windows agent's scan that the Echo handler queued is taken off the agent scan queue by the push scanning
    /// job: the computer becomes a tblAssets row (with its make in tblAssetCustom) and the scan file is gone.
    /// </summary>
    [Fact]
    public void PushScanningJob_TakesAnAgentScanOffTheQueue_AndWritesItsAsset()
    {
        var unique = "CORP\\PC" + Guid.NewGuid().ToString("N")[..8];
        var (push, scans, _) = PushScanning();
        var agent = Guid.NewGuid();
        try
        {
            scans.HandleNewDalteLorScanFile(WindowsScan(unique, "0"), agent, DalteLorScanSource.Manual, new DateTime(2026, 3, 4, 5, 6, 7));
            Assert.Equal(1, scans.AmountOfScansInQueue);

            new PushScanningJob(push).Execute(new JobExecutionResultEventArgs());

            Assert.Equal(0, scans.AmountOfScansInQueue);
            Assert.Equal("10.0.19045", Scalar("SELECT OScode FROM tblAssets WHERE AssetUnique = @u", ("@u", unique)));
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), Scalar("SELECT LastDalteLor FROM tblAssets WHERE AssetUnique = @u", ("@u", unique)));
            Assert.Equal("Acme", Scalar("SELECT c.Manufacturer FROM tblAssetCustom c JOIN tblAssets a ON a.AssetID = c.AssetID WHERE a.AssetUnique = @u", ("@u", unique)));
            Assert.False(File.Exists(Path.Combine(AppContext.BaseDirectory, "AgentScans", agent + ".scan.gz")));
        }
        finally
        {
            Execute("DELETE FROM tblAssetCustom WHERE AssetID IN (SELECT AssetID FROM tblAssets WHERE AssetUnique = @u)", ("@u", unique));
            Execute("DELETE FROM tblAssets WHERE AssetUnique = @u", ("@u", unique));
        }
    }

    /// <summary>
    /// A logon script's scan file left in the LsFallBack folder is taken onto the fallback list by its job and stored as
    /// its computer's asset by the fallback job.
    /// </summary>
    [Fact]
    public void GetScanFallBackFileJob_TakesADroppedScanFile_AndTheFallbackJobStoresItsAsset()
    {
        var unique = "CORP\\PC" + Guid.NewGuid().ToString("N")[..8];
        var folder = Path.Combine(AppContext.BaseDirectory, "LsFallBack");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, Guid.NewGuid() + ".xml");
        File.WriteAllText(file, $"<?xml version=\"1.0\"?>\n<RALVORIX>\n<Computer value=\"PC\"/>\n<ComputerUnique value=\"{unique}\"/>\n<LastknownIP value=\"10.9.8.7\"/>\n</RALVORIX>");
        var (push, _, _) = PushScanning();
        try
        {
            new GetScanFallBackFileJob(push).Execute(new JobExecutionResultEventArgs());
            Assert.False(File.Exists(file));
            new LsFallBackJob(push).Execute(new JobExecutionResultEventArgs());

            Assert.Equal("10.9.8.7", Scalar("SELECT IPAddress FROM tblAssets WHERE AssetUnique = @u", ("@u", unique)));
        }
        finally
        {
            File.Delete(file);
            Execute("DELETE FROM tblAssetCustom WHERE AssetID IN (SELECT AssetID FROM tblAssets WHERE AssetUnique = @u)", ("@u", unique));
            Execute("DELETE FROM tblAssets WHERE AssetUnique = @u", ("@u", unique));
        }
    }

    /// <summary>
    /// A scan marked as fallback is not stored: the fallback job queues its computer for the service's own scan.
    /// </summary>
    [Fact]
    public void LsFallBackJob_QueuesTheComputerOfAFallbackScanForTheServicesScan()
    {
        var unique = "CORP\\PC" + Guid.NewGuid().ToString("N")[..8];
        var (push, scans, waiting) = PushScanning();
        scans.HandleNewDalteLorScanFile(WindowsScan(unique, "1"), Guid.NewGuid(), DalteLorScanSource.Manual, DateTime.Now);

        new PushScanningJob(push).Execute(new JobExecutionResultEventArgs());
        Assert.Null(Scalar("SELECT AssetID FROM tblAssets WHERE AssetUnique = @u", ("@u", unique)));
        new LsFallBackJob(push).Execute(new JobExecutionResultEventArgs());

        Assert.True(waiting.AlreadyInQueue(ScanMethod.LsFallBack, unique));
    }
}
