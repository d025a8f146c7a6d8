using System;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// The local ports a socket may be bound to; Any leaves the choice to the system.
	/// </summary>
	public class PortRange
	{
		public static readonly PortRange Any = new PortRange();

		private readonly int _minPort;
		private readonly int _maxPort;

		private PortRange()
		{
		}

		public PortRange(int minPort, int maxPort)
		{
			if (minPort < 1 || minPort > 65535)
				throw new ArgumentOutOfRangeException("minPort");
			if (maxPort < minPort || maxPort > 65535)
				throw new ArgumentOutOfRangeException("maxPort");
			_minPort = minPort;
			_maxPort = maxPort;
		}

		/// <summary>
		/// Binds the socket to the address and a free port of the range, trying the ports from a
		/// random one on.
		/// </summary>
		internal void Bind(Socket socket, IPAddress address)
		{
			if (socket.AddressFamily == AddressFamily.InterNetworkV6 && address.Equals(IPAddress.Any))
				address = IPAddress.IPv6Any;
			if (this == Any)
			{
				socket.Bind(new IPEndPoint(address, 0));
				return;
			}
			int count = _maxPort - _minPort + 1;
			int start = new Random().Next(count);
			for (int i = 0; i < count; i++)
			{
				try
				{
					socket.Bind(new IPEndPoint(address, _minPort + (start + i) % count));
					return;
				}
				catch (SocketException e)
				{
					if (e.SocketErrorCode != SocketError.AddressAlreadyInUse && e.SocketErrorCode != SocketError.AccessDenied)
						throw;
				}
			}
			throw new ProxySocketException(string.Format("No free local port in the range {0}-{1}.", _minPort, _maxPort), ProxySocketExceptionStatus.SocketError);
		}
	}
}
