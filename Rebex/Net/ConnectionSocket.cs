using System;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Wraps the connection socket.
	/// </summary>
	internal class ConnectionSocket
	{
		// underlying TCP socket
		readonly Socket tcpSocket;

		// receive state
		bool isReceiving;
		// receive callback; not null while receiving, null otherwise
		Action<SocketException, int> receiveCallback;


		/// <summary>
		/// Creates a socket wrapper using an existing socket.
		/// </summary>
		/// <param name="socket">Connected socket.</param>
		public ConnectionSocket(Socket socket)
		{
			tcpSocket = socket;
		}


		/// <summary>
		/// Local endpoint.
		/// </summary>
		public EndPoint Local
		{
			get { return tcpSocket.LocalEndPoint; }
		}

		/// <summary>
		/// Remote endpoint.
		/// </summary>
		public EndPoint Remote
		{
			get { return tcpSocket.RemoteEndPoint; }
		}


		public void Send(byte[] buffer, int start, int length)
		{
			tcpSocket.Send(buffer, start, length, SocketFlags.None);
		}


		private void CompleteReceive(SocketException socketException, int bytesRead)
		{
			var callback = receiveCallback;
			receiveCallback = null;
			isReceiving = false;

			callback(socketException, bytesRead);
		}

		private void OnTcpSocketReceived(IAsyncResult result)
		{
			int bytesRead;
			SocketException socketException;

			try
			{
				bytesRead = tcpSocket.EndReceive(result);
				socketException = null;
			}
			catch (ObjectDisposedException)
			{
				bytesRead = 0;
				socketException = new SocketException((int)SocketError.Shutdown);
			}
			catch (SocketException ex)
			{
				bytesRead = 0;
				socketException = ex;
			}
			catch (Exception)
			{
				// this shouldn't happen
				bytesRead = 0;
				socketException = new SocketException(-1);
			}

			CompleteReceive(socketException, bytesRead);
		}

		public void ReceiveAsync(byte[] buffer, int start, int count, Action<SocketException, int> callback)
		{
			SocketException socketException;

			lock (tcpSocket)
			{
				if (isReceiving)
					throw new InvalidOperationException("Receive operation is already pending.");

				isReceiving = true;
				receiveCallback = callback;

				try
				{
					var asyncResult = tcpSocket.BeginReceive(buffer, start, count,
						SocketFlags.None, OnTcpSocketReceived, null);
					socketException = null;
				}
				catch (ObjectDisposedException)
				{
					socketException = new SocketException((int)SocketError.Shutdown);
				}
				catch (SocketException ex)
				{
					socketException = ex;
				}
				catch (Exception)
				{
					// this shouldn't happen
					socketException = new SocketException(-1);
				}
			}

			if (socketException != null)
				CompleteReceive(socketException, 0);
		}


		public void Shutdown(SocketShutdown how)
		{
			tcpSocket.Shutdown(how);
		}

		public void Close()
		{
			tcpSocket.Close();
		}
	}
}
