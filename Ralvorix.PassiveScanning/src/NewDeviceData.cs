using System;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Domain.Parsers;
using PrineMex.Utilities.IpAddresses;

namespace Ralvorix.PassiveScanning;

/// <summary>
/// Represents information about a new device.
/// </summary>
public class NewDeviceData
{
    /// <summary>
    /// Gets or sets the IPv4 address assigned to the device.
    /// </summary>
    public string? IpV4Address { get; set; }

    /// <summary>
    /// Gets or sets the IPv6 address assigned to the device.
    /// </summary>
    public string? IpV6Address { get; set; }

    /// <summary>
    /// Gets or sets the MAC address of the device.
    /// </summary>
    /// <remarks>
    /// The value should be a validated MAC address; unvalidated addresses may lead to lookup failures or incorrect device identification.
    /// </remarks>
    public string? MacAddress { get; set; }

    /// <summary>
    /// Gets or sets the default gateway used by the device.
    /// </summary>
    [Obsolete]
    public string? DefaultGateway { get; set; }

    /// <summary>
    /// Gets or sets the network mask for the device.
    /// </summary>
    [Obsolete]
    public string? NetMask { get; set; }

    /// <summary>
    /// Gets or sets the capture protocol used to obtain this device information.
    /// </summary>
    public CaptureProtocol CaptureProtocol { get; set; }

    /// <summary>
    /// Gets or sets the protocol-specific text extracted from network packets.
    /// </summary>
    public string? ProtocolText { get; set; }

    /// <summary>
    /// Gets or sets the DHCP-specific data extracted from network packets.
    /// </summary>
    public DhcpData? DhcpData { get; set; }

    /// <summary>
    /// Gets or sets the User-Agent, extracted from network packets.
    /// </summary>
    public string? UserAgent { get; set; }

    /// <summary>
    /// Gets or sets the SMB-specific data extracted from network packets.
    /// </summary>
    public SmbData? SmbData { get; set; }

    /// <summary>
    /// Gets or sets the CDP-specific data extracted from network packets.
    /// </summary>
    public CdpData? CdpData { get; set; }

    /// <summary>
    /// Gets or sets the LLDP-specific data extracted from network packets.
    /// </summary>
    public LldpData? LldpData { get; set; }

    /// <summary>
    /// Gets or sets the combined capture protocols that uncovered this data.
    /// </summary>
    public CaptureProtocol TunnelProtocols { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this network data was forwarded (e.g. DHCP relay)
    /// and therefore lacks a trustworthy client MAC as the Ethernet source address.
    /// </summary>
    public bool IsForwarded { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the device was detected as an Android device
    /// using a randomized MAC address.
    /// </summary>
    public bool IsAndroidRandomized { get; set; }

    /// <summary>
    /// Parses an IP address string and populates the appropriate property (IPv4 or IPv6).
    /// Null or whitespace-only values are silently ignored.
    /// </summary>
    /// <param name="ipAddress">The raw IP address string from a network packet.</param>
    public void SetIpAddress(string? ipAddress)
    {
        // Empty input leaves both address properties untouched instead of clearing them.
        if (string.IsNullOrWhiteSpace(ipAddress))
        {
            return;
        }

        // Only the matching property is written, so a later call for the other family keeps the
        // earlier address.
        if (IpTools.IsIPv4Address(ipAddress))
        {
            IpV4Address = ipAddress;
            return;
        }

        // A string that is neither IPv4 nor IPv6 is silently ignored, and neither property
        // changes.
        if (IpTools.IsIPv6Address(ipAddress))
        {
            IpV6Address = ipAddress;
        }
    }
}
