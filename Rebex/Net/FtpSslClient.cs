/*
 * Opens an FTP connection over a socket from the factory or a new ProxySocket, applies Timeout,
 * connects, and, when TLS is requested, negotiates it and caches the TLS socket and its session.
 * Any socket that is not already an IReadableWritableConnection is wrapped before being returned.
 * The LogWriter setter passes the writer on to the cached TLS socket, and TLS exceptions bypass
 * the base abort check.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Rebex.Net;
using Rebex.IO;

namespace Rebex.Net
{
	internal class FtpSslClient : FtpClient
	{
		private IReadableWritableConnection socket;
		private TlsSession session;
		private ISocketFactory socketFactory;
		private TlsParameters parameters;

		public override ILogWriter LogWriter
		{
			get { return base.LogWriter; }
			set {
				base.LogWriter = value;
				// Socket is null unless the cached connection is a TlsSocket, so plain connections
				// are skipped.
				TlsSocket sslSocket = Socket;
				if (sslSocket != null) {
					sslSocket.LogWriter = value;
				}
			}
		}

		public TlsSocket Socket
		{
			get { return (socket as TlsSocket); }
		}
		
		public TlsSession Session
		{
			get { return session; }
		}

		public TlsParameters Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}

		public ISocketFactory SocketFactory
		{
			get { return socketFactory; }
		}

		public override IReadableWritableConnection Connect(String host, Int32 port, Boolean useSsl)
		{
			ISocket newSocket = (socketFactory != null) ? socketFactory.CreateSocket() : new ProxySocket();
			newSocket.Timeout = Timeout;
			newSocket.Connect(host, port);

			if (useSsl) {
				TlsSocket newSslSocket = new TlsSocket(newSocket);
				newSslSocket.LogWriter = LogWriter;
				newSslSocket.Parameters = Parameters;
				// A negotiation failure throws here, before the socket and session fields are
				// changed.
				newSslSocket.Negotiate();
				newSocket = newSslSocket;

				// cache negotiated session on control connection
				socket = newSslSocket;
				session = newSslSocket.Session;
			}

			// If the socket already implements IReadableWritableConnection it is returned as is;
			// otherwise the wrapper replaces the cached socket.
			IReadableWritableConnection connection = newSocket as IReadableWritableConnection;
			if (connection == null) {
				ClosableRWConnection wrapper = new ClosableRWConnection(newSocket);
				connection = wrapper;
				socket = wrapper;
			}
			return connection;
		}

		public override bool CheckExceptionStatusAbort(Exception x)
		{
			// rethrow exception when TLS exception ocurred
			if (x is TlsException) {
				return false;
			} else {
				// Every other exception type follows the base rule.
				return base.CheckExceptionStatusAbort(x);
			}
		}
	}
}
