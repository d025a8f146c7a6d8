using System;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	internal class DirectSocketImpl : ProxySocketImpl
	{
        private Socket listenSocket;

		public DirectSocketImpl()
		{
		}

        public override IAsyncResult BeginConnect(string hostName, int port, AsyncCallback callback, object state)
		{
            ProxyAsyncResult result = this.BeginOperation("Connect", callback, state);
			// Synchronous failures go into the result instead of being thrown.
			try
			{
                HostAddressHelper.BeginGetHostEntry(hostName, delegate(IAsyncResult ar)
				{
					try
					{
						IPHostEntry iPHostEntry;
						try
						{
							iPHostEntry = HostAddressHelper.EndGetHostEntry(ar);
						}
						catch (Exception innerException)
						{
							// Reported as NameResolutionFailure, apart from connect errors.
							throw new ProxySocketException(string.Concat("Unable to resolve host name: ", innerException.Message), ProxySocketExceptionStatus.NameResolutionFailure, innerException);
						}
						IPEndPoint connectEndPoint = HostAddressHelper.GetEndPoint(iPHostEntry, port);
                        this.BeginConnectCore(result, connectEndPoint);
					}
					catch (Exception asyncResultEx2)
					{
						result.SetError(DirectSocketImpl.WrapException(asyncResultEx2));
						result.Complete();
					}
				});
			}
			catch (Exception ex_62)
			{
				result.SetError(DirectSocketImpl.WrapException(ex_62));
				result.Complete();
			}
			return result;
		}

        public override IAsyncResult BeginConnect(IPEndPoint endPoint, AsyncCallback callback, object state)
		{
            ProxyAsyncResult result = this.BeginOperation("Connect", callback, state);
			try
			{
                this.BeginConnectCore(result, endPoint);
			}
			catch (Exception asyncResultEx)
			{
				result.SetError(DirectSocketImpl.WrapException(asyncResultEx));
				result.Complete();
			}
			return result;
		}

        private void BeginConnectCore(ProxyAsyncResult result, IPEndPoint endPoint)
		{
			this.SetSocket(this.CreateSocket(endPoint.AddressFamily), true);
			// Held in a local so the callback ends the connect on the socket it started on.
			Socket socket = this.Socket;
			socket.BeginConnect(endPoint, delegate(IAsyncResult ar)
			{
				try
				{
					try
					{
						socket.EndConnect(ar);
						result.SetResult(null);
					}
					catch (SocketException ex)
					{
						throw new ProxySocketException(ex, ProxySocketExceptionStatus.ConnectFailure);
					}
					catch (Exception ex2)
					{
						throw new ProxySocketException(ex2.Message, ProxySocketExceptionStatus.ConnectFailure, ex2);
					}
				}
				catch (Exception ex3)
				{
					result.SetError(DirectSocketImpl.WrapException(ex3));
				}
				finally
				{
					result.Complete();
				}
			}, null);
		}

		private IPEndPoint StartListening(ProxySocketImpl controlConnection)
		{
			try
			{
				IPEndPoint iPEndPoint = (IPEndPoint)controlConnection.Socket.LocalEndPoint;
				this.listenSocket = this.CreateSocket(iPEndPoint.AddressFamily);
				// The listener follows the control connection's address family and local address.
				this.localPortRange.Bind(this.listenSocket, iPEndPoint.Address);
				this.listenSocket.Listen(0);
				// Read after Listen, so the caller gets the endpoint actually listened on.
				return (IPEndPoint)this.listenSocket.LocalEndPoint;
			}
			catch (SocketException ex)
			{
				throw new ProxySocketException(ex);
			}
		}

        public override IAsyncResult BeginListen(ProxySocketImpl controlConnection, AsyncCallback callback, object state)
		{
            ProxyAsyncResult result = this.BeginOperation("Listen", callback, state);
			try
			{
				IPEndPoint localEndPoint = StartListening(controlConnection);
                result.SetResult(localEndPoint);
			}
			catch (Exception asyncResultEx)
			{
				result.SetError(DirectSocketImpl.WrapException(asyncResultEx));
			}
			finally
			{
				result.Complete();
			}
			return result;
		}

        public override IAsyncResult BeginAccept(AsyncCallback callback, object state)
		{
            ProxyAsyncResult asyncResult = this.BeginOperation("Accept", callback, state);
			try
			{
				// Needs a prior successful BeginListen call, which sets listenSocket.
				this.listenSocket.BeginAccept(delegate(IAsyncResult ar)
				{
					try
					{
						try
						{
							Socket socket = this.listenSocket.EndAccept(ar);
							this.SetSocket(socket, false);
							// Only one incoming connection is taken: the listener is closed once
							// the accepted socket has been handed over.
							this.listenSocket.Close();
						}
						catch (SocketException ex)
						{
							throw new ProxySocketException(ex);
						}
						asyncResult.SetResult(null);
					}
					catch (Exception asyncResultEx2)
					{
						asyncResult.SetError(DirectSocketImpl.WrapException(asyncResultEx2));
					}
					finally
					{
						asyncResult.Complete();
					}
				}, null);
			}
			catch (SocketException ex)
			{
				// A SocketException from BeginAccept itself is thrown to the caller rather than
				// stored in the returned result.
				throw new ProxySocketException(ex);
			}
			return asyncResult;
		}

        public override void Close()
		{
			base.Close();
			// Null until BeginListen has run.
			if (this.listenSocket != null)
			{
				this.listenSocket.Close();
			}
		}

		private static Exception WrapException(Exception exception)
		{
			ProxySocketException ex;
			if ((ex = (exception as ProxySocketException)) != null)
			{
				// A ProxySocketException keeps its message, status and error code; anything else
				// becomes AsyncError. The original is always the inner exception.
				return new ProxySocketException(ex.Message, ex.Status, ex.ErrorCode, ex);
			}
			return new ProxySocketException("Asynchronous call exception.", ProxySocketExceptionStatus.AsyncError, exception);
		}
	}
}
