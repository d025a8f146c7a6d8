using System;
using System.Configuration;
using System.Net.Sockets;
using System.Runtime.Remoting;
using Castle.DynamicProxy;
using GarraLia.RemotingSharedLib.Business.Preferences;
using GarraLia.RemotingSharedLib.Business.UserContent;
using GarraLia.RemotingSharedLib.Service;

namespace GarraLia.RemotingClient
{
    /// <summary>
    /// The user interface's link to the local backup service.
    /// </summary>
    public interface IRemotingClient
    {
        // The interface was started with the computer (not by the user).
        bool StartupLaunch { get; set; }
        LocalPreferences LocalApplicationPref { get; }
        ServerPreferences ServerApplicationPref { get; }
        UserInfo UserInfo { get; }
    }

    /// <summary>
    /// Reads the service's state over .NET remoting at the appSettings "RemotingServiceUrl"
    /// (default tcp://localhost:8585/RemotingService).
    /// </summary>
    public class RemotingClient : IRemotingClient
    {
        private IRemotingService _service;

        public RemotingClient()
        {
            Connect();
        }

        public bool StartupLaunch { get; set; }

        public LocalPreferences LocalApplicationPref => _service.GetLocalApplicationPreferences();

        public ServerPreferences ServerApplicationPref => _service.GetServerApplicationPreferences();

        public UserInfo UserInfo => _service.GetUserInfo();

        /// <summary>
        /// Makes a new proxy of the service, as after the service restarted.
        /// </summary>
        public void Connect()
        {
            string url = ConfigurationManager.AppSettings["RemotingServiceUrl"] ?? "tcp://localhost:8585/RemotingService";
            _service = (IRemotingService) Activator.GetObject(typeof(IRemotingService), url);
        }
    }

    /// <summary>
    /// Passes each call to the client; a call that fails because the service went away is tried
    /// once more on a new connection.
    /// </summary>
    public class RemotingClientProxy : IInterceptor
    {
        private readonly RemotingClient _client;

        public RemotingClientProxy(RemotingClient client)
        {
            _client = client;
        }

        public void Intercept(IInvocation invocation)
        {
            try
            {
                invocation.Proceed();
            }
            catch (Exception e) when (e is RemotingException || e is SocketException)
            {
                _client.Connect();
                invocation.Proceed();
            }
        }
    }
}
