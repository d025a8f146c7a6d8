using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// Base of the protocol client classes: server, user, log writer and instance id.
	/// </summary>
	public abstract class NetworkSession
	{
		private static int _lastInstanceId;
		private readonly int _instanceId = Interlocked.Increment(ref _lastInstanceId);
		private ILogWriter _logWriter;

		public abstract bool IsConnected { get; }

		public abstract bool IsAuthenticated { get; }

		public string ServerName { get; protected set; }

		public int ServerPort { get; protected set; }

		public string UserName { get; protected set; }

		/// <summary>
		/// Number of this object, unique in the process; log messages carry it.
		/// </summary>
		public int InstanceId { get { return _instanceId; } }

		public virtual ILogWriter LogWriter
		{
			get { return _logWriter; }
			set { _logWriter = value; }
		}
	}

	public enum NetworkSessionExceptionStatus
	{
		UnclassifiableError,
		ConnectFailure,
		ConnectionClosed,
		SocketError,
		NameResolutionFailure,
		ProtocolError,
		OperationAborted,
		OperationFailure,
		Timeout,
		ServerProtocolViolation,
		TlsError,
		AsyncError,
	}

	/// <summary>
	/// A connected stream socket, direct or through a proxy or tunnel.
	/// </summary>
	public interface ISocket
	{
		int Timeout { get; set; }
		int Available { get; }
		bool Connected { get; }
		SocketInformation Information { get; }
		EndPoint LocalEndPoint { get; }
		EndPoint RemoteEndPoint { get; }
		SocketState GetConnectionState();
		bool Poll(int microSeconds, SocketSelectMode mode);
		void Connect(EndPoint remoteEP);
		void Connect(string serverName, int serverPort);
		IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state);
		IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state);
		void EndConnect(IAsyncResult asyncResult);
		IAsyncResult BeginListen(ISocket controlSocket, AsyncCallback callback, object state);
		EndPoint EndListen(IAsyncResult asyncResult);
		IAsyncResult BeginAccept(AsyncCallback callback, object state);
		ISocket EndAccept(IAsyncResult asyncResult);
		IAsyncResult BeginSend(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state);
		int EndSend(IAsyncResult asyncResult);
		IAsyncResult BeginReceive(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state);
		int EndReceive(IAsyncResult asyncResult);
		EndPoint Listen(ISocket controlSocket);
		ISocket Accept();
		int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags);
		int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags);
		void Shutdown(SocketShutdown how);
		void Close();
	}

	public interface ISocketFactory
	{
		ISocket CreateSocket();
	}

	public enum ProxyType
	{
		None,
		Socks4,
		Socks4a,
		Socks5,
		HttpConnect,
	}

	/// <summary>
	/// Socket factory with the proxy settings. Connections of type None go straight to the server,
	/// the others through the SOCKS or HTTP proxy (Net/ProxySocket.cs, ProxyConnectors.cs).
	/// </summary>
	public class Proxy : ISocketFactory
	{
		public Proxy() { Encoding = EncodingTools.Default; LocalPortRange = PortRange.Any; }

		public Proxy(ProxyType proxyType, string host) : this()
		{
			ProxyType = proxyType;
			Host = host;
		}

		public ProxyType ProxyType { get; set; }
		public string Host { get; set; }
		public int Port { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public string Domain { get; set; }
		public Encoding Encoding { get; set; }
		public ILogWriter LogWriter { get; set; }
		public PortRange LocalPortRange { get; set; }
		public ProxyAuthentication AuthenticationMethod { get; set; }

		public Proxy Clone() { return (Proxy)MemberwiseClone(); }

		public ISocket CreateSocket()
		{
			return ProxyType == ProxyType.None ? new ProxySocket() : new ProxySocket(this);
		}

		public override string ToString()
		{
			return ProxyType == ProxyType.None ? "direct connection" : string.Format("{0} {1}:{2}", ProxyType, Host, Port);
		}
	}

	/// <summary>
	/// A TCP socket connected directly to the server, or through the proxy it was made with.
	/// </summary>
	public class ProxySocket : ISocket
	{
		private Socket _socket;
		private int _timeout = -1;
		private readonly Proxy _proxy;

		public ProxySocket() { }

		public ProxySocket(Proxy proxy) { _proxy = proxy; }

		private ProxySocket(Socket socket) { _socket = socket; }

		/// <summary>
		/// True for a host name or an IP address.
		/// </summary>
		public static bool IsValidHost(string host)
		{
			return Uri.CheckHostName(host) != UriHostNameType.Unknown;
		}

		public Socket Socket { get { return _socket; } }

		/// <summary>
		/// The end point of the host's first address (IPv4 preferred).
		/// </summary>
		public static IPEndPoint ToEndPoint(IPHostEntry host, int port)
		{
			return HostAddressHelper.GetEndPoint(host, port);
		}

		public int Timeout
		{
			get { return _timeout; }
			set
			{
				_timeout = value;
				if (_socket != null)
					_socket.SendTimeout = _socket.ReceiveTimeout = value < 0 ? 0 : value;
			}
		}

		public int Available { get { return _socket.Available; } }

		public bool Connected { get { return _socket != null && _socket.Connected; } }

		public SocketInformation Information { get { return new SocketInformation(this); } }

		public EndPoint LocalEndPoint { get { return _socket?.LocalEndPoint; } }

		public EndPoint RemoteEndPoint { get { return _socket?.RemoteEndPoint; } }

		public SocketState GetConnectionState()
		{
			return Connected ? SocketState.Connected : SocketState.NotConnected;
		}

		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			return _socket.Poll(microSeconds, SelectMode.SelectRead);
		}

		private void Open(AddressFamily family)
		{
			_socket = new Socket(family, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
			Timeout = _timeout;
		}

		/// <summary>
		/// Connects through the proxy; the connector's socket then carries the data.
		/// </summary>
		private void ConnectThroughProxy(string serverName, int serverPort)
		{
			ProxySocketImpl connector = ProxySocketImpl.Create(_proxy, _timeout < 0 ? 0 : _timeout, false);
			connector.EndConnect(connector.BeginConnect(serverName, serverPort, null, null));
			_socket = connector.Socket;
			Timeout = _timeout;
		}

		public void Connect(EndPoint remoteEP)
		{
			IPEndPoint ipEndPoint = remoteEP as IPEndPoint;
			if (_proxy != null && ipEndPoint != null)
			{
				ConnectThroughProxy(ipEndPoint.Address.ToString(), ipEndPoint.Port);
				return;
			}
			Open(remoteEP.AddressFamily);
			try
			{
				_socket.Connect(remoteEP);
			}
			catch (SocketException e)
			{
				throw new ProxySocketException(e, ProxySocketExceptionStatus.ConnectFailure);
			}
		}

		public void Connect(string serverName, int serverPort)
		{
			if (_proxy != null)
			{
				ConnectThroughProxy(serverName, serverPort);
				return;
			}
			IPAddress[] addresses;
			try
			{
				addresses = Dns.GetHostAddresses(serverName);
			}
			catch (SocketException e)
			{
				throw new ProxySocketException("Unable to resolve host name: " + e.Message, ProxySocketExceptionStatus.NameResolutionFailure, e);
			}
			ProxySocketException error = null;
			foreach (IPAddress address in addresses)
			{
				try
				{
					Connect(new IPEndPoint(address, serverPort));
					return;
				}
				catch (ProxySocketException e)
				{
					_socket.Close();
					error = e;
				}
			}
			throw error ?? new ProxySocketException("No address found for " + serverName + ".", ProxySocketExceptionStatus.NameResolutionFailure);
		}

		public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			return System.Threading.Tasks.Task.Run(() => Connect(remoteEP)).AsApm(callback, state);
		}

		public IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state)
		{
			return System.Threading.Tasks.Task.Run(() => Connect(serverName, serverPort)).AsApm(callback, state);
		}

		public void EndConnect(IAsyncResult asyncResult) { ((System.Threading.Tasks.Task)asyncResult).GetAwaiter().GetResult(); }

		/// <summary>
		/// Starts listening on the local address of the control connection (active data connections).
		/// </summary>
		public EndPoint Listen(ISocket controlSocket)
		{
			IPEndPoint local = (IPEndPoint)controlSocket.LocalEndPoint;
			Open(local.AddressFamily);
			_socket.Bind(new IPEndPoint(local.Address, 0));
			_socket.Listen(1);
			return _socket.LocalEndPoint;
		}

		public IAsyncResult BeginListen(ISocket controlSocket, AsyncCallback callback, object state)
		{
			return System.Threading.Tasks.Task.Run(() => Listen(controlSocket)).AsApm(callback, state);
		}

		public EndPoint EndListen(IAsyncResult asyncResult) { return ((System.Threading.Tasks.Task<EndPoint>)asyncResult).GetAwaiter().GetResult(); }

		public ISocket Accept()
		{
			Socket accepted = _socket.Accept();
			_socket.Close();
			_socket = accepted;
			Timeout = _timeout;
			return this;
		}

		public IAsyncResult BeginAccept(AsyncCallback callback, object state)
		{
			return System.Threading.Tasks.Task.Run(() => Accept()).AsApm(callback, state);
		}

		public ISocket EndAccept(IAsyncResult asyncResult) { return ((System.Threading.Tasks.Task<ISocket>)asyncResult).GetAwaiter().GetResult(); }

		public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			return _socket.Send(buffer, offset, count, socketFlags);
		}

		public IAsyncResult BeginSend(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state)
		{
			return _socket.BeginSend(buffer, offset, count, socketFlags, callback, state);
		}

		public int EndSend(IAsyncResult asyncResult) { return _socket.EndSend(asyncResult); }

		public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			return _socket.Receive(buffer, offset, count, socketFlags);
		}

		public IAsyncResult BeginReceive(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state)
		{
			return _socket.BeginReceive(buffer, offset, count, socketFlags, callback, state);
		}

		public int EndReceive(IAsyncResult asyncResult) { return _socket.EndReceive(asyncResult); }

		public void Shutdown(SocketShutdown how) { _socket.Shutdown(how); }

		public void Close() { _socket?.Close(); }
	}

	internal static class TaskApmExtensions
	{
		/// <summary>
		/// Exposes a task as an IAsyncResult, calling the callback when it completes.
		/// </summary>
		public static IAsyncResult AsApm(this System.Threading.Tasks.Task task, AsyncCallback callback, object state)
		{
			var tcs = new System.Threading.Tasks.TaskCompletionSource<object>(state);
			task.ContinueWith(t =>
			{
				if (t.IsFaulted) tcs.TrySetException(t.Exception.InnerExceptions);
				else tcs.TrySetResult(null);
				callback?.Invoke(tcs.Task);
			});
			return tcs.Task;
		}

		public static IAsyncResult AsApm<T>(this System.Threading.Tasks.Task<T> task, AsyncCallback callback, object state)
		{
			var tcs = new System.Threading.Tasks.TaskCompletionSource<T>(state);
			task.ContinueWith(t =>
			{
				if (t.IsFaulted) tcs.TrySetException(t.Exception.InnerExceptions);
				else tcs.TrySetResult(t.Result);
				callback?.Invoke(tcs.Task);
			});
			return tcs.Task;
		}
	}
}
