using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.BL;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Linux;
using PrineMex.BL.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Linux;
using PrineMex.DL.Repositories.Softwares;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DateSources;
using Ralvorix.EF.Toolkit;
using SimpleInjector;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The scan dispatcher's Linux targets: an address whose SSH server (tests/ssh/start-sshd.sh) takes its IP range's
/// SSH credential (tsysCredentials) is scanned by LinuxScanningManager, and the host's sections are stored for it.
/// </summary>
public class LinuxScanJobTests
{
    public LinuxScanJobTests() => DB.Instance.ConnectionString = Connection;

    [Fact]
    public void Dispatcher_LogsInWithTheRangesSshCredential_AndStoresTheHostsLinuxScan()
    {
        var port = int.Parse(Environment.GetEnvironmentVariable("ENTERPRISE_SSH_PORT") ?? "2222");
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var encryption = new CredentialEncryptionManager(useFixedPepper: true, CredentialEncryptionManager.LatestVersion);
        var credentialId = Convert.ToInt32(Scalar(
            "INSERT INTO tsysCredentials (Credname, Credtype, Username, Password, KeyHash, GlobalKey) VALUES (@name, @type, @user, @password, @hash, 0); SELECT SCOPE_IDENTITY()",
            ("@name", server), ("@type", (int)CredentialType.SSH), ("@user", Environment.GetEnvironmentVariable("ENTERPRISE_SSH_USER")),
            ("@password", encryption.CredentialEncryption.EncodePassword(Environment.GetEnvironmentVariable("ENTERPRISE_SSH_PASSWORD"))),
            ("@hash", (object)encryption.CredentialEncryption.KeyHash ?? DBNull.Value)));
        var rangeId = Convert.ToInt32(Scalar("INSERT INTO tsysIPScanRanges (Servername, Enabled, Ipstart, Ipend, ScanNow, DontPing, NoSSH, SSHport, PingTimeout, Waittime, Minutes, Recurring) " +
                "VALUES (@server, 1, '127.0.0.1', '127.0.0.1', 0, 1, 0, @port, 1000, 0, 0, 0); SELECT SCOPE_IDENTITY()", ("@server", server), ("@port", port)));
        Execute("INSERT INTO tsysIPRangeCredentials (CredID, IPrangeID, Priority) VALUES (@cred, @range, 1)", ("@cred", credentialId), ("@range", rangeId));
        object assetId = null;
        try
        {
            IScanConfig config = null;
            var caches = new Dictionary<string, object>
            {
                ["TsysConfig"] = new TsysConfigCache(), ["TsysIpScanRanges"] = new TsysIPScanRangesCache(Fake<IScanConfig>.Of((m, a) => server)), ["TsysIPRangeCredentials"] = new TsysIPRangeCredentialsCache(),
                ["TsysCredentials"] = new TsysCredentialsCache(Fake<IScanConfig>.Of((m, a) => m == "CredentialEncryptionManager" ? encryption : config.TsysConfig)),
                ["TsysWaitTime"] = new TsysWaitTimeCache(), ["TsysDomainCredentials"] = new TsysDomainCredentialsCache(),
                ["TsysUniqueIpCredentials"] = new TsysUniqueIPCredentialsCache(), ["TsysUniqueWindowsCredentials"] = new TsysUniqueWindowsCredentialsCache()
            };
            config = Fake<IScanConfig>.Of((m, a) => m == "ThisServer" ? server : caches.GetValueOrDefault(m));
            using (var conn = DB.Instance.NewDbConnection())
                foreach (var cache in caches.Values)
                    cache.GetType().GetMethod("Update", new[] { typeof(IDbConnection) })!.Invoke(cache, new object[] { conn });

            var scanner = new IpAddressScanner(config, DB.Instance, new DummyDateTimeService(),
                new CredentialManager(config, Fake<ILapsCredentialManager>.Of((m, a) => null)), LinuxScanningManager(config));
            scanner.Scan(new IpAddressToScan { IPToPing = "127.0.0.1", Dontping = true, SshPort = port, ScanMethod = ScanMethod.IpRange });

            var hostName = System.Net.Dns.GetHostName();
            assetId = Scalar("SELECT MAX(AssetID) FROM ASSETS WHERE AssetName = @name AND Assettype = @type AND Scanserver = @server",
                ("@name", hostName), ("@type", (int)AssetTypes.Linux), ("@server", server));
            Assert.IsType<int>(assetId);
            Assert.Equal("Linux", Scalar("SELECT KernelName FROM Lsx_Linux WHERE AssetId = @id", ("@id", assetId)));
            Assert.StartsWith(hostName, Convert.ToString(Scalar("SELECT NetworkNodeHostname FROM Lsx_Linux WHERE AssetId = @id", ("@id", assetId))));
            Assert.True(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM LinuxSoftware WHERE AssetId = @id", ("@id", assetId))) > 0);
            // The scanning user belongs to its primary group.
            Assert.True(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM LinuxUserGroupMemberships WHERE AssetId = @id", ("@id", assetId))) > 0);
        }
        finally
        {
            if (assetId is int id)
                Execute("DELETE FROM ASSETS WHERE AssetID = @id", ("@id", id));
            Execute("DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @range", ("@range", rangeId));
            Execute("DELETE FROM tsysIPScanRanges WHERE IprangeID = @id", ("@id", rangeId));
            Execute("DELETE FROM tsysCredentials WHERE CredID = @id", ("@id", credentialId));
            Execute("DELETE FROM tblAssets WHERE IPAddress = '127.0.0.1' AND AssetName = '127.0.0.1'");
        }
    }

    /// <summary>A scanned memory device is stored for its asset with the scan's date (the datetime column LastChanged).</summary>
    [Fact]
    public void ProcessMemoryDevicesInfo_StoresTheScannedMemoryDevice()
    {
        var assetId = Convert.ToInt32(Scalar(@"INSERT INTO ASSETS (Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy)
            VALUES (-1, 'linux-memory', 0, 0, GETDATE(), 'test', 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        try
        {
            var scan = new PrineMex.Domain.Linux.LinuxScanResult
            {
                SectionInfos = { new PrineMex.Domain.Linux.LinuxSectionInfo { Section = PrineMex.Domain.Linux.Enums.LinuxSection.ls_MemoryDevice, SectionScanned = true } },
                MemoryDevices = { new PrineMex.Domain.Linux.LinuxMemoryDevice { DeviceName = "DIMM 0", Size = "8 GB" } }
            };
            using (var conn = DB.Instance.NewDbConnection())
                LinuxScanningManager(Fake<IScanConfig>.Of((m, a) => null)).ProcessMemoryDevicesInfo(scan, assetId, conn, DateTime.Now);

            Assert.Equal("8 GB", Scalar("SELECT Size FROM LinuxMemoryDevice WHERE AssetId = @id AND DeviceName = 'DIMM 0'", ("@id", assetId)));
        }
        finally
        {
            Execute("DELETE FROM LinuxMemoryDevice WHERE AssetId = @id; DELETE FROM ASSETS WHERE AssetID = @id", ("@id", assetId));
        }
    }

    /// <summary>
    /// A host with two mounts of one filesystem name (tmpfs on /run and /dev/shm) keeps one row per mount: the stored
    /// row takes one mount and the other is added.
    /// </summary>
    [Fact]
    public void ProcessHardDisksInfo_KeepsEachMountOfASharedFilesystemName()
    {
        var assetId = Convert.ToInt32(Scalar(@"INSERT INTO ASSETS (Assettype, AssetName, Domain, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy)
            VALUES (-1, 'linux-mounts', 'LINUXDOM', 0, 0, GETDATE(), 'test', 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        try
        {
            Execute("INSERT INTO tbl_Linux_HardDisk (AssetId, Filesystem, MountedOn, LastChanged) VALUES (@id, 'tmpfs', '/run', GETDATE())", ("@id", assetId));
            var scan = new PrineMex.Domain.Linux.LinuxScanResult
            {
                SectionInfos = { new PrineMex.Domain.Linux.LinuxSectionInfo { Section = PrineMex.Domain.Linux.Enums.LinuxSection.HardDisk, SectionScanned = true } },
                HardDisks =
                {
                    new PrineMex.Domain.Linux.LinuxHardDisk { Filesystem = "tmpfs", MountedOn = "/run" },
                    new PrineMex.Domain.Linux.LinuxHardDisk { Filesystem = "tmpfs", MountedOn = "/dev/shm" }
                }
            };

            using (var conn = DB.Instance.NewDbConnection())
                LinuxScanningManager(Fake<IScanConfig>.Of((m, a) => null)).ProcessHardDisksInfo(scan, assetId, conn, DateTime.Now);

            using var mounts = DB.Instance.ExecuteDataset("SELECT MountedOn FROM tbl_Linux_HardDisk WHERE AssetId = @id ORDER BY MountedOn", DB.Instance.NewDBParameter("@id", assetId));
            Assert.Equal(new[] { "/dev/shm", "/run" }, mounts.Rows.Cast<DataRow>().Select(row => (string)row["MountedOn"]));
        }
        finally
        {
            Execute("DELETE FROM ASSETS WHERE AssetID = @id", ("@id", assetId));
        }
    }

    /// <summary>The Linux scan's manager with the DL's repositories, as the service's container joins them.</summary>
    private static LinuxScanningManager LinuxScanningManager(IScanConfig config)
    {
        var container = new Container();
        container.Options.ResolveUnregisteredConcreteTypes = true;
        var repositories = typeof(LinuxSystemRepository).Assembly.GetExportedTypes()
            .Where(type => type.Namespace == typeof(LinuxSystemRepository).Namespace || type == typeof(LastScanRepository) ||
                           type == typeof(AssetRepository) || type == typeof(SoftwareUniRepository));
        foreach (var type in repositories.Where(type => type.IsClass && !type.IsAbstract))
            foreach (var service in type.GetInterfaces().Where(service => !service.IsGenericType && service.Namespace.StartsWith("PrineMex.IDL")))
                container.Register(service, type);
        container.RegisterInstance<IScanConfig>(config);
        container.RegisterInstance<IDatabase>(DB.Instance);
        container.RegisterInstance<IDateTimeService>(new DummyDateTimeService());
        container.Register<IDbContextFactory>(() => new DbContextFactory());
        container.RegisterInstance<ILinuxScanningClient>(LinuxOrchestratorTests.Client());
        container.RegisterInstance(Fake<IAssetManager>.Of((m, a) => new Dictionary<int, LastScannedField>()));
        return container.GetInstance<LinuxScanningManager>();
    }
}
