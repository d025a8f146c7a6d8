using System;
using System.Globalization;

namespace PrineMex.SA.Echo;

/// <summary>
/// Transport layer wire constants for the Echo Relay authentication scheme. These travel
/// as plain HTTP headers.
/// </summary>
internal static class RelaySignature
{
    internal const string TimestampHeader = "X-Echo-Relay-Timestamp";

    internal const string NonceHeader = "X-Echo-Relay-Nonce";

    internal const string SignatureHeader = "X-Echo-Relay-Signature";

    /// <summary>
    /// Whole seconds since the Unix epoch, formatted as invariant digits, for example "1700000000".
    /// </summary>
    internal static string CreateTimestamp() =>
        DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens.
    /// </summary>
    internal static string CreateNonce() =>
        Guid.NewGuid().ToString("N");
}
