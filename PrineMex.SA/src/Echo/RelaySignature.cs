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

    /// <summary>
    /// The request's signature, which the relay rebuilds from the headers: HMAC-SHA256 with the relay secret (UTF-8)
    /// over the timestamp, the nonce, the relay key and the operation name, one per line, as Base64.
    /// </summary>
    internal static string ComputeSignature(string secret, string timestamp, string nonce, Guid relayKey, string operation)
    {
        using var hmac = new System.Security.Cryptography.HMACSHA256(System.Text.Encoding.UTF8.GetBytes(secret));
        var payload = string.Join("\n", timestamp, nonce, relayKey.ToString("D"), operation);
        return Convert.ToBase64String(hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(payload)));
    }
}
