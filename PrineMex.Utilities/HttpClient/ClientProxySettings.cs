using System.Net;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// The proxy the scan server's outgoing HTTP goes through.
    /// </summary>
    public class ClientProxySettings
    {
        public string Url { get; set; }
        public int Port { get; }
        public NetworkCredential Credential { get; set; }

        public ClientProxySettings(string url, int port)
        {
            Url = url;
            Port = port;
        }

        public IWebProxy GenerateWebProxy()
        {
            return new WebProxy(Url, Port) { Credentials = Credential };
        }
    }
}
