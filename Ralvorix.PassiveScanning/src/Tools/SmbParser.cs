using System.Linq;
using Ralvorix.PassiveScanning.Domain;
using PacketDotNet;
using PrineMex.Logging;
using SMBLibrary.SMB1;

namespace Ralvorix.PassiveScanning.Tools;

/// <summary>
/// Extracts OS / workgroup information from an SMB packet payload.
/// One-shot static parser: takes a <see cref="TransportPacket"/>, reads its
/// payload, returns <c>null</c> if it isn't an SMBv1 Session_Setup_AndX
/// request or response carrying a NativeOS field.
/// </summary>
public static class SmbParser
{
    public const ushort NetBiosOverTCPPort = 139;
    public const ushort DirectTCPPort = 445;

    /// <summary>
    /// Returns the parsed <see cref="SmbData"/>, or <c>null</c> when the
    /// payload isn't a usable Session_Setup_AndX frame.
    /// </summary>
    public static SmbData Parse(TransportPacket packet)
    {
        var payloadBytes = packet.GetPayloadBytes();
        if (payloadBytes == null || payloadBytes.Length < 9)
            return null;

        try
        {
            // NetBIOS session-message: first byte is the message type (0x00 for "Session_Message"),
            // followed by 3-byte length.
            if (payloadBytes[0] != 0)
                return null;

            // Reads four bytes big-endian from offset 0; because byte 0 was already checked to be
            // zero, this equals the 3-byte NetBIOS length field.
            int ntbioeLength = BigEndianBitConverter.ToInt(payloadBytes, 0);
            // The length must cover exactly the bytes after the 4-byte header, so truncated or
            // coalesced TCP segments are rejected rather than parsed partially.
            if (ntbioeLength != payloadBytes.Length - 4)
                return null;

            var smbBytes = payloadBytes.Skip(4).ToArray();
            var magicString = smbBytes.Take(4).ToArray().ToString(StringType.Hex);
            // The first four bytes after the NetBIOS header are compared as hex text,
            // case-insensitively, so hex output in either case matches.
            bool isSmb1 = string.Equals(magicString, l.bu(-15504419), StringComparison.InvariantCultureIgnoreCase);
            if (!isSmb1)
                return null;

            var message = new SMB1Message(smbBytes);
            // Only the first Session_Setup_AndX command in a chained message is considered; other
            // commands are ignored.
            var command = message.Commands.FirstOrDefault(c => c is SessionSetupAndXRequest or SessionSetupAndXRequestExtended or SessionSetupAndXResponse or SessionSetupAndXResponseExtended);
            switch (command)
            {
                // An empty or missing NativeOS yields null, so callers only ever receive SmbData
                // with a non-empty NativeOs.
                case SessionSetupAndXRequest req when !string.IsNullOrEmpty(req.NativeOS):
                    return new SmbData { NativeOs = req.NativeOS, NativeLM = req.NativeLanMan };
                case SessionSetupAndXRequestExtended req when !string.IsNullOrEmpty(req.NativeOS):
                    return new SmbData { NativeOs = req.NativeOS, NativeLM = req.NativeLanMan };
                case SessionSetupAndXResponse rsp when !string.IsNullOrEmpty(rsp.NativeOS):
                    return new SmbData { NativeOs = rsp.NativeOS, NativeLM = rsp.NativeLanMan };
                case SessionSetupAndXResponseExtended rsp when !string.IsNullOrEmpty(rsp.NativeOS):
                    return new SmbData { NativeOs = rsp.NativeOS, NativeLM = rsp.NativeLanMan };
                default:
                    return null;
            }
        }
        catch (Exception e)
        {
            // Malformed SMB payloads throw inside SMBLibrary; they are logged at Info level and
            // treated as not SMB instead of propagating.
            Logger.LogSection(LogSection.PacketHandler, LogLevel.Info, e, l.bu(-15504468), LoggingType.File);
        }

        return null;
    }
}
