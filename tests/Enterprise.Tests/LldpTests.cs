using System.Linq;
using PacketDotNet;
using Ralvorix.PassiveScanning.Domain.Parsers;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// LLDP frames built per IEEE 802.1AB, read as the capture loop reads them.
    /// </summary>
    public class LldpTests
    {
        private static byte[] Tlv(int type, params byte[] value) =>
            new[] { (byte)(type << 1 | value.Length >> 8), (byte)value.Length }.Concat(value).ToArray();

        private static LldpData Parse(byte[] chassisId)
        {
            byte[] frame = new byte[] { 1, 0x80, 0xC2, 0, 0, 0x0E, 0, 0x11, 0x22, 0x33, 0x44, 0x55, 0x88, 0xCC }
                .Concat(Tlv(1, chassisId)).Concat(Tlv(2, 5, (byte)'g', (byte)'e', (byte)'1')).Concat(Tlv(3, 0, 120))
                .Concat(Tlv(4, "uplink"u8.ToArray())).Concat(Tlv(5, "sw2"u8.ToArray()))
                .Concat(Tlv(8, 5, 1, 192, 0, 2, 9, 2, 0, 0, 0, 1, 0)).Concat(Tlv(0)).ToArray();
            return new LldpParser().Parse(Packet.ParsePacket(LinkLayers.Ethernet, frame).Extract<LldpPacket>());
        }

        [Fact]
        public void Frame_GivesChassisMacNameAndManagementAddress()
        {
            LldpData data = Parse(new byte[] { 4, 0, 0xAA, 0xBB, 0xCC, 0xDD, 0xEE });

            Assert.Equal("00AABBCCDDEE", data.MacAddress?.ToString());
            Assert.Equal("sw2", data.SystemName);
            Assert.Equal("uplink", data.PortDescription);
            Assert.Equal("192.0.2.9", data.NetworkAddress);
        }

        [Fact]
        public void ChassisIdThatIsNoMac_LeavesMacNullAndReadsTheRest()
        {
            LldpData data = Parse(new byte[] { 7, (byte)'s', (byte)'w', (byte)'2' });

            Assert.Null(data.MacAddress);
            Assert.Equal("sw2", data.SystemName);
        }
    }
}
