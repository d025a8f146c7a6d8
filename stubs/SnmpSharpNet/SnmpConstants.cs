// Stand-in for the SnmpSharpNet library, which NuGet does not serve: protocol versions, USM
// protocol choices, error codes and their texts (RFC 3416 section 3, RFC 3414, RFC 3826).
using System;

namespace SnmpSharpNet
{
    /// <summary>Valued as the msgVersion sent on the wire.</summary>
    public enum SnmpVersion
    {
        Ver1 = 0,
        Ver2 = 1,
        Ver3 = 3
    }

    /// <summary>USM authentication (RFC 3414): HMAC-MD5-96 or HMAC-SHA-96.</summary>
    public enum AuthenticationDigests
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2
    }

    /// <summary>
    /// USM privacy: DES-CBC (RFC 3414) and AES-CFB-128 (RFC 3826; 192/256-bit keys extended as the
    /// draft-blumenthal-aes-usm scheme does). The _CFB variants extend the 192/256-bit key the other
    /// common way (draft-reeder-snmpv3-usm-3desede, as Cisco agents do). Number 5 (Triple-DES) has no
    /// caller and is not carried.
    /// </summary>
    public enum PrivacyProtocols
    {
        None = 0,
        DES = 1,
        AES128 = 2,
        AES192 = 3,
        AES256 = 4,
        AES192_CFB = 6,
        AES256_CFB = 7
    }

    public static class SnmpConstants
    {
        public const int ErrNoError = 0;
        public const int ErrTooBig = 1;

        /// <summary>BER tag of the endOfMibView exception value.</summary>
        public const byte SMI_ENDOFMIBVIEW = 0x82;
    }

    public static class SnmpError
    {
        private static readonly string[] Texts =
        {
            "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr", "noAccess", "wrongType",
            "wrongLength", "wrongEncoding", "wrongValue", "noCreation", "inconsistentValue",
            "resourceUnavailable", "commitFailed", "undoFailed", "authorizationError", "notWritable",
            "inconsistentName"
        };

        /// <summary>The RFC 3416 name of an error-status value.</summary>
        public static string ErrorMessage(int errorCode)
        {
            return errorCode >= 0 && errorCode < Texts.Length ? $"{Texts[errorCode]} ({errorCode})" : $"unknown error ({errorCode})";
        }
    }

    public class SnmpException : Exception
    {
        public SnmpException(string message) : base(message)
        {
        }

        public SnmpException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
