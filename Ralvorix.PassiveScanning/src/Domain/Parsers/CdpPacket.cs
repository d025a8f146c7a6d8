/*
 * Parses raw Ethernet frames that carry CDP into a CdpPacket holding header fields and a list of
 * typed TLV objects. Callers can screen a frame first. IsCdpPacket matches the destination MAC and
 * two service bytes. VerifyIntegrity checks the length field and a 16-bit ones'-complement
 * checksum. The constructor itself only validates TLV lengths. It walks the TLV area from offset
 * 26 and passes each TLV, cut to its declared length, to CdpTlv.Create, which picks a subclass by
 * type code. Each subclass decodes its value from offset 4 onward and leaves Value at its default
 * when the TLV is too short.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Ralvorix.PassiveScanning.Domain.Parsers;

/// <summary>
/// Frame layout as the code reads it: destination MAC 0–5, source MAC 6–11, length field 12–13, OUI
/// 17–19, service bytes 20–21, version 22, time to live 23, checksum 24–25, then TLVs from 26.
/// </summary>
public sealed class CdpPacket
{
  /// <summary>
  /// Compared against the first six bytes of the frame in IsCdpPacket.
  /// </summary>
  private static readonly byte[] cdpDestinationMac =
  [
    0x01, 0x00, 0x0c, 0xcc, 0xcc, 0xcc
  ];

  /// <summary>
  /// Compared against frame bytes 20 and 21 in IsCdpPacket.
  /// </summary>
  private static readonly byte[] cdpDestinationService =
  [
    0x20, 0x00
  ];

  /// <summary>
  /// Needs at least 26 bytes, because the header slices up to offset 26 and throw on a shorter
  /// span. The constructor does not check the checksum or the length field; that is
  /// VerifyIntegrity's job.
  /// </summary>
  public CdpPacket(scoped ReadOnlySpan<byte> bytes)
  {
    this.Source = new PhysicalAddress(bytes[6..12].ToArray());
    this.Version = bytes[22];
    this.TimeToLive = bytes[23];
    this.Checksum = BinaryPrimitives.ReadUInt16BigEndian(bytes[24..26]);
    // The OUI is three bytes, so a leading zero byte is prepended to read it as a big-endian uint.
    // For example, bytes 00 00 0C become 0x0000000C.
    byte[] ouiBytes = [0x00, .. bytes[17..20].ToArray()];
    this.OrganizationCode = (ProtocolHelloCdpTlv.CdpOui)BinaryPrimitives.ReadUInt32BigEndian(ouiBytes);

    int tlvStart = 26;
    // The loop runs only while more than four bytes remain past tlvStart, so the 4-byte
    // type/length header always fits. For a 60-byte frame, a TLV starting at 56 is not read.
    while (tlvStart < bytes.Length - 4)
    {
      ushort tlvLength = BinaryPrimitives.ReadUInt16BigEndian(bytes[(tlvStart + 2)..(tlvStart + 4)]);
      // A length below 4 would leave tlvStart unchanged and loop forever. A length past the end of
      // the frame would make the slice in Create throw. Either case ends parsing and keeps the
      // TLVs read so far.
      if (tlvLength < 4 || tlvLength > bytes.Length - tlvStart)
      {
        break;
      }

      CdpTlv tlv = CdpTlv.Create(bytes[tlvStart..]);
      this.TlvCollection.Add(tlv);
      // Create cuts the span to the declared length and the base constructor stores the span
      // length, so tlv.Length equals tlvLength here.
      tlvStart += tlv.Length;
    }
  }

  public PhysicalAddress Source { get; set; }
  public ProtocolHelloCdpTlv.CdpOui OrganizationCode { get; set; }
  public byte Version { get; set; }
  public byte TimeToLive { get; set; }
  public ushort Checksum { get; set; }
  public List<CdpTlv> TlvCollection { get; set; } = [];

  /// <summary>
  /// Only the destination MAC and service bytes are checked. The OUI and the checksum are not. The
  /// Length &gt; 22 test keeps the slice of bytes 20..22 in range.
  /// </summary>
  public static bool IsCdpPacket(scoped ReadOnlySpan<byte> bytes)
    => bytes.Length > 22
      && bytes[0..6].SequenceEqual(cdpDestinationMac)
      && bytes[20..22].SequenceEqual(cdpDestinationService);

  /// <summary>
  /// Both checks must pass. The minimum of 26 bytes also guarantees ComputeChecksum gets at least
  /// the four bytes of version, TTL and checksum.
  /// </summary>
  public static bool VerifyIntegrity(scoped ReadOnlySpan<byte> bytes)
  {
    // the header alone takes 26 bytes
    if (bytes.Length < 26)
    {
      return false;
    }
    // check the length defined in the CDP payload
    ushort length = BinaryPrimitives.ReadUInt16BigEndian(bytes[12..14]);
    // The length field counts the bytes after the 14-byte Ethernet header. A 100-byte frame must
    // carry 86 here, and trailing padding would make the check fail.
    if (length != bytes.Length - 14)
    {
      return false;
    }

    // check for a valid checksum
    var claimedChecksum = BinaryPrimitives.ReadUInt16BigEndian(bytes[24..26]);
    // The checksum covers everything from the version byte onward. ChecksumInner skips the two
    // bytes holding the checksum itself.
    var checksum = ComputeChecksum(bytes[22..]);
    return claimedChecksum == checksum;
  }

  /// <summary>
  /// ChecksumInner reads whole 16-bit words and would index past the end of an odd-length span. Odd
  /// input is therefore copied into a rented buffer one byte longer.
  /// </summary>
  private static ushort ComputeChecksum(scoped ReadOnlySpan<byte> c)
  {
    byte[]? tempBuffer = null;
    try
    {
      if (c.Length % 2 == 1)
      {
        // ArrayPool may hand back a larger array with stale contents. Only the first c.Length + 1
        // bytes are used, and all of them are overwritten below.
        tempBuffer = System.Buffers.ArrayPool<byte>.Shared.Rent(c.Length + 1);
        c.CopyTo(tempBuffer);
        var padded = tempBuffer.AsSpan(0, c.Length + 1);
        // The last data byte moves one position right and a zero takes its old place. The trailing
        // byte thus becomes the low half of a word whose high half is zero: a last byte 0x42 adds
        // the word 0x0042.
        padded[^1] = padded[^2];
        padded[^2] = 0x00;

        // When that last byte has its top bit set, both bytes are decremented. The zero wraps to
        // 0xFF, so a last byte 0x85 adds the word 0xFF84 instead of 0x0085.
        if ((padded[^1] & 128) != 0)
        {
          padded[^1]--;
          padded[^2]--;
        }

        return ChecksumInner(padded);
      }

      return ChecksumInner(c);
    }
    finally
    {
      // The finally block returns the rented array to the pool on both normal return and
      // exception. It is null when the input length was even.
      if (tempBuffer != null)
      {
        System.Buffers.ArrayPool<byte>.Shared.Return(tempBuffer);
      }
    }
  }

  /// <summary>
  /// Computes a ones'-complement sum of big-endian 16-bit words. The first word (version and TTL)
  /// is added, then the loop starts at index 4 so the stored checksum word is left out. It needs an
  /// even length of at least 2.
  /// </summary>
  private static ushort ChecksumInner(scoped ReadOnlySpan<byte> c)
  {
    uint acc = (uint)(c[0] << 8) | c[1];
    for (int i = 4; i < c.Length; i += 2)
    {
      acc += (uint)(c[i] << 8) | c[i + 1];
    }

    // Carries above bit 15 are folded back into the low half until none remain. For example,
    // 0x12345 becomes 0x2345 + 0x1 = 0x2346.
    while (acc >> 16 != 0)
    {
      acc = (acc & 0xffff) + (acc >> 16);
    }

    // The complement is taken in 32 bits and truncated to 16. After folding, this equals the
    // 16-bit complement of the sum.
    return (ushort)~acc;
  }

  /// <summary>
  /// Members after Unknown00 are numbered implicitly, DeviceId = 1 through SparePoe = 0x1F, to
  /// match the wire type codes. Inserting or removing a member shifts every later value.
  /// </summary>
  public enum CdpTlvType : ushort
  {
    Unknown00 = 0x00,
    DeviceId,
    Addresses,
    PortId,
    Capabilities,
    SoftwareVersion,
    Platform,
    IpPrefix,
    ProtocolHello,
    VtpManagementDomain,
    NativeVlan,
    Duplex,
    Unknown0C,
    Unknown0D,
    VoipVlanReply,
    VoipVlanQuery,
    PowerConsumption,
    MTU,
    TrustBitmap,
    UntrustedPortsCos,
    SystemName,
    SystemOid,
    ManagementAddresses,
    Location,
    ExternalPortId,
    PowerRequest,
    PowerAvailable,
    PortUnidirectional,
    Unknown1C,
    EnergyWise,
    Unknown1E,
    SparePoe,

    /// <summary>
    /// Explicitly numbered, so it is unaffected by the implicit sequence above.
    /// </summary>
    Radio2Channel = 0x1009,
  }

  /// <summary>
  /// Value is always a non-null list, empty when the TLV is shorter than 8 bytes. Parsing stops at
  /// the declared count or when fewer than six bytes remain, whichever comes first.
  /// ManagementAddressesCdpTlv repeats this logic, so changes to one belong in the other.
  /// </summary>
  public sealed class AddressesCdpTlv : CdpTlv<List<CdpAddress>>
  {
    public AddressesCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = [];
      if (this.Length < 8)
      {
        return;
      }

      // 4 bytes addresses count
      var addressesCount = BinaryPrimitives.ReadUInt32BigEndian(bytes[4..8]);
      var addressStart = 8;
      for (long i = 0; i < addressesCount && addressStart < this.Length - 5; i++)
      {
        var address = new CdpAddress(bytes[addressStart..]);
        this.Value.Add(address);
        // Each entry is 1 type byte, 1 protocol-length byte, the protocol bytes, a 2-byte address
        // length and the address. An NLPID IPv4 entry therefore advances 4 + 1 + 4 = 9 bytes.
        addressStart += 4 + address.ProtocolLength + address.AddressLength;
      }
    }

    public override CdpTlvType Type => CdpTlvType.Addresses;
  }

  public sealed class CapabilitiesCdpTlv : CdpTlv<CapabilitiesCdpTlv.CdpCapabilities>
  {
    [Flags]
    public enum CdpCapabilities
    {
      [Description("")]
      None = 0,
      [Description("R")]
      Router = 0x01,

      [Description("T")]
      TransparentBridge = 0x02,

      [Description("B")]
      SourceRouteBridge = 0x04,

      [Description("S")]
      Switch = 0x08,

      [Description("H")]
      Host = 0x10,

      [Description("I")]
      IgmpCapable = 0x20,

      [Description("r")]
      Repeater = 0x40,

      [Description("P")]
      VoipPhone = 0x80,

      [Description("D")]
      RemotelyManagedDevice = 0x100,

      [Description("C")]
      Camera = 0x200,

      [Description("M")]
      TwoPortMacRelay = 0x400,
    }

    public CapabilitiesCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // With fewer than 8 bytes, Value stays at its default of 0, which is None.
      if (this.Length < 8)
      {
        return;
      }

      this.Value = (CdpCapabilities)BinaryPrimitives.ReadUInt32BigEndian(bytes[4..8]);
    }

    public override CdpTlvType Type => CdpTlvType.Capabilities;
  }

  /// <summary>
  /// Decodes one address entry from a span that starts at the entry and runs to the end of its TLV.
  /// Both calling loops guarantee at least six bytes, so the reads of bytes 0 to 3 stay in range.
  /// </summary>
  public sealed class CdpAddress
  {
    public CdpAddress(scoped ReadOnlySpan<byte> bytes)
    {
      this.ProtocolType = (CdpProtocolType)bytes[0];
      this.ProtocolLength = bytes[1];

      // A one-byte protocol is read as that byte alone. Any other protocol length reads only the
      // first two protocol bytes.
      this.Protocol = this.ProtocolLength == 1
        ? bytes[2]
        : BinaryPrimitives.ReadUInt16BigEndian(bytes[2..4]);

      // 2 bytes, address length
      if (bytes.Length < 4 + this.ProtocolLength)
      {
        return;
      }

      this.AddressLength = BinaryPrimitives.ReadUInt16BigEndian(bytes[(2 + this.ProtocolLength)..]);

      // the address itself
      if (this.ProtocolType == CdpProtocolType.NlPid && this.ProtocolLength == 1)
      {
        // Only a one-byte NLPID protocol is turned into an IPAddress, and then only for IPv4 or
        // IPv6 with a matching length. The address starts at offset 5, after type, protocol
        // length, protocol and address length. Every other entry keeps IpAddress null.
        switch ((NlPidProtocol)(byte)this.Protocol)
        {
          case NlPidProtocol.IPv4 when this.AddressLength == 4 && bytes.Length >= 9:
            this.IpAddress = new IPAddress(bytes[5..9]);
            break;
          case NlPidProtocol.IPv6 when this.AddressLength == 16 && bytes.Length >= 21:
            this.IpAddress = new IPAddress(bytes[5..21]);
            break;
        }
      }
    }

    public CdpProtocolType ProtocolType { get; set; }
    public byte ProtocolLength { get; set; }
    public ushort Protocol { get; set; }
    public ushort AddressLength { get; set; }
    public IPAddress? IpAddress { get; set; }

    public enum CdpProtocolType : byte
    {
      Unknown = 0x00,
      NlPid = 0x01,
      IEEE8022 = 0x02,
    }

    /// <summary>
    /// Values are matched against the one-byte protocol field when ProtocolType is NlPid.
    /// </summary>
    public enum NlPidProtocol : byte
    {
      Null = 0x00,
      Q933 = 0x08,
      IEEESNAP = 0x80,
      ISOCLNP = 0x81,
      ISOESIS = 0x82,
      ISIS = 0x83,
      IPv6 = 0x8e,
      FRF9 = 0xb0,
      FRF12 = 0xb1,
      TRILL = 0xc0,
      IEEE8021aq = 0xc1,
      IPv4 = 0xcc,
      PPP = 0xcf,
    }
  }

  /// <summary>
  /// Base for all TLVs. Length is the size of the span passed in, so a TLV built through Create
  /// reports its declared wire length including the 4-byte header.
  /// </summary>
  public abstract class CdpTlv
  {
    public abstract CdpTlvType Type { get; }

    protected CdpTlv(scoped ReadOnlySpan<byte> bytes)
    {
      this.Length = (ushort)bytes.Length;
    }

    public ushort Length { get; set; }

    /// <summary>
    /// Assumes the declared length is between 4 and the span length; CdpPacket's constructor checks
    /// both first. Any type code without a case, including the UnknownXX members, becomes an
    /// UnknownCdpTlv.
    /// </summary>
    public static CdpTlv Create(scoped ReadOnlySpan<byte> bytes)
    {
      var type = (CdpTlvType)BinaryPrimitives.ReadUInt16BigEndian(bytes[0..2]);
      var length = BinaryPrimitives.ReadUInt16BigEndian(bytes[2..4]);

      bytes = bytes[0..length];
      return type switch
      {
        CdpTlvType.DeviceId => new DeviceIdCdpTlv(bytes),
        CdpTlvType.Addresses => new AddressesCdpTlv(bytes),
        CdpTlvType.PortId => new PortIdCdpTlv(bytes),
        CdpTlvType.Capabilities => new CapabilitiesCdpTlv(bytes),
        CdpTlvType.SoftwareVersion => new SoftwareVersionCdpTlv(bytes),
        CdpTlvType.Platform => new PlatformCdpTlv(bytes),
        CdpTlvType.IpPrefix => new IpPrefixCdpTlv(bytes),
        CdpTlvType.ProtocolHello => new ProtocolHelloCdpTlv(bytes),
        CdpTlvType.VtpManagementDomain => new VtpManagementDomainCdpTlv(bytes),
        CdpTlvType.NativeVlan => new NativeVlanCdpTlv(bytes),
        CdpTlvType.Duplex => new DuplexCdpTlv(bytes),
        CdpTlvType.VoipVlanReply => new VoipVlanReplyCdpTlv(bytes),
        CdpTlvType.VoipVlanQuery => new VoipVlanQueryCdpTlv(bytes),
        CdpTlvType.PowerConsumption => new PowerConsumptionCdpTlv(bytes),
        CdpTlvType.MTU => new MtuCdpTlv(bytes),
        CdpTlvType.TrustBitmap => new TrustBitmapCdpTlv(bytes),
        CdpTlvType.UntrustedPortsCos => new UntrustedPortsCosCdpTlv(bytes),
        CdpTlvType.SystemName => new SystemNameCdpTlv(bytes),
        CdpTlvType.SystemOid => new SystemOidCdpTlv(bytes),
        CdpTlvType.ManagementAddresses => new ManagementAddressesCdpTlv(bytes),
        CdpTlvType.Location => new LocationCdpTlv(bytes),
        CdpTlvType.ExternalPortId => new ExternalPortIdCdpTlv(bytes),
        CdpTlvType.PowerRequest => new PowerRequestCdpTlv(bytes),
        CdpTlvType.PowerAvailable => new PowerAvailableCdpTlv(bytes),
        CdpTlvType.PortUnidirectional => new PortUnidirectionalCdpTlv(bytes),
        CdpTlvType.EnergyWise => new EnergyWiseCdpTlv(bytes),
        CdpTlvType.SparePoe => new SparePoeCdpTlv(bytes),
        CdpTlvType.Radio2Channel => new Radio2ChannelCdpTlv(bytes),
        _ => new UnknownCdpTlv(bytes),
      };
    }
  }

  public abstract class CdpTlv<T> : CdpTlv
  {
    protected CdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
    }

    /// <summary>
    /// For value-type T this is plain T, so a TLV too short to parse reports 0 or the default
    /// struct, indistinguishable from a decoded zero. For reference types it stays null.
    /// </summary>
    public T? Value { get; set; }
  }

  public sealed class DeviceIdCdpTlv : CdpTlv<string>
  {
    public DeviceIdCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // Decodes everything after the 4-byte header as ASCII. A header-only TLV yields an empty
      // string, and bytes above 0x7F become '?'.
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.DeviceId;
  }

  public sealed class DuplexCdpTlv : CdpTlv<DuplexCdpTlv.CdpDuplex>
  {
    public enum CdpDuplex : byte
    {
      Half = 0x00,
      Full = 0x01,
    }

    public DuplexCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 5)
      {
        return;
      }

      // Any byte value is cast, so values other than 0 and 1 become unnamed CdpDuplex values.
      this.Value = (CdpDuplex)bytes[4];
    }

    public override CdpTlvType Type => CdpTlvType.Duplex;
  }

  public sealed class EnergyWiseCdpTlv : CdpTlv<EnergyWiseCdpTlv.EnergyWiseInfo>
  {
    public class EnergyWiseInfo
    {
      public string EncryptedData { get; set; } = null!;
      public uint Unknown { get; set; }
      public uint SequenceNumber { get; set; }
      public string ModelNumber { get; set; } = null!;
      public ushort UnknownPad { get; set; }
      public string HardwareVersionId { get; set; } = null!;
      public string SystemSerialNumber { get; set; } = null!;
      public string UnknownValues { get; set; } = null!;
      public Dictionary<EnergyWiseTlvType, string> TlvTable { get; set; } = null!;
    }

    public enum EnergyWiseTlvType
    {
      Unknown = 0,
      Role = 7,
      Domain = 8,
      Name = 9,
      ReplyTo = 23,
    }

    public EnergyWiseCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // 76 bytes cover the fixed fields plus the table size and entry count at 72–75. Anything
      // shorter leaves Value null.
      if (this.Length < 76)
      {
        return;
      }

      this.Value = new EnergyWiseInfo
      {
        // first 20 bytes, encrypted data
        EncryptedData = Encoding.ASCII.GetString(bytes[4..24]),

        // unknown
        Unknown = BinaryPrimitives.ReadUInt32BigEndian(bytes[24..28]),

        // 4 bytes, sequence number
        SequenceNumber = BinaryPrimitives.ReadUInt32BigEndian(bytes[28..32]),
        ModelNumber = Encoding.ASCII.GetString(bytes[32..48]),
        UnknownPad = BinaryPrimitives.ReadUInt16BigEndian(bytes[48..50]),
        HardwareVersionId = Encoding.ASCII.GetString(bytes[50..53]),
        SystemSerialNumber = Encoding.ASCII.GetString(bytes[53..64]),
        UnknownValues = Encoding.ASCII.GetString(bytes[64..72]),
        TlvTable = ReadTlvTable(bytes),
      };
    }

    public override CdpTlvType Type => CdpTlvType.EnergyWise;

    /// <summary>
    /// Reads entries from offset 76. Each entry has a 4-byte type, then a 4-byte length that
    /// includes those 8 header bytes, then the value. Reading stops once the count is used up, when
    /// offset i reaches tableSize − 8 (both measured from the TLV start), when fewer than 8 bytes
    /// remain, or on an entry length below 8 or beyond the data.
    /// </summary>
    private Dictionary<EnergyWiseTlvType, string> ReadTlvTable(scoped ReadOnlySpan<byte> bytes)
    {
      var tableSize = BinaryPrimitives.ReadUInt16BigEndian(bytes[72..74]);
      var tableCount = BinaryPrimitives.ReadUInt16BigEndian(bytes[74..76]);
      var tlvTable = new Dictionary<EnergyWiseTlvType, string>();
      int i = 76;
      while (tableCount > 0 && i < tableSize - 8 && i <= bytes.Length - 8)
      {
        var type = (EnergyWiseTlvType)BinaryPrimitives.ReadUInt32BigEndian(bytes[i..(i + 4)]);
        // The 32-bit length is truncated to ushort before the range checks.
        ushort length = (ushort)BinaryPrimitives.ReadUInt32BigEndian(bytes[(i + 4)..(i + 8)]);
        if (tableSize < length || length < 8 || length > bytes.Length - i)
        {
          break;
        }

        string value = type switch
        {
          EnergyWiseTlvType.Role or EnergyWiseTlvType.Domain or EnergyWiseTlvType.Name => Encoding.ASCII.GetString(bytes[(i + 8)..(i + length)]),
          EnergyWiseTlvType.ReplyTo when length >= 16 => $"{new IPAddress(bytes[(i + 12)..(i + 16)])}:{BinaryPrimitives.ReadUInt16BigEndian(bytes[(i + 10)..(i + 12)])}",
          _ => Encoding.ASCII.GetString(bytes[(i + 8)..(i + length)]),
        };

        // When a type repeats, the first value is kept. Unrecognised type codes are stored under
        // their numeric enum value.
        tlvTable.TryAdd(type, value);
        tableCount--;
        i += length;
      }

      return tlvTable;
    }
  }

  public sealed class ExternalPortIdCdpTlv : CdpTlv<string>
  {
    public ExternalPortIdCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.ExternalPortId;
  }

  public sealed class IpPrefixCdpTlv : CdpTlv<List<IpPrefixCdpTlv.IpPrefixInfo>>
  {
    public IpPrefixCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      int start;
      this.Value = [];
      // A length of exactly 8 holds one bare IPv4 address with no prefix byte. The 5-byte block
      // formula would give (8 − 4) / 5 = 0 blocks here.
      if (this.Length == 8)
      {
        var ip = new IPAddress(bytes[4..8]);
        this.Value.Add(new IpPrefixInfo(ip, null));
        return;
      }

      // 5 bytes per prefix
      var blockCount = (this.Length - 4) / 5;
      for (int i = 0; i < blockCount; i++)
      {
        start = (i * 5) + 4;
        var ip = new IPAddress(bytes[start..(start + 4)]);
        var prefix = bytes[start + 4];
        this.Value.Add(new IpPrefixInfo(ip, prefix));
      }
    }

    public override CdpTlvType Type => CdpTlvType.IpPrefix;

    public record struct IpPrefixInfo(IPAddress? IpAddress, byte? Prefix);
  }

  public sealed class LocationCdpTlv : CdpTlv<string>
  {
    public LocationCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // Text is read from offset 5, so byte 4 is skipped. A TLV of 4 bytes leaves Value null.
      if (this.Length < 5)
      {
        return;
      }

      this.Value = Encoding.ASCII.GetString(bytes[5..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.Location;
  }

  /// <summary>
  /// Parsed exactly like AddressesCdpTlv; see the entry layout there.
  /// </summary>
  public sealed class ManagementAddressesCdpTlv : CdpTlv<List<CdpAddress>>
  {
    public ManagementAddressesCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = [];
      if (this.Length < 8)
      {
        return;
      }

      // 4 bytes addresses count
      var addressesCount = BinaryPrimitives.ReadUInt32BigEndian(bytes[4..8]);
      var addressStart = 8;
      for (long i = 0; i < addressesCount && addressStart < this.Length - 5; i++)
      {
        var address = new CdpAddress(bytes[addressStart..]);
        this.Value.Add(address);
        addressStart += 4 + address.ProtocolLength + address.AddressLength;
      }
    }

    public override CdpTlvType Type => CdpTlvType.ManagementAddresses;
  }

  public sealed class MtuCdpTlv : CdpTlv<uint>
  {
    public MtuCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // A shorter TLV leaves Value at 0.
      if (this.Length < 8)
      {
        return;
      }
      this.Value = BinaryPrimitives.ReadUInt32BigEndian(bytes[4..8]);
    }

    public override CdpTlvType Type => CdpTlvType.MTU;
  }

  public sealed class NativeVlanCdpTlv : CdpTlv<ushort>
  {
    public NativeVlanCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // A shorter TLV leaves Value at 0.
      if (this.Length < 6)
      {
        return;
      }
      this.Value = BinaryPrimitives.ReadUInt16BigEndian(bytes[4..6]);
    }

    public override CdpTlvType Type => CdpTlvType.NativeVlan;
  }

  public sealed class PlatformCdpTlv : CdpTlv<string>
  {
    public PlatformCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.Platform;
  }

  public sealed class PortIdCdpTlv : CdpTlv<string>
  {
    public PortIdCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.PortId;
  }

  public sealed class PortUnidirectionalCdpTlv : CdpTlv<string>
  {
    public PortUnidirectionalCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.PortUnidirectional;
  }

  /// <summary>
  /// Shares PowerInfo with PowerRequestCdpTlv and parses the same layout.
  /// </summary>
  public sealed class PowerAvailableCdpTlv : CdpTlv<PowerRequestCdpTlv.PowerInfo>
  {
    public PowerAvailableCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 8)
      {
        return;
      }
      var requestId = BinaryPrimitives.ReadUInt16BigEndian(bytes[4..6]);
      var managementId = BinaryPrimitives.ReadUInt16BigEndian(bytes[6..8]);
      var powerRequestValues = new List<uint>();
      // Reads 4-byte values while a whole one fits, and trailing bytes are ignored. Length 16
      // yields values at offsets 8 and 12.
      for (var i = 8; i <= this.Length - 4; i += 4)
      {
        var powerRequestValue = BinaryPrimitives.ReadUInt32BigEndian(bytes[i..(i + 4)]);
        powerRequestValues.Add(powerRequestValue);
      }

      this.Value = new PowerRequestCdpTlv.PowerInfo(requestId, managementId, powerRequestValues);
    }

    public override CdpTlvType Type => CdpTlvType.PowerAvailable;
  }

  public sealed class PowerConsumptionCdpTlv : CdpTlv<ushort>
  {
    public PowerConsumptionCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // A shorter TLV leaves Value at 0.
      if (this.Length < 6)
      {
        return;
      }
      this.Value = BinaryPrimitives.ReadUInt16BigEndian(bytes[4..6]);
    }

    public override CdpTlvType Type => CdpTlvType.PowerConsumption;
  }

  public sealed class PowerRequestCdpTlv : CdpTlv<PowerRequestCdpTlv.PowerInfo>
  {
    public record PowerInfo(ushort RequestId, ushort ManagementId, List<uint> PowerRequestValues);

    /// <summary>
    /// Needs 8 bytes for the two 2-byte IDs at offsets 4 and 6. The list that follows may be empty.
    /// </summary>
    public PowerRequestCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 8)
      {
        return;
      }
      var requestId = BinaryPrimitives.ReadUInt16BigEndian(bytes[4..6]);
      var managementId = BinaryPrimitives.ReadUInt16BigEndian(bytes[6..8]);
      var powerRequestValues = new List<uint>();

      for (int i = 8; i <= this.Length - 4; i += 4)
      {
        var powerRequestValue = BinaryPrimitives.ReadUInt32BigEndian(bytes[i..(i + 4)]);
        powerRequestValues.Add(powerRequestValue);
      }

      this.Value = new PowerInfo(requestId, managementId, powerRequestValues);
    }

    public override CdpTlvType Type => CdpTlvType.PowerRequest;
  }

  public sealed class ProtocolHelloCdpTlv : CdpTlv<ProtocolHelloCdpTlv.HelloProtocolPayload>
  {
    public class HelloProtocolPayload
    {
      public CdpOui Oui { get; set; }
      public CdpHelloProtocolId ProtocolId { get; set; }
      public IPAddress ClusterMasterIp { get; set; } = null!;
      public IPAddress Ip { get; set; } = null!;
      public byte Version { get; set; }
      public byte SubVersion { get; set; }
      public byte Status { get; set; }
      public byte Unknown1 { get; set; }
      public PhysicalAddress ClusterCommanderMac { get; set; } = null!;
      public PhysicalAddress SwitchMac { get; set; } = null!;
      public byte Unknown2 { get; set; }
      public ushort ManagementVlan { get; set; }
    }

    /// <summary>
    /// Values are matched against a 3-byte OUI read into a uint with a zero high byte. The same
    /// enum types CdpPacket.OrganizationCode.
    /// </summary>
    public enum CdpOui
    {
      ENCAP_ETHER = 0x0000,
      XEROX = 0x00_00_06,
      CISCO = 0x00_00_0C,
      IANA = 0x00_00_5E,
      NORTEL = 0x00_00_81,
      CISCO_90 = 0x00_00F8,
      CISCO_2 = 0x00_01_42,
      CISCO_3 = 0x00_01_43,
      FORCE10 = 0x00_01_E8,
      ERICSSON = 0x00_01_EC,
      CATENA = 0x00_02_5A,
      ATHEROS = 0x00_03_7F,
      SONY_ERICSSON = 0x00_0A_D9,
      SONY_ERICSSON_2 = 0x00_0E_07,
      PROFINET = 0x00_0E_CF,
      SONY_ERICSSON_3 = 0x00_0F_DE,
      CIMETRICS = 0x00_1090,
      IEEE_802_3 = 0x00_120F,
      MEDIA_ENDPOINT = 0x00_12BB,
      SONY_ERICSSON_4 = 0x00_12EE,
      ERICSSON_MOBILE = 0x00_15E0,
      SONY_ERICSSON_5 = 0x00_1620,
      SONY_ERICSSON_6 = 0x00_16B8,
      SONY_ERICSSON_7 = 0x00_1813,
      BLUETOOTH = 0x00_1958,
      SONY_ERICSSON_8 = 0x00_1963,
      IEEE_802_1QBG = 0x00_1B3F,
      TURBOCELL = 0x00_20F6,
      CISCOWL = 0x00_4096,
      MARVELL = 0x00_5043,
      ERICSSON_2 = 0x00_8037,
      BRIDGED = 0x00_80C2,
      IEEE_802_1 = 0x008_0C2,
      ATM_FORUM = 0x00_A03E,
      EXTREME = 0x00_E02B,
      CABLE_BPDU = 0x00_E02F,
      FOUNDRY = 0x00_E052,
      SIEMENS = 0x08_0006,
      APPLE_ATALK = 0x08_0007,
      HP = 0x08_0009,
      HP_2 = 0x00_805F,
      WFA = 0x00_50_6F9A,
      _3GPP2 = 0x00_CF_0002,
      ARUBA = 0x00_000B86,
      NINTENDO = 0x00_001F32,
      WPAWME = 0x00_0050F2,
      RSN = 0x00_000FAC,
      PRE11N = 0x00_00904C,
    }

    public enum CdpHelloProtocolId : ushort
    {
      Unknown = 0x00_00,
      ClusterManagement = 0x01_12,
    }

    public ProtocolHelloCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // 36 bytes cover every fixed field through the management VLAN at 34–35. Anything shorter
      // leaves Value null.
      if (this.Length < 36)
      {
        return;
      }
      // The OUI is padded to four bytes the same way as in CdpPacket's constructor.
      byte[] ouiBytes = [0x00, .. bytes[4..7].ToArray()];
      this.Value = new HelloProtocolPayload
      {
        Oui = (CdpOui)BinaryPrimitives.ReadUInt32BigEndian(ouiBytes),
        ProtocolId = (CdpHelloProtocolId)BinaryPrimitives.ReadUInt16BigEndian(bytes[7..9]),
        ClusterMasterIp = new IPAddress(bytes[9..13]),
        Ip = new IPAddress(bytes[13..17]),
        Version = bytes[17],
        SubVersion = bytes[18],
        Status = bytes[19],
        Unknown1 = bytes[20],
        ClusterCommanderMac = new PhysicalAddress(bytes[21..27].ToArray()),
        SwitchMac = new PhysicalAddress(bytes[27..33].ToArray()),
        Unknown2 = bytes[33],
        ManagementVlan = BinaryPrimitives.ReadUInt16BigEndian(bytes[34..36]),
      };
    }

    public override CdpTlvType Type => CdpTlvType.ProtocolHello;
  }

  public sealed class Radio2ChannelCdpTlv : CdpTlv<string>
  {
    public Radio2ChannelCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.Radio2Channel;
  }

  public sealed class SoftwareVersionCdpTlv : CdpTlv<string>
  {
    public SoftwareVersionCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.SoftwareVersion;
  }

  public sealed class SparePoeCdpTlv : CdpTlv<SparePoeCdpTlv.SparePoeType>
  {
    public enum SparePoeType : byte
    {
      None = 0x00,
      PseFourWirePoe = 0x01,
      PdSparePairArchitecture = 0x02,
      PdRequestSparePairPoe = 0x04,
      PseSparePairPoe = 0x08,
    }

    public SparePoeCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 5)
      {
        return;
      }
      // The byte is cast as is, so a byte with several bits set becomes a numeric value rather
      // than a single named member.
      this.Value = (SparePoeType)bytes[4];
    }

    public override CdpTlvType Type => CdpTlvType.SparePoe;
  }

  public sealed class SystemNameCdpTlv : CdpTlv<string>
  {
    public SystemNameCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.SystemName;
  }

  public sealed class SystemOidCdpTlv : CdpTlv<string>
  {
    public SystemOidCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.SystemOid;
  }

  public sealed class TrustBitmapCdpTlv : CdpTlv<byte>
  {
    public TrustBitmapCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 5)
      {
        return;
      }
      // A shorter TLV leaves Value at 0.
      this.Value = bytes[4];
    }

    public override CdpTlvType Type => CdpTlvType.TrustBitmap;
  }

  /// <summary>
  /// Covers every type code Create has no case for, keeping the body as ASCII text.
  /// </summary>
  public sealed class UnknownCdpTlv : CdpTlv<string>
  {
    public UnknownCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    /// <summary>
    /// Always reports Unknown00, whatever type code the frame carried, because that code is not
    /// stored.
    /// </summary>
    public override CdpTlvType Type => CdpTlvType.Unknown00;
  }

  public sealed class UntrustedPortsCosCdpTlv : CdpTlv<byte>
  {
    public UntrustedPortsCosCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 5)
      {
        return;
      }
      // A shorter TLV leaves Value at 0.
      this.Value = bytes[4];
    }

    public override CdpTlvType Type => CdpTlvType.UntrustedPortsCos;
  }

  /// <summary>
  /// Shares VoipVlanInfo and the parsing rules of VoipVlanReplyCdpTlv.
  /// </summary>
  public sealed class VoipVlanQueryCdpTlv : CdpTlv<VoipVlanReplyCdpTlv.VoipVlanInfo>
  {
    public VoipVlanQueryCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 5)
      {
        return;
      }
      var data = bytes[4];
      // Five or six bytes give only the data byte, with VoiceVlan set to 0.
      if (this.Length < 7)
      {
        this.Value = new VoipVlanReplyCdpTlv.VoipVlanInfo(data, 0);
        return;
      }

      var voiceVlan = BinaryPrimitives.ReadUInt16BigEndian(bytes[5..7]);
      this.Value = new VoipVlanReplyCdpTlv.VoipVlanInfo(data, voiceVlan);
    }

    public override CdpTlvType Type => CdpTlvType.VoipVlanQuery;
  }

  public sealed class VoipVlanReplyCdpTlv : CdpTlv<VoipVlanReplyCdpTlv.VoipVlanInfo>
  {
    public record struct VoipVlanInfo(byte Data, ushort VoiceVlan);

    /// <summary>
    /// Below 5 bytes Value keeps the default struct (0, 0). From 7 bytes on, the voice VLAN is read
    /// big-endian from offsets 5–6, so bytes 00 64 give VoiceVlan 100.
    /// </summary>
    public VoipVlanReplyCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      if (this.Length < 5)
      {
        return;
      }
      var data = bytes[4];
      if (this.Length < 7)
      {
        this.Value = new VoipVlanInfo(data, 0);
        return;
      }

      var voiceVlan = BinaryPrimitives.ReadUInt16BigEndian(bytes[5..7]);
      this.Value = new VoipVlanInfo(data, voiceVlan);
    }

    public override CdpTlvType Type => CdpTlvType.VoipVlanReply;
  }

  public sealed class VtpManagementDomainCdpTlv : CdpTlv<string>
  {
    public VtpManagementDomainCdpTlv(scoped ReadOnlySpan<byte> bytes)
      : base(bytes)
    {
      // An empty string results when the TLV has only its 4-byte header.
      this.Value = Encoding.ASCII.GetString(bytes[4..this.Length]);
    }

    public override CdpTlvType Type => CdpTlvType.VtpManagementDomain;
  }
}
