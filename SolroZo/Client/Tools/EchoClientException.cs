using System;

namespace Ralvorix.Echo.Client.Tools
{
    /// <summary>
    /// The agent's own failures; callers tell them apart by Message, as with EchoException.
    /// </summary>
    public class EchoClientException : ApplicationException
    {
        public EchoClientException(string message) : base(message) { }

        public static EchoClientException AssetNotFound() => new EchoClientException("AssetNotFound");

        public static EchoClientException CouldNotCreateCommunicationChannel() => new EchoClientException("CouldNotCreateCommunicationChannel");
    }
}
