using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using PrineMex.Logging;

namespace PrineMex.SA.Echo;

/// <summary>
/// Server-sent reason when the Echo Relay rejects the caller. A value the client doesn't
/// recognise gets mapped to "Unrecognised" here.
/// </summary>
internal static class RelayAuthFaults
{
    internal const string UnrecognisedReason = "Unrecognised";

    // The element name the server writes for the detail (the contract name of RelayAuthFaultMirror).
    private const string RelayAuthFaultName = "RelayAuthFault";

    // Allowed characters for a server-sent reason. Anything else falls back to
    // UnrecognisedReason so a fault can never inject markup into a notification
    // or log message.
    private static readonly Regex AllowedReasonRegex = new Regex("^[A-Za-z0-9 _-]{1,64}$", RegexOptions.CultureInvariant);
    /// <summary>
    /// The serializer is created once and shared by every fault parse.
    /// </summary>
    private static readonly DataContractSerializer FaultSerializer = new DataContractSerializer(typeof(RelayAuthFaultMirror));

    internal static bool TryGetReason(FaultException fault, out string reason) =>
        TryGetReason(fault.CreateMessageFault(), out reason);

    /// <summary>
    /// Returns true only for a relay auth fault detail. The reason it gives is then either an
    /// allowlisted string or UnrecognisedReason, never null.
    /// </summary>
    internal static bool TryGetReason(MessageFault messageFault, out string reason)
    {
        reason = null;

        if (!messageFault.HasDetail)
        {
            return false;
        }

        using var reader = messageFault.GetReaderAtDetailContents();

        // Only the first detail element is checked. Anything with another name or namespace is
        // left to the caller as an ordinary fault.
        if (reader.LocalName != RelayAuthFaultName || reader.NamespaceURI != Namespaces.Ralvorix)
        {
            return false;
        }

        var detail = (RelayAuthFaultMirror)FaultSerializer.ReadObject(reader);
        // A missing reason, one over 64 characters, or one with characters outside letters,
        // digits, space, underscore and hyphen all become UnrecognisedReason.
        reason = detail.Reason != null && AllowedReasonRegex.IsMatch(detail.Reason) ? detail.Reason : UnrecognisedReason;

        return true;
    }

    /// <summary>
    /// Returns the qualified name of a fault detail element that isn't the relay auth fault.
    /// </summary>
    internal static bool TryGetUnrecognisedDetail(FaultException fault, out string name, out string ns)
    {
        name = null;
        ns = null;

        var messageFault = fault.CreateMessageFault();

        if (!messageFault.HasDetail)
        {
            return false;
        }

        using var reader = messageFault.GetReaderAtDetailContents();

        // This is the inverse of the check in TryGetReason, so a detail is reported by at most one
        // of the two methods.
        if (reader.LocalName == RelayAuthFaultName && reader.NamespaceURI == Namespaces.Ralvorix)
        {
            return false;
        }

        name = reader.LocalName;
        ns = reader.NamespaceURI;

        return true;
    }

    /// <summary>
    /// The contract name and namespace must match what the server writes, or ReadObject cannot
    /// deserialise the detail.
    /// </summary>
    [DataContract(Name = RelayAuthFaultName, Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.IService")]
    private sealed class RelayAuthFaultMirror
    {
        [DataMember(Name = nameof(Reason))]
        public string Reason { get; set; }
    }
}
