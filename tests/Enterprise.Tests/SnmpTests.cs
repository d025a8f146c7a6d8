using System;
using PrineMex.SnmpScanning;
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
    }
}
