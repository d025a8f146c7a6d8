using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Oid;
using PrineMex.SnmpScanning;
using PrineMex.Utilities.BaseClasses;
using SnmpSharpNet;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Reads the system group of the Net-SNMP agent that tests/snmp/start-snmpd.sh starts, through the service's
    /// SnmpV1V2Provider (080) over SNMPv1 and v2c.
    /// </summary>
    public class SnmpTests
    {
        private const string SystemGroup = "1.3.6.1.2.1.1", SysName = "1.3.6.1.2.1.1.5.0";

        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/snmp/start-snmpd.sh first).");
            return value;
        }

        private static SnmpV1V2Provider Provider(SnmpVersion version, string community) =>
            new SnmpV1V2Provider(version, "127.0.0.1", community, 2000, int.Parse(Setting("ENTERPRISE_SNMP_PORT")));

        [Theory]
        [InlineData(SnmpVersion.Ver1)]
        [InlineData(SnmpVersion.Ver2)]
        public void GetAndWalk_ReadSysName(SnmpVersion version)
        {
            var provider = Provider(version, Setting("ENTERPRISE_SNMP_COMMUNITY"));
            Assert.True(provider.Valid);
            Assert.Equal(Setting("ENTERPRISE_SNMP_SYSNAME"), provider.Get(SysName)?.ToString());

            var walk = provider.Walk(SystemGroup);
            Assert.Equal(Setting("ENTERPRISE_SNMP_SYSNAME"), walk[new Oid(SysName)].ToString());
            Assert.All(walk.Keys, oid => Assert.StartsWith(SystemGroup + ".", oid.ToString()));
        }

        [Fact]
        public void GetBulk_ReadsTheSystemGroup()
        {
            var bulk = Provider(SnmpVersion.Ver2, Setting("ENTERPRISE_SNMP_COMMUNITY")).GetBulk(SystemGroup, 5);
            Assert.True(bulk.Count >= 5, "GetBulk returned " + bulk.Count + " values");
            Assert.Equal(Setting("ENTERPRISE_SNMP_SYSNAME"), bulk[new Oid(SysName)].ToString());
        }

        /// <summary>A bulk read of the ifIndex column (1.3.6.1.2.1.2.2.1.1) keeps to it: ifInOctets (1.3.6.1.2.1.2.2.1.10) and the
        /// columns after it are not part of it.</summary>
        [Fact]
        public void GetBulk_OfTheIfIndexColumn_ReturnsOnlyThatColumn()
        {
            const string IfIndex = "1.3.6.1.2.1.2.2.1.1";
            var bulk = Provider(SnmpVersion.Ver2, Setting("ENTERPRISE_SNMP_COMMUNITY")).GetBulk(IfIndex, 100);
            Assert.NotEmpty(bulk);
            Assert.All(bulk.Keys, oid => Assert.StartsWith(IfIndex + ".", oid.ToString()));
        }

        [Fact]
        public void Get_WithAWrongCommunity_ReturnsNull()
        {
            Assert.Null(Provider(SnmpVersion.Ver2, "wrong-community").Get(SysName));
        }

        /// <summary>A rescan of an OID target (OidManager) whose sysName is already stored for the asset: the stored row is
        /// deleted and the sysName read now is added to the target that is saved.</summary>
        [Fact]
        public void OidRescan_OfAStoredValue_AddsTheValueReadNowToTheTarget()
        {
            var stored = new List<OidData> { new OidData { OidDataId = 7, AssetId = 1, TargetId = 5, Label = "Name", Key = SysName, Data = "old" } };
            var target = new OidTarget { OidTargetId = 5, OidKeys = { new OidKey { TargetId = 5, Label = "Name", Key = SysName } } };
            var targets = Fake<IOidTargetRepository>.Of((m, a) => m switch
            {
                "GetOidTargets" => new List<OidTarget> { target },
                "GetOidTarget" => target,
                _ => null
            });
            var data = Fake<IOidDataRepository>.Of((m, a) =>
            {
                if (m == "DeleteOidDataByAssetIdAndTargetIds")
                    stored.RemoveAll(d => d.AssetId == (int)a[0] && ((List<int>)a[1]).Contains(d.TargetId));
                return m switch
                {
                    "GetOidDataByAssetIdAndTargetIds" => stored.Where(d => d.AssetId == (int)a[0] && ((List<int>)a[1]).Contains(d.TargetId)).ToList(),
                    "GetOidDataByAssetId" => stored.Where(d => d.AssetId == (int)a[0]).ToList(),
                    _ => null
                };
            });

            var response = new OidManager(targets, data).Process(1, AssetTypes.Unknown, null, null, 0,
                Provider(SnmpVersion.Ver2, Setting("ENTERPRISE_SNMP_COMMUNITY")), "127.0.0.1", "srv", null);

            Assert.Equal(CustomSnmpByOidResponse.Success, response);
            var row = Assert.Single(target.OidDatas);
            Assert.Equal((0, SysName, Setting("ENTERPRISE_SNMP_SYSNAME")), (row.OidDataId, row.Key, row.Data));
        }
    }
}
