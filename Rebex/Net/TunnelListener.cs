using System;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Owner of a listener: logs its errors (WriteLog) and takes each accepted connection (AcceptConnection).
	/// </summary>
	internal interface IListenerOwner
	{
		void WriteLog(LogLevel level, string message, Exception error);

		void AcceptConnection(Socket socket);
	}

	/// <summary>
	/// Listens on a local end point and hands every accepted socket to its owner until disposed.
	/// </summary>
	internal class TunnelListener : IDisposable
	{
		private readonly IPEndPoint _endPoint;
		private readonly ILogWriter _logWriter;
		private readonly IListenerOwner _owner;
		private Socket _socket;
		private volatile bool _closed;

		public TunnelListener(IPEndPoint endPoint, ILogWriter logWriter, IListenerOwner owner)
		{
			_endPoint = endPoint;
			_logWriter = logWriter;
			_owner = owner;
		}

		/// <summary>
		/// Starts listening and accepting.
		/// </summary>
		public void Start()
		{
			_socket = new Socket(_endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			_socket.Bind(_endPoint);
			_socket.Listen(16);
			_socket.BeginAccept(OnAccept, null);
		}

		private void OnAccept(IAsyncResult ar)
		{
			Socket accepted;
			try
			{
				accepted = _socket.EndAccept(ar);
			}
			catch (Exception e)
			{
				if (!_closed)
					_owner.WriteLog(LogLevel.Error, "Error while accepting connection", e);
				return;
			}
			try
			{
				_socket.BeginAccept(OnAccept, null);
			}
			catch (Exception e)
			{
				if (!_closed)
					_owner.WriteLog(LogLevel.Error, "Error while accepting connection", e);
			}
			_owner.AcceptConnection(accepted);
		}

		public void Dispose()
		{
			_closed = true;
			_socket?.Close();
		}
	}

	/// <summary>
	/// Host name and address helpers.
	/// </summary>
	internal static class HostAddressHelper
	{
		/// <summary>
		/// The end point when the host is an IP address literal, else null.
		/// </summary>
		public static IPEndPoint GetEndPoint(string host, int port)
		{
			IPAddress address;
			return IPAddress.TryParse(host, out address) ? new IPEndPoint(address, port) : null;
		}

		/// <summary>
		/// The end point of the first IPv4 address of the entry, else its first address.
		/// </summary>
		public static IPEndPoint GetEndPoint(IPHostEntry entry, int port)
		{
			foreach (IPAddress address in entry.AddressList)
			{
				if (address.AddressFamily == AddressFamily.InterNetwork)
					return new IPEndPoint(address, port);
			}
			if (entry.AddressList.Length == 0)
				throw new SocketException((int)SocketError.HostNotFound);
			return new IPEndPoint(entry.AddressList[0], port);
		}

		public static IPHostEntry GetHostEntry(string host)
		{
			return Dns.GetHostEntry(host);
		}

		public static IAsyncResult BeginGetHostEntry(string host, AsyncCallback callback)
		{
			return Dns.BeginGetHostEntry(host, callback, null);
		}

		public static IPHostEntry EndGetHostEntry(IAsyncResult ar)
		{
			return Dns.EndGetHostEntry(ar);
		}

		public static string FormatErrorMessage(SocketException e)
		{
			return DnsHelper.FormatErrorMessage(e);
		}
	}
}
