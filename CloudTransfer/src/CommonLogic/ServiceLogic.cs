using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using CommonLogic.Components;
using Virtualization.HyperV;

namespace ServiceLogic
{
    /// <summary>
    /// Connects the window to the Hyper-V backup service of a host over net.tcp
    /// (net.tcp://host:port/Uranium_Remote_Service, file stream at .../filedata); the service
    /// listens on a port from 47500 up. Each step is reported to the status handlers.
    /// </summary>
    public class ServiceConnector
    {
        public class ServiceEventArgs : EventArgs
        {
            private readonly string _message;

            public ServiceEventArgs(string message)
            {
                _message = message;
            }

            public string GetMessage()
            {
                return _message;
            }
        }

        public const int FirstPort = 47500;
        private const int PortsTried = 10;
        private event EventHandler<ServiceEventArgs> Status;

        public bool Connected { get; private set; }
        public string Port { get; private set; } = FirstPort.ToString();
        // Status messages are raised to the handlers; where the caller shows them (its own coordinates).
        public bool ShowStatus { get; set; }
        public int StatusTop { get; set; }
        public int StatusLeft { get; set; }

        public void AddStatusHandler(EventHandler<ServiceEventArgs> handler)
        {
            Status += handler;
        }

        /// <summary>
        /// A client of the service at host:port, which must answer a ping within timeoutSeconds.
        /// </summary>
        public UraniumServiceClientClient Connect(string host, string port, InstanceContext callback, int timeoutSeconds)
        {
            Report(host + ":" + port);
            var binding = new NetTcpBinding(SecurityMode.None) { SendTimeout = TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds)), MaxReceivedMessageSize = int.MaxValue };
            var client = new UraniumServiceClientClient(callback, binding, new EndpointAddress("net.tcp://" + host + ":" + port + "/Uranium_Remote_Service"));
            client.Ping();
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            Connected = true;
            Port = port;
            return client;
        }

        /// <summary>
        /// Connects on the given port or, unless the host and port are fixed (hostLocked), on the
        /// first port that answers; null when none does.
        /// </summary>
        public UraniumServiceClientClient Discover(string host, InstanceContext callback, int port, bool hostLocked)
        {
            Connected = false;
            try
            {
                return Connect(host, port.ToString(), callback, 5);
            }
            catch (Exception e) when (e is CommunicationException || e is System.TimeoutException || e is SocketException)
            {
                Report(e.Message);
            }
            if (hostLocked)
            {
                return null;
            }
            int found = FindServicePort(host, callback);
            return found == 0 ? null : Connect(host, found.ToString(), callback, 5);
        }

        // The first port from 47500 on which the service answers, or 0.
        public int FindServicePort(string host, InstanceContext callback)
        {
            for (int port = FirstPort; port < FirstPort + PortsTried; port++)
            {
                try
                {
                    UraniumServiceClientClient client = Connect(host, port.ToString(), callback, 1);
                    client.Close();
                    return port;
                }
                catch (Exception e) when (e is CommunicationException || e is System.TimeoutException || e is SocketException)
                {
                    Connected = false;
                }
            }
            return 0;
        }

        /// <summary>
        /// Empty when the service answers and accepts this host, else the error text.
        /// </summary>
        public string CheckConnection(UraniumServiceClientClient server, string host)
        {
            try
            {
                server.Ping();
                return server.CheckIP(host) ? string.Empty : "The service refuses this host: " + host;
            }
            catch (Exception e) when (e is CommunicationException || e is System.TimeoutException)
            {
                return e.Message;
            }
        }

        public ServiceFileStreamClient CreateFileStreamClient(string host, int port)
        {
            var binding = new NetTcpBinding(SecurityMode.None) { TransferMode = TransferMode.Streamed, MaxReceivedMessageSize = long.MaxValue, SendTimeout = TimeSpan.FromHours(1), ReceiveTimeout = TimeSpan.FromHours(1) };
            return new ServiceFileStreamClient(binding, new EndpointAddress("net.tcp://" + host + ":" + port + "/Uranium_Remote_Service/filedata"));
        }

        private void Report(string message)
        {
            if (ShowStatus)
            {
                Status?.Invoke(this, new ServiceEventArgs(message));
            }
        }
    }

    /// <summary>
    /// Starts the backup service of this machine when it is installed and stopped.
    /// </summary>
    public class ServiceHelper
    {
        public const string ServiceName = "UraniumService";

        public ServiceHelper()
        {
            try
            {
                using (var service = new ServiceController(ServiceName))
                {
                    if (service.Status == ServiceControllerStatus.Stopped)
                    {
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.ServiceProcess.TimeoutException || e is PlatformNotSupportedException)
            {
                Logger.error(ServiceName + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// The shared secret of the window and the service. It is a hidden string, which is not
    /// decoded: a placeholder.
    /// </summary>
    public static class TokenSource
    {
        public static byte[] GetTokenBytes()
        {
            return Encoding.Default.GetBytes("[token secret]");
        }
    }

    /// <summary>
    /// The sign-in of the window at the service: the answer to the service's challenge (HMAC of it
    /// with the shared secret) is exchanged for a token.
    /// </summary>
    public static class Token
    {
        public static string CallServiceForToken(string secret, string challenge)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(challenge ?? string.Empty)));
            }
        }

        // The service sends the token base64-encoded.
        public static string DecodeToken(string token)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(token));
        }
    }
}

namespace CloudTransfer
{
    /// <summary>
    /// Whether a machine's node of the tree (by id) was expanded, to restore it after a reload.
    /// </summary>
    public class TreeItemState
    {
        private readonly string _id;
        private readonly bool _expanded;

        public TreeItemState(string id, bool expanded)
        {
            _id = id;
            _expanded = expanded;
        }

        public string GetId()
        {
            return _id;
        }

        public bool GetExpanded()
        {
            return _expanded;
        }
    }
}
