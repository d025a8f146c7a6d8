/*
 * Forwards TCP connections over an SSH session in one of two directions. In local mode a
 * TunnelListener hands each accepted socket to AcceptConnection, which opens a TCP/IP channel to
 * remoteHost:remotePort. In remote mode HandleForwardingRequest connects a socket to localEndPoint
 * asynchronously and accepts the server's channel only once that connect succeeds. Either way the
 * socket and channel are paired in a ChannelSocketRelay, which copies bytes both ways under its
 * own lock, keeping one receive and at most one send pending on the socket. Close sets a shared
 * closed flag so that later sockets and requests are refused.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
#region Reflection obfuscation
#pragma warning disable IDE0060
#pragma warning disable IDE0022
#pragma warning disable IDE0019
#pragma warning disable IDE1006
#pragma warning disable IDE0007
#pragma warning disable IDE0057
#pragma warning disable IDE0008
#endregion

namespace Rebex.Net
{
	/// <summary>
	/// Each tunnel works in one direction. The local constructor sets listener and leaves
	/// forwardingHandle null, the remote constructor does the reverse, and Close decides what to
	/// stop and log by which of the two is non-null.
	/// </summary>
	[ComVisible(false)]
	public class SshTunnel : IListenerOwner, IDisposable
	{

		private readonly Ssh ssh;
		private readonly SshSession session;
		private readonly IPEndPoint localEndPoint;
		private readonly string remoteHost;
		private readonly int remotePort;
		private readonly TunnelListener listener;
		private readonly SshForwardingHandle forwardingHandle;
		/// <summary>
		/// Set once by Close(bool) and never cleared; AcceptConnection and HandleForwardingRequest
		/// check it before doing any work.
		/// </summary>
		private bool closed;

		/// <summary>
		/// Constructs an instance of the <see cref="SshTunnel"/> class.
		/// </summary>
		/// <param name="provider">Parent instance of the <see cref="Ssh"/> class.</param>
		/// <param name="localEndPoint">IP endpoint to listen on locally.</param>
		/// <param name="remoteHost">Server host on the remote side.</param>
		/// <param name="remotePort">Server port on the remote side.</param>
		internal SshTunnel(Ssh provider, IPEndPoint localEndPoint, string remoteHost, int remotePort)
		{
			ssh = provider;
			session = provider.Session;

			this.localEndPoint = localEndPoint;
			this.remoteHost = remoteHost;
			this.remotePort = remotePort;

			// Local forwarding only; the remote-forwarding constructor leaves the listener null,
			// which Close uses to tell the two modes apart.
			listener = new TunnelListener(localEndPoint, null, this);
			listener.Start();
			// Registration comes after Start, so if the listener fails to start the constructor
			// throws before the tunnel is registered with ssh.
			ssh._RegisterTunnel(this, false);

			ssh.WriteLog(LogLevel.Info, "SSH", "Started tunneling from local {0} to remote {1}:{2}.",
				this.localEndPoint, this.remoteHost, this.remotePort);
		}

		/// <summary>
		/// Constructs an instance of the <see cref="SshTunnel"/> class.
		/// </summary>
		/// <param name="provider">Parent instance of the <see cref="Ssh"/> class.</param>
		/// <param name="handle">Remote forwarding handle returned by <c>StartTcpIpForward</c>.</param>
		/// <param name="remoteHost">Bind address on the remote side.</param>
		/// <param name="remotePort">Bind port on the remote side.</param>
		/// <param name="localHost">Server host on the local side.</param>
		/// <param name="localPort">Server port on the local side.</param>
		internal SshTunnel(Ssh provider, SshForwardingHandle handle, string remoteHost, int remotePort,
										   string localHost, int localPort)
		{
			ssh = provider;
			session = provider.Session;

			forwardingHandle = handle;
			this.remoteHost = remoteHost;
			this.remotePort = remotePort;
			// When GetEndPoint yields null, localHost is resolved with GetHostEntry and
			// ProxySocket.ToEndPoint picks the endpoint from that host entry.
			localEndPoint = HostAddressHelper.GetEndPoint(localHost, localPort);
			if (localEndPoint == null)
			{
				IPHostEntry host = HostAddressHelper.GetHostEntry(localHost);
				localEndPoint = ProxySocket.ToEndPoint(host, localPort);
			}

			// Tag links the forwarding handle back to this tunnel, so the tunnel can be found from
			// the handle alone.
			forwardingHandle.Tag = this;
			ssh._RegisterTunnel(this, true);

			ssh.WriteLog(LogLevel.Info, "SSH", "Started tunneling from remote {0}:{1} to local {2}.",
				 this.remoteHost, this.remotePort, localEndPoint);
		}

		void IListenerOwner.WriteLog(LogLevel level, string message, Exception error)
		{
			Log(level, message, error);
		}

		private void Log(LogLevel level, string message, Exception error)
		{
			ssh.WriteLog(level, "SSH", "{0}: {1}", message, error);
		}

		/// <summary>
		/// Runs for each socket the listener accepts. A failure anywhere, including a channel that
		/// cannot be opened, closes the socket, so the local client sees its connection drop
		/// instead of hanging.
		/// </summary>
		void IListenerOwner.AcceptConnection(Socket socket)
		{
			try
			{
				// A socket accepted while or after Close runs is dropped rather than tunneled.
				if (closed)
				{
					socket.Close();
					return;
				}

				SshChannel channel = session.OpenTcpIpTunnel(remoteHost, remotePort);
				ChannelSocketRelay tunnel = new ChannelSocketRelay(ssh, socket, channel);

				ssh._RegisterIncomingChannel(tunnel);

				ssh.WriteLog(LogLevel.Info, "SSH", "Started tunnel {0} from local {1} to remote {2}:{3}.",
					tunnel.Id, localEndPoint, remoteHost, remotePort);
			}
			catch (Exception error)
			{
				Log(LogLevel.Error, "Error while establishing tunnel", error);
				socket.Close();
			}
		}

		/// <summary>
		/// Answers one remote forwarding request, accepting it only after a TCP connect to
		/// localEndPoint succeeds and rejecting it otherwise. The connect is asynchronous, so this
		/// usually returns before the request has been answered.
		/// </summary>
		internal void HandleForwardingRequest(ForwardingRequestEventArgs e)
		{
			if (closed)
			{
				e.Reject();
				return;
			}

			try
			{
				Socket socket = new Socket(localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

				SshChannel channel = null;
				// The callback runs when the connect completes. EndConnect throws if the connect
				// failed or the timeout below closed the socket, and the request is then rejected.
				// channel stays null until Accept returns, and the timeout reads it to decide
				// whether to close the socket.
				IAsyncResult connectResult = socket.BeginConnect(localEndPoint, (result) => {
					try
					{
						// Locking on the socket makes connect completion and the timeout
						// exclusive. Either the channel is accepted first and the timeout finds
						// channel set, or the socket is closed first and EndConnect throws.
						lock (socket)
						{
							socket.EndConnect(result);
							channel = e.Accept();
						}
					}
					catch (Exception error)
					{
						// An ObjectDisposedException here means the socket was closed before
						// EndConnect, as the timeout does, so a timeout message is logged instead
						// of the exception.
						if (error is ObjectDisposedException)
							ssh.WriteLog(LogLevel.Error, "SSH", "{0}: {1}", "Error while establishing tunnel", "Connection timed out.");
						else
							Log(LogLevel.Error, "Error while establishing tunnel", error);
						e.Reject();
						return;
					}
					// This runs outside the try, because once Accept has succeeded the request can
					// no longer be rejected; StartRemoteTunnel handles its own failures by tearing
					// down both ends.
					StartRemoteTunnel(socket, channel);
				}, null);

				// A synchronous completion means the callback has already run on this thread, so
				// no timeout is scheduled.
				if (!connectResult.CompletedSynchronously)
				{
					PlatformHelper.RunAfterDelay(
						() => {
							lock (socket)
							{
								if (channel == null) 
									socket.Close();
							}
						},
						error => Log(LogLevel.Error, "Error while closing socket due to timeout", error),
						30000	// close the socket if no channel was accepted within 30 seconds
						);
				}
			}
			catch (Exception error)
			{
				// Reached when creating the socket or starting the connect throws; the request is
				// rejected straight away.
				e.Reject();
				Log(LogLevel.Error, "Error while establishing tunnel", error);
			}
			
		}

		/// <summary>
		/// Builds the relay for a channel that has already been accepted. On failure the channel is
		/// shut down and the socket closed, since the request can no longer be rejected.
		/// </summary>
		private void StartRemoteTunnel(Socket socket, SshChannel channel)
		{
			try
			{
				ChannelSocketRelay tunnel = new ChannelSocketRelay(ssh, socket, channel);

				ssh._RegisterIncomingChannel(tunnel);

				ssh.WriteLog(LogLevel.Info, "SSH", "Started tunnel {0} from remote {1}:{2} to local {3}.",
					 tunnel.Id, remoteHost, remotePort, localEndPoint);
			}
			catch (Exception error)
			{
				Log(LogLevel.Error, "Error while establishing tunnel", error);
				channel.Shutdown();
				socket.Close();
			}
		}

		/// <summary>
		/// Close the tunnel.
		/// </summary>
		public void Close()
		{
			Close(true);
		}

		/// <summary>
		/// The closed flag makes this idempotent. Public Close passes true; IDisposable.Dispose
		/// passes false, which only stops the local listener and skips stopping the remote
		/// forwarding, unregistering and logging. Relays created earlier are not touched and keep
		/// running.
		/// </summary>
		internal void Close(bool stopForwarding)
		{
			if (closed)
			{
				return;
			}

			closed = true;

			// listener is null in remote mode.
			listener?.Dispose();

			if (stopForwarding)
			{
				if (forwardingHandle != null)
				{
					// The server is asked to stop the remote forwarding before the tunnel is
					// unregistered from ssh.
					session.StopTcpIpForward(forwardingHandle);
				}

				ssh._UnregisterTunnel(this);
				if (listener != null)
				{
					ssh.WriteLog(LogLevel.Info, "SSH",
						 "Stopped tunneling from local {0} to remote {1}:{2}.",
						 localEndPoint, remoteHost, remotePort);
				}

				if (forwardingHandle != null)
				{
					ssh.WriteLog(LogLevel.Info, "SSH",
						 "Stopped tunneling from remote {0}:{1} to local {2}.",
						 remoteHost, remotePort, localEndPoint);
				}
			}
		}

		void IDisposable.Dispose()
		{
			Close(false);
		}

	}

	/// <summary>
	/// Copies data between one socket and one SSH channel. Socket-to-channel is a chain of
	/// BeginReceive callbacks; each callback passes every received byte to the channel before the
	/// next receive starts. Channel-to-socket is PumpChannelToSocket, which is driven from
	/// OnSocketSent and from the channel's Stderr-typed events. syncRoot guards sendOffset,
	/// bufferedLength, sending and channelEof.
	/// </summary>
	internal class ChannelSocketRelay
	{
		/// <summary>
		/// Shared by all relays and incremented atomically, so each relay gets a distinct Id for
		/// its log lines.
		/// </summary>
		private static int lastId;
		private readonly int id;
		private readonly Ssh ssh;
		private readonly Socket socket;
		private readonly SshChannel channel;
		private readonly byte[] socketBuffer;
		private readonly byte[] channelBuffer;
		private readonly object syncRoot;
		/// <summary>
		/// Bytes from sendOffset up to bufferedLength in channelBuffer have been read from the
		/// channel but not yet written to the socket.
		/// </summary>
		private int sendOffset;
		private int bufferedLength;
		/// <summary>
		/// True while a BeginSend is outstanding, which keeps a second send from overlapping the
		/// first and reordering bytes.
		/// </summary>
		private bool sending;
		/// <summary>
		/// Set by a zero-length Stderr event. It makes PumpChannelToSocket run even when nothing is
		/// available, so the socket is closed once the buffer drains, and it makes IsChannelOpen
		/// false.
		/// </summary>
		private bool channelEof;

		public ChannelSocketRelay(Ssh ssh, Socket socket, SshChannel channel)
		{
			id = Interlocked.Increment(ref lastId);

			this.ssh = ssh;
			this.socket = socket;
			this.channel = channel;
			syncRoot = new object();

			channelBuffer = new byte[16384];
			socketBuffer = new byte[16384];

			// Channel-to-socket work is triggered from this event; OnExtendedDataReceived acts
			// only on the Stderr type code.
			this.channel.ExtendedDataMode = SshChannelExtendedDataMode.NormalAndStderrSeparately;
			this.channel.ExtendedDataReceived += OnExtendedDataReceived;

            this.socket.BeginReceive(socketBuffer, 0, socketBuffer.Length, SocketFlags.None, OnSocketReceived, null);
			// The first pump moves any data already waiting on the channel. Like every other call
			// to PumpChannelToSocket, it holds syncRoot.
			lock (syncRoot)
			{
				PumpChannelToSocket();
			}
		}

		public int Id
		{
			get
			{
				return id;
			}
		}


		private void LogError(string message, Exception error)
		{
			ssh.WriteLog(LogLevel.Error, "SSH", "{0}: {1}", message, error);
		}

		/// <summary>
		/// Events whose type is not Stderr are ignored. A zero-length event marks the end of
		/// channel data: channelEof is set, and if the channel is already Closed the relay is
		/// unregistered from ssh. Any exception closes the socket, and only unexpected exceptions
		/// are logged.
		/// </summary>
		private void OnExtendedDataReceived(object sender, SshExtendedDataReceivedEventArgs e)
		{
			try
			{
				if (e.TypeCode != SshExtendedDataTypeCode.Stderr)
				{
					return;
				}
				lock (syncRoot)
				{
					if (e.Length == 0)
					{
						if (channel.State == SshChannelState.Closed)
						{
							ssh._UnregisterIncomingChannel(this);
						}
						channelEof = true;
					}
					PumpChannelToSocket();
				}
			}
			catch (Exception error)
			{
				try
				{
					if (!IsExpectedError(error))
					{
						LogError("Error while proxying data", error);
					}
					CloseSocket();
				}
				catch (Exception closeError)
				{
					LogError("Error while closing socket", closeError);
				}
			}
		}

		/// <summary>
		/// The caller must hold syncRoot. Example with the 16384-byte buffer: after 100 of 300
		/// bytes have been sent, sendOffset is 100 and bufferedLength is 300. The next pump reads
		/// up to 16084 more bytes into the buffer after offset 300 and sends from offset 100. The
		/// buffer is rewound to 0 only when everything has been sent.
		/// </summary>
		private void PumpChannelToSocket()
		{
			if (sending)
			{
				return;
			}
			if (channel.Available > 0 || channelEof)
			{
				if (sendOffset == bufferedLength)
				{
					sendOffset = bufferedLength = 0;
				}
				bufferedLength += channel.Receive(channelBuffer, bufferedLength, channelBuffer.Length - bufferedLength);

				// If the socket is gone, the bytes just read stay in the buffer and nothing is
				// sent.
				if (!socket.Connected)
				{
					return;
				}

				if (bufferedLength > sendOffset)
				{
					sending = true;
					socket.BeginSend(channelBuffer, sendOffset, bufferedLength - sendOffset, SocketFlags.None, OnSocketSent, null);
				}
				else
				{
					socket.Shutdown(SocketShutdown.Send);
					socket.Close();
				}
			}
		}

		/// <summary>
		/// Clears sending before anything else so the next pump can start a send. sendOffset
		/// advances by the bytes EndSend reports, which can be fewer than requested, and the pump
		/// then sends the rest or newly arrived channel data.
		/// </summary>
		private void OnSocketSent(IAsyncResult result)
		{
			try
			{
				lock (syncRoot)
				{
					sending = false;
					if (!socket.Connected)
					{
						return;
					}
					sendOffset += socket.EndSend(result);
					PumpChannelToSocket();
				}
			}
			catch (Exception error)
			{
				if (!IsExpectedError(error))
				{
					LogError("Error while proxying data", error);
				}
				CloseSocket();
			}
		}

		/// <summary>
		/// Zero bytes, whether from a peer close, a disconnected socket or a disposed one, ends the
		/// socket-to-channel direction by shutting down the channel if it is still open.
		/// </summary>
		private void OnSocketReceived(IAsyncResult result)
		{
			try
			{
				int received;
				try
				{
					if (!socket.Connected)
					{
						received = 0;
					}
					else
					{
						received = socket.EndReceive(result);
					}
				}
				catch (ObjectDisposedException)
				{
					received = 0;
				}
				if (received == 0)
				{
					if (IsChannelOpen())
					{
						channel.Shutdown();
					}
					return;
				}

				int offset = 0;
				// channel.Send may take fewer bytes than offered. For example, with 1000 bytes
				// received, Send may take 600 and then 400; the loop continues until all bytes are
				// passed on, and stops early if the channel closes.
				while (received > 0)
				{
					if (!IsChannelOpen())
					{
						return;
					}
					int sent = channel.Send(socketBuffer, offset, received);
					offset += sent;
					received -= sent;
				}

				try
				{
					// The next receive is started only after socketBuffer has been fully passed to
					// the channel, so the buffer is never overwritten while still in use.
					if (socket.Connected)
					{
						socket.BeginReceive(socketBuffer, 0, socketBuffer.Length, SocketFlags.None, OnSocketReceived, null);
						return;
					}
				}
				catch
				{ }

				// Reached when the socket is no longer connected or BeginReceive threw.
				ShutdownChannel();

			}
			catch (Exception error)
			{
				if (!IsExpectedError(error))
				{
					LogError("Error while proxying data", error);
				}
				ShutdownChannel();
			}
		}

		/// <summary>
		/// False once channelEof is set, when the channel has left the Connected state, or when ssh
		/// reports it is unavailable.
		/// </summary>
		private bool IsChannelOpen()
		{
			return !channelEof && channel.State == SshChannelState.Connected && ssh.IsAvailable;
		}

		/// <summary>
		/// An ObjectDisposedException is always expected. An SshException is expected once the
		/// channel is no longer open. A SocketException with error code 10053 is also expected. The
		/// callers log only unexpected errors.
		/// </summary>
		private bool IsExpectedError(Exception error)
		{
			bool result;
			if (!(error is SshException) || IsChannelOpen())
			{
				result = (error is ObjectDisposedException);
			}
			else
			{
				result = true;
			}
			bool expected = result;
			if (!expected)
			{
				SocketException ex = error as SocketException;
				if (ex != null)
				{
					if (ex.ErrorCode == 10053)
					{
						expected = true;
					}
				}
			}
			return expected;
		}

		/// <summary>
		/// Closes the socket only while it is connected and swallows any error, so it can be called
		/// from catch blocks.
		/// </summary>
		internal void CloseSocket()
		{
			try
			{
				if (socket.Connected)
				{
					socket.Close();
				}
            }
            catch {
                // ignored
            }
		}

		/// <summary>
		/// Sends EOF and then shuts the channel down, but only while IsChannelOpen holds; any error
		/// is swallowed.
		/// </summary>
		internal void ShutdownChannel()
		{
			try
			{
				if (IsChannelOpen())
				{
					channel.SendEof();
					channel.Shutdown();
				}
            }
            catch
            {
                // ignored
            }
        }
	}
}
