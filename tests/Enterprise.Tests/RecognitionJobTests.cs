using System;
using System.Linq;
using PrineMex.BL;
using PrineMex.BL.Jobs;
using PrineMex.BL.Recognition;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Recognition;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The recognition jobs on the database of stubs/SqlServer/start.sh.
/// </summary>
public class RecognitionJobTests
{
    public RecognitionJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// With recognition on for this server, the fill-queue job queues an asset that has passive fingerprints and no
    /// recognition yet, and a fingerprinted device that was never recognized, both first in line (priority 1).
    /// </summary>
    [Fact]
    public void RecognitionFillQueueJob_QueuesNewFingerprintedAssetsAndDevices()
    {
        var assetId = 900000 + new Random().Next(99999);
        var mac = "02:" + string.Join(":", Guid.NewGuid().ToByteArray()[..5].Select(b => b.ToString("X2")));
        Execute("INSERT INTO AssetFingerPrint (AssetId, MacAddress, Protocol, MessageType, Data, IsDirty, LastChanged) VALUES (@id, NULL, 1, 1, 'x', 0, @now)", ("@id", assetId), ("@now", DateTime.Now));
        Execute("INSERT INTO Recognition.DeviceFingerPrint (MacAddress, Protocol, MessageType, Data, IsDirty, LastChanged) VALUES (@mac, 1, 1, 'x', 0, @now)", ("@mac", mac), ("@now", DateTime.Now));
        try
        {
            var factory = new DbContextFactory();
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.UtcNow);
            var server = Fake<ITsysASServersCachedRow>.Of((m, a) => m == "EnableAssetRecognition" ? true : null);
            var servers = Fake<ITsysASServersCache>.Of((m, a) => m == "ThisServer" ? server : null);
            var config = Fake<IScanConfig>.Of((m, a) => m == "TsysAsServersCache" ? servers : null);
            var queue = new RecognitionQueueManager(new SystemRecognitionQueueRepository(factory), clock, factory,
                new SafePassiveFingerprintResolver(new AssetMacAddressRepository(factory), config));
            var job = new RecognitionFillQueueJob(queue, config, new NegotiatedTermsManager(), Fake<IRecognitionConfigurationManager>.Of((m, a) => false), factory);

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(1, Scalar("SELECT Priority FROM SystemRecognitionQueue WHERE AssetId = @id", ("@id", assetId)));
            Assert.Equal(1, Scalar("SELECT Priority FROM SystemRecognitionQueue WHERE MacAddress = @mac", ("@mac", mac)));
        }
        finally
        {
            Execute("DELETE FROM SystemRecognitionQueue WHERE AssetId = @id OR MacAddress = @mac", ("@id", assetId), ("@mac", mac));
            Execute("DELETE FROM AssetFingerPrint WHERE AssetId = @id", ("@id", assetId));
            Execute("DELETE FROM Recognition.DeviceFingerPrint WHERE MacAddress = @mac", ("@mac", mac));
        }
    }

    /// <summary>
    /// A recognition prerequisites check requested for this server is run by its job: one reachable test endpoint
    /// is internet access, stored as Ok (1) on the server's row.
    /// </summary>
    [Fact]
    public void RecognitionPrerequisitesJob_RunsTheRequestedCheck_AndStoresItsResult()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N")[..8];
        Execute("INSERT INTO PrineMex.recognitionPrerequisites (ServerName, IsServiceUp, HasInternetAccess, HasValidRalvorixLicense, CheckStarted) VALUES (@s, 1, 0, 0, @now)", ("@s", server), ("@now", DateTime.Now));
        try
        {
            var factory = new DbContextFactory();
            var reachable = Fake<PrineMex.Utilities.HttpClient.IUrlChecker>.Of((m, a) => System.Threading.Tasks.Task.FromResult(true));
            var job = new RecognitionPrerequisitesJob(factory, new PrineMex.DL.Repositories.Configuration.RecognitionPrerequisitesRepository(factory),
                Fake<IScanConfig>.Of((m, a) => m == "ThisServer" ? server : null), reachable, Fake<IDateTimeService>.Of((m, a) => DateTime.UtcNow));

            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(1, Scalar("SELECT HasInternetAccess FROM PrineMex.recognitionPrerequisites WHERE ServerName = @s", ("@s", server)));
        }
        finally
        {
            Execute("DELETE FROM PrineMex.recognitionPrerequisites WHERE ServerName = @s", ("@s", server));
        }
    }

    /// <summary>
    /// An asset with two stored recognitions is looked up by id: the newer one is returned.
    /// </summary>
    [Fact]
    public void AssetRecognitionsByAssetIds_KeepTheNewestOfAnAssetsRecognitions()
    {
        var assetId = 900000 + new Random().Next(99999);
        Execute("INSERT INTO tblAssetsRecognition (AssetId, RecognitionDate, Type, Model) VALUES (@id, @old, 'x', 'old'), (@id, @new, 'x', 'new')",
            ("@id", assetId), ("@old", new DateTime(2026, 1, 1)), ("@new", new DateTime(2026, 2, 1)));
        try
        {
            var recognitions = new AssetRecognitionRepository(new DbContextFactory()).GetByAssetIds(new() { assetId }, null);

            Assert.Equal("new", recognitions[assetId].Model);
        }
        finally
        {
            Execute("DELETE FROM tblAssetsRecognition WHERE AssetId = @id", ("@id", assetId));
        }
    }
}
