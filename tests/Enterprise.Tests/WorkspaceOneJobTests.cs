using System;
using System.IO;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.VMwareWorkspaceOneUem;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The Workspace ONE UEM (AirWatch) scan files the file import job takes in, on the database of stubs/SqlServer/start.sh.
/// </summary>
public class WorkspaceOneJobTests
{
    public WorkspaceOneJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>The file import manager with the Workspace ONE manager and repositories the service joins to it.</summary>
    private static FileImportManager ImportManager()
    {
        var factory = new DbContextFactory();
        var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
        var config = Fake<IScanConfig>.Of((m, a) => m switch
        {
            "ThisServer" => "srv",
            "ServiceVersion" => "1.0",
            "TsysAssetTypeExclude" => Fake<ITsysAssetTypeExcludeCache>.Of((n, b) => null),
            "TsysAsServersCache" => Fake<ITsysASServersCache>.Of((n, b) => n == "ThisServer" ? Fake<ITsysASServersCachedRow>.Of((o, c) => null) : null),
            _ => null
        });
        var workspaceOne = new VMwareWorkspaceOneUemManager(Fake<PrineMex.ISA.IVMwareWorkspaceOneUemServiceAgent>.Of((m, a) => null),
            new VMwareWorkspaceOneUemOrganizationGroupRepository(factory), new VMwareWorkspaceOneUemDeviceRepository(factory),
            new VMwareWorkspaceOneUemUserRepository(factory), new VMwareWorkspaceOneUemApplicationRepository(factory), new AssetRepository(factory),
            new AssetGroupRepository(factory), config, new AssetMacAddressRepository(factory), factory, clock, new IndirectScanRepository(factory, clock),
            new ScanHistory(DB.Instance, config, clock), Fake<PrineMex.IBL.Echo.IEchoGroupManager>.Of((m, a) => null));
        return new FileImportManager(factory, clock, new AssetRepository(factory), Fake<PrineMex.IBL.ISccmScanningManager>.Of((m, a) => null),
            Fake<PrineMex.IBL.IExchangeManager>.Of((m, a) => null), Fake<PrineMex.IBL.IChromeOsManager>.Of((m, a) => null), workspaceOne,
            Fake<PrineMex.IBL.Intune.IIntuneV2Manager>.Of((m, a) => null), Fake<PrineMex.BL.Echo.IAgentScanQueueManager>.Of((m, a) => null),
            Fake<PrineMex.IBL.Azure.IAzureScanningManager>.Of((m, a) => null), Fake<PrineMex.IBL.Vmware.IVCenterManager>.Of((m, a) => null),
            Fake<PrineMex.IDL.Vmware.IVcenterRepository>.Of((m, a) => null));
    }

    /// <summary>
    /// A saved Workspace ONE scan (.workspaceone: its organization groups with their users, devices and the devices'
    /// applications) is imported through the Workspace ONE manager: the device is stored as an asset of the default group,
    /// typed by its platform, with its device, application, user and organization group rows.
    /// </summary>
    [Fact]
    public void ImportedWorkspaceOneFile_StoresTheDeviceAsAnAsset_WithItsWorkspaceOneRows()
    {
        var id = Guid.NewGuid().ToString("N");
        var manager = ImportManager();
        var file = Path.Combine(Path.GetTempPath(), id + ".workspaceone");
        File.WriteAllText(file, "[{\"Name\":\"Sales\",\"OrganizationGroupId\":570,\"Uuid\":\"g" + id + "\",\"CreatedOn\":\"1/1/2026\",\"Users\":\"1\"," +
            "\"Admins\":\"0\",\"Devices\":\"1\",\"LgLevel\":2,\"VMwareWorkspaceOneUemUsers\":[{\"Uuid\":\"u" + id + "\"}]," +
            "\"VMwareWorkspaceOneUemDevices\":[{\"DeviceId\":42,\"Uuid\":\"d" + id + "\",\"AssetNumber\":\"A-42\",\"DeviceFriendlyName\":\"Tablet " + id + "\"," +
            "\"Platform\":\"AndroidPlatform\",\"Model\":\"Pixel\",\"SerialNumber\":\"SN-" + id + "\",\"IpAddress\":\"10.1.2.3\"," +
            "\"VMwareWorkspaceOneUemApplications\":[{\"Name\":\"Mail\",\"Version\":\"1.0\",\"ApplicationIdentifier\":\"com.example.mail\"}]}]}]");
        try
        {
            manager.ImportVMwareWorkspaceOneUemFile(file);

            const string device = "FROM PrdInputLdb.VMwareWorkspaceOneUemDevice d JOIN dbo.ASSETS a ON a.AssetID = d.AssetId WHERE d.Uuid = @u";
            Assert.Equal("Tablet " + id, Scalar("SELECT a.AssetName " + device, ("@u", "d" + id)));
            Assert.Equal(200, Convert.ToInt32(Scalar("SELECT a.Assettype " + device, ("@u", "d" + id))));
            Assert.Equal("10.1.2.3", Scalar("SELECT a.IPAddress " + device, ("@u", "d" + id)));
            Assert.Equal("Mail", Scalar("SELECT p.Name FROM dbo.VMWareWorkspaceOneUemApplications p JOIN PrdInputLdb.VMwareWorkspaceOneUemDevice d " +
                "ON d.VMwareWorkspaceOneUemDeviceId = p.VMWareWorkspaceOneUemDeviceId WHERE d.Uuid = @u", ("@u", "d" + id)));
            Assert.Equal("Sales", Scalar("SELECT g.Name FROM [[DataConstants.Schema]]].VMwareWorkspaceOneUemOrganizationGroups g JOIN " +
                "PrdInputLdb.VMwareWorkspaceOneUemDevice d ON d.VMwareWorkspaceOneUemOrganizationGroupId = g.Id WHERE d.Uuid = @u", ("@u", "d" + id)));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM dbo.VMwareWorkspaceOneUemUser WHERE Uuid = @u", ("@u", "u" + id))));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT l.AssetGroupId FROM dbo.AssetGroupLink l JOIN PrdInputLdb.VMwareWorkspaceOneUemDevice d " +
                "ON d.AssetId = l.AssetID WHERE d.Uuid = @u", ("@u", "d" + id))));
        }
        finally
        {
            File.Delete(file);
            Execute("DELETE FROM dbo.AssetGroupLink WHERE AssetID IN (SELECT AssetId FROM PrdInputLdb.VMwareWorkspaceOneUemDevice WHERE Uuid = @u)", ("@u", "d" + id));
            Execute("DELETE FROM dbo.ASSETS WHERE AssetID IN (SELECT AssetId FROM PrdInputLdb.VMwareWorkspaceOneUemDevice WHERE Uuid = @u)", ("@u", "d" + id));
            Execute("DELETE FROM [[DataConstants.Schema]]].VMwareWorkspaceOneUemOrganizationGroups WHERE Uuid = @u", ("@u", "g" + id));
        }
    }

    /// <summary>
    /// A Workspace ONE scan gives each user the devices that name that user.
    /// </summary>
    [Fact]
    public void WorkspaceOneScan_GivesAUserTheDevicesThatNameIt()
    {
        var http = new FakeHttp
        {
            Answer = uri => uri switch
            {
                "https://uem.test/API/" => (System.Net.HttpStatusCode.OK, "{\"Uuid\":\"t1\"}"),
                "https://uem.test/API/devices/search" => (System.Net.HttpStatusCode.OK, "{'Devices':[{'Id':{'Value':5},'Uuid':'d5','LocationGroupId':{'Id':{'Value':570}},'UserId':{'Id':{'Value':9}}}],'Page':0,'PageSize':500,'Total':1}"),
                "https://uem.test/API/users/search" => (System.Net.HttpStatusCode.OK, "{'Users':[{'Id':{'Value':9},'Uuid':'u9','LocationGroupId':'570'}],'Page':0,'PageSize':500,'Total':1}"),
                _ => (System.Net.HttpStatusCode.OK, "{}")
            }
        };

        var result = new PrineMex.SA.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemServiceAgent(http, Fake<PrineMex.IBL.IScanProgress>.Of((m, a) => null))
            .Scan(null, null, null, client: http.CreateClient().SetBaseAddress("https://uem.test/API/"));

        Assert.Equal(5, Assert.Single(Assert.Single(result.Users).VMwareWorkspaceOneUemDevices).DeviceId);
    }

    /// <summary>
    /// A Windows UWP device in a Workspace ONE scan is stored as a computer asset (type 210).
    /// </summary>
    [Fact]
    public void ImportedWorkspaceOneUwpDevice_IsStoredAsAComputer()
    {
        var id = Guid.NewGuid().ToString("N");
        var manager = ImportManager();
        var file = Path.Combine(Path.GetTempPath(), id + ".workspaceone");
        File.WriteAllText(file, "[{\"Name\":\"Sales\",\"OrganizationGroupId\":570,\"Uuid\":\"g" + id + "\",\"CreatedOn\":\"1/1/2026\",\"Users\":\"0\"," +
            "\"Admins\":\"0\",\"Devices\":\"1\",\"LgLevel\":2,\"VMwareWorkspaceOneUemUsers\":[]," +
            "\"VMwareWorkspaceOneUemDevices\":[{\"DeviceId\":43,\"Uuid\":\"d" + id + "\",\"AssetNumber\":\"A-43\",\"DeviceFriendlyName\":\"Laptop " + id + "\"," +
            "\"Platform\":\"Win32UWPPlatform\",\"Model\":\"Surface\",\"SerialNumber\":\"SN-" + id + "\",\"IpAddress\":\"10.1.2.4\"," +
            "\"VMwareWorkspaceOneUemApplications\":[]}]}]");
        try
        {
            manager.ImportVMwareWorkspaceOneUemFile(file);

            Assert.Equal(210, Convert.ToInt32(Scalar("SELECT a.Assettype FROM PrdInputLdb.VMwareWorkspaceOneUemDevice d JOIN dbo.ASSETS a ON a.AssetID = d.AssetId " +
                "WHERE d.Uuid = @u", ("@u", "d" + id))));
        }
        finally
        {
            File.Delete(file);
            Execute("DELETE FROM dbo.AssetGroupLink WHERE AssetID IN (SELECT AssetId FROM PrdInputLdb.VMwareWorkspaceOneUemDevice WHERE Uuid = @u)", ("@u", "d" + id));
            Execute("DELETE FROM dbo.ASSETS WHERE AssetID IN (SELECT AssetId FROM PrdInputLdb.VMwareWorkspaceOneUemDevice WHERE Uuid = @u)", ("@u", "d" + id));
            Execute("DELETE FROM [[DataConstants.Schema]]].VMwareWorkspaceOneUemOrganizationGroups WHERE Uuid = @u", ("@u", "g" + id));
        }
    }
}
