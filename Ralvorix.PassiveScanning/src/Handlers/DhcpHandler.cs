/*
 * Classifies a captured UDP packet as DHCPv4, DHCPv6 or relayed DHCP by its ports, and fills the
 * caller's NewDeviceData with MAC, IP address, protocol text and parsed DHCP data. TryHandle
 * dispatches on ports. The DHCPv6 paths prefer a MAC taken from a DUID-LL and fall back to an
 * Ethernet address only when PassiveScanner trusts it. Relay traffic first passes a duplicate
 * filter whose dictionary of last-seen timestamps is shared across calls and threads, and is
 * replaced wholesale once its insert counter passes a cap.
 */
using System;
using System.Threading;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Tools;
using PrineMex.Logging;
using PacketDotNet;

namespace Ralvorix.PassiveScanning.Handlers;

public sealed class DhcpHandler : IDhcpHandler
{
    /// <summary>
    /// Insert count after which the dictionary is swapped; the dictionary is presized to 102% of it
    /// (10200 entries).
    /// </summary>
    private const int MaxTransactions = 10000;

    private readonly IPacketForwardingSettings settings;
    private readonly TimeProvider timeProvider;
    /// <summary>
    /// Counts every non-duplicate insert, including refreshes of an expired existing key, so it can
    /// exceed the number of distinct entries.
    /// </summary>
    private int transactionCount;

    /// <summary>
    /// Volatile so that a dictionary swapped in by one thread is read by the others; values are
    /// TimeProvider timestamps, keyed by client hardware address, transaction id and message type.
    /// </summary>
    private volatile System.Collections.Concurrent.ConcurrentDictionary<(ulong, uint, byte), long> transactions =
        new System.Collections.Concurrent.ConcurrentDictionary<(ulong, uint, byte), long>(
            Environment.ProcessorCount, MaxTransactions * 102 / 100);

    public DhcpHandler(IPacketForwardingSettings settings, TimeProvider? timeProvider = null)
    {
        this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
        // An injected TimeProvider lets the duplicate window be driven by a controlled clock.
        this.timeProvider = timeProvider ?? TimeProvider.System;
    }

    public DhcpHandleResult TryHandle(
        UdpPacket udpPacket, EthernetPacket eth, IPPacket ipPacket, NewDeviceData newData)
    {
        // Missing layers yield NotDhcp rather than Dropped, so the packet counts as non-DHCP.
        if (eth == null || ipPacket == null || udpPacket == null)
        {
            return DhcpHandleResult.NotDhcp;
        }

        var srcPort = udpPacket.SourcePort;
        var dstPort = udpPacket.DestinationPort;

        // Port 547 is the DHCPv6 server port (client to server), and 546 below is the client port
        // (server replies).
        if (dstPort == 547)
        {
            return HandleDhcpv6(udpPacket, eth, ipPacket, newData);
        }

        if (dstPort == 546)
        {
            return HandleDhcpv6Reply(udpPacket, eth, ipPacket, newData);
        }

        // DHCPv4 between client port 68 and server port 67, in either direction.
        if ((srcPort == 68 && dstPort == 67) || (srcPort == 67 && dstPort == 68))
        {
            return ParseDhcpAndHandle(udpPacket, newData);
        }

        // Port 67 to 67 is traffic between relay agents and servers, and is handled only when
        // relaying is enabled.
        if (srcPort == 67 && dstPort == 67 && this.settings.IsDhcpRelayEnabled)
        {
            var payload = udpPacket.GetPayloadBytes();

            // 240 bytes is the fixed BOOTP header plus magic cookie; the check also keeps the
            // reads at offsets 4 to 8 and 28 to 36 in bounds.
            if (payload is not { Length: > 240 })
            {
                Logger.LogSection(LogSection.Packetcap, LogLevel.Debug,
                    $"Packet too small to check for dhcp reply duplicate: {payload?.Length ?? 0}/241", LoggingType.File);
                return DhcpHandleResult.Dropped;
            }

            var (isDuplicate, msgType) = this.IsTrackedRelayDuplicate(payload);

            if (isDuplicate)
            {
                Logger.LogSection(LogSection.Packetcap, LogLevel.Debug, "Duplicate dhcp reply", LoggingType.File);
                return DhcpHandleResult.Dropped;
            }

            // The Ethernet source of relayed traffic is the relay, not the client; the peeked
            // message type is passed on to the parser.
            newData.IsForwarded = true;
            return ParseDhcpAndHandle(udpPacket, newData, msgType);
        }

        return DhcpHandleResult.NotDhcp;
    }

    private static readonly TimeSpan RelayDuplicateWindow = TimeSpan.FromMilliseconds(2000);

    /// <summary>
    /// Tracks relayed DHCP messages by client hardware address, transaction id and message type,
    /// and reports a message as a duplicate when the same key was seen within the duplicate window.
    /// </summary>
    internal (bool IsDuplicate, byte MsgType) IsTrackedRelayDuplicate(byte[] payload)
    {
        // The transaction id is at offset 4. The next read takes 8 bytes from offset 28 and shifts
        // out the low 2 bytes, leaving the 6-byte hardware address.
        var xid = System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(payload.AsSpan(4, 4));
        // Client hardware address (payload[28..34]).
        var macBytes = System.Buffers.Binary.BinaryPrimitives.ReadUInt64BigEndian(payload.AsSpan(28)) >> 16;
        var msgType = DhcpParser.PeekMessageType(payload);
        var key = (macBytes, xid, msgType);
        var now = this.timeProvider.GetTimestamp();
        // Snapshot the dictionary once so the lookup and the insert use the same instance even if
        // another thread swaps it meanwhile.
        var current = this.transactions;

        if (current.TryGetValue(key, out var lastSeen))
        {
            var elapsed = this.timeProvider.GetElapsedTime(lastSeen, now);

            // Strictly less than 2000 ms: a repeat after 1500 ms is a duplicate, while one at
            // exactly 2000 ms is not and refreshes the timestamp. Duplicates do not refresh it.
            if (elapsed.TotalMilliseconds < RelayDuplicateWindow.TotalMilliseconds)
            {
                return (true, msgType);
            }
        }

        // Swap only if no other thread has already replaced this snapshot. For example, the
        // 10001st insert publishes a fresh dictionary holding just this key and resets the count
        // to 1. If the reference check fails, the key goes into the old snapshot.
        if (Interlocked.Increment(ref this.transactionCount) > MaxTransactions
            && ReferenceEquals(current, this.transactions))
        {
            var fresh = new System.Collections.Concurrent.ConcurrentDictionary<(ulong, uint, byte), long>(
                Environment.ProcessorCount, MaxTransactions * 102 / 100);
            // Seed the new key before publishing, so the swap does not lose it.
            fresh[key] = now;
            Interlocked.Exchange(ref this.transactions, fresh);
            Interlocked.Exchange(ref this.transactionCount, 1);
        }
        else
        {
            current[key] = now;
        }

        return (false, msgType);
    }

    // ─── Shared / helpers ──────────────────────────────────────────────

    private static DhcpHandleResult ParseDhcpAndHandle(
        UdpPacket udpPacket, NewDeviceData newData, byte? clientPortPacketType = null)
    {
        // clientPortPacketType is null for direct traffic, and is the peeked message type for
        // relayed traffic.
        var dhcpData = DhcpParser.GetDhcpData(udpPacket, clientPortPacketType);

        if (dhcpData is null)
        {
            return DhcpHandleResult.Dropped;
        }

        // Set the protocol as DHCP
        newData.CaptureProtocol = CaptureProtocol.Dhcp;
        newData.ProtocolText = BuildDhcpProtocolText(dhcpData);

        // Add more data
        newData.DhcpData = dhcpData;
        newData.MacAddress = dhcpData.ClientMacAddress;

        // DHCP message types: 3 Request prefers the requested IP over ciaddr, 5 Ack uses yiaddr, 7
        // Release and 8 Inform use ciaddr, and any other type leaves IPv4 null.
        newData.IpV4Address = dhcpData.MessageType switch
        {
            3 => FirstNonEmptyNonZeroIp(dhcpData.RequestedIpAddress, dhcpData.ClientIpAddress),
            5 => FirstNonEmptyNonZeroIp(dhcpData.YourIpAddress, dhcpData.ClientIpAddress),
            7 or 8 => FirstNonEmptyNonZeroIp(dhcpData.ClientIpAddress),
            _ => null
        };
        return DhcpHandleResult.Handled;
    }

    private static string? FirstNonEmptyNonZeroIp(params string?[] candidates)
    {
        foreach (var ip in candidates)
        {
            if (!IsSkippableIp(ip))
            {
                return ip;
            }
        }

        return null;
    }

    private static bool IsSkippableIp(string? ip)
    {
        return string.IsNullOrWhiteSpace(ip) || ip == "0.0.0.0";
    }

    private static string BuildDhcpProtocolText(DhcpData info)
    {
        // Any DhcpVersion other than 6 is labelled DHCPv4.
        var protocolVersion = info.DhcpVersion == 6 ? "DHCPv6" : "DHCPv4";
        return $"{protocolVersion} " + (info.IsRequest ? "(request)" : "(reply)");
    }

    // ─── DHCPv6 handlers ──────────────────────────────────────────────

    private static DhcpHandleResult HandleDhcpv6(
        UdpPacket udpPacket, EthernetPacket eth, IPPacket ipPacket, NewDeviceData newData)
    {
        var dhcpv6Data = DhcpParser.GetDhcpv6Data(udpPacket);
        if (dhcpv6Data is null)
        {
            return DhcpHandleResult.Dropped;
        }

        // A DUID-derived MAC names the client no matter which hop sent the frame.
        var macFromDuid = ExtractMacFromDhcpv6Duid(dhcpv6Data);

        if (string.IsNullOrEmpty(macFromDuid))
        {
            // If IPv6 packet does not contain the mac, do not use if the sender is not trusted, because DHCPv6 requests can be wildly forwarded.
            if (!PassiveScanner.IsEthernetMacTrusted(newData))
            {
                return DhcpHandleResult.Dropped;
            }

            macFromDuid = eth.SourceHardwareAddress.ToString();
        }

        newData.MacAddress = macFromDuid;
        // SetIpAddress routes the request's source address to the IPv4 or IPv6 property and
        // ignores null.
        newData.SetIpAddress(ipPacket?.SourceAddress?.ToString());
        newData.CaptureProtocol = CaptureProtocol.Dhcpv6;
        newData.ProtocolText = "DHCPv6 (request)";
        newData.DhcpData = dhcpv6Data;

        Logger.LogSection(LogSection.Packetcap, LogLevel.Debug,
            $"DHCPv6: registered device {newData.MacAddress}/{newData.IpV6Address} with MAC from DUID {macFromDuid}", LoggingType.File);
        return DhcpHandleResult.Handled;
    }

    private static DhcpHandleResult HandleDhcpv6Reply(
        UdpPacket udpPacket, EthernetPacket eth, IPPacket ipPacket, NewDeviceData newData)
    {
        var dhcpv6Data = DhcpParser.GetDhcpv6Data(udpPacket);
        if (dhcpv6Data is null)
        {
            return DhcpHandleResult.Dropped;
        }

        var macFromDuid = ExtractMacFromDhcpv6Duid(dhcpv6Data);

        if (string.IsNullOrEmpty(macFromDuid))
        {
            // If IPv6 packet does not contain the mac, do not use if the destination is not trusted, because undirected DHCPv6 replies can be wildly forwarded.
            if (!PassiveScanner.IsEthernetMacTrusted(newData))
            {
                return DhcpHandleResult.Dropped;
            }

            // Replies are addressed to the client, so its MAC is the Ethernet destination.
            macFromDuid = eth.DestinationHardwareAddress.ToString();
        }

        newData.MacAddress = macFromDuid;
        // The client's address is the reply's destination.
        newData.SetIpAddress(ipPacket?.DestinationAddress?.ToString());
        newData.CaptureProtocol = CaptureProtocol.Dhcpv6;
        newData.ProtocolText = "DHCPv6 (reply)";
        newData.DhcpData = dhcpv6Data;

        Logger.LogSection(LogSection.Packetcap, LogLevel.Debug,
            $"DHCPv6: registered device {newData.MacAddress}/{newData.IpV6Address} with MAC from DUID {macFromDuid}", LoggingType.File);
        return DhcpHandleResult.Handled;
    }

    /// <summary>
    /// Extracts a MAC address from a DHCPv6 DUID-LL (type 3): 2B type + 2B hardware type + link-layer address.
    /// For Ethernet (hw type 1) DUIDs the 6 bytes following the header are the MAC.
    /// </summary>
    private static string? ExtractMacFromDhcpv6Duid(DhcpData? dhcpData)
    {
        try
        {
            if (string.IsNullOrEmpty(dhcpData?.DUID))
            {
                return null;
            }

            // Colons are stripped, e.g. "00:03:00:01:aa:bb:cc:dd:ee:ff" becomes 20 hex characters.
            var hex = dhcpData!.DUID!.Replace(":", string.Empty);

            // Minimum: type(2)+hwType(2)+MAC(6) = 10 bytes = 20 hex chars
            if (hex.Length < 20)
            {
                return null;
            }

            // Throws on odd length or non-hex characters; the catch below turns that into null.
            var bytes = Convert.FromHexString(hex);

            // DUID-LL (type 3) with hardware type Ethernet (1)
            if (bytes.Length >= 10 && bytes[0] == 0x00 && bytes[1] == 0x03 && bytes[2] == 0x00 && bytes[3] == 0x01)
            {
                // Skips the 4 header bytes and returns 6 bytes as 12 uppercase hex characters
                // without separators, e.g. "AABBCCDDEEFF".
                return Convert.ToHexString(bytes, 4, 6);
            }
        }
        catch (Exception ex)
        {
            // Failures are logged at debug level and reported as no MAC, so callers take the
            // Ethernet fallback path.
            Logger.LogSection(LogSection.Packetcap, LogLevel.Debug,
                ex, "DHCPv6 DUID to MAC extraction failed", LoggingType.File);
        }

        return null;
    }
}
