using System;
using System.IO;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Base of the FTP socket clients (FtpSslClient is its one subclass): the log writer and
	/// timeout of the connections it opens, the connection itself (made by the subclass: plain or TLS)
	/// and which errors of a connection end an aborted operation.
	/// </summary>
	internal abstract class FtpClient
	{
		private ILogWriter logWriter;
		private int timeout = -1;

		public virtual ILogWriter LogWriter
		{
			get { return logWriter; }
			set { logWriter = value; }
		}

		/// <summary>
		/// Timeout of the sockets, in milliseconds (-1: none), set before they connect.
		/// </summary>
		public int Timeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		/// <summary>
		/// Opens a connection to host:port, secured when useSsl.
		/// </summary>
		public abstract IReadableWritableConnection Connect(String host, Int32 port, Boolean useSsl);

		/// <summary>
		/// True when x is what a connection closed under a running operation raises (the socket,
		/// its stream or the session layer failing), so the operation ends as aborted rather than
		/// failing with x.
		/// </summary>
		public virtual bool CheckExceptionStatusAbort(Exception x)
		{
			return x is SocketException || x is IOException || x is ObjectDisposedException || x is NetworkSessionException;
		}
	}

	/// <summary>
	/// A connection the FTP client reads from, writes to and closes.
	/// </summary>
	internal interface IReadableWritableConnection
	{
		int Read(byte[] buffer, int offset, int count);

		void Write(byte[] buffer, int offset, int count);

		void Close();
	}

	/// <summary>
	/// A plain socket as an FTP connection (through the socket stream TlsSocket runs SslStream on).
	/// </summary>
	internal sealed class ClosableRWConnection : IReadableWritableConnection
	{
		private readonly TlsSocket.SocketStream stream;

		public ClosableRWConnection(ISocket socket)
		{
			stream = new TlsSocket.SocketStream(socket);
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return stream.Read(buffer, offset, count);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			stream.Write(buffer, offset, count);
		}

		/// <summary>
		/// Closes the socket.
		/// </summary>
		public void Close()
		{
			stream.Dispose();
		}
	}
}
