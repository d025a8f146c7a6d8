using System;
using Ralvorix.PassiveScanning.Domain;

namespace Ralvorix.PassiveScanning.Identity;

/// <summary>
/// Android-family device detection from vendor-class (Option 60) and hostname
/// (Option 12), gated on the MAC being locally administered. Hostname is
/// checked first, Option 60 second; both are case-insensitive prefix matches.
/// </summary>
public static partial class AndroidRandomizedMacDetector
{
    /// <summary>
    /// Detection from stored DHCPv4 fingerprint fields. Builds an ephemeral
    /// <see cref="DhcpData"/> instance from the two stored fields and delegates
    /// to <see cref="IsAndroidRandomizedMac"/>.
    /// </summary>
    public static bool IsAndroidRandomizedMacFromStoredFingerprint(string? formattedMac, Dhcpv4Info? storedFingerprint)
    {
        // Without a stored fingerprint there is no hostname or vendor to match, so the device is
        // never flagged.
        if (storedFingerprint is null)
        {
            return false;
        }

        // Only hostname and vendor are copied because those are the only fields
        // IsAndroidRandomizedMac reads.
        var dhcp = new DhcpData
        {
            HostName = storedFingerprint.DhcpHostName,
            Vendor = storedFingerprint.DhcpVendor
        };

        return IsAndroidRandomizedMac(formattedMac, dhcp);
    }

    /// <summary>
    /// Detection from full <see cref="DhcpData"/> input. Hostname is checked
    /// first, Option 60 second — both case-insensitive prefix matches.
    /// </summary>
    public static bool IsAndroidRandomizedMac(string? formattedMac, DhcpData? dhcp)
    {
        // The locally-administered check comes first: a MAC assigned by a manufacturer is never
        // flagged, whatever the hostname says.
        if (!MacAddressFlags.IsLocallyAdministered(formattedMac))
        {
            return false;
        }

        if (dhcp is null)
        {
            return false;
        }

        // Values are trimmed so that padded option strings still match the prefixes.
        var hostName = dhcp.HostName?.Trim();
        var vendorClassId = dhcp.Vendor?.Trim();

        if (!string.IsNullOrEmpty(hostName) && hostName.StartsWith(HostNamePrefix, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (!string.IsNullOrEmpty(vendorClassId) && vendorClassId.StartsWith(VendorClassIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }
}
