using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Vmware;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Vmware;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using Ralvorix.EF.Toolkit;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// A saved vCenter scan (a .vcenter file the file import job hands to FileImportManager) stored by the VMware save,
/// on the database of stubs/SqlServer/start.sh.
/// </summary>
public class VCenterImportTests
{
    // The guest table's hidden schema and table names, as the DL's VmwareGuestMap and Ralvorix.sql name them.
    private const string Guests = "[[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]]";

    public VCenterImportTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// An imported vCenter with one connected ESXi host running one guest: the host becomes a VMware ESXi asset (type
    /// 18) named by its host name with its ESXi row in the datacenter, the guest a VMware guest asset (type 70) named by
    /// its host name with its guest row on that host and its tools states translated; both are marked scanned by
    /// VMware.
    /// </summary>
    [Fact]
    public void ImportedVCenterScan_StoresTheHostAndItsGuestAsAssetsWithTheirVmwareRows()
    {
        var (vCenter, host, guest) = Scan();
        try
        {
            Import(vCenter);

            var hostAsset = Convert.ToInt32(Scalar("SELECT AssetID FROM ASSETS WHERE AssetName = @name AND Assettype = 18", ("@name", host.Hostname)));
            var guestAsset = Convert.ToInt32(Scalar("SELECT AssetID FROM ASSETS WHERE AssetName = @name AND Assettype = 70", ("@name", guest.HostName)));
            Assert.Equal((int)ScannedBy.Vmware, Convert.ToInt32(Scalar("SELECT ScannedBy FROM ASSETS WHERE AssetID = @id", ("@id", hostAsset))) & (int)ScannedBy.Vmware);
            Assert.Equal("10.20.30.41", Scalar("SELECT IPAddress FROM ASSETS WHERE AssetID = @id", ("@id", guestAsset)));
            var esxi = Convert.ToInt32(Scalar("SELECT ESXi_ID FROM ESXi WHERE AssetId = @id AND DatacenterId IS NOT NULL", ("@id", hostAsset)));
            Assert.Equal(esxi, Convert.ToInt32(Scalar($"SELECT HostId FROM {Guests} WHERE AssetId = @id", ("@id", guestAsset))));
            Assert.Equal(3, Convert.ToInt32(Scalar($"SELECT ToolsStatusAsByte FROM {Guests} WHERE AssetId = @id", ("@id", guestAsset))));
            Assert.Equal(2, Convert.ToInt32(Scalar($"SELECT ToolsVersionStatusAsByte FROM {Guests} WHERE AssetId = @id", ("@id", guestAsset))));
        }
        finally
        {
            Remove(vCenter);
        }
    }

    /// <summary>
    /// The same host imported again (found by its MAC and UUID) replaces its stored ESXi row, product info and guests:
    /// it keeps its one asset and has one ESXi row, with its guest on it.
    /// </summary>
    [Fact]
    public void ReimportedHost_ReplacesItsStoredRows_AndKeepsItsAsset()
    {
        var (vCenter, host, guest) = Scan();
        try
        {
            Import(vCenter);
            Import(vCenter);

            var hostAsset = Convert.ToInt32(Scalar("SELECT AssetID FROM ASSETS WHERE AssetName = @name AND Assettype = 18", ("@name", host.Hostname)));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ASSETS WHERE AssetName = @name", ("@name", host.Hostname))));
            var esxi = Convert.ToInt32(Scalar("SELECT ESXi_ID FROM ESXi WHERE AssetId = @id", ("@id", hostAsset)));
            Assert.Equal(esxi, Convert.ToInt32(Scalar($"SELECT g.HostId FROM {Guests} g JOIN ASSETS a ON a.AssetID = g.AssetId WHERE a.AssetName = @name",
                ("@name", guest.HostName))));
        }
        finally
        {
            Remove(vCenter);
        }
    }

    /// <summary>
    /// A host that reports no product info is stored as its own VMware ESXi asset, named by its host name.
    /// </summary>
    [Fact]
    public void ImportedHostWithoutProductInfo_IsStoredAsItsOwnAsset()
    {
        var (vCenter, host, _) = Scan();
        host.ProductInfo = null;
        try
        {
            Import(vCenter);

            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ASSETS WHERE AssetName = @name AND Assettype = 18", ("@name", host.Hostname))));
        }
        finally
        {
            Remove(vCenter);
        }
    }

    /// <summary>A scanned vCenter: one datacenter with a connected host (one physical adapter) running one guest.</summary>
    private static (VCenter VCenter, Esxi Host, VirtualMachine Guest) Scan()
    {
        var id = Guid.NewGuid().ToString("N");
        string Mac(int last) => string.Join(":", id[..10].Chunk(2).Select(pair => new string(pair))) + ":" + last.ToString("X2");
        var guest = new VirtualMachine
        {
            ConfigName = "guest-vm", HostName = "guest-" + id, Uuid = Guid.NewGuid().ToString(), MacAddress = Mac(2), Ipv4Address = "10.20.30.41",
            Version = "vmx-19", ToolsStatusText = "toolsOk", ToolsRunningStatusText = "guestToolsRunning", ToolsVersionStatusText = "guestToolsCurrent"
        };
        var host = new Esxi
        {
            Hostname = "esx-" + id, Uuid = Guid.NewGuid().ToString(), IpAddress = "10.20.30.40", ConnectionState = "connected", Model = "Host model",
            Vendor = "Host vendor", MemorySize = 68719476736, ProductInfo = new VmwareProductInfo { Name = "ESXi", FullName = "VMware ESXi 8.0", Build = "1", OsType = "vmnix-x86", Vendor = "VMware" },
            NetworkDevices = { new VmwareNetwork { Name = "vmnic0", NetworkType = NetworkType.Physical, Mac = Mac(1) } },
            VirtualMachines = { guest }
        };
        var vCenter = new VCenter
        {
            FullHostName = "vc-" + id,
            Asset = new Asset { AssetUnique = "vc-" + id, AssetName = "vc-" + id, Assettype = AssetTypes.VCenter, Firstseen = DateTime.Now, Lastseen = DateTime.Now },
            ProductInfo = new VmwareProductInfo { Name = "vCenter", FullName = "VMware vCenter Server 8.0", Build = "1", OsType = "linux-x64", Vendor = "VMware" },
            Datacenters = { new DataCenter { Name = "dc-" + id, Hosts = { host } } }
        };
        return (vCenter, host, guest);
    }

    /// <summary>The scan saved as a .vcenter file and imported by the file import's manager.</summary>
    private static void Import(VCenter vCenter)
    {
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".vcenter");
        File.WriteAllText(file, JsonConvert.SerializeObject(vCenter));
        try
        {
            FileImport().ImportVcenter(file);
        }
        finally
        {
            File.Delete(file);
        }
    }

    /// <summary>The imported vCenters' own removal (their datacenters, hosts, guests and all their assets).</summary>
    private static void Remove(VCenter vCenter)
    {
        var stored = new List<int>();
        using (var connection = new Microsoft.Data.SqlClient.SqlConnection(Connection))
        {
            connection.Open();
            using var command = new Microsoft.Data.SqlClient.SqlCommand("SELECT v.EF_VMWARE_VCENTER_ID FROM EF_VMWARE_VCENTER v JOIN ASSETS a ON a.AssetID = v.AssetId WHERE a.AssetName = @name", connection);
            command.Parameters.AddWithValue("@name", vCenter.Asset.AssetName);
            using var reader = command.ExecuteReader();
            while (reader.Read())
                stored.Add(reader.GetInt32(0));
        }
        stored.ForEach(id => new VcenterRepository(new DbContextFactory()).RemoveVCenterIncludingAssets(id, null));
        Execute("DELETE FROM ASSETS WHERE AssetName = @name", ("@name", vCenter.Asset.AssetName));
    }

    /// <summary>FileImportManager with the VMware save as the service joins them; the other imports are fakes.</summary>
    private static FileImportManager FileImport()
    {
        var factory = new DbContextFactory();
        var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
        var config = Fake<IScanConfig>.Of((m, a) => m switch
        {
            "ThisServer" => "server", "ServiceVersion" => "1", "TsysIPLocations" => new TsysIPLocationsCache(), _ => null
        });
        var echo = Fake<IEchoGroupManager>.Of((m, a) => null);
        var assets = new AssetRepository(factory);
        var macs = new AssetMacAddressRepository(factory);
        var indirect = new IndirectScanRepository(factory, clock);
        var custom = new AssetCustomRepository(factory);
        var vcenters = new VcenterRepository(factory);
        var services = new Dictionary<Type, object>
        {
            [typeof(IScanConfig)] = config, [typeof(IVCenterClient)] = Fake<IVCenterClient>.Of((m, a) => null), [typeof(IDbContextFactory)] = factory,
            [typeof(IDateTimeService)] = clock, [typeof(IVcenterRepository)] = vcenters, [typeof(IAssetRepository)] = assets,
            [typeof(IEsxiRepository)] = new EsxiRepository(factory), [typeof(IAssetGroupRepository)] = new AssetGroupRepository(factory),
            [typeof(IAssetMacAddressRepository)] = macs, [typeof(IAssetErrorRepository)] = new AssetErrorRepository(factory),
            [typeof(IAssetCustomRepository)] = custom, [typeof(IIndirectScanRepository)] = indirect, [typeof(IEchoGroupManager)] = echo,
            [typeof(IVmwareGuestManager)] = new VmwareGuestManager(config, macs, assets, indirect, custom, echo)
        };
        var provider = Fake<IServiceProvider>.Of((m, a) => services.GetValueOrDefault((Type)a[0]));
        return new FileImportManager(factory, clock, assets, Fake<PrineMex.IBL.ISccmScanningManager>.Of((m, a) => null),
            Fake<PrineMex.IBL.IExchangeManager>.Of((m, a) => null), Fake<PrineMex.IBL.IChromeOsManager>.Of((m, a) => null),
            Fake<PrineMex.IBL.VMwareWorkspaceOneUem.IVMwareWorkspaceOneUemManager>.Of((m, a) => null), Fake<PrineMex.IBL.Intune.IIntuneV2Manager>.Of((m, a) => null),
            Fake<PrineMex.BL.Echo.IAgentScanQueueManager>.Of((m, a) => null), Fake<PrineMex.IBL.Azure.IAzureScanningManager>.Of((m, a) => null),
            new VCenterManager(provider), vcenters);
    }
}
