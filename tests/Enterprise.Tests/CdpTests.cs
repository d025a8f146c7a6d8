using System.Linq;
using System.Net;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Domain.Parsers;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// CDP frames built per the CDP wire format, read as the capture loop reads them.
    /// </summary>
    public class CdpTests
    {
        private static readonly byte[] V4 = { 1, 1, 0xCC, 0, 4, 192, 0, 2, 7 };
        private static readonly byte[] V6 = new byte[] { 2, 8, 0xAA, 0xAA, 3, 0, 0, 0, 0x86, 0xDD, 0, 16, 0xFE, 0x80 }.Concat(new byte[13]).Append((byte)1).ToArray();

        private static byte[] Tlv(int type, params byte[] value) =>
            new[] { (byte)(type >> 8), (byte)type, (byte)((value.Length + 4) >> 8), (byte)(value.Length + 4) }.Concat(value).ToArray();

        private static byte[] Frame(params byte[][] addresses)
        {
            byte[] tlvs = Tlv(1, "SW1-AB"u8.ToArray()).Concat(Tlv(3, "Gi0/1"u8.ToArray()))
                .Concat(Tlv(2, new byte[] { 0, 0, 0, (byte)addresses.Length }.Concat(addresses.SelectMany(a => a)).ToArray())).ToArray();
            byte[] f = new byte[] { 1, 0, 0x0C, 0xCC, 0xCC, 0xCC, 0, 0x11, 0x22, 0x33, 0x44, 0x55, 0, 0, 0xAA, 0xAA, 3, 0, 0, 0x0C, 0x20, 0, 2, 180, 0, 0 }.Concat(tlvs).ToArray();
            f[12] = (byte)((f.Length - 14) >> 8); f[13] = (byte)(f.Length - 14);
            uint sum = 0;
            for (int i = 22; i < f.Length; i += 2) sum += (uint)(f[i] << 8 | f[i + 1]);
            while (sum >> 16 != 0) sum = (sum & 0xFFFF) + (sum >> 16);
            f[24] = (byte)(~sum >> 8); f[25] = (byte)~sum;
            return f;
        }

        [Fact]
        public void Frame_GivesDeviceIdPortAndIPv4AddressesOnly()
        {
            byte[] frame = Frame(V4, V6);
            Assert.True(CdpPacket.IsCdpPacket(frame) && CdpPacket.VerifyIntegrity(frame));
            var packet = new CdpPacket(frame);
            CdpData data = new CdpParser().Parse(packet);

            Assert.Equal("001122334455", packet.Source.ToString());
            Assert.Equal("CISCO", data.Organization);
            Assert.Equal("SW1-AB", data.DeviceId);
            Assert.Equal("Gi0/1", data.PortId);
            Assert.Equal(new[] { IPAddress.Parse("192.0.2.7") }, data.Addresses);
        }

        [Fact]
        public void VerifyIntegrity_RejectsWrongChecksumAndWrongLength()
        {
            byte[] badSum = Frame(V4);
            badSum[25] ^= 1;
            byte[] cut = Frame(V4)[..^2];
            Assert.False(CdpPacket.VerifyIntegrity(badSum));
            Assert.False(CdpPacket.VerifyIntegrity(cut));
        }

        [Fact]
        public void Addresses_IPv4AfterAnIPv6Entry_IsKept()
        {
            CdpData data = new CdpParser().Parse(new CdpPacket(Frame(V6, V4)));
            Assert.Equal(new[] { IPAddress.Parse("192.0.2.7") }, data.Addresses);
        }

        [Fact]
        public void ErspanType3_WithSecurityGroupTag_GivesTheMirroredFrame()
        {
            byte[] inner = Frame(V4);
            // Outer Ethernet, IPv4 (protocol 47), GRE with sequence (0x22EB), ERSPAN III: SGT 100, FT 0, O 0.
            byte[] outer = new byte[] { 0, 0x11, 0x22, 0x33, 0x44, 0x66, 0, 0x11, 0x22, 0x33, 0x44, 0x77, 8, 0,
                    0x45, 0, 0, 0, 0, 0, 0, 0, 64, 47, 0, 0, 192, 0, 2, 1, 192, 0, 2, 2,
                    0x10, 0, 0x22, 0xEB, 0, 0, 0, 1,
                    0x20, 0, 0, 1, 0, 0, 0, 0, 0, 100, 0, 0 }.Concat(inner).ToArray();

            Assert.Equal(inner, GreTunnelParser.TryExtractInnerFrame(outer));
            Assert.Equal(inner, GreErspanParser.TryExtractInnerFrame(outer));
        }

        [Fact]
        public void DetailsAboveTheCap_DropTheOldestSyncedNotTheNewOne()
        {
            var details = new CaptureDetails(System.DateTime.Now);
            for (int i = 1; i <= CaptureDetails.MaxDetailsPerDevice; i++)
                details.AddDetail(new CaptureDetailsData(CaptureProtocol.Cdp, i, "SW1-AB", false) { Id = i });

            details.AddDetail(new CaptureDetailsData(CaptureProtocol.Cdp, 99, "SW2-CD", true));

            Assert.Equal(CaptureDetails.MaxDetailsPerDevice, details.GetDetailsCount());
            Assert.Equal("SW2-CD", Assert.Single(details.GetDirtyOrNewDetails()).Data);
            Assert.DoesNotContain(details.GetAllDetails(), d => d.Id == 1);
        }
    }
}
