using System;
using System.Globalization;

namespace Ralvorix.PassiveScanning.Identity;

/// <summary>
/// Helpers for decoding the standard bit flags inside a MAC address OUI byte
/// (IEEE 802 — specifically the "U/L" Universal/Local bit).
/// </summary>
public static class MacAddressFlags
{
    /// <summary>
    /// Determines whether a MAC address is locally administered (IEEE 802 U/L
    /// bit set in the first OUI byte). Locally-administered MACs are not
    /// assigned by any manufacturer.
    /// </summary>
    public static bool IsLocallyAdministered(string? formattedMac)
    {
        // Only the first two characters are parsed, so any separator style works as long as the
        // string begins with the first octet, e.g. "02:..." or "02AB...".
        if (string.IsNullOrEmpty(formattedMac) || formattedMac.Length < 2)
        {
            return false;
        }

        if (!byte.TryParse(formattedMac.AsSpan(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var firstOctet))
        {
            return false;
        }

        // Bit 1 (value 0x02) is the U/L bit; for example first octet 0x02 or 0xDA is local, while
        // 0x00 or 0xA8 is not.
        return (firstOctet & (1 << 1)) != 0;
    }
}
