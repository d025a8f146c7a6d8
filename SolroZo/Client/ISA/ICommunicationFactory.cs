using System;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.ISA
{
    /// <summary>
    /// Picks the channel to the scanning server (direct) or the relay.
    /// </summary>
    public interface ICommunicationFactory
    {
        ICommunicationSender CreateCommunication(IConfigSettings settings, Guid agentKey, Guid assetId, string relayUrl, OperatingSystemFamily operatingSystem, bool relayOnly);
    }
}
