using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.BL;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.Queue;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.DateSources;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The scan dispatcher's SNMP targets: an address whose agent (tests/snmp/start-snmpd.sh) takes its IP range's SNMP
/// community (tsysCredentials) is read by the IP scanner, and its system group and interfaces are stored for the
/// asset the dispatcher recorded (tblAssets, tblSNMPInfo).
/// </summary>
public class SnmpScanJobTests
{
    private const string Address = "127.0.0.1";

    public SnmpScanJobTests() => DB.Instance.ConnectionString = Connection;

    [Fact]
    public void Dispatcher_ReadsTheAddressWithItsRangesCommunity_AndStoresItsSnmpData()
    {
        var sysName = Environment.GetEnvironmentVariable("ENTERPRISE_SNMP_SYSNAME");
        Assert.False(string.IsNullOrEmpty(sysName), "run tests/snmp/start-snmpd.sh first");
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var encryption = new CredentialEncryptionManager(useFixedPepper: true, CredentialEncryptionManager.LatestVersion);
        var credentialId = Convert.ToInt32(Scalar(
            "INSERT INTO tsysCredentials (Credname, Credtype, Username, Password, KeyHash, GlobalKey) VALUES (@name, @type, '', @password, @hash, 0); SELECT SCOPE_IDENTITY()",
            ("@name", server), ("@type", (int)CredentialType.Snmp),
            ("@password", encryption.CredentialEncryption.EncodePassword(Environment.GetEnvironmentVariable("ENTERPRISE_SNMP_COMMUNITY"))),
            ("@hash", (object)encryption.CredentialEncryption.KeyHash ?? DBNull.Value)));
        // The range only maps the credential to the address (not enabled: nothing else scans it).
        var rangeId = Convert.ToInt32(Scalar("INSERT INTO tsysIPScanRanges (Servername, Enabled, Ipstart, Ipend, ScanNow, DontPing, NoSSH, PingTimeout, Waittime, Minutes, Recurring) " +
                "VALUES (@server, 0, @ip, @ip, 0, 1, 1, 1000, 0, 0, 0); SELECT SCOPE_IDENTITY()", ("@server", server), ("@ip", Address)));
        Execute("INSERT INTO tsysIPRangeCredentials (CredID, IPrangeID, Priority) VALUES (@cred, @range, 1)", ("@cred", credentialId), ("@range", rangeId));
        object assetId = null;
        try
        {
            IScanConfig config = null;
            var caches = new Dictionary<string, object>
            {
                ["TsysConfig"] = new TsysConfigCache(), ["TsysIpScanRanges"] = new TsysIPScanRangesCache(Fake<IScanConfig>.Of((m, a) => server)),
                ["TsysIPRangeCredentials"] = new TsysIPRangeCredentialsCache(), ["TsysUniqueIpCredentials"] = new TsysUniqueIPCredentialsCache(),
                ["TsysDomainCredentials"] = new TsysDomainCredentialsCache(), ["TsysUniqueWindowsCredentials"] = new TsysUniqueWindowsCredentialsCache(),
                ["TsysCredentials"] = new TsysCredentialsCache(Fake<IScanConfig>.Of((m, a) => m == "CredentialEncryptionManager" ? encryption : config.TsysConfig)),
                ["TsysOidLookup"] = new TsysOidLookupCache(), ["TsysAssetTypeExclude"] = new TsysAssetTypeExcludeCache(Fake<IScanConfig>.Of((m, a) => server))
            };
            config = Fake<IScanConfig>.Of((m, a) => m == "ThisServer" ? server : caches.GetValueOrDefault(m));
            using (var conn = DB.Instance.NewDbConnection())
                foreach (var cache in caches.Values)
                    cache.GetType().GetMethod("Update", new[] { typeof(IDbConnection) })!.Invoke(cache, new object[] { conn });
            var clock = new DummyDateTimeService();
            var scanner = new IpScanner(config, DB.Instance, clock, new CredentialManager(config, Fake<ILapsCredentialManager>.Of((m, a) => null)), null)
            {
                SnmpPort = int.Parse(Environment.GetEnvironmentVariable("ENTERPRISE_SNMP_PORT") ?? "16161"), SnmpTimeout = 2000
            };
            var queue = new IpWaitQueue();
            var threads = new ThreadListManager();
            var progress = new ScanProgress(config, DB.Instance, queue, new ComputerWaitQueue(), threads, scanner);
            // Scanned twice: the second scan's interfaces are merged into the rows of the first.
            for (var scan = 0; scan < 2; scan++)
            {
                queue.Enqueue(new IpAddressToScan { IPToPing = Address, Dontping = true, NoSsh = true, ScanMethod = ScanMethod.Snmp, ScanMethodDescription = "Asset Radar" }, 1);
                progress.ProcessScanQueue(out _);
                Assert.True(Assert.Single(threads.IpThreadList).TheThread.Join(TimeSpan.FromSeconds(30)));
                threads.IpThreadList.Clear();
            }

            assetId = Scalar("SELECT MAX(AssetID) FROM tblAssets WHERE AssetName = @name AND IPAddress = @ip", ("@name", sysName), ("@ip", Address));
            Assert.IsType<int>(assetId);
            Assert.StartsWith("Linux", Convert.ToString(Scalar("SELECT Description FROM tblAssets WHERE AssetID = @id", ("@id", assetId))));
            // Net-SNMP's sysObjectID (its Linux agent) types the device as Linux.
            Assert.Equal((int)AssetTypes.Linux, Scalar("SELECT Assettype FROM tblAssets WHERE AssetID = @id", ("@id", assetId)));
            Assert.Equal("lo", Scalar("SELECT MIN(ifName) FROM tblSNMPInfo WHERE AssetID = @id AND IfDescription = 'lo'", ("@id", assetId)));
            Assert.Equal(Scalar("SELECT COUNT(DISTINCT IfIndex) FROM tblSNMPInfo WHERE AssetID = @id", ("@id", assetId)),
                Scalar("SELECT COUNT(*) FROM tblSNMPInfo WHERE AssetID = @id", ("@id", assetId)));
        }
        finally
        {
            if (assetId is int id)
            {
                Execute("DELETE FROM tblSNMPInfo WHERE AssetID = @id", ("@id", id));
                Execute("DELETE FROM tblAssets WHERE AssetID = @id", ("@id", id));
            }
            Execute("DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @range", ("@range", rangeId));
            Execute("DELETE FROM tsysIPScanRanges WHERE IprangeID = @id", ("@id", rangeId));
            Execute("DELETE FROM tsysCredentials WHERE CredID = @id", ("@id", credentialId));
        }
    }
}
