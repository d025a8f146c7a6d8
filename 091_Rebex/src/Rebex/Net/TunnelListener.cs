using System;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Owner of a listener: logs its errors (GC) and takes each accepted connection (UC).
	/// </summary>
	internal interface OLO
	{
		void GC(LogLevel level, string message, Exception error);

		void UC(Socket socket);
	}

	/// <summary>
	/// Listens on a local end point and hands every accepted socket to its owner until disposed.
	/// </summary>
	internal class ALO : IDisposable
	{
		private readonly IPEndPoint _endPoint;
		private readonly ILogWriter _logWriter;
		private readonly OLO _owner;
		private Socket _socket;
		private volatile bool _closed;

		public ALO(IPEndPoint endPoint, ILogWriter logWriter, OLO owner)
		{
			_endPoint = endPoint;
			_logWriter = logWriter;
			_owner = owner;
		}

		/// <summary>
		/// Starts listening and accepting.
		/// </summary>
		public void V()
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
					_owner.GC(LogLevel.Error, "Error while accepting connection", e);
				return;
			}
			try
			{
				_socket.BeginAccept(OnAccept, null);
			}
			catch (Exception e)
			{
				if (!_closed)
					_owner.GC(LogLevel.Error, "Error while accepting connection", e);
			}
			_owner.UC(accepted);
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
	internal static class DNO
	{
		/// <summary>
		/// The end point when the host is an IP address literal, else null.
		/// </summary>
		public static IPEndPoint N(string host, int port)
		{
			IPAddress address;
			return IPAddress.TryParse(host, out address) ? new IPEndPoint(address, port) : null;
		}

		/// <summary>
		/// The end point of the first IPv4 address of the entry, else its first address.
		/// </summary>
		public static IPEndPoint N(IPHostEntry entry, int port)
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

		public static IPHostEntry R(string host)
		{
			return Dns.GetHostEntry(host);
		}

		public static IAsyncResult Q(string host, AsyncCallback callback)
		{
			return Dns.BeginGetHostEntry(host, callback, null);
		}

		public static IPHostEntry U(IAsyncResult ar)
		{
			return Dns.EndGetHostEntry(ar);
		}

		public static string C(SocketException e)
		{
			return DnsHelper.FormatErrorMessage(e);
		}
	}
}
