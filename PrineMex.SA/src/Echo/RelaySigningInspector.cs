using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using PrineMex.Domain.Echo;
using PrineMex.ISA;
using PrineMex.Logging;

namespace PrineMex.SA.Echo;

/// <summary>
/// Adds the relay signing inspector to the client runtime of the endpoint it is attached to.
/// </summary>
internal sealed class RelaySigningBehavior : IEndpointBehavior
{
    private readonly IRelayCredentialProvider _credentialProvider;

    public RelaySigningBehavior(IRelayCredentialProvider credentialProvider)
    {
        _credentialProvider = credentialProvider;
    }

    // Maps the SoapAction of every contract operation to its operation name.
    internal static IReadOnlyDictionary<string, string> OperationNames(ContractDescription contract) =>
        contract.Operations.ToDictionary(
            operation => operation.Messages.First(m => m.Direction == MessageDirection.Input).Action,
            operation => operation.SyncMethod.Name);

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
        clientRuntime.ClientMessageInspectors.Add(
            new RelaySigningInspector(_credentialProvider, OperationNames(endpoint.Contract)));
    }

    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
    }

    public void Validate(ServiceEndpoint endpoint)
    {
    }
}

internal sealed class RelaySigningInspector : IClientMessageInspector
{
    private readonly IRelayCredentialProvider _credentialProvider;
    private readonly IReadOnlyDictionary<string, string> _operationNames;

    public RelaySigningInspector(
        IRelayCredentialProvider credentialProvider,
        IReadOnlyDictionary<string, string> operationNames)
    {
        _credentialProvider = credentialProvider;
        _operationNames = operationNames;
    }

    public object BeforeSendRequest(ref Message request, IClientChannel channel)
    {
        // The credential is fetched on every send, so a rotated secret is used from the next call
        // onward.
        var credential = _credentialProvider.GetCurrent();

        // Without an issued credential or a known operation the request goes out unsigned.
        if (string.IsNullOrEmpty(credential?.Secret) || !_operationNames.TryGetValue(request.Headers.Action, out var operation))
        {
            return null;
        }

        var timestamp = RelaySignature.CreateTimestamp();
        var nonce = RelaySignature.CreateNonce();

        // An existing HTTP property is reused so headers already set by other code are kept
        // alongside the signing headers.
        if (!request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out var httpProperty))
        {
            httpProperty = new HttpRequestMessageProperty();
            request.Properties.Add(HttpRequestMessageProperty.Name, httpProperty);
        }

        var httpRequestProperty = (HttpRequestMessageProperty)httpProperty;
        // The timestamp and nonce sent in these headers are the same values passed to
        // ComputeSignature, so the receiver can rebuild the signature from them.
        httpRequestProperty.Headers[RelaySignature.TimestampHeader] = timestamp;
        httpRequestProperty.Headers[RelaySignature.NonceHeader] = nonce;
        httpRequestProperty.Headers[RelaySignature.SignatureHeader] = RelaySignature.ComputeSignature(
            credential.Secret,
            timestamp,
            nonce,
            credential.RelayKey,
            operation);

        return null;
    }

    public void AfterReceiveReply(ref Message reply, object correlationState)
    {
        // Only faults are inspected. Normal replies and a null reply pass through untouched.
        if (reply == null || !reply.IsFault)
        {
            return;
        }

        // The reply body is fault detail, so it's bounded before the detail is materialised.
        MessageFault messageFault;

        try
        {
            // Fault detail is limited to 65536 bytes while it is buffered.
            messageFault = MessageFault.CreateFault(reply, 65536);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            // The size bound tripped or the fault couldn't be read, so surface a plain
            // communication failure.
            throw new CommunicationException($"Echo Relay fault reply rejected: {e.GetType().Name}.", e);
        }

        bool isAuthFault;
        string reason;

        try
        {
            // A detail that cannot be read is logged with its exception type only and handled as a
            // non-auth fault. OutOfMemoryException is never caught.
            isAuthFault = RelayAuthFaults.TryGetReason(messageFault, out reason);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Warning, $"Echo Relay fault detail could not be read: {e.GetType().Name}.");
            isAuthFault = false;
            reason = null;
        }

        if (isAuthFault)
        {
            // Only the recognised, allowlisted reason is ever surfaced; the raw fault text is never
            // logged or promoted to a notification.
            throw new RelayAuthRejectedException(reason);
        }

        // Non-auth faults are rethrown from the buffered fault, because the original reply message
        // has already been consumed.
        throw FaultException.CreateFault(messageFault);
    }
}
