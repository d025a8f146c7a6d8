using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Rebex
{
	internal static partial class PlatformHelper
	{
		/// <summary>
		/// True where the socket buffer sizes cannot be set; .NET sets them on every platform it runs on.
		/// </summary>
		public static bool CannotSetSocketBufferSize { get { return false; } }
	}
}

namespace Rebex.Net
{
	/// <summary>
	/// How the client authenticates to an HTTP proxy.
	/// </summary>
	public enum ProxyAuthentication
	{
		Basic,
	}

	/// <summary>
	/// Base of the connectors that reach the server through a proxy: each operation talks to the proxy
	/// on a worker thread and completes the pending result.
	/// </summary>
	internal abstract class ProxyTunnelImpl : ProxySocketImpl
	{
		/// <summary>
		/// The server last connected to through the proxy; a data connection (BIND) names it.
		/// </summary>
		private string _targetHost;
		private int _targetPort;

		protected IAsyncResult Run(string methodName, AsyncCallback callback, object state, Func<object> operation)
		{
			ProxyAsyncResult result = BeginOperation(methodName, callback, state);
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					SetOperationResult(operation());
				}
				catch (Exception e)
				{
					SetOperationError(e);
				}
				finally
				{
					CompleteOperation();
				}
			});
			return result;
		}

		public override IAsyncResult BeginConnect(string host, int port, AsyncCallback callback, object state)
		{
			return Run("Connect", callback, state, delegate
			{
				ConnectToProxy();
				Connect(host, port);
				_targetHost = host;
				_targetPort = port;
				return null;
			});
		}

		public override IAsyncResult BeginConnect(IPEndPoint endPoint, AsyncCallback callback, object state)
		{
			return BeginConnect(endPoint.Address.ToString(), endPoint.Port, callback, state);
		}

		/// <summary>
		/// Asks the proxy to listen for a connection from the server the control connection leads to.
		/// </summary>
		public override IAsyncResult BeginListen(ProxySocketImpl controlSocket, AsyncCallback callback, object state)
		{
			int port;
			string host = GetTargetHost(controlSocket, out port);
			return Run("Listen", callback, state, delegate
			{
				ConnectToProxy();
				return Bind(host, port);
			});
		}

		/// <summary>
		/// Waits for the proxy's second reply: the server has connected.
		/// </summary>
		public override IAsyncResult BeginAccept(AsyncCallback callback, object state)
		{
			return Run("Accept", callback, state, delegate
			{
				ReadReply();
				return null;
			});
		}

		/// <summary>
		/// Asks the proxy for a connection to the server.
		/// </summary>
		protected abstract void Connect(string host, int port);

		/// <summary>
		/// Asks the proxy to listen (BIND) and returns the end point it listens on.
		/// </summary>
		protected abstract IPEndPoint Bind(string host, int port);

		/// <summary>
		/// Reads a reply of the proxy and returns the end point it names.
		/// </summary>
		protected abstract IPEndPoint ReadReply();

		/// <summary>
		/// The server the control connection leads to.
		/// </summary>
		protected static string GetTargetHost(ProxySocketImpl controlSocket, out int port)
		{
			ProxyTunnelImpl tunnel = controlSocket as ProxyTunnelImpl;
			if (tunnel != null && tunnel._targetHost != null)
			{
				port = tunnel._targetPort;
				return tunnel._targetHost;
			}
			if (controlSocket.Socket == null || !controlSocket.Socket.Connected)
				throw new ProxySocketException(ProxySocketMessages.ControlSocketNotConnected, ProxySocketExceptionStatus.UnclassifiableError);
			IPEndPoint remote = (IPEndPoint)controlSocket.Socket.RemoteEndPoint;
			port = remote.Port;
			return remote.Address.ToString();
		}

		protected void ConnectToProxy()
		{
			IPEndPoint endPoint = HostAddressHelper.GetEndPoint(proxyHost, proxyPort);
			if (endPoint == null)
			{
				try
				{
					endPoint = HostAddressHelper.GetEndPoint(HostAddressHelper.GetHostEntry(proxyHost), proxyPort);
				}
				catch (SocketException e)
				{
					throw new ProxySocketException(ProxySocketMessages.UnableToResolveHostname, ProxySocketExceptionStatus.ProxyNameResolutionFailure, e);
				}
			}
			Socket socket = CreateSocket(endPoint.AddressFamily);
			SetSocket(socket, true);
			Log(LogLevel.Debug, "Proxy", "Connecting to proxy {0}.", endPoint);
			try
			{
				socket.Connect(endPoint);
			}
			catch (SocketException e)
			{
				throw new ProxySocketException(e, ProxySocketExceptionStatus.ConnectFailure);
			}
		}

		protected void Send(byte[] data)
		{
			Log(LogLevel.Verbose, "Proxy", "Sending request.", data, 0, data.Length);
			int offset = 0;
			while (offset < data.Length)
				offset += Socket.Send(data, offset, data.Length - offset, SocketFlags.None);
		}

		protected byte[] Receive(int count)
		{
			byte[] data = new byte[count];
			int offset = 0;
			while (offset < count)
			{
				int n = Socket.Receive(data, offset, count - offset, SocketFlags.None);
				if (n == 0)
					throw new ProxySocketException(ProxySocketMessages.ProxyConnectionClosed, ProxySocketExceptionStatus.ConnectionClosed);
				offset += n;
			}
			Log(LogLevel.Verbose, "Proxy", "Received response.", data, 0, count);
			return data;
		}

		/// <summary>
		/// The IPv4 address of the host, resolved here (SOCKS4 takes no names and neither protocol
		/// takes IPv6 addresses).
		/// </summary>
		protected static IPAddress ResolveIPv4(string host)
		{
			IPEndPoint endPoint = HostAddressHelper.GetEndPoint(host, 0);
			if (endPoint == null)
			{
				try
				{
					endPoint = HostAddressHelper.GetEndPoint(HostAddressHelper.GetHostEntry(host), 0);
				}
				catch (SocketException e)
				{
					throw new ProxySocketException(ProxySocketMessages.UnableToResolveHostname, ProxySocketExceptionStatus.NameResolutionFailure, e);
				}
			}
			if (endPoint.AddressFamily != AddressFamily.InterNetwork)
				throw new ProxySocketException(ProxySocketMessages.SocksNoIPv6, ProxySocketExceptionStatus.UnclassifiableError);
			return endPoint.Address;
		}

		/// <summary>
		/// A zero address in a BIND reply stands for the proxy's own address.
		/// </summary>
		protected IPEndPoint BoundEndPoint(IPAddress address, int port)
		{
			if (address.Equals(IPAddress.Any))
				address = ((IPEndPoint)Socket.RemoteEndPoint).Address;
			return new IPEndPoint(address, port);
		}
	}

	/// <summary>
	/// SOCKS4 connector: the client resolves the server's address.
	/// </summary>
	internal class Socks4Tunnel : ProxyTunnelImpl
	{
		protected virtual bool SendsHostName
		{
			get { return false; }
		}

		protected override void Connect(string host, int port)
		{
			Request(1, host, port);
		}

		protected override IPEndPoint Bind(string host, int port)
		{
			return Request(2, host, port);
		}

		/// <summary>
		/// Sends a CONNECT (1) or BIND (2) request and returns the end point of the reply.
		/// </summary>
		private IPEndPoint Request(byte command, string host, int port)
		{
			// SOCKS4a marks a name to be resolved by the proxy with the address 0.0.0.1.
			bool sendName = SendsHostName && HostAddressHelper.GetEndPoint(host, 0) == null;
			byte[] address = sendName ? new byte[] { 0, 0, 0, 1 } : ResolveIPv4(host).GetAddressBytes();
			MemoryStream request = new MemoryStream();
			request.WriteByte(4);
			request.WriteByte(command);
			request.WriteByte((byte)(port >> 8));
			request.WriteByte((byte)port);
			request.Write(address, 0, 4);
			byte[] user = encoding.GetBytes(userName ?? "");
			request.Write(user, 0, user.Length);
			request.WriteByte(0);
			if (sendName)
			{
				byte[] name = Encoding.ASCII.GetBytes(host);
				request.Write(name, 0, name.Length);
				request.WriteByte(0);
			}
			Send(request.ToArray());
			return ReadReply();
		}

		protected override IPEndPoint ReadReply()
		{
			byte[] reply = Receive(8);
			if (reply[1] != 90)
				throw new ProxySocketException(string.Format(CultureInfo.InvariantCulture, ProxySocketMessages.Socks4RequestFailed, reply[1]), ProxySocketExceptionStatus.ConnectFailure);
			return BoundEndPoint(new IPAddress(new byte[] { reply[4], reply[5], reply[6], reply[7] }), (reply[2] << 8) | reply[3]);
		}
	}

	/// <summary>
	/// SOCKS4a connector: the proxy resolves server names.
	/// </summary>
	internal class Socks4aTunnel : Socks4Tunnel
	{
		protected override bool SendsHostName
		{
			get { return true; }
		}
	}

	/// <summary>
	/// SOCKS5 connector (RFC 1928), with user name and password authentication (RFC 1929).
	/// </summary>
	internal class Socks5Tunnel : ProxyTunnelImpl
	{
		protected override void Connect(string host, int port)
		{
			Negotiate();
			Request(1, host, port);
		}

		protected override IPEndPoint Bind(string host, int port)
		{
			Negotiate();
			return Request(2, host, port);
		}

		private void Negotiate()
		{
			bool withPassword = !string.IsNullOrEmpty(userName);
			Send(withPassword ? new byte[] { 5, 2, 0, 2 } : new byte[] { 5, 1, 0 });
			byte[] reply = Receive(2);
			if (reply[0] != 5)
				throw new ProxySocketException(ProxySocketMessages.Socks5NotSupported, ProxySocketExceptionStatus.ConnectFailure);
			if (reply[1] == 0)
				return;
			if (reply[1] != 2 || !withPassword)
				throw new ProxySocketException(ProxySocketMessages.Socks5NoAcceptableAuthMethod, ProxySocketExceptionStatus.ConnectFailure);

			byte[] user = encoding.GetBytes(userName);
			byte[] pass = encoding.GetBytes(password ?? "");
			MemoryStream request = new MemoryStream();
			request.WriteByte(1);
			request.WriteByte((byte)user.Length);
			request.Write(user, 0, user.Length);
			request.WriteByte((byte)pass.Length);
			request.Write(pass, 0, pass.Length);
			Send(request.ToArray());
			if (Receive(2)[1] != 0)
				throw new ProxySocketException(ProxySocketMessages.Socks5AuthenticationFailed, ProxySocketExceptionStatus.ConnectFailure);
		}

		/// <summary>
		/// Sends a CONNECT (1) or BIND (2) request and returns the end point of the reply.
		/// </summary>
		private IPEndPoint Request(byte command, string host, int port)
		{
			MemoryStream request = new MemoryStream();
			request.WriteByte(5);
			request.WriteByte(command);
			request.WriteByte(0);
			IPEndPoint literal = HostAddressHelper.GetEndPoint(host, 0);
			if (literal == null)
			{
				byte[] name = Encoding.ASCII.GetBytes(host);
				request.WriteByte(3);
				request.WriteByte((byte)name.Length);
				request.Write(name, 0, name.Length);
			}
			else
			{
				if (literal.AddressFamily != AddressFamily.InterNetwork)
					throw new ProxySocketException(ProxySocketMessages.SocksNoIPv6, ProxySocketExceptionStatus.UnclassifiableError);
				request.WriteByte(1);
				request.Write(literal.Address.GetAddressBytes(), 0, 4);
			}
			request.WriteByte((byte)(port >> 8));
			request.WriteByte((byte)port);
			Send(request.ToArray());
			return ReadReply();
		}

		protected override IPEndPoint ReadReply()
		{
			byte[] reply = Receive(4);
			if (reply[0] != 5)
				throw new ProxySocketException(ProxySocketMessages.Socks5InvalidResponse, ProxySocketExceptionStatus.ConnectFailure);
			if (reply[1] != 0)
				throw new ProxySocketException(GetErrorMessage(reply[1]), ProxySocketExceptionStatus.ConnectFailure);
			switch (reply[3])
			{
				case 1:
					byte[] address = Receive(6);
					return BoundEndPoint(new IPAddress(new byte[] { address[0], address[1], address[2], address[3] }), (address[4] << 8) | address[5]);
				case 3:
					Receive(Receive(1)[0] + 2);
					throw new ProxySocketException(ProxySocketMessages.Socks5DomainAddressReturned, ProxySocketExceptionStatus.ConnectFailure);
				case 4:
					Receive(18);
					throw new ProxySocketException(ProxySocketMessages.Socks5IPv6AddressReturned, ProxySocketExceptionStatus.ConnectFailure);
				default:
					throw new ProxySocketException(ProxySocketMessages.Socks5UnknownAddressType, ProxySocketExceptionStatus.ConnectFailure);
			}
		}

		private static string GetErrorMessage(byte code)
		{
			switch (code)
			{
				case 1: return ProxySocketMessages.Socks5GeneralFailure;
				case 2: return ProxySocketMessages.Socks5ConnectionNotAllowed;
				case 3: return ProxySocketMessages.Socks5NetworkUnreachable;
				case 4: return ProxySocketMessages.Socks5HostUnreachable;
				case 5: return ProxySocketMessages.Socks5ConnectionRefused;
				case 6: return ProxySocketMessages.Socks5TtlExpired;
				case 7: return ProxySocketMessages.Socks5CommandNotSupported;
				case 8: return ProxySocketMessages.Socks5AddressTypeNotSupported;
				default: return ProxySocketMessages.Socks5UnknownError;
			}
		}
	}

	/// <summary>
	/// HTTP proxy connector: a tunnel opened with the CONNECT method (RFC 7231 4.3.6). An HTTP proxy
	/// cannot take incoming connections.
	/// </summary>
	internal class HttpConnectTunnel : ProxyTunnelImpl
	{
		protected override void Connect(string host, int port)
		{
			string authority = (HostAddressHelper.GetEndPoint(host, 0) != null && host.IndexOf(':') >= 0 ? "[" + host + "]" : host) + ":" + port.ToString(CultureInfo.InvariantCulture);
			StringBuilder request = new StringBuilder();
			request.Append("CONNECT ").Append(authority).Append(" HTTP/1.1\r\n");
			request.Append("Host: ").Append(authority).Append("\r\n");
			if (!string.IsNullOrEmpty(userName) && authenticationMethod == ProxyAuthentication.Basic)
			{
				string credentials = Convert.ToBase64String(encoding.GetBytes(userName + ":" + password));
				request.Append("Proxy-Authorization: Basic ").Append(credentials).Append("\r\n");
			}
			request.Append("\r\n");
			Send(Encoding.ASCII.GetBytes(request.ToString()));

			// The response head is read byte by byte, so no byte of the tunnel is taken from the socket.
			StringBuilder head = new StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
				head.Append((char)Receive(1)[0]);
			string statusLine = head.ToString(0, head.ToString().IndexOf("\r\n", StringComparison.Ordinal));
			string[] parts = statusLine.Split(new[] { ' ' }, 3);
			int code;
			if (parts.Length < 2 || !parts[0].StartsWith("HTTP/", StringComparison.Ordinal) || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out code))
				throw new ProxySocketException(ProxySocketMessages.HttpInvalidResponse, ProxySocketExceptionStatus.ConnectFailure);
			if (code / 100 != 2)
				throw new ProxySocketException(string.Format(CultureInfo.InvariantCulture, ProxySocketMessages.HttpProxyConnectFailed, parts.Length > 2 ? parts[2] : "", code), ProxySocketExceptionStatus.ConnectFailure);
		}

		public override IAsyncResult BeginListen(ProxySocketImpl controlSocket, AsyncCallback callback, object state)
		{
			throw new NotSupportedException(ProxySocketMessages.HttpProxyMethodNotSupported);
		}

		public override IAsyncResult BeginAccept(AsyncCallback callback, object state)
		{
			throw new NotSupportedException(ProxySocketMessages.HttpProxyMethodNotSupported);
		}

		protected override IPEndPoint Bind(string host, int port)
		{
			throw new NotSupportedException(ProxySocketMessages.HttpProxyMethodNotSupported);
		}

		protected override IPEndPoint ReadReply()
		{
			throw new NotSupportedException(ProxySocketMessages.HttpProxyMethodNotSupported);
		}
	}
}
