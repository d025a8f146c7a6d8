/*
 * Wraps a connected socket for an IMAP client. It connects with a polling wait that honours the
 * client's timeout, can later wrap the same socket in TLS and add deflate compression, and moves
 * bytes through whichever layer is active. Reads funnel through ReceiveInternal, which polls and
 * then reads either raw or through the decompressor. ReceiveLine and Receive share receiveBuffer,
 * so bytes read past a CRLF stay available to the next call. Once SetupCompression has run, sends
 * pass through the compressor, and SendInternal loops until the requested count reaches zero.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Rebex.Net
{
	internal class ImapConnection // Imap client connection
	{
		private const int InitialBufferSize = 32768;

		private bool disposed;
		private ISocket socket;
		private EndPoint remotedEndPoint;
		private int receiveBufferCount;
		private Imap client;
		private TlsSocket secureSocket;
		private TlsDebugEventHandler debugHandler;
		private TlsDebugEventHandler debugHandler_;
		private Rebex.IO.Compression.DeflateCompressor compressor;
		private Rebex.IO.Compression.DeflateDecompressor decompressor;
		private byte[] decompressBuffer;
		private byte[] compressionBuffer;
		private byte[] receiveBuffer = new byte[InitialBufferSize];
		private TlsDebugLevel debugLevel = TlsDebugLevel.Important;

		public ImapConnection(Imap client, ISocketFactory factory, string hostName, int port)
		{
			factory = LoggingSocketFactory.Create(factory, client.LogWriter);

			this.client = client;

			ISocket socket = factory.CreateSocket();

			// The connect is started asynchronously so that WaitMethod can keep calling the
			// client's CheckTimeout while it waits.
			IAsyncResult asyncResult = socket.BeginConnect(hostName, port, null, null);
			try
			{
				WaitMethod(asyncResult);
				socket.EndConnect(asyncResult);

				// the buffer sizes apply to the system socket, which exists once connected
				if (client.Settings.UseLargeBuffers)
				{
					// Only a ProxySocket with an underlying system socket gets the larger buffers;
					// other ISocket implementations keep their defaults.
					ProxySocket proxySocket = socket as ProxySocket;
					if (proxySocket != null && proxySocket.Socket != null)
					{
						proxySocket.Socket.SendBufferSize = 256 * 1024;
						proxySocket.Socket.ReceiveBufferSize = 4 * 1024 * 1024;
					}
				}

				this.remotedEndPoint = socket.RemoteEndPoint;
				this.socket = socket;
			}
			catch
			{
				// On any failure, including one raised from WaitMethod, the new socket is closed
				// before rethrowing, and this.socket is never assigned.
				socket.Close();
				throw;
			}

			this.client.LogInternal(LogLevel.Debug, "Info", "Connection succeeded.");
		}

		/// <summary>
		/// Gets the socket.
		/// </summary>
		/// <value>The socket.</value>
		public ISocket Socket
		{
			get { return socket; }
		}

		/// <summary>
		/// Gets the local end point.
		/// </summary>
		/// <value>The local end point.</value>
		public EndPoint LocalEndPoint
		{
			get { return socket.LocalEndPoint; }
		}

		/// <summary>
		/// Gets the remote end point.
		/// </summary>
		/// <value>The remote end point.</value>
		public EndPoint RemoteEndPoint
		{ get { return remotedEndPoint; } }

		/// <summary>
		/// Gets the TLS/SSL socket.
		/// </summary>
		/// <value>The TLS/SSL socket or null if the connection is not secured.</value>
		public TlsSocket TlsSocket
		{ get { return secureSocket; } }

		/// <summary>
		/// Closes this connection.
		/// </summary>
		public void Close()
		{
			// A second call does nothing.
			if (disposed)
				return;
			// When a TLS layer exists only it is closed here; the plain socket is closed directly
			// only when no TLS socket was created.
			if (secureSocket != null)
			{
				secureSocket.Close();
				disposed = true;
				GC.SuppressFinalize(this);
			}
			else
			{
				socket.Close();
				disposed = true;
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Subscribes for debug messages.
		/// </summary>
		/// <param name="level">The debug level.</param>
		/// <param name="handler">The handler.</param>
		public void SubscribeDebug(TlsDebugLevel level, TlsDebugEventHandler handler)
		{
			// The handler and level are stored even without TLS, so StartTls can apply them later
			// by calling SubscribeDebug(debugLevel, debugHandler).
			debugHandler = handler;
			debugLevel = level;

			// no TLS/SSL -> quit
			if (secureSocket == null)
				return;

			// not subscribed yet -> subscribe when a handler is given
			if (debugHandler_ == null)
			{
				if (handler == null)
					return;
				// debugHandler_ is the delegate actually attached to the TLS socket. It forwards
				// through DebugHandler, so later handler changes need no re-subscription.
				debugHandler_ = DebugHandler;
				secureSocket.DebugLevel = level;
				secureSocket.Debug += debugHandler_;
				return;
			}

			// already subscribed -> only update the level
			if (handler != null)
			{
				secureSocket.DebugLevel = level;
				return;
			}

			// remove the internal handler
			secureSocket.DebugLevel = TlsDebugLevel.None;
			secureSocket.Debug -= debugHandler_;
			debugHandler_ = null;
		}

		private void DebugHandler(object sender, TlsDebugEventArgs e)
		{
			// The local copy keeps a concurrent SubscribeDebug(null) from nulling the field
			// between the check and the call.
			var handler = debugHandler;
			if (handler != null)
				handler(client, e);
		}

		/// <summary>
		/// Upgrades this connection to TLS/SSL.
		/// </summary>
		public void StartTls(TlsParameters parameters)
		{
			client.LogInternal(LogLevel.Debug, "Info", "Upgrading connection to TLS/SSL.");
			// From here on, Poll, ReceiveInternal, SendInternal and Close use secureSocket instead
			// of the plain socket.
			this.secureSocket = new TlsSocket(socket);
			SubscribeDebug(debugLevel, debugHandler);

			secureSocket.Parameters = parameters;
			secureSocket.Timeout = client.Timeout;

			ILogWriter writer = client.LogWriter;
			if (writer != null)
				secureSocket.LogWriter = new NestedLogWriter(writer, client.GetType(), client.InstanceId, null);

			try
			{
				secureSocket.Negotiate();
			}
			catch
			{
				// After a failed negotiation secureSocket is reset to null, so later calls take
				// the plain-socket paths again.
				secureSocket.Close();
				secureSocket = null;
				throw;
			}
			client.LogInternal(LogLevel.Debug, "Info", "Connection upgraded to TLS/SSL.");
		}

		private void WaitMethod(IAsyncResult asyncResult)
		{
			// The client's CheckTimeout is called roughly every millisecond until the operation
			// completes.
			while (!asyncResult.IsCompleted)
			{
				client.CheckTimeout();
				Thread.Sleep(1);
			}
		}

		internal bool Poll(int microseconds)
		{
			// Buffered bytes count as readable without touching the socket.
			if (receiveBufferCount > 0)
				return true;
			ISocket s = socket;
			if (secureSocket != null) s = secureSocket;
			return s.Poll(microseconds, SocketSelectMode.SelectRead);
		}

		public int ReceiveLineToBuffer()
		{
			// New data is appended after the bytes already buffered, filling at most the remaining
			// capacity.
			int received = ReceiveInternal(receiveBuffer, receiveBufferCount, receiveBuffer.Length - receiveBufferCount);
			receiveBufferCount += received;
			return received;
		}

		public string ReceiveLine(out int bytesReceived)
		{
			bytesReceived = 0;
			// For example, if the buffer holds "A1 OK\r\nB" (8 bytes), ParseLine returns 7, the
			// line "A1 OK" is decoded from 5 bytes, the count drops to 1, and 'B' moves to index
			// 0.
			int count = ParseLine(receiveBuffer, 0, receiveBufferCount);

			while (count < 0)
			{
				bytesReceived += ReceiveLineToBuffer();

				count = ParseLine(receiveBuffer, 0, receiveBufferCount);
				if (count >= 0)
					break;

				// A full buffer with no CRLF is doubled (32768 to 65536), so the next receive has
				// room.
				if (receiveBufferCount >= receiveBuffer.Length)
				{
					byte[] tmp = new byte[receiveBuffer.Length * 2];
					receiveBuffer.CopyTo(tmp, 0);
					receiveBuffer = tmp;
				}
			}

			// count - 2 drops the trailing CR and LF from the decoded text.
			string retval = client.Encoding.GetString(receiveBuffer, 0, count - 2);

			// remove line
			receiveBufferCount -= count;
			Array.Copy(receiveBuffer, count, receiveBuffer, 0, receiveBufferCount);

			return retval;
		}

		public int Receive(byte[] buf, int offset, int count)
		{
			// Buffered bytes are served first. If there are any, only those are returned, even if
			// fewer than count, and the socket is not read.
			int tmp = Math.Min(count, receiveBufferCount);
			if (tmp > 0)
			{
				Array.Copy(this.receiveBuffer, 0, buf, offset, tmp);
				receiveBufferCount -= tmp;
				Array.Copy(receiveBuffer, tmp, receiveBuffer, 0, receiveBufferCount);
				return tmp;
			}
			return ReceiveInternal(buf, offset, count);
		}

		public void SetupCompression()
		{
			compressor = new Rebex.IO.Compression.DeflateCompressor();
			decompressor = new Rebex.IO.Compression.DeflateDecompressor();
			decompressBuffer = new byte[48 * 1024];
			compressionBuffer = new byte[4 * 1024];
		}

		private int ReceiveInternal(byte[] buf, int offset, int count)
		{
			int received;
			while (true)
			{
				// When the decompressor already holds output, polling is skipped because data can
				// be returned without reading the socket.
				if (this.decompressor == null || this.decompressor.State != Rebex.IO.Compression.CompressionState.HasOutput)
				{
					// wait for new data
					while (true)
					{
						// The socket is polled one second at a time, with a timeout check between
						// attempts.
						bool readable = Poll(1000000);
						if (readable)
							break;
						client.CheckTimeout();
					}
				}
				if (this.decompressor == null)
				{
					if (secureSocket != null)
					{
						received = secureSocket.Receive(buf, offset, count, SocketFlags.None);
					}
					else
					{
						received = this.socket.Receive(buf, offset, count, SocketFlags.None);
					}
					if (received > 0)
						client.LogInternal(LogLevel.Verbose, "Info", "Received data: ", buf, offset, received);
					break;
				}

				if (this.decompressor.State == Rebex.IO.Compression.CompressionState.NeedsInput)
				{
					// fill decompression buffer
					while (true)
					{
						if (secureSocket != null)
						{
							received = secureSocket.Receive(decompressBuffer, 0, decompressBuffer.Length, SocketFlags.None);
						}
						else
						{
							received = this.socket.Receive(decompressBuffer, 0, decompressBuffer.Length, SocketFlags.None);
						}
						if (received == 0) // connection closed
							break;

						decompressor.PushInput(decompressBuffer, 0, received, Rebex.IO.Compression.CompressionFlush.None);
						if (this.decompressor.State != Rebex.IO.Compression.CompressionState.NeedsInput)
							break;

						client.CheckTimeout();
					}
				}

				Rebex.IO.Compression.CompressionState state = decompressor.State;
				if (state == Rebex.IO.Compression.CompressionState.HasOutput)
				{
					received = decompressor.TakeOutput(buf, offset, count);
					break;
				}
				// Reaching this with NeedsInput means the inner loop stopped on a zero-byte read.
				if (state == Rebex.IO.Compression.CompressionState.NeedsInput)
				{
					// no more input available
					received = 0;
					break;
				}

				// Any other state discards the decompressor, and the next loop pass reads from the
				// socket without decompression.
				decompressor = null;
			}

			// A zero-byte result from any path is reported as the server closing the connection.
			if (received == 0)
			{
				client.LogInternal(LogLevel.Debug, "Info", "Connection closed by the server.");
				throw new ImapException("The server has closed the connection.", ImapExceptionStatus.ConnectionClosed);
			}
			return received;
		}

		public void Send(byte[] buf, int offset, int count)
		{
			if (this.compressor == null)
			{
				SendInternal(buf, offset, count);
				return;
			}

			// Each send is pushed with Flush so its compressed bytes are produced at once. They
			// are then drained in chunks no larger than compressionBuffer.
			compressor.PushInput(buf, offset, count, Rebex.IO.Compression.CompressionFlush.Flush);
			while (compressor.State == Rebex.IO.Compression.CompressionState.HasOutput)
			{
				int received = compressor.TakeOutput(compressionBuffer, 0, compressionBuffer.Length);
				SendInternal(compressionBuffer, 0, received);
			}
		}

		private void SendInternal(byte[] buf, int offset, int count)
		{
			while (count > 0)
			{
				int sent;
				if (secureSocket != null)
				{
					sent = secureSocket.Send(buf, offset, count, SocketFlags.None);
				}
				else
				{
					sent = this.socket.Send(buf, offset, count, SocketFlags.None);
				}
				client.LogInternal(LogLevel.Verbose, "Info", "Sent data: ", buf, offset, sent);
				offset += sent;
				count -= sent;
			}
		}

		/// <summary>
		/// Returns the index just past the first CRLF, or -1. The scan starts at offset + 1 because
		/// each check also reads the preceding byte; for "ab\r\n" it finds LF at 3 and returns 4.
		/// </summary>
		private static int ParseLine(byte[] b, int offset, int length)
		{
			int max = offset + length;
			for (int i = offset + 1; i < max; i++)
			{
				if (b[i] == 10 && b[i - 1] == 13)
				{
					return i + 1;
				}
			}
			return -1;
		}
	}
}
