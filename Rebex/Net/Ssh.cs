#pragma warning disable 1591    // CS1591: Missing XML comment for publicly visible type or member
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

using Rebex.TerminalEmulation;

namespace Rebex.Net
{

	/// <summary>
	/// Secure Shell (SSH) application-level protocol.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Ssh : NetworkSession, IDisposable
#if REBEX_TERMINAL
		, IShellChannelFactory
#endif
	{
		/// <summary>
		/// SSH protocol default port number.
		/// </summary>
		public const int DefaultPort = 22;

		internal const string ObjectName = "Ssh";

		private const int DefaultScriptingColumns = 80;
		private const int DefaultScriptingRows = 25;

		private SshSettings _parameters;
		private ISocketFactory _factory;
		private bool _disposed;
		private bool _connecting;
		private bool _connected;
		private SshSession _session;
		private bool _xsession;
		private bool _forwardingEventHandlerIsDefault;
		private List<SshTunnel> _tunnels;
		private List<SshTunnel> _incomingTunnels;
		private List<ChannelSocketRelay> _incomingChannels;
		private Encoding _encoding = EncodingTools.Default;
		private int _timeout = 60000;
		private object _sync = new object();

		/// <summary>
		/// Initializes a new instance of the Ssh class.
		/// </summary>
		public Ssh()
		{
			ComponentInfo.EnsureInitialized();
			_Init();
			_parameters = new SshSettings();
		}

		/// <summary>
		/// Occurs when SSH banner is received from the server.
		/// </summary>
		public event SshMessageEventHandler BannerReceived;

		/// <summary>
		/// Occurs when a fingerprint of the server's public key is received from the server.
		/// </summary>
		/// <remarks>
		/// <para>If no handler is registered, the server key is accepted.</para>
		/// </remarks>
		public event SshFingerprintEventHandler FingerprintCheck;

		/// <summary>
		/// Occurs when authentication to SSH server is requested.
		/// </summary>
		public event SshAuthenticationRequestEventHandler AuthenticationRequest;

		#region timing

		private void RaiseEvent<D>(Rebex.Threading.EventHandler<D> handler, D e, AsyncContext context)
		{
			if (context == null || context.Dispatcher == null || _parameters.RaiseEventsFromCurrentThread)
			{
				handler(e);
				return;
			}

			context.Dispatcher.BeginInvoke(handler, e);
		}

		private void RaiseEventSync<D>(Rebex.Threading.EventHandler<D> handler, D e, AsyncContext context)
		{
			if (context == null || context.Dispatcher == null || _parameters.RaiseEventsFromCurrentThread)
			{
				handler(e);
				return;
			}

			context.Dispatcher.Invoke(handler, e);
		}

		#endregion

		#region resources

		private bool IsFingerprintCheckEventSet { get { return FingerprintCheck != null; } }

		private void OnBannerReceived(SshMessageEventArgs e)
		{
			if (BannerReceived != null)
				BannerReceived(this, e);
		}

		private void OnFingerprintCheck(SshFingerprintEventArgs e)
		{
			if (FingerprintCheck != null)
				FingerprintCheck(this, e);
			else
				e.Accept = true;
		}

		private void OnAuthenticationRequest(SshAuthenticationRequestEventArgs e)
		{
			if (AuthenticationRequest != null)
				AuthenticationRequest(this, e);
		}

		internal void WriteLog(LogLevel level, string source, string text, byte[] buffer, int index, int count)
		{
			if (LogWriter != null)
			{
				if (LogWriter.Level <= level)
					LogWriter.Write(level, GetType(), InstanceId, source, text, buffer, index, count);
			}
		}

		internal void WriteLog(LogLevel level, string source, string format, params object[] args)
		{
			if (LogWriter != null)
			{
				if (LogWriter.Level <= level)
				{
					string message;

					if (args == null || args.Length == 0)
						message = format;
					else
						message = string.Format(format, args);

					LogWriter.Write(level, GetType(), InstanceId, source, message);
				}
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Checks if the object is disposed and throws <see cref="System.ObjectDisposedException"></see> if it is.
		/// </summary>
		private void DemandUndisposed()
		{
			if (_disposed)
				throw new ObjectDisposedException(ObjectName);
		}

		private void DemandConnection()
		{
			DemandUndisposed();
			if (_session == null)
				throw new System.InvalidOperationException("Not connected to the server.");
		}

		private void DemandSession()
		{
			DemandConnection();
			if (!_connected)
				throw new System.InvalidOperationException("Not authenticated to the server.");
		}

		/// <summary>
		/// Gets a value indicating whether this object is disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return _disposed; }
		}

		/// <summary>
		/// Gets a value indicating whether this object is connected to the SSH server.
		/// </summary>
		public override bool IsConnected
		{
			get { return (_session != null); }
		}

		/// <summary>
		/// Gets a value indicating whether this object is authenticated to the SSH server.
		/// </summary>
		public override bool IsAuthenticated
		{
			get { return _connected; }
		}

		internal bool IsAvailable
		{
			get
			{
				lock (_sync)
				{
					if (!_connected || _session == null)
						return false;

					return (_session.State == SshState.Ready);
				}
			}
		}

		/// <summary>
		/// Releases all resources used by this <see cref="Ssh"/>.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases all resources used by this <see cref="Ssh"/>.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			_disposed = true;

			if (disposing)
				CleanUp(false);
			else
				_Init();
		}

		private void CleanUp(bool notify)
		{
			_CloseForwarding(notify);
			if (_xsession)
			{
				try
				{
					SshSession session = _session;
					if (session != null)
					{
						if (notify)
							session.Disconnect();

						session.Dispose();
					}
				}
				catch (Exception e)
				{
					WriteLog(LogLevel.Error, "Info", "Error while shutting down the SSH session: {0}", e);
				}
			}
			_Init();
		}

		private Exception _TranslateException(ProxySocketException e)
		{
			_TranslateException((Exception)e);
			ProxySocketExceptionStatus error = e.Status;
			SshExceptionStatus status;
			switch (error)
			{
				case ProxySocketExceptionStatus.ConnectFailure: status = SshExceptionStatus.ConnectFailure; break;
				case ProxySocketExceptionStatus.ConnectionClosed: status = SshExceptionStatus.ConnectionClosed; break;
				default: status = SshExceptionStatus.SocketError; break;
			}

			return new SshException(e.Message, e, status);
		}

		private Exception _TranslateException(SocketException e)
		{
			_TranslateException((Exception)e);
			CleanUp(false);
			return new SshException(DnsHelper.FormatErrorMessage(e), e);
		}

		private void _TranslateException(Exception e)
		{
			if (LogWriter != null)
				WriteLog(LogLevel.Error, "Info", e.ToString());

			if (_disposed && !(e is ObjectDisposedException))
				throw new SshException("Ssh object was disposed while an operation was in progress.", e);
		}

		private void _Init()
		{
			lock (_sync)
			{
				_session = null;
				_xsession = false;
				_connecting = false;
				_connected = false;
				ServerName = null;
				ServerPort = 0;
				UserName = null;
				_tunnels = new List<SshTunnel>();
				_incomingTunnels = new List<SshTunnel>();
				_incomingChannels = new List<ChannelSocketRelay>();
				_forwardingEventHandlerIsDefault = true;
			}
		}

		/// <summary>
		/// Releases the memory buffers.
		/// </summary>
		~Ssh()
		{
			Dispose(false);
		}

		private static IAsyncResult _Async(bool synchronous, Ssh obj, _Ops op, AsyncCallback callback, object state, params object[] args)
		{
			if (args == null)
				args = new object[1] { null };

			// the asynchronous context is one of the arguments
			AsyncContext context = null;
			if (obj != null)
			{
				foreach (object arg in args)
				{
					context = arg as AsyncContext;
					if (context != null)
						break;
				}
			}

			// create the dispatcher action queue that will run from the calling thread
			// (this must be done from the original (calling) thread before the dispatcher thread is started
			if (context != null)
				context.Dispatcher = new Rebex.Threading.ActionDispatcher();

			try
			{
				SshAsyncController controller = new SshAsyncController(synchronous, _Work, obj, op, context, callback, state, args);
				controller.Start();
				return controller;
			}
			catch
			{
				if (context != null)
					context.Dispatcher = null;

				throw;
			}
		}

		private static object _EndOp(IAsyncResult ar, Ssh obj, string where, out Exception exc, params Enum[] expected)
		{
			SshAsyncController controller = SshAsyncController.EndOp(ar, obj, where, expected);

			// cleanup
			if (obj != null)
			{
				AsyncContext context = controller.Context as AsyncContext;
				if (context != null)
				{
					context.Dispatcher.Dispose();
					context.Dispatcher = null;
				}
			}

			exc = controller.Exception;
			return controller.Result;
		}

		private static object _EndOp(IAsyncResult ar, Ssh obj, string where, params Enum[] expected)
		{
			Exception exc;
			object result = _EndOp(ar, obj, where, out exc, expected);
			if (exc != null)
				throw new SshException(exc.Message, exc);
			return result;
		}

		private static bool _GetAsyncOption(object obj, _Ops op)
		{
			return false;
		}

		#region connect

		/// <summary>
		/// Connects to the SSH server using the default port.
		/// </summary>
		[AsyncVariant]
		public void Connect(string serverName)
		{
			_Connect(serverName, DefaultPort, null);
		}

		/// <summary>
		/// Connects to the SSH server using the specified port.
		/// </summary>
		[AsyncVariant]
		public void Connect(string serverName, int serverPort)
		{
			_Connect(serverName, serverPort, null);
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings.SshParameters instead.", false)]
		[AsyncVariant(OldStyleOnly = true)]
		public void Connect(string serverName, int serverPort, SshParameters parameters)
		{
			_Connect(serverName, serverPort, parameters);
		}

		[AsyncVariant]
		internal void _Connect(string serverName, int serverPort, SshParameters parameters)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName", "Hostname cannot be null.");
			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");
			if ((serverPort < 1) || (serverPort > 65535))
				throw Utils.CreateOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			Connect(serverName, serverPort, parameters, null);
		}

		private void Connect(string serverName, int serverPort, SshParameters parameters, AsyncContext context)
		{
			try
			{
				try
				{
					lock (_sync)
					{
						if (_connecting)
							throw new InvalidOperationException("Already connecting to the server.");

						_connecting = true;
					}

					if (_session != null)
						throw new InvalidOperationException("Already connected to the server.");

					ISocketFactory factory = _factory;
					if (factory == null)
						factory = new Proxy();

					if (parameters == null)
						parameters = Settings.SshParameters;

					WriteLog(LogLevel.Info, "Info", "Connecting to {0}:{1} using {2} {3}.", serverName, serverPort, ObjectName, ComponentInfo.GetVersion(GetType()));
					if (_factory != null)
						WriteLog(LogLevel.Info, "Info", "Using proxy {0}.", _factory);

					_SshSession session;
					int attempts = 8;
					while (true)
					{
						ISocket socket = factory.CreateSocket();
						socket.Timeout = _timeout;
						socket.Connect(serverName, serverPort);

						session = new _SshSession(this, socket);
						if (LogWriter != null)
							session.LogWriter = new NestedLogWriter(LogWriter, GetType(), InstanceId, null);
						session.Timeout = _timeout;
						session.Parameters = parameters;
						session.Encoding = _encoding;
						session.Options = _parameters.ToSshOptions();

						attempts--;
						if (session.Negotiate(context, attempts <= 0))
							break;

						WriteLog(LogLevel.Info, "Info", "Reconnecting in an attempt to work around padding issues in MS CNG key material deriver.");
					}

					_session = session;
					_xsession = true;
					_forwardingEventHandlerIsDefault = true;
					session.ForwardingRequest += LocalSession_ForwardingRequest;
					ServerName = serverName;
					ServerPort = serverPort;

					WriteLog(LogLevel.Info, "Info", "Server: {0}", session.ServerIdentification);
					WriteLog(LogLevel.Info, "Info", "Fingerprint: {0}", session.Fingerprint);
					WriteLog(LogLevel.Info, "Info", "Cipher info: {0}", session.Cipher);
				}
				catch (ProxySocketException e)
				{
					throw _TranslateException(e);
				}
				catch (SocketException e)
				{
					throw _TranslateException(e);
				}
				catch (Exception e)
				{
					CleanUp(false);
					_TranslateException(e);
					throw;
				}
			}
			finally
			{
				lock (_sync)
				{
					_connecting = false;
				}
			}
		}

		/// <summary>
		/// Disconnects from the SSH server.
		/// </summary>
		[AsyncVariant]
		public void Disconnect()
		{
			_Disconnect();
		}

		private void _Disconnect()
		{
			lock (_sync)
			{
				CleanUp(true);
			}
		}

		#endregion

		#region login

		/// <summary>
		/// Authenticates to the SSH server using the <see cref="AuthenticationRequest"/> event.
		/// </summary>
		[AsyncVariant]
		public void Login()
		{
			if (AuthenticationRequest == null)
				throw new InvalidOperationException("AuthenticationRequest event must be registered first.");

			_Login(null, null, null, null);
		}

		/// <summary>
		/// Authenticates to the SSH server as the specified user using the <see cref="AuthenticationRequest"/> event.
		/// </summary>
		[AsyncVariant]
		public void Login(string userName)
		{
			if (AuthenticationRequest == null)
				throw new InvalidOperationException("AuthenticationRequest event must be registered first.");

			_Login(userName, null, null, null);
		}

		/// <summary>
		/// Authenticates to the SSH server using the username and password specified.
		/// </summary>
		[AsyncVariant]
		public void Login(string userName, string password)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (password == null)
				throw new ArgumentNullException("password");

			Login(userName, password, null);
		}

		/// <summary>
		/// Authenticates to the SSH server using the username and private key specified.
		/// </summary>
		[AsyncVariant]
		public void Login(string userName, SshPrivateKey privateKey)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");

			Login(userName, null, privateKey);
		}

		/// <summary>
		/// Authenticates to the SSH server using username, password or a private key specified.
		/// </summary>
		[AsyncVariant]
		public void Login(string userName, string password, SshPrivateKey privateKey)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (password == null && privateKey == null)
				throw new ArgumentException("Either private key or password must be specified.");

			_Login(userName, password, privateKey, null);
		}

		private void _Login(string userName, string password, SshPrivateKey privateKey, AsyncContext context)
		{
			lock (_sync)
			{
				try
				{
					DemandConnection();
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");
					if (_connected)
						throw new InvalidOperationException("Already authenticated to the server.");

					_session.Options = _parameters.ToSshOptions();

					_SshSession session = _session as _SshSession;
					if (session == null)
					{
						if (password != null || privateKey != null)
							_session.Authenticate(userName, password, privateKey);
						else
							_session.Authenticate(userName);
					}
					else
					{
						session.Authenticate(userName, password, privateKey, context);
					}

					UserName = _session.UserName;
					_connected = true;
				}
				catch (SocketException e)
				{
					throw _TranslateException(e);
				}
				catch (SshException e)
				{
					if (!(bool)e.Data["SshRemote"] && e.ProtocolCode == "13")
						throw;

					_TranslateException(e);
					CleanUp(false);
					throw;
				}
				catch (Exception e)
				{
					CleanUp(false);
					_TranslateException(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Authenticates to the SSH server using the GSSAPI credentials specified.
		/// </summary>
		[AsyncVariant]
		public void Login(SshGssApiCredentials credentials)
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");

			_Login(credentials, null);
		}

		private void _Login(SshGssApiCredentials credentials, AsyncContext context)
		{
			lock (_sync)
			{
				try
				{
					DemandConnection();
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");
					if (_connected)
						throw new InvalidOperationException("Already authenticated to the server.");

					credentials = credentials.Clone();
					if (credentials.TargetName == null)
					{
						if (ServerName == null)
							throw new InvalidOperationException("Target host name needs to be specified for GSSAPI authentication.");

						credentials.TargetName = ServerName;
					}

					_SshSession session = _session as _SshSession;
					if (session == null)
						_session.Authenticate(credentials);
					else
						session.Authenticate(credentials, context);

					UserName = _session.UserName;
					_connected = true;
				}
				catch (SocketException e)
				{
					throw _TranslateException(e);
				}
				catch (SshException e)
				{
					if (!(bool)e.Data["SshRemote"] && e.ProtocolCode == "13")
						throw;

					_TranslateException(e);
					CleanUp(false);
					throw;
				}
				catch (Exception e)
				{
					CleanUp(false);
					_TranslateException(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Binds this object to an already authenticated SSH session.
		/// </summary>
		/// <param name="session">Authenticated SSH session.</param>
		public void Bind(SshSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (!session.IsAuthenticated)
				throw new InvalidOperationException("Not authenticated to the server.");

			lock (_sync)
			{
				DemandUndisposed();
				if (_connecting || _session != null)
					throw new InvalidOperationException("Already connected to the server.");

				_forwardingEventHandlerIsDefault = !session.HasForwardingRequestEventHandler;
				if (_forwardingEventHandlerIsDefault)
					session.ForwardingRequest += LocalSession_ForwardingRequest;

				_session = session;
				_xsession = false;
				_connected = true;
				ServerName = session.ServerName;
				ServerPort = session.ServerPort;
				UserName = session.UserName;
			}
		}

		#endregion

		#region tunneling

		/// <summary>
		/// Opens an outgoing tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartOutgoingTunnel(IPEndPoint localEndPoint, IPEndPoint targetEndPoint)
		{
			if (localEndPoint == null)
				throw new ArgumentNullException("localEndPoint");
			if (targetEndPoint == null)
				throw new ArgumentNullException("hostname");
			if ((targetEndPoint.Port <= 0) || (targetEndPoint.Port > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetEndPoint", targetEndPoint, "Port is out of range of valid values.");

			return _StartOutgoingTunnel(localEndPoint, targetEndPoint.Address.ToString(), targetEndPoint.Port);
		}

		/// <summary>
		/// Opens an outgoing tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartOutgoingTunnel(string localHostName, int localPort, string targetHostName, int targetPort)
		{
			IPEndPoint localEndPoint = HostAddressHelper.GetEndPoint(localHostName, localPort);
			if (localEndPoint == null)
			{
				IPHostEntry entry = HostAddressHelper.GetHostEntry(localHostName);
				localEndPoint = ProxySocket.ToEndPoint(entry, localPort);
			}

			return StartOutgoingTunnel(localEndPoint, targetHostName, targetPort);
		}

		/// <summary>
		/// Opens an outgoing tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartOutgoingTunnel(IPEndPoint localEndPoint, string targetHostName, int targetPort)
		{
			if (localEndPoint == null)
				throw new ArgumentNullException("localEndPoint");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort <= 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			return _StartOutgoingTunnel(localEndPoint, targetHostName, targetPort);
		}

		private SshTunnel _StartOutgoingTunnel(IPEndPoint localEndPoint, string targetHostName, int targetPort)
		{
			try
			{
				DemandSession();
				return new SshTunnel(this, localEndPoint, targetHostName, targetPort);
			}
			catch (SocketException e)
			{
				throw _TranslateException(e);
			}
			catch (Exception e)
			{
				_TranslateException(e);
				throw;
			}
		}

		/// <summary>
		/// Opens an incoming tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartIncomingTunnel(IPEndPoint remoteEndPoint, IPEndPoint targetEndPoint)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (targetEndPoint == null)
				throw new ArgumentNullException("targetEndPoint");

			return _StartIncomingTunnel(remoteEndPoint.Address.ToString(), remoteEndPoint.Port, targetEndPoint.Address.ToString(), targetEndPoint.Port);
		}

		/// <summary>
		/// Opens an incoming tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartIncomingTunnel(string remoteAddress, int remotePort, IPEndPoint targetEndPoint)
		{
			if (remoteAddress == null)
				throw new ArgumentNullException("remoteAddress");
			if ((remotePort < 0) || (remotePort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("remotePort", remotePort, "Port is out of range of valid values.");
			if (targetEndPoint == null)
				throw new ArgumentNullException("targetEndPoint");

			return _StartIncomingTunnel(remoteAddress, remotePort, targetEndPoint.Address.ToString(), targetEndPoint.Port);
		}

		/// <summary>
		/// Opens an incoming tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartIncomingTunnel(IPEndPoint remoteEndPoint, string targetHostName, int targetPort)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort < 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			return _StartIncomingTunnel(remoteEndPoint.Address.ToString(), remoteEndPoint.Port, targetHostName, targetPort);
		}

		/// <summary>
		/// Opens an incoming tunnel.
		/// </summary>
		[AsyncVariant]
		public SshTunnel StartIncomingTunnel(string remoteAddress, int remotePort, string targetHostName, int targetPort)
		{
			if (remoteAddress == null)
				throw new ArgumentNullException("remoteAddress");
			if ((remotePort < 0) || (remotePort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("remotePort", remotePort, "Port is out of range of valid values.");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort < 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			return _StartIncomingTunnel(remoteAddress, remotePort, targetHostName, targetPort);
		}

		private SshTunnel _StartIncomingTunnel(string remoteAddress, int remotePort, string targetHostName, int targetPort)
		{
			try
			{
				DemandSession();
				if (!_forwardingEventHandlerIsDefault)
					throw new InvalidOperationException("Unable to initialize incoming tunnel because a custom ForwardingRequest event handler has been registered.");

				SshForwardingHandle handle = _session.StartTcpIpForward(remoteAddress, remotePort);
				return new SshTunnel(this, handle, remoteAddress, remotePort, targetHostName, targetPort);
			}
			catch (SocketException e)
			{
				throw _TranslateException(e);
			}
			catch (Exception e)
			{
				_TranslateException(e);
				throw;
			}
		}

		#region socket channel managment

		private void _CloseForwarding(bool notify)
		{
			SshTunnel[] tunnels;
			ChannelSocketRelay[] channels;

			lock (_sync)
			{
				// get all forwarding sockets
				tunnels = _tunnels.ToArray();

				// clear all lists
				_tunnels.Clear();
				_incomingTunnels.Clear();

				// get all orphaned socket channels
				channels = _incomingChannels.ToArray();
				_incomingChannels.Clear();
			}

			// close sockets
			foreach (SshTunnel tunnel in tunnels)
				tunnel.Close(notify);

			// close orphaned channels
			foreach (ChannelSocketRelay channel in channels)
			{
				channel.ShutdownChannel();

				WriteLog(LogLevel.Info, "SSH", "Closing tunnel {0}.", channel.Id);
			}
		}

		private void LocalSession_ForwardingRequest(object sender, ForwardingRequestEventArgs e)
		{
			SshTunnel tunnel = e.Handle.Tag as SshTunnel;
			if (tunnel != null)
				tunnel.HandleForwardingRequest(e);
		}

		internal void _RegisterTunnel(SshTunnel tunnel, bool incoming)
		{
			lock (_sync)
			{
				// add to the lists
				_tunnels.Add(tunnel);
				if (incoming)
					_incomingTunnels.Add(tunnel);
			}
		}

		internal void _UnregisterTunnel(SshTunnel tunnel)
		{
			lock (_sync)
			{
				// remove from the lists
				_tunnels.Remove(tunnel);
				_incomingTunnels.Remove(tunnel);
			}
		}

		internal void _RegisterIncomingChannel(ChannelSocketRelay channel)
		{
			lock (_sync)
			{
				// add to the list
				_incomingChannels.Add(channel);
			}
		}

		internal void _UnregisterIncomingChannel(ChannelSocketRelay channel)
		{
			lock (_sync)
			{
				// remove from the list
				if (!_incomingChannels.Remove(channel))
					return;
			}

			WriteLog(LogLevel.Info, "SSH", "Closing tunnel {0}.", channel.Id);
		}

		#endregion

		#endregion

		#region run, start

		/// <summary>
		/// Starts a remote command and returns a <see cref="Shell"/> object.
		/// </summary>
		[AsyncVariant]
		public Shell StartCommand(string command)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			return _StartCommand(command);
		}

		private Shell _StartCommand(string command)
		{
			try
			{
				DemandSession();

				_session.Options = _parameters.ToSshOptions();
				SshChannel channel = _session.OpenSession();
				channel.ExtendedDataMode = SshChannelExtendedDataMode.TreatAsNormalData;
				channel.RequestExec(command);

				ShellWrapped shell = new ShellWrapped(this, channel, ShellChannelOptions.RemoteExecute);
				shell.Timeout = _timeout;
				shell.Encoding = _encoding;
				return shell;
			}
			catch (SocketException e)
			{
				throw _TranslateException(e);
			}
			catch (Exception e)
			{
				_TranslateException(e);
				throw;
			}
		}

		/// <summary>
		/// Runs a remote command and returns its output.
		/// </summary>
		[AsyncVariant]
		public string RunCommand(string command)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			return _RunCommand(command);
		}

		private string _RunCommand(string command)
		{
			Shell shell = StartCommand(command);
			return shell.ReadAll();
		}

		/// <summary>
		/// Starts a remote shell and returns a <see cref="Shell"/> object.
		/// </summary>
		[AsyncVariant]
		public Shell StartShell(ShellMode mode)
		{
			switch (mode)
			{
				case ShellMode.Prompt:
				case ShellMode.WellKnownShell:
					return _StartShell(mode);

				default:
					throw Utils.CreateOutOfRangeException("mode", mode, "Argument is out of range of valid values.");
			}
		}

		private Shell _StartShell(ShellMode mode)
		{
			try
			{
				DemandSession();

				_session.Options = _parameters.ToSshOptions();
				SshChannel channel = _session.OpenSession();

				ShellChannelOptions ops = ShellChannelOptions.Shell | ShellChannelOptions.AwaitingPrompt;
				if (mode != ShellMode.WellKnownShell)
				{
					ops |= ShellChannelOptions.Terminal;
					channel.RequestPseudoTerminal("vt100", DefaultScriptingColumns, DefaultScriptingRows);
				}

				channel.RequestShell();

				ShellWrapped shell = new ShellWrapped(this, channel, ops);
				shell.Timeout = _timeout;
				if (mode == ShellMode.WellKnownShell)
					shell.DetectKnownShellInternal();

				return shell;
			}
			catch (SocketException e)
			{
				throw _TranslateException(e);
			}
			catch (Exception e)
			{
				_TranslateException(e);
				throw;
			}
		}

#if REBEX_TERMINAL // scripting and virtual terminals need the terminal emulation engine (see Rebex.csproj)
		/// <summary>
		/// Starts a scripting session.
		/// </summary>
		[AsyncVariant]
		public Scripting StartScripting()
		{
			return StartScripting(null, null, DefaultScriptingColumns, DefaultScriptingRows);
		}

		/// <summary>
		/// Starts a scripting session running the specified command.
		/// </summary>
		[AsyncVariant]
		public Scripting StartScripting(string command)
		{
			return StartScripting(command, null, DefaultScriptingColumns, DefaultScriptingRows);
		}

		/// <summary>
		/// Starts a scripting session with the specified terminal options.
		/// </summary>
		[AsyncVariant]
		public Scripting StartScripting(TerminalOptions options)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;
			string command = options == null ? null : options.RemoteCommand;

			return StartScripting(command, options, columns, rows);
		}

		/// <summary>
		/// Starts a scripting session running the specified command with the specified terminal options.
		/// </summary>
		[AsyncVariant]
		public Scripting StartScripting(string command, TerminalOptions options)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;

			return StartScripting(command, options, columns, rows);
		}

		/// <summary>
		/// Starts a scripting session running the specified command with the specified terminal options and size.
		/// </summary>
		[AsyncVariant]
		public Scripting StartScripting(string command, TerminalOptions options, int columns, int rows)
		{
			DemandSession();
			return _StartScripting(command, options, columns, rows);
		}

		private Scripting _StartScripting(string command, TerminalOptions options, int columns, int rows)
		{
			if (options == null)
				options = new TerminalOptions();
			else
				options = options.Clone();

			options.RemoteCommand = command;
			return _StartScripting(options, columns, rows);
		}

		private Scripting _StartScripting(TerminalOptions options, int columns, int rows)
		{
			ITerminal terminal = _StartVirtualTerminal(options, columns, rows);
			return terminal.Scripting;
		}

		/// <summary>
		/// Starts a virtual terminal.
		/// </summary>
		[AsyncVariant]
		public VirtualTerminal StartVirtualTerminal()
		{
			return StartVirtualTerminal(null, DefaultScriptingColumns, DefaultScriptingRows);
		}

		/// <summary>
		/// Starts a virtual terminal with the specified terminal options.
		/// </summary>
		[AsyncVariant]
		public VirtualTerminal StartVirtualTerminal(TerminalOptions options)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;

			return StartVirtualTerminal(options, columns, rows);
		}

		/// <summary>
		/// Starts a virtual terminal with the specified terminal options and size.
		/// </summary>
		[AsyncVariant]
		public VirtualTerminal StartVirtualTerminal(TerminalOptions options, int columns, int rows)
		{
			DemandSession();
			return _StartVirtualTerminal(options, columns, rows);
		}

		private VirtualTerminal _StartVirtualTerminal(TerminalOptions options, int columns, int rows)
		{
			try
			{
				DemandSession();

				VirtualTerminal terminal = new VirtualTerminal(columns, rows);
				if (options != null)
					terminal.Options = options.Clone();

				terminal.Options.Columns = columns;
				terminal.Options.Rows = rows;

				bool bound = false;
				try
				{
					terminal.Bind(this);
					bound = true;
					return terminal;
				}
				finally
				{
					if (!bound)
						terminal.Dispose();
				}
			}
			catch (SocketException e)
			{
				throw _TranslateException(e);
			}
			catch (Exception e)
			{
				_TranslateException(e);
				throw;
			}
		}
#endif

		#endregion

#if REBEX_TERMINAL // scripting and virtual terminals need the terminal emulation engine (see Rebex.csproj)
		#region IShellFactory

		ShellChannel IShellChannelFactory.CreateShellChannel(TerminalOptions options, int columns, int rows)
		{
			try
			{
				DemandSession();

				ShellChannelOptions ops = ShellChannelOptions.Terminal | ShellChannelOptions.AwaitingPrompt;
				SshChannel ch = _session.OpenChannel(SshChannelType.Session, 32768);
				ch.RequestPseudoTerminal(options.TerminalName, columns, rows);
				if (options.RemoteCommand == null)
				{
					ch.RequestShell();
					ops |= ShellChannelOptions.Shell;
				}
				else
				{
					ch.RequestExec(options.RemoteCommand);
					ops |= ShellChannelOptions.RemoteExecute;
				}

				return new _ShellChannel(this, ch, ops, options);
			}
			catch (SocketException e)
			{
				throw _TranslateException(e);
			}
			catch (Exception e)
			{
				_TranslateException(e);
				throw;
			}
		}

		#endregion
#endif

		private SocketException TestSocketAvailability()
		{
			SshSession session = _session;
			DemandConnection();

			ISocket isocket = session.Socket;
			ProxySocket socket = isocket as ProxySocket;
			if (socket != null)
			{
				System.Net.Sockets.Socket csocket = socket.Socket;
				if (socket.Socket == null)
					return null;

				bool blocking = csocket.Blocking;
				try
				{
					csocket.Blocking = false;
					csocket.Send(new byte[1], 0, SocketFlags.None);
				}
				catch (SocketException se)
				{
					// WSAEWOULDBLOCK
					if (se.NativeErrorCode != 10035)
					{
						CleanUp(false);
						return se;
					}
				}

				// restore blocking
				csocket.Blocking = blocking;
				return null;
			}

			if (isocket != null)
			{
				// WSAECONNRESET
				if (isocket.GetConnectionState() != SocketState.Connected)
					return new SocketException(10054);
			}

			return null;
		}

		/// <summary>
		/// Checks availability of the socket.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Not connected.</exception>
		/// <exception cref="SshException">Connection problem is detected.</exception>
		public void CheckConnectionState()
		{
			SocketException ex = TestSocketAvailability();
			if (ex == null)
				return;

			throw new SshException(DnsHelper.FormatErrorMessage(ex), ex);
		}

		/// <summary>
		/// Gets the connection state object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		public SshConnectionState GetConnectionState()
		{
			DemandUndisposed();

			SshSession session = _session;
			if (session == null)
				return new SshConnectionState(false, 0);

			SocketException ex = TestSocketAvailability();
			if (ex == null)
				return SshConnectionState.ConnectedState;

			return new SshConnectionState(false, ex.NativeErrorCode);
		}

		/// <summary>
		/// Gets the string representation of the SSH object.
		/// </summary>
		/// <returns>
		/// Name of the class, followed by SSH object instance identifier in parentheses.
		/// </returns>
		public override string ToString()
		{
			return string.Format("{0}({1})", ObjectName, InstanceId);
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets socket proxy used for TCP connection establishment.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Trying to assign <b>null</b>.</exception>
		public Proxy Proxy
		{
			get
			{
				lock (_sync)
				{
					if (_factory == null)
						_factory = new Proxy();

					return _factory as Proxy;
				}
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				lock (_sync)
				{
					_factory = value;
				}
			}
		}

		/// <summary>
		/// Sets the socket factory used for TCP connection establishment.
		/// </summary>
		/// <param name="factory">Socket factory used for obtaining new connections.</param>
		public void SetSocketFactory(ISocketFactory factory)
		{
			lock (_sync)
			{
				_factory = factory;
			}
		}

		/// <summary>
		/// Gets or sets an ILogWriter object to use for logging.
		/// </summary>
		public override ILogWriter LogWriter
		{
			get { return base.LogWriter; }
			set
			{
				base.LogWriter = value;

				// propagate to the session
				SshSession session = _session;
				if (session != null)
				{
					if (value == null)
						session.LogWriter = null;
					else
						session.LogWriter = new NestedLogWriter(value, GetType(), InstanceId, null);
				}
			}
		}

		/// <summary>
		///  Gets or sets the encoding to use for string conversion.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Value is <b>null</b>.</exception>
		public Encoding Encoding
		{
			get { return _encoding; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// check if it has changed
				if (_encoding == value)
					return;

				_encoding = value;

				// update the session
				SshSession session = _session;
				if (session != null)
					session.Encoding = value;
			}
		}

		/// <summary>
		/// Gets or sets the time-out value before aborting a stalled operation.
		/// </summary>
		/// <remarks>
		/// <para>The default value is 60,000 miliseconds.</para>
		/// </remarks>
		public int Timeout
		{
			get { return (_timeout == Int32.MaxValue ? -1 : _timeout); }
			set
			{
				if (value < -1)
					throw Utils.CreateOutOfRangeException("value", value, "Timeout is out of range of valid values.");

				// update the default setting
				if (value < 1)
					_timeout = -1;
				else if (value < 1000)
					_timeout = 1000;
				else
					_timeout = value;

				// update the session
				SshSession session = _session;
				if (session != null)
					session.Timeout = value;
			}
		}

		/// <summary>
		/// Gets a fingerprint of the public key the client obtained from the server.
		/// </summary>
		public string Fingerprint
		{
			get
			{
				lock (_sync)
				{
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");

					return _session.Fingerprint.ToString();
				}
			}
		}

		/// <summary>
		/// Returns the server's public key.
		/// </summary>
		public SshPublicKey ServerKey
		{
			get
			{
				lock (_sync)
				{
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");

					return _session.ServerKey;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="SshSession"/> object encapsulating protocol details of the underlying SSH-2 session.
		/// </summary>
		public SshSession Session
		{
			get
			{
				lock (_sync)
				{
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");

					return _session;
				}
			}
		}

		/// <summary>
		/// Gets the local side endpoint of the connection.
		/// </summary>
		public EndPoint LocalEndPoint
		{
			get
			{
				lock (_sync)
				{
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");

					return _session.LocalEndPoint;
				}
			}
		}

		/// <summary>
		/// Gets the remote side endpoint of the connection.
		/// </summary>
		public EndPoint RemoteEndPoint
		{
			get
			{
				lock (_sync)
				{
					if (_session == null)
						throw new InvalidOperationException("Not connected to the server.");

					return _session.RemoteEndPoint;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Ssh client default tuning parameters.
		/// </summary>
		/// <value>The settings.</value>
		public SshSettings Settings
		{
			get { return _parameters; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value", "Value cannot be null.");
				_parameters = value;
			}
		}

		/// <summary>
		/// Namespace and assembly version of this component.
		/// </summary>
		public static System.Version Version { get { return ComponentInfo.GetVersion(typeof(Ssh)); } }

		#endregion

		#region asynchronous infrastructure

		// request callback
		private static object _Work(object self, Enum op, object[] args)
		{
			Ssh obj = (Ssh)self;
			_Ops call = (_Ops)op;
			switch (call)
			{
				case _Ops.Connect: obj.Connect((string)args[0], (int)args[1], (SshParameters)args[2], (AsyncContext)args[3]); return null;
				case _Ops.Disconnect: obj._Disconnect(); return null;
				case _Ops.Login: obj._Login((string)args[0], (string)args[1], (SshPrivateKey)args[2], (AsyncContext)args[3]); return null;
				case _Ops.LoginGssApi: obj._Login((SshGssApiCredentials)args[0], (AsyncContext)args[1]); return null;
				case _Ops.StartOutgoingTunnel: return obj._StartOutgoingTunnel((System.Net.IPEndPoint)args[0], (string)args[1], (int)args[2]);
				case _Ops.StartIncomingTunnel: return obj._StartIncomingTunnel((string)args[0], (int)args[1], (string)args[2], (int)args[3]);
				case _Ops.StartCommand: return obj._StartCommand((string)args[0]);
				case _Ops.RunCommand: return obj._RunCommand((string)args[0]);
				case _Ops.StartShell: return obj._StartShell((ShellMode)args[0]);
#if REBEX_TERMINAL // scripting and virtual terminals need the terminal emulation engine (see Rebex.csproj)
				case _Ops.StartScripting: return obj._StartScripting((string)args[0], (TerminalOptions)args[1], (int)args[2], (int)args[3]);
				case _Ops.StartTerminalScripting: return obj._StartScripting((TerminalOptions)args[0], (int)args[1], (int)args[2]);
				case _Ops.StartVirtualTerminal: return obj._StartVirtualTerminal((TerminalOptions)args[0], (int)args[1], (int)args[2]);
#endif
				default: throw new InvalidOperationException("Invalid asynchronous method.");
			}
		}

		/// <summary>
		/// Converts the result of an asynchronous operation.
		/// </summary>
		private delegate TResult AsyncMethod<out TResult, TSource>(TSource source);

		// provides unified implementation for task-based asynchronous methods
		private static Task<TResult> _Task<TResult, TSource>(Ssh obj, _Ops op, AsyncMethod<TResult, TSource> conversion, object state, params object[] args)
		{
			var tcs = new TaskCompletionSource<TResult>(state);

			var called_sync = _GetAsyncOption(obj, op);

			AsyncCallback callback = delegate(IAsyncResult ar)
			{
				try
				{
					Exception exc;
					object result = _EndOp(ar, obj, null, out exc, op);

					if (exc == null)
					{
						TResult conv;

						if (conversion != null)
							conv = conversion((TSource)result);
						else
							conv = (TResult)result;

						tcs.TrySetResult(conv);
					}
					else if (exc is OperationCanceledException)
						tcs.TrySetCanceled();
					else
						tcs.TrySetException(exc);
				}
				catch (OperationCanceledException)
				{
					tcs.TrySetCanceled();
				}
				catch (Exception ex)
				{
					tcs.TrySetException(ex);
				}

				if (called_sync)
					GC.KeepAlive(tcs.Task.Exception);
			};

			_Async(true, obj, op, callback, state, args);
			return tcs.Task;
		}

		private static Task<TResult> _Task<TResult>(Ssh obj, _Ops op, object state, params object[] args)
		{
			return _Task<TResult, TResult>(obj, op, null, state, args);
		}

		#endregion

		#region task-based asynchronous connect

		internal IAsyncResult BeginConnect(string serverName, AsyncCallback callback, object state)
		{
			return _BeginConnect(serverName, DefaultPort, null, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous connect method to SSH server and returns a new task.
		/// </summary>
		/// <remarks>
		/// <para>Fingerprint of the server's key is checked if the <see cref="Ssh.FingerprintCheck"/> event handler
		/// has been assigned.</para>
		/// </remarks>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		public Task ConnectAsync(string serverName, object state = null)
		{
			return ConnectAsync(serverName, DefaultPort, null, state);
		}

		internal IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state)
		{
			return _BeginConnect(serverName, serverPort, null, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous connect to SSH server using TCP port specified and returns a new task.
		/// </summary>
		public Task ConnectAsync(string serverName, int serverPort, object state = null)
		{
			return ConnectAsync(serverName, serverPort, null, state);
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings.SshParameters instead.", false)]
		internal IAsyncResult BeginConnect(string serverName, int serverPort, SshParameters parameters, AsyncCallback callback, object state)
		{
			return _BeginConnect(serverName, serverPort, parameters, callback, state);
		}

		internal void EndOpConnect(IAsyncResult ar)
		{
			EndConnect(ar, "Connect");
		}

		internal IAsyncResult _BeginConnect(string serverName, int serverPort, SshParameters parameters, AsyncCallback callback, object state)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName", "Hostname cannot be null.");
			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");
			if ((serverPort < 1) || (serverPort > 65535))
				throw Utils.CreateOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.Connect;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] { serverName, serverPort, parameters, new AsyncContext(state) };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		internal Task ConnectAsync(string serverName, int serverPort, SshParameters parameters, object state = null)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName", "Hostname cannot be null.");
			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");
			if ((serverPort < 1) || (serverPort > 65535))
				throw Utils.CreateOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			Ssh obj = this;
			_Ops op = _Ops.Connect;
			object st = state;
			object[] args = new object[4] { serverName, serverPort, parameters, new AsyncContext(state) };
			return _Task<object>(obj, op, st, args);
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		private void EndConnect(IAsyncResult ar, string where)
		{
			_EndOp(ar, this, where, _Ops.Connect);
		}

		#endregion

		#region task-based asynchronous disconnect

		internal IAsyncResult BeginDisconnect(AsyncCallback callback, object state)
		{
			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.Disconnect;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[0] { };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous disconnect operation from the server and returns a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		public Task DisconnectAsync(object state = null)
		{
			Ssh obj = this;
			_Ops op = _Ops.Disconnect;
			object st = state;
			object[] args = new object[0] { };
			return _Task<object>(obj, op, st, args);
		}

		internal void EndOpDisconnect(IAsyncResult ar)
		{
			_EndOp(ar, this, "Disconnect", _Ops.Disconnect);
		}

		#endregion

		#region task-based asynchronous login

		#region user / password

		internal IAsyncResult BeginLogin(AsyncCallback callback, object state)
		{
			if (AuthenticationRequest == null)
				throw new InvalidOperationException("AuthenticationRequest event must be registered first.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.Login;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] { null, null, null, new AsyncContext(state) };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous login operation to the SSH server and returns a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException"><see cref="AuthenticationRequest"/> event not registered.</exception>
		public Task LoginAsync(object state = null)
		{
			if (AuthenticationRequest == null)
				throw new InvalidOperationException("AuthenticationRequest event must be registered first.");

			Ssh obj = this;
			_Ops op = _Ops.Login;
			object st = state;
			object[] args = new object[4] { null, null, null, new AsyncContext(state) };
			return _Task<object>(obj, op, st, args);
		}

		internal IAsyncResult BeginLogin(string userName, AsyncCallback callback, object state)
		{
			if (AuthenticationRequest == null)
				throw new InvalidOperationException("AuthenticationRequest event must be registered first.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.Login;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] { userName, null, null, new AsyncContext(state) };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous login operation to the SSH server using the specified username and returns a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException"><see cref="AuthenticationRequest"/> event not registered.</exception>
		public Task LoginAsync(string userName, object state = null)
		{
			if (AuthenticationRequest == null)
				throw new InvalidOperationException("AuthenticationRequest event must be registered first.");

			Ssh obj = this;
			_Ops op = _Ops.Login;
			object st = state;
			object[] args = new object[4] { userName, null, null, new AsyncContext(state) };
			return _Task<object>(obj, op, st, args);
		}

		internal IAsyncResult BeginLogin(string userName, string password, AsyncCallback callback, object state)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (password == null)
				throw new ArgumentNullException("password");

			return BeginLogin(userName, password, null, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous login operation to the SSH server using the username and password specified and
		/// returns a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="userName" /> or <paramref name="password" /> is <b>null</b>.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="userName" /> has zero length. </exception>
		public Task LoginAsync(string userName, string password, object state = null)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (password == null)
				throw new ArgumentNullException("password");
			return LoginAsync(userName, password, null, state);
		}

		internal IAsyncResult BeginLogin(string userName, SshPrivateKey privateKey, AsyncCallback callback, object state)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");

			return BeginLogin(userName, null, privateKey, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous login operation to the SSH server using the username and private key specified and
		/// returns a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="userName" /> or <paramref name="privateKey" /> is <b>null</b> .</exception>
		/// <exception cref="System.ArgumentException"><paramref name="userName" /> has zero length. </exception>
		public Task LoginAsync(string userName, SshPrivateKey privateKey, object state = null)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			return LoginAsync(userName, null, privateKey, state);
		}

		internal IAsyncResult BeginLogin(string userName, string password, SshPrivateKey privateKey, AsyncCallback callback, object state)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (password == null && privateKey == null)
				throw new ArgumentException("Either private key or password must be specified.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.Login;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] { userName, password, privateKey, new AsyncContext(state) };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous login operation to the SSH server using username, password or a private key specified and returns
		/// a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="userName" /> is <b>null</b>.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="password" /> and <paramref name="privateKey" /> are both <b>null</b> or
		/// <paramref name="userName" /> has zero length.</exception>
		public Task LoginAsync(string userName, string password, SshPrivateKey privateKey, object state = null)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (userName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");
			if (password == null && privateKey == null)
				throw new ArgumentException("Either private key or password must be specified.");

			Ssh obj = this;
			_Ops op = _Ops.Login;
			object st = state;
			object[] args = new object[4] { userName, password, privateKey, new AsyncContext(state) };
			return _Task<object>(obj, op, st, args);
		}

		#endregion

		#region GSSAPI

		internal IAsyncResult BeginLogin(SshGssApiCredentials credentials, AsyncCallback callback, object state)
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.LoginGssApi;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[2] { credentials, new AsyncContext(state) };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous login operation to the SSH server using the GSSAPI credentials specified and
		/// returns a new task.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="credentials" /> is <b>null</b>.</exception>
		public Task LoginAsync(SshGssApiCredentials credentials, object state = null)
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");

			Ssh obj = this;
			_Ops op = _Ops.LoginGssApi;
			object st = state;
			object[] args = new object[2] { credentials, new AsyncContext(state) };
			return _Task<object>(obj, op, st, args);
		}

		#endregion

		internal void EndOpLogin(IAsyncResult ar)
		{
			_EndOp(ar, this, "Login", _Ops.Login, _Ops.LoginGssApi);
		}

		#endregion

		#region task-based asynchronous tunneling & communication

		#region outgoing tunnel

		internal IAsyncResult BeginStartOutgoingTunnel(IPEndPoint localEndPoint, IPEndPoint targetEndPoint,
			AsyncCallback callback, object state)
		{
			if (localEndPoint == null)
				throw new ArgumentNullException("localEndPoint");
			if (targetEndPoint == null)
				throw new ArgumentNullException("hostname");
			if ((targetEndPoint.Port <= 0) || (targetEndPoint.Port > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetEndPoint", targetEndPoint, "Port is out of range of valid values.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartOutgoingTunnel;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[3] { localEndPoint, targetEndPoint.Address.ToString(), targetEndPoint.Port };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous outgoing tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="localEndPoint" /> or <paramref name="targetEndPoint" />  is
		/// <b>null</b> .</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="targetEndPoint" />.
		/// <see cref="IPEndPoint.Port" /> is out of range of valid values. </exception>
		public Task<SshTunnel> StartOutgoingTunnelAsync(IPEndPoint localEndPoint, IPEndPoint targetEndPoint, object state = null)
		{
			if (localEndPoint == null)
				throw new ArgumentNullException("localEndPoint");
			if (targetEndPoint == null)
				throw new ArgumentNullException("hostname");
			if ((targetEndPoint.Port <= 0) || (targetEndPoint.Port > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetEndPoint", targetEndPoint, "Port is out of range of valid values.");

			Ssh obj = this;
			_Ops op = _Ops.StartOutgoingTunnel;
			object st = state;
			object[] args = new object[3] { localEndPoint, targetEndPoint.Address.ToString(), targetEndPoint.Port };
			return _Task<SshTunnel>(obj, op, st, args);
		}

		internal IAsyncResult BeginStartOutgoingTunnel(string localHostName, int localPort, string targetHostName, int targetPort,
			AsyncCallback callback, object state)
		{
			IPEndPoint localEndPoint = HostAddressHelper.GetEndPoint(localHostName, localPort);
			if (localEndPoint == null)
			{
				IPHostEntry entry = HostAddressHelper.GetHostEntry(localHostName);
				localEndPoint = ProxySocket.ToEndPoint(entry, localPort);
			}

			return BeginStartOutgoingTunnel(localEndPoint, targetHostName, targetPort, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous outgoing tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		public Task<SshTunnel> StartOutgoingTunnelAsync(string localHostName, int localPort, string targetHostName, int targetPort, object state = null)
		{
			IPEndPoint localEndPoint = HostAddressHelper.GetEndPoint(localHostName, localPort);
			if (localEndPoint == null)
			{
				IPHostEntry entry = HostAddressHelper.GetHostEntry(localHostName);
				localEndPoint = ProxySocket.ToEndPoint(entry, localPort);
			}

			return StartOutgoingTunnelAsync(localEndPoint, targetHostName, targetPort, state);
		}

		internal IAsyncResult BeginStartOutgoingTunnel(IPEndPoint localEndPoint, string targetHostName, int targetPort,
			AsyncCallback callback, object state)
		{
			if (localEndPoint == null)
				throw new ArgumentNullException("localEndPoint");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort <= 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartOutgoingTunnel;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[3] { localEndPoint, targetHostName, targetPort };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous outgoing tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="localEndPoint" /> or <paramref name="targetHostName" />  is
		/// <b>null</b> .</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="targetPort" /> is out of range of valid values. </exception>
		public Task<SshTunnel> StartOutgoingTunnelAsync(IPEndPoint localEndPoint, string targetHostName, int targetPort, object state = null)
		{
			if (localEndPoint == null)
				throw new ArgumentNullException("localEndPoint");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort <= 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			Ssh obj = this;
			_Ops op = _Ops.StartOutgoingTunnel;
			object st = state;
			object[] args = new object[3] { localEndPoint, targetHostName, targetPort };
			return _Task<SshTunnel>(obj, op, st, args);
		}

		internal SshTunnel EndOpStartOutgoingTunnel(IAsyncResult ar)
		{
			return (SshTunnel)_EndOp(ar, this, "StartOutgoingTunnel", _Ops.StartOutgoingTunnel);
		}

		#endregion

		#region incoming tunnel

		internal IAsyncResult BeginStartIncomingTunnel(IPEndPoint remoteEndPoint, IPEndPoint targetEndPoint,
			AsyncCallback callback, object state)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (targetEndPoint == null)
				throw new ArgumentNullException("targetEndPoint");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] {
					remoteEndPoint.Address.ToString(),
					remoteEndPoint.Port,
					targetEndPoint.Address.ToString(),
					targetEndPoint.Port
				};
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous incoming tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="remoteEndPoint" /> or <paramref name="targetEndPoint" />  is 
		/// <b>null</b> .</exception>
		public Task<SshTunnel> StartIncomingTunnelAsync(IPEndPoint remoteEndPoint, IPEndPoint targetEndPoint, object state = null)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (targetEndPoint == null)
				throw new ArgumentNullException("targetEndPoint");

			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			object st = state;
			object[] args = new object[4] {
					remoteEndPoint.Address.ToString(),
					remoteEndPoint.Port,
					targetEndPoint.Address.ToString(),
					targetEndPoint.Port
				};
			return _Task<SshTunnel>(obj, op, st, args);
		}

		internal IAsyncResult BeginStartIncomingTunnel(string remoteAddress, int remotePort, IPEndPoint targetEndPoint,
			AsyncCallback callback, object state)
		{
			if (remoteAddress == null)
				throw new ArgumentNullException("remoteAddress");
			if ((remotePort < 0) || (remotePort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("remotePort", remotePort, "Port is out of range of valid values.");
			if (targetEndPoint == null)
				throw new ArgumentNullException("targetEndPoint");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] {
					remoteAddress,
					remotePort,
					targetEndPoint.Address.ToString(),
					targetEndPoint.Port
				};
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous incoming tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="remoteAddress" /> or <paramref name="targetEndPoint" />
		/// is <b>null</b> .</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="remotePort" /> is out of range of valid values. </exception>
		public Task<SshTunnel> StartIncomingTunnelAsync(string remoteAddress, int remotePort, IPEndPoint targetEndPoint, object state = null)
		{
			if (remoteAddress == null)
				throw new ArgumentNullException("remoteAddress");
			if ((remotePort < 0) || (remotePort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("remotePort", remotePort, "Port is out of range of valid values.");
			if (targetEndPoint == null)
				throw new ArgumentNullException("targetEndPoint");

			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			object st = state;
			object[] args = new object[4] {
					remoteAddress,
					remotePort,
					targetEndPoint.Address.ToString(),
					targetEndPoint.Port
				};
			return _Task<SshTunnel>(obj, op, st, args);
		}

		internal IAsyncResult BeginStartIncomingTunnel(IPEndPoint remoteEndPoint, string targetHostName, int targetPort,
			AsyncCallback callback, object state)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort < 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] {
					remoteEndPoint.Address.ToString(),
					remoteEndPoint.Port,
					targetHostName,
					targetPort
				};
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous incoming tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="remoteEndPoint" /> or <paramref name="targetHostName" /> is
		/// <b>null</b> .</exception>
		/// <exception cref="System.ArgumentException"><paramref name="targetHostName" /> has zero length. </exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="targetPort" /> is out of range of valid values. </exception>
		public Task<SshTunnel> StartIncomingTunnelAsync(IPEndPoint remoteEndPoint, string targetHostName, int targetPort, object state = null)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort < 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			object st = state;
			object[] args = new object[4] {
					remoteEndPoint.Address.ToString(),
					remoteEndPoint.Port,
					targetHostName,
					targetPort
				};
			return _Task<SshTunnel>(obj, op, st, args);
		}

		internal IAsyncResult BeginStartIncomingTunnel(string remoteAddress, int remotePort,
			string targetHostName, int targetPort, AsyncCallback callback, object state)
		{
			if (remoteAddress == null)
				throw new ArgumentNullException("remoteAddress");
			if ((remotePort < 0) || (remotePort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("remotePort", remotePort, "Port is out of range of valid values.");
			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort < 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] { remoteAddress, remotePort, targetHostName, targetPort };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous incoming tunnel opening and returns a new task. Returns a
		/// new tunnel object.
		/// </summary>
		public Task<SshTunnel> StartIncomingTunnelAsync(string remoteAddress, int remotePort,
			string targetHostName, int targetPort, object state = null)
		{
			if (remoteAddress == null)
				throw new ArgumentNullException("remoteAddress");
			if ((remotePort < 0) || (remotePort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("remotePort", remotePort, "Port is out of range of valid values.");

			if (targetHostName == null)
				throw new ArgumentNullException("targetHostName");
			if (targetHostName.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "targetHostName");
			if ((targetPort < 0) || (targetPort > 0xFFFF))
				throw Utils.CreateOutOfRangeException("targetPort", targetPort, "Port is out of range of valid values.");

			Ssh obj = this;
			_Ops op = _Ops.StartIncomingTunnel;
			object st = state;
			object[] args = new object[4] { remoteAddress, remotePort, targetHostName, targetPort };
			return _Task<SshTunnel>(obj, op, st, args);
		}

		internal SshTunnel EndOpStartIncomingTunnel(IAsyncResult ar)
		{
			return (SshTunnel)_EndOp(ar, this, "StartIncomingTunnel", _Ops.StartIncomingTunnel);
		}

		#endregion

		#region run, start

		internal IAsyncResult BeginStartCommand(string command, AsyncCallback callback, object state)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartCommand;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[1] { command };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous command opening and returns a new task. Returns a
		/// new <see cref="Shell"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="command" /> is <b>null</b> .</exception>
		/// <exception cref="System.ArgumentException"><paramref name="command" /> has zero length. </exception>
		public Task<Shell> StartCommandAsync(string command, object state = null)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			Ssh obj = this;
			_Ops op = _Ops.StartCommand;
			object st = state;
			object[] args = new object[1] { command };
			return _Task<Shell>(obj, op, st, args);
		}

		internal Shell EndOpStartCommand(IAsyncResult ar)
		{
			return (Shell)_EndOp(ar, this, "StartCommand", _Ops.StartCommand);
		}

		internal IAsyncResult BeginRunCommand(string command, AsyncCallback callback, object state)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.RunCommand;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[1] { command };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous command execution and returns a new task. Returns a string.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="command" /> is <b>null</b> .</exception>
		/// <exception cref="System.ArgumentException"><paramref name="command" /> has zero length. </exception>
		public Task<string> RunCommandAsync(string command, object state = null)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			Ssh obj = this;
			_Ops op = _Ops.RunCommand;
			object st = state;
			object[] args = new object[1] { command };
			return _Task<string>(obj, op, st, args);
		}

		internal string EndOpRunCommand(IAsyncResult ar)
		{
			return (string)_EndOp(ar, this, "RunCommand", _Ops.RunCommand);
		}

		internal IAsyncResult BeginStartShell(ShellMode mode, AsyncCallback callback, object state)
		{
			switch (mode)
			{
				case ShellMode.Prompt:
				case ShellMode.WellKnownShell:
					break;

				default:
					throw Utils.CreateOutOfRangeException("mode", mode, "Argument is out of range of valid values.");
			}

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartShell;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[1] { mode };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous shell opening and returns a new task. Returns a
		/// new <see cref="Shell"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="mode" /> is out of range of valid values.</exception>
		public Task<Shell> StartShellAsync(ShellMode mode, object state = null)
		{
			switch (mode)
			{
				case ShellMode.Prompt:
				case ShellMode.WellKnownShell:
					break;

				default:
					throw Utils.CreateOutOfRangeException("mode", mode, "Argument is out of range of valid values.");
			}

			Ssh obj = this;
			_Ops op = _Ops.StartShell;
			object st = state;
			object[] args = new object[1] { mode };
			return _Task<Shell>(obj, op, st, args);
		}

		internal Shell EndOpStartShell(IAsyncResult ar)
		{
			return (Shell)_EndOp(ar, this, "StartShell", _Ops.StartShell);
		}

#if REBEX_TERMINAL // scripting and virtual terminals need the terminal emulation engine (see Rebex.csproj)
		internal IAsyncResult BeginStartScripting(AsyncCallback callback, object state)
		{
			return BeginStartScripting(null, null, DefaultScriptingColumns, DefaultScriptingRows, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous scripting opening and returns a new task. Returns a new
		/// <see cref="Scripting"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Not authenticated to be remote server.</exception>
		public Task<Scripting> StartScriptingAsync(object state = null)
		{
			return StartScriptingAsync(null, null, DefaultScriptingColumns, DefaultScriptingRows, state);
		}

		internal IAsyncResult BeginStartScripting(string command, AsyncCallback callback, object state)
		{
			return BeginStartScripting(command, null, DefaultScriptingColumns, DefaultScriptingRows, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous scripting opening and returns a new task. Returns a new
		/// <see cref="Scripting"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Not authenticated to be remote server.</exception>
		public Task<Scripting> StartScriptingAsync(string command, object state = null)
		{
			return StartScriptingAsync(command, null, DefaultScriptingColumns, DefaultScriptingRows, state);
		}

		internal IAsyncResult BeginStartScripting(TerminalOptions options, AsyncCallback callback, object state)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;
			string command = options == null ? null : options.RemoteCommand;

			return BeginStartScripting(command, options, columns, rows, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous scripting opening and returns a new task. Returns a new
		/// <see cref="Scripting"/> object.
		/// </summary>
		public Task<Scripting> StartScriptingAsync(TerminalOptions options, object state = null)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;
			string command = options == null ? null : options.RemoteCommand;

			return StartScriptingAsync(command, options, columns, rows, state);
		}

		internal IAsyncResult BeginStartScripting(string command, TerminalOptions options, AsyncCallback callback, object state)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;

			return BeginStartScripting(command, options, columns, rows, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous scripting opening and returns a new task. Returns a new
		/// <see cref="Scripting"/> object.
		/// </summary>
		public Task<Scripting> StartScriptingAsync(string command, TerminalOptions options, object state = null)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;

			return StartScriptingAsync(command, options, columns, rows, state);
		}

		internal IAsyncResult BeginStartScripting(string command, TerminalOptions options,
			int columns, int rows, AsyncCallback callback, object state)
		{
			DemandSession();

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartScripting;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[4] { command, options, columns, rows };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous scripting opening and returns a new task. Returns a new
		/// <see cref="Scripting"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Not authenticated to be remote server.</exception>
		public Task<Scripting> StartScriptingAsync(string command, TerminalOptions options, int columns, int rows, object state = null)
		{
			DemandSession();

			Ssh obj = this;
			_Ops op = _Ops.StartScripting;
			object st = state;
			object[] args = new object[4] { command, options, columns, rows };
			return _Task<Scripting>(obj, op, st, args);
		}

		internal Scripting EndOpStartScripting(IAsyncResult ar)
		{
			return (Scripting)_EndOp(ar, this, "StartScripting", _Ops.StartScripting);
		}

		internal IAsyncResult BeginStartVirtualTerminal(AsyncCallback callback, object state)
		{
			return BeginStartVirtualTerminal(null, DefaultScriptingColumns, DefaultScriptingRows, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous virtual terminal opening and returns a new task. Returns a new
		/// <see cref="VirtualTerminal"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Not authenticated to be remote server.</exception>
		public Task<VirtualTerminal> StartVirtualTerminalAsync(object state = null)
		{
			return StartVirtualTerminalAsync(null, DefaultScriptingColumns, DefaultScriptingRows, state);
		}

		internal IAsyncResult BeginStartVirtualTerminal(TerminalOptions options, AsyncCallback callback, object state)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;

			return BeginStartVirtualTerminal(options, columns, rows, callback, state);
		}

		/// <summary>
		/// Starts the task-based asynchronous virtual terminal opening and returns a new task. Returns a new
		/// <see cref="VirtualTerminal"/> object.
		/// </summary>
		public Task<VirtualTerminal> StartVirtualTerminalAsync(TerminalOptions options, object state = null)
		{
			var columns = (options != null ? options.Columns : null) ?? DefaultScriptingColumns;
			var rows = (options != null ? options.Rows : null) ?? DefaultScriptingRows;

			return StartVirtualTerminalAsync(options, columns, rows, state);
		}

		internal IAsyncResult BeginStartVirtualTerminal(TerminalOptions options,
			int columns, int rows, AsyncCallback callback, object state)
		{
			DemandSession();

			const bool synchronous = false;
			Ssh obj = this;
			_Ops op = _Ops.StartVirtualTerminal;
			AsyncCallback cb = callback;
			object st = state;
			object[] args = new object[3] { options, columns, rows };
			return _Async(synchronous, obj, op, cb, st, args);
		}

		/// <summary>
		/// Starts the task-based asynchronous virtual terminal opening and returns a new task. Returns a new
		/// <see cref="VirtualTerminal"/> object.
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">Object has been disposed.</exception>
		/// <exception cref="System.InvalidOperationException">Not authenticated to be remote server.</exception>
		public Task<VirtualTerminal> StartVirtualTerminalAsync(TerminalOptions options, int columns, int rows, object state = null)
		{
			DemandSession();

			Ssh obj = this;
			_Ops op = _Ops.StartVirtualTerminal;
			object st = state;
			object[] args = new object[3] { options, columns, rows };
			return _Task<VirtualTerminal>(obj, op, st, args);
		}

		internal VirtualTerminal EndOpStartVirtualTerminal(IAsyncResult ar)
		{
			return (VirtualTerminal)_EndOp(ar, this, "StartVirtualTerminal", _Ops.StartVirtualTerminal);
		}
#endif

		#endregion

		#endregion

		#region Ssh._SshSession

		/// <summary>
		/// Implements the socket proxying and user authentication methods.
		/// </summary>
		private class _SshSession : SshSession
		{
			private Ssh _owner;
			private AsyncContext _ctx;
			private AsyncContext _ctx2;

			public _SshSession(Ssh owner, ISocket socket)
				: base(socket)
			{
				_owner = owner;
			}

			#region login

			public void Authenticate(string userName, string password, SshPrivateKey privateKey, AsyncContext ctx)
			{
				_ctx = ctx;
				try
				{
					// login
					if (password == null && privateKey == null)
						Authenticate(userName);
					else
						Authenticate(userName, password, privateKey);

				}
				finally
				{
					_ctx = null;
				}
			}

			public void Authenticate(SshGssApiCredentials credentials, AsyncContext ctx)
			{
				_ctx = ctx;
				try
				{
					Authenticate(credentials);

				}
				finally
				{
					_ctx = null;
				}
			}

			public bool Negotiate(AsyncContext ctx, bool throwKeyDeriverErrors)
			{
				_ctx2 = ctx;

				try
				{
					Negotiate();
					return true;
				}
				catch (SshException e)
				{
					// ignore KeyDeriver exceptions if throwKeyDeriverErrors is set to false
					if (!throwKeyDeriverErrors &&
						(e.Data["SshCause"] as string) == "MicrosoftKeyDeriver")
					{
						return false;
					}

					throw;
				}
				finally
				{
					_ctx2 = null;
				}
			}

			protected override void OnBannerReceived(SshMessageEventArgs e)
			{
				if (_owner.BannerReceived != null)
					_owner.RaiseEvent(_owner.OnBannerReceived, e, _ctx);
				base.OnBannerReceived(e);
			}

			protected override void OnFingerprintCheck(SshFingerprintEventArgs e)
			{
				bool handled = false;

				if (_owner.FingerprintCheck != null)
				{
					_owner.RaiseEventSync(_owner.OnFingerprintCheck, e, _ctx2);
					handled = true;
				}

				if (HasFingerprintEventHandler)
				{
					base.OnFingerprintCheck(e);
					handled = true;
				}

				if (!handled)
					e.Accept = true;
			}

			protected override void OnAuthenticationRequest(SshAuthenticationRequestEventArgs e)
			{
				bool handled = false;

				if (_owner.AuthenticationRequest != null)
				{
					_owner.RaiseEventSync(_owner.OnAuthenticationRequest, e, _ctx);
					handled = true;
				}

				if (HasAuthenticationRequestEventHandler)
				{
					base.OnAuthenticationRequest(e);
					handled = true;
				}

				if (!handled)
					e.Ignore();
			}

			#endregion
		}

		#endregion

		#region Ssh.Ops

		private enum _Ops : int
		{
			Connect = 0,
			Disconnect = 1,
			Login = 2,
			LoginGssApi = 3,
			StartOutgoingTunnel = 4,
			StartIncomingTunnel = 5,
			StartCommand = 6,
			RunCommand = 7,
			StartShell = 8,
			StartScripting = 9,
			StartTerminalScripting = 10,
			StartVirtualTerminal = 11,
		}

		#endregion

	}
}
