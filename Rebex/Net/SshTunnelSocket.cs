/*
 * Presents an SSH channel as an ISocket, so socket-based code can reach a host through an
 * SshSession. Connect and BeginConnect open a TCP/IP tunnel on the session and store the resulting
 * channel. Send, Receive, Poll, Shutdown and Close then go to that channel. The asynchronous
 * connects run the public Connect overloads through AsyncMethodCall, using methods looked up once
 * by reflection in the static constructor. EndConnect unwraps the outcome through EndInvoke.
 * Listening, accepting and asynchronous send and receive throw NotSupportedException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace Rebex.Net {
    internal class SshTunnelSocket : ISocket {
        private readonly SshSession _session;

        private SshChannel _channel;

        private static readonly MethodInfo ConnectEndPointMethod;

        private static readonly MethodInfo ConnectHostMethod;

        /// <summary>
        /// Leaves the channel null, so the socket reads as not connected and Send or Receive throw
        /// until a Connect call opens a tunnel.
        /// </summary>
        internal SshTunnelSocket(SshSession session) {
            this._session = session;
        }

        /// <summary>
        /// Wraps a channel that is already open, taking the session from the channel.
        /// </summary>
        internal SshTunnelSocket(SshChannel channel) {
            this._session = channel.Session;
            this._channel = channel;
        }

        /// <summary>
        /// Looks up the public Connect overloads by exact signature so BeginConnect can run them
        /// through AsyncMethodCall. Renaming them or changing their parameter types leaves these fields null.
        /// </summary>
        static SshTunnelSocket() {
            Type endPointOwner = typeof(SshTunnelSocket);
            string endPointMethodName = "Connect";
            Type[] endPointSignature = new Type[1];
            endPointSignature[0] = typeof(EndPoint);
            SshTunnelSocket.ConnectEndPointMethod = endPointOwner.GetMethod(endPointMethodName, endPointSignature);
            Type hostOwner = typeof(SshTunnelSocket);
            string hostMethodName = "Connect";
            Type[] hostSignature = new Type[2];
            hostSignature[0] = typeof(string);
            hostSignature[1] = typeof(int);
            SshTunnelSocket.ConnectHostMethod = hostOwner.GetMethod(hostMethodName, hostSignature);
        }

        public ISocketFactory Factory {
            get {
                return this._session.ToSocketFactory();
            }
        }

        /// <summary>
        /// Reads through to the session's timeout. The setter discards its value, so the timeout
        /// can only be changed on the session.
        /// </summary>
        public int Timeout {
            get {
                return this._session.Timeout;
            }
            set {
            }
        }

        /// <summary>
        /// Returns the bytes already buffered on the channel. If there are none, it asks the
        /// channel with a zero wait and reports a negative result as 0. This requires that a
        /// channel exists; Connected checks for that before reading it.
        /// </summary>
        public int Available {
            get {
                int available = this._channel.Available;
                if (available > 0)
                {
                    return available;
                }
                return Math.Max(0, this._channel.WaitForData(0));
            }
        }

        public bool Connected {
            get {
                if (this._channel == null) {
                    return false;
                }
                // Buffered data counts as connected even after the channel leaves the Connected
                // state, so a reader can still drain what arrived.
                if (this.Available > 0) {
                    return true;
                }
                return this._channel.State == SshChannelState.Connected;
            }
        }

        SocketInformation ISocket.Information {
            get {
                return null;
            }
        }

        public EndPoint LocalEndPoint {
            get {
                return null;
            }
        }

        public EndPoint RemoteEndPoint {
            get {
                return null;
            }
        }

        /// <summary>
        /// Follows the same order as Connected but reads the channel's buffer directly, without the
        /// zero-wait check that Available makes.
        /// </summary>
        public SocketState GetConnectionState() {
            if (this._channel == null) {
                return SocketState.NotConnected;
            }
            if (this._channel.Available > 0) {
                return SocketState.Connected;
            }
            if (this._channel.State == SshChannelState.Connected) {
                return SocketState.Connected;
            }
            return SocketState.NotConnected;
        }

        public bool Poll(int microSeconds, SocketSelectMode mode) {
            return this._channel.Poll(microSeconds, mode);
        }

        /// <summary>
        /// Only IPEndPoint is accepted, and its address is passed as text to OpenTcpIpTunnel. A
        /// host name has to go through the string overload.
        /// </summary>
        public void Connect(EndPoint remoteEP) {
            IPEndPoint iPEndPoint = remoteEP as IPEndPoint;
            if (iPEndPoint == null) {
                throw new ArgumentException("Only IPEndPoint is supported at the moment.");
            }
            this._channel = this._session.OpenTcpIpTunnel(iPEndPoint.Address.ToString(), iPEndPoint.Port);
        }

        public void Connect(string serverName, int serverPort) {
            this._channel = this._session.OpenTcpIpTunnel(serverName, serverPort);
        }

        public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state) {
            IPEndPoint iPEndPoint = remoteEP as IPEndPoint;
            // The type is checked before AsyncMethodCall starts, so a wrong end point throws from BeginConnect
            // itself, not later from EndConnect.
            if (iPEndPoint == null) {
                throw new ArgumentException("Only IPEndPoint is supported at the moment.");
            }
            // The argument array must match the single EndPoint parameter of
            // ConnectEndPointMethod, which runs Connect on this instance.
            AsyncMethodCall operation = new AsyncMethodCall(this, SshTunnelSocket.ConnectEndPointMethod, callback, state, new object[]
            {
                remoteEP
            });
            operation.Start();
            return operation;
        }

        /// <summary>
        /// No argument check happens here, so a bad host or port shows up only when EndConnect
        /// collects the result.
        /// </summary>
        public IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state) {
            AsyncMethodCall operation = new AsyncMethodCall(this, SshTunnelSocket.ConnectHostMethod, callback, state, new object[]
            {
                serverName,
                serverPort
            });
            operation.Start();
            return operation;
        }

        /// <summary>
        /// Any exception from the connect call comes back wrapped in SshException by EndInvoke.
        /// </summary>
        public void EndConnect(IAsyncResult asyncResult) {
            SshTunnelSocket.EndInvoke(this, asyncResult, SshTunnelSocket.ConnectEndPointMethod);
        }

        /// <summary>
        /// Only synchronous outgoing use is provided. This method and the listen, accept and
        /// asynchronous send and receive members after it always throw NotSupportedException.
        /// </summary>
        public IAsyncResult BeginListen(ISocket controlSocket, AsyncCallback callback, object state) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public EndPoint EndListen(IAsyncResult asyncResult) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public IAsyncResult BeginAccept(AsyncCallback callback, object state) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public ISocket EndAccept(IAsyncResult asyncResult) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public IAsyncResult BeginSend(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state) {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public int EndSend(IAsyncResult asyncResult) {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public IAsyncResult BeginReceive(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public int EndReceive(IAsyncResult asyncResult) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public EndPoint Listen(ISocket controlSocket) {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public ISocket Accept() {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Passes straight to the channel; the SocketFlags argument is not used.
        /// </summary>
        public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags) {
            if (this._channel == null) {
                throw new InvalidOperationException("Socket is not connected.");
            }
            return this._channel.Send(buffer, offset, count);
        }

        public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags) {
            if (this._channel == null) {
                throw new InvalidOperationException("Socket is not connected.");
            }
            return this._channel.Receive(buffer, offset, count);
        }

        /// <summary>
        /// With no channel, Shutdown and Close do nothing, so both can be called before Connect.
        /// </summary>
        public void Shutdown(SocketShutdown how) {
            if (this._channel != null) {
                this._channel.Shutdown();
            }
        }

        public void Close() {
            if (this._channel != null) {
                this._channel.Close();
            }
        }

        /// <summary>
        /// AsyncMethodCall.End returns either the call's result or the exception it raised. Exceptions are
        /// rethrown as SshException with the original as the inner exception. An SshException keeps
        /// its Reason and Remote values; anything else gets SSO.Z with Remote false.
        /// </summary>
        private static object EndInvoke(object target, IAsyncResult asyncResult, MethodInfo method) {
            object result = (asyncResult as AsyncMethodCall).End(target, method);
            Exception ex = result as Exception;
            if (ex != null) {
                SshException sshEx = ex as SshException;
                if (sshEx != null) {
                    throw new SshException(sshEx.Reason, sshEx.Remote, ex.Message, ex);
                }
                throw new SshException(SSO.Z, false, ex.Message, ex);
            }
            return result;
        }
    }
}
