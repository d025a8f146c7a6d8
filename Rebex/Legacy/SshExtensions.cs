using System;
using System.ComponentModel;
using System.Linq;
using Rebex.Net;
using Rebex.TerminalEmulation;
using System.Runtime.InteropServices;
using System.Net;

namespace Rebex.Legacy
{
    /// <summary>
    /// Legacy types which were replaced by newer constructs but must be preserved in order
    /// to maintain compatibility.
    /// </summary>
    [ComVisible(false)]
    public static class SshExtensions
    {
        /// <summary>
        /// Begins connecting to the specified server using the default port.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="serverName">Server address - either a hostname or a dotted string IP address.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginConnect(this Ssh instance, string serverName, AsyncCallback callback, Object state)
        {
            // C# binds this call to an Ssh instance method with the same signature when one
            // exists, since instance members win over extensions. If that member were removed or
            // its signature changed, this call would resolve back to this extension and recurse.
            return instance.BeginConnect(serverName, callback, state);
        }

        /// <summary>
        /// Begins connecting to the specified server and port.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="serverName">Server address - either a hostname or a dotted string IP address.</param>
        /// <param name="serverPort">Server port.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginConnect(this Ssh instance, string serverName, int serverPort, AsyncCallback callback, Object state)
        {
            // Same binding rule as the single-argument overload: the call relies on an Ssh
            // instance method with the matching signature taking precedence over this extension.
            return instance.BeginConnect(serverName, serverPort, callback, state);
        }

        /// <summary>
        /// Begins connecting to the specified server and port using the specified parameters.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="serverName">Server address - either a hostname or a dotted string IP address.</param>
        /// <param name="serverPort">Server port.</param>
        /// <param name="parameters">Protocol parameters to be used.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        [Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings.SshParameters instead.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IAsyncResult BeginConnect(this Ssh instance, string serverName, int serverPort, SshParameters parameters, AsyncCallback callback, Object state)
        {
            // Forwards the explicit SshParameters unchanged. It stays hidden from the editor and
            // marked obsolete, but callers compiled against it must still find it.
            return instance.BeginConnect(serverName, serverPort, parameters, callback, state);
        }

        /// <summary>
        /// Ends an asynchronous Connect operation.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginConnect.</param>
        public static void EndConnect(this Ssh instance, IAsyncResult asyncResult)
        {
            // Pass the IAsyncResult returned by the matching BeginConnect. Exceptions from the
            // connect attempt surface here, not at Begin time.
            instance.EndOpConnect(asyncResult);
        }

        /// <summary>
        /// Begins disconnecting from the server.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginDisconnect(this Ssh instance, AsyncCallback callback, Object state)
        {
            // Forwards to the Ssh instance method of the same signature; the callback and state
            // reach the returned IAsyncResult untouched.
            return instance.BeginDisconnect(callback, state);
        }

        /// <summary>
        /// Ends an asynchronous Disconnect operation.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginDisconnect.</param>
        public static void EndDisconnect(this Ssh instance, IAsyncResult asyncResult)
        {
            // Completes the disconnect begun by BeginDisconnect; any failure during disconnect is
            // raised from this call.
            instance.EndOpDisconnect(asyncResult);
        }

        /// <summary>
        /// Begins authenticating to the server.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginLogin(this Ssh instance, AsyncCallback callback, Object state)
        {
            // Login with no credentials in the arguments; whatever the Ssh object decides about
            // the missing credentials happens there, not here.
            return instance.BeginLogin(callback, state);
        }

        /// <summary>
        /// Begins authenticating to the server using the specified user name.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="userName">User name.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginLogin(this Ssh instance, string userName, AsyncCallback callback, Object state)
        {
            // Only a user name is passed; password and key are left to the Ssh overload that takes
            // just the name.
            return instance.BeginLogin(userName, callback, state);
        }

        /// <summary>
        /// Begins authenticating to the server using the specified user name and password.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginLogin(this Ssh instance, string userName, string password, AsyncCallback callback, Object state)
        {
            // Forwards user name and password as given, including null or empty values; no checks
            // are done in this wrapper.
            return instance.BeginLogin(userName, password, callback, state);
        }

        /// <summary>
        /// Begins authenticating to the server using the specified user name and private key.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="userName">User name.</param>
        /// <param name="privateKey">Private key.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginLogin(this Ssh instance, string userName, SshPrivateKey privateKey, AsyncCallback callback, Object state)
        {
            // Private key authentication; the key object is passed through by reference.
            return instance.BeginLogin(userName, privateKey, callback, state);
        }

        /// <summary>
        /// Begins authenticating to the server using the specified user name, password and private key.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="privateKey">Private key.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginLogin(this Ssh instance, string userName, string password, SshPrivateKey privateKey, AsyncCallback callback, Object state)
        {
            // Password and key are both forwarded in one call so the Ssh object can choose between
            // them.
            return instance.BeginLogin(userName, password, privateKey, callback, state);
        }

        /// <summary>
        /// Begins authenticating to the server using the specified GSSAPI credentials.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="credentials">GSSAPI credentials.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginLogin(this Ssh instance, SshGssApiCredentials credentials, AsyncCallback callback, Object state)
        {
            // GSSAPI credentials are forwarded unchanged.
            return instance.BeginLogin(credentials, callback, state);
        }

        /// <summary>
        /// Ends an asynchronous Login operation.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginLogin.</param>
        public static void EndLogin(this Ssh instance, IAsyncResult asyncResult)
        {
            // Any authentication failure is thrown from this call rather than from BeginLogin.
            instance.EndOpLogin(asyncResult);
        }

        /// <summary>
        /// Configures an outgoing SSH tunnel. An outgoing tunnel forwards TCP/IP connections
        /// from a port on the client machine to a port on the server machine or a port on some third machine
        /// that can be addressed from the server.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="localEndPoint">Local endpoint to be used.</param>
        /// <param name="targetEndPoint">Target endpoint to be used.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> object representing the asynchronous operation.
        /// </returns>
        /// <exception cref="SshException">Must be logged in in order to be able to start tunnels.</exception>
        /// <exception cref="SocketException"><paramref name="localEndPoint"/> is already in use by another
        /// application.</exception>
        /// <exception cref="SshException">Operation is in progress.</exception>
        public static IAsyncResult BeginStartOutgoingTunnel(this Ssh instance, IPEndPoint localEndPoint,
            IPEndPoint targetEndPoint, AsyncCallback callback, Object state)
        {
            // Endpoint form of the outgoing tunnel; the tunnel itself is only available from
            // EndStartOutgoingTunnel.
            return instance.BeginStartOutgoingTunnel(localEndPoint, targetEndPoint, callback, state);
        }

        /// <summary>
        /// Configures an outgoing SSH tunnel. An outgoing tunnel forwards TCP/IP connections
        /// from a port on the client machine to a port on the server machine or a port on some third machine
        /// that can be addressed from the server.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="localHostName">Name of the local host to be used.
        /// Please note that this can be only the machine name, not an IP address.
        /// In both cases, specifying "<c>localhost</c>" will limit the scope of the tunnel only to
        /// connections from the local machine.</param>
        /// <param name="localPort">Local machine port to be used by the tunnel.</param>
        /// <param name="targetHostName">Name of the target host to be used.</param>
        /// <param name="targetPort">Target machine port to be used by the tunnel.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        /// <exception cref="SshException">Must be logged in in order to be able to start tunnels.</exception>
        /// <exception cref="SocketException"><paramref name="localPort"/> is already in use by another
        /// application.</exception>
        /// <exception cref="SshException">Operation is in progress.</exception>
        public static IAsyncResult BeginStartOutgoingTunnel(this Ssh instance, string localHostName, int localPort,
            string targetHostName, int targetPort, AsyncCallback callback, Object state)
        {
            // Host name and port form; argument order is local host, local port, target host,
            // target port, and must stay in that order for the Ssh overload.
            return instance.BeginStartOutgoingTunnel(localHostName, localPort, targetHostName, targetPort, callback,
                state);
        }


        /// <summary>
        /// Configures an outgoing SSH tunnel using the specified listeners. An outgoing tunnel forwards
        /// TCP/IP connections from a listener on the client machine to a host and a port on the server machine
        /// or a third machine that can be addressed from the server.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="localEndPoint">Local endpoint to be used. Please note that hostname can be
        /// only the machine name, not the IP address of the machine.</param>
        /// <param name="targetHostName">Name or dotted IP address of a target host the tunnel should forward
        /// connections to.</param>
        /// <param name="targetPort">Target machine port to forward connections to. This port must be a port listener
        /// on the target machine.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartOutgoingTunnel(this Ssh instance, IPEndPoint localEndPoint,
            string targetHostName, int targetPort, AsyncCallback callback, Object state)
        {
            // Mixed form: a local endpoint plus a target host name and port.
            return instance.BeginStartOutgoingTunnel(localEndPoint, targetHostName, targetPort, callback, state);
        }

        /// <summary>
        /// Ends an outgoing SSH tunnel initialization.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginStartOutgoingTunnel.</param>
        /// <returns>Newly started SshTunnel object.</returns>
        public static SshTunnel EndStartOutgoingTunnel(this Ssh instance, IAsyncResult asyncResult)
        {
            // Returns the SshTunnel created by whichever BeginStartOutgoingTunnel overload
            // produced asyncResult.
            return instance.EndOpStartOutgoingTunnel(asyncResult);
        }



        /// <summary>
        /// Configures an incoming SSH tunnel. An incoming tunnel forwards TCP/IP connections
        /// from the server machine to the client machine or to a third machine.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="remoteEndPoint">Remote endpoint to create the listener on. Specify the local endpoint (<c>127.0.0.1</c>) to create the tunnel only accessible by the client application.
        /// You can use  <c>0.0.0.0</c> to listen on all available interfaces.
        /// You can also specify port <c>0</c>, in which case the server picks an available random port by itself.</param>
        /// <param name="targetEndPoint">Target host and port to establish connection with. Can be client or any other host addressable from the client machine.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> object representing the asynchronous operation.
        /// </returns>
        /// <exception cref="SshException">Must be logged in in order to be able to start tunnels.</exception>
        /// <exception cref="SocketException"><paramref name="remoteEndPoint"/> is already in use by another
        /// application.</exception>
        /// <exception cref="SshException">Operation is in progress.</exception>
        public static IAsyncResult BeginStartIncomingTunnel(this Ssh instance, IPEndPoint remoteEndPoint, IPEndPoint targetEndPoint, AsyncCallback callback, Object state)
        {
            // Endpoint form of the incoming tunnel; the listener lives on the server side, the
            // target on the client side.
            return instance.BeginStartIncomingTunnel(remoteEndPoint, targetEndPoint, callback, state);
        }

        /// <summary>
        /// Configures an incoming SSH tunnel. An incoming tunnel forwards TCP/IP connections
        /// from the server machine to the client machine or to a third machine.
        /// </summary> 
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="remoteAddress">IP address or hostname of the interface on which to listen for connections. If set to <c>IPAddress.Any</c>, the listener will listen at all interfaces on the server machine. To listen only at the client machine interface, use <c>IPAddress.Loopback</c>.</param>
        /// <param name="remotePort">Port the server should listen on. If the port is not provided, a free one is allocated by the OS. The port can be zero. In this case, after the tunnel is established, you can see the allocated port in the ServerAddress property.</param>
        /// <param name="targetEndPoint">Target host and port to establish connection with. Can be client or any other host addressable from the client machine.</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that is invoked when the operation completes.
        /// If callback is a null reference (<c>Nothing</c> in Visual Basic), no delegate is invoked. </param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> object representing the asynchronous operation.
        /// </returns>
        /// <exception cref="SshException">Must be logged in in order to be able to start tunnels.</exception>
        /// <exception cref="SocketException"><paramref name="remotePort"/> is already in use by another
        /// application.</exception>
        /// <exception cref="SshException">Operation is in progress.</exception>
        public static IAsyncResult BeginStartIncomingTunnel(this Ssh instance, string remoteAddress, int remotePort, IPEndPoint targetEndPoint, AsyncCallback callback, Object state)
        {
            // Remote address and port form; remote port 0 is allowed and passed through unchanged.
            return instance.BeginStartIncomingTunnel(remoteAddress, remotePort, targetEndPoint, callback, state);
        }

        /// <summary>
        /// Configures an incoming SSH tunnel. An incoming tunnel forwards TCP/IP connections
        /// from the server machine to the client machine or to a third machine.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="remoteEndPoint">Remote endpoint to create the listener on. Specify the loopback interface (<c>127.0.0.1</c>) to create the tunnel only accessible by the client application.
        /// You can use  <c>0.0.0.0</c> to listen on all available interfaces.
        /// You can also specify port <c>0</c>, in which case the server picks an available random port by itself.</param>
        /// <param name="targetHostName">Hostname of the target host to be used. Can be client or any other host
        /// addressable from the client machine.</param>
        /// <param name="targetPort">Target machine port to be used.</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that is invoked when the operation completes.
        /// If callback is a null reference (<c>Nothing</c> in Visual Basic), no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> object representing the asynchronous operation. 
        /// </returns>
        /// <exception cref="SshException">Must be logged in in order to be able to start tunnels.</exception>
        /// <exception cref="SocketException"><paramref name="remoteEndPoint"/> port is already in use by another
        /// application.</exception>
        /// <exception cref="SshException">Operation is in progress.</exception>
        public static IAsyncResult BeginStartIncomingTunnel(this Ssh instance, IPEndPoint remoteEndPoint, string targetHostName, int targetPort, AsyncCallback callback, Object state)
        {
            // Remote endpoint plus target host name and port, forwarded in that order.
            return instance.BeginStartIncomingTunnel(remoteEndPoint, targetHostName, targetPort, callback, state);
        }

        /// <summary>
        /// Configures an incoming SSH tunnel. An incoming tunnel forwards TCP/IP connections
        /// from the server machine to the client machine or to a third machine.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="remoteAddress">IP address or hostname of the interface on which to listen for connections. If set to <c>IPAddress.Any</c>, the listener will listen at all interfaces on the server machine. To listen only at the client machine interface, use <c>IPAddress.Loopback</c>.</param>
        /// <param name="remotePort">Port the server should listen on. If the port is not provided, a free one is allocated by the OS. The port can be zero. In this case, after the tunnel is established, you can see the allocated port in the ServerAddress property.</param>
        /// <param name="targetHostName">Hostname of the target host to be used. Can be client or any other host addressable from the client machine.</param>
        /// <param name="targetPort">Target machine port to be used.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> object representing the asynchronous operation. 
        /// </returns>
        /// <exception cref="SshException">Must be logged in in order to be able to start tunnels.</exception>
        /// <exception cref="SocketException"><paramref name="remotePort"/> is already in use by another
        /// application.</exception>
        /// <exception cref="SshException">Operation is in progress.</exception>
        public static IAsyncResult BeginStartIncomingTunnel(this Ssh instance, string remoteAddress, int remotePort, string targetHostName, int targetPort, AsyncCallback callback, Object state)
        {
            // All-string form; both host names and both ports go through unvalidated here.
            return instance.BeginStartIncomingTunnel(remoteAddress, remotePort, targetHostName, targetPort, callback, state);
        }

        /// <summary>
        /// Ends an incoming SSH tunnel initialization.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginStartIncomingTunnel.</param>
        /// <returns>Newly started SshTunnel object.</returns>
        public static SshTunnel EndStartIncomingTunnel(this Ssh instance, IAsyncResult asyncResult)
        {
            // Returns the SshTunnel for the matching BeginStartIncomingTunnel call.
            return instance.EndOpStartIncomingTunnel(asyncResult);
        }



        /// <summary>
        /// Starts executing a command and returns a Shell interface to it.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="command">Command to be executed. This parameter can contain
        ///     command with arguments or (if supported) name of the shell (&apos;bash&apos; on most UNIX systems).
        ///     You may pass <c>null</c> in order to execute the shell in default mode.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartCommand(this Ssh instance, string command, AsyncCallback callback, Object state)
        {
            // A null command is forwarded as null.
            return instance.BeginStartCommand(command, callback, state);
        }

        /// <summary>
        /// Terminates an asynchronous StartCommand execution.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginStartCommand.</param>
        /// <returns>Interface to the command being executed.</returns>
        public static Shell EndStartCommand(this Ssh instance, IAsyncResult asyncResult)
        {
            // The returned Shell gives access to the command started by BeginStartCommand.
            return instance.EndOpStartCommand(asyncResult);
        }


        /// <summary>
        /// Executes a shell command and returns the output text.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="command">Command to be executed.
        /// You may pass <c>null</c> in order to execute the shell in default mode.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginRunCommand(this Ssh instance, string command, AsyncCallback callback, Object state)
        {
            // The command output is only obtained through EndRunCommand.
            return instance.BeginRunCommand(command, callback, state);
        }

        /// <summary>
        /// Terminates an asynchronous RunCommand execution.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginRunCommand.</param>
        /// <returns>Output generated by the command being executed.</returns>
        public static string EndRunCommand(this Ssh instance, IAsyncResult asyncResult)
        {
            // Returns the text the command produced.
            return instance.EndOpRunCommand(asyncResult);
        }


        /// <summary>
        /// Starts a custom shell and returns <a href="Rebex.TerminalEmulation.Shell.html">Shell</a> interface to it. 
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="mode">Shell mode to be used.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartShell(this Ssh instance, ShellMode mode, AsyncCallback callback, Object state)
        {
            // The ShellMode value is forwarded unchanged.
            return instance.BeginStartShell(mode, callback, state);
        }

        /// <summary>
        /// Terminates an asynchronous StartShell execution.
        /// </summary>
        /// <returns>Shell interface to the newly executed shell.</returns>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginStartShell.</param>
        public static Shell EndStartShell(this Ssh instance, IAsyncResult asyncResult)
        {
            // Returns the Shell started by BeginStartShell.
            return instance.EndOpStartShell(asyncResult);
        }



#if REBEX_TERMINAL // scripting and virtual terminals need the terminal emulation engine (see Rebex.csproj)
        /// <summary>
        /// Starts scripting on a new terminal.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartScripting(this Ssh instance, AsyncCallback callback, Object state)
        {
            // Scripting with no command and no options.
            return instance.BeginStartScripting(callback, state);
        }

        /// <summary>
        /// Starts scripting using the specified command on a new terminal.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="command">Command (and optionally arguments) to be executed..</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that is invoked when the operation completes.
        /// If callback is a null reference (<c>Nothing</c> in Visual Basic), no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartScripting(this Ssh instance, string command, AsyncCallback callback, Object state)
        {
            // Scripting with a command and no options.
            return instance.BeginStartScripting(command, callback, state);
        }

        /// <summary>
        /// Starts scripting on a new terminal with custom options.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="options">Terminal options to use.</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that is invoked when the operation completes.
        /// If callback is a null reference (<c>Nothing</c> in Visual Basic), no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartScripting(this Ssh instance, TerminalOptions options, AsyncCallback callback, Object state)
        {
            // Scripting with options and no command.
            return instance.BeginStartScripting(options, callback, state);
        }

        /// <summary>
        /// Starts scripting using the specified command on a new terminal with custom options.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="command">Command (and optionally arguments) to be executed..</param>
        /// <param name="options">Terminal options to use.</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that is invoked when the operation completes.
        /// If callback is a null reference (<c>Nothing</c> in Visual Basic), no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartScripting(this Ssh instance, string command, TerminalOptions options, AsyncCallback callback, Object state)
        {
            // Command and options together; both are forwarded unchanged.
            return instance.BeginStartScripting(command, options, callback, state);
        }

        /// <summary>
        /// Starts scripting using the specified command on a new terminal with custom options.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="command">Command (and optionally arguments) to be executed..</param>
        /// <param name="options">Terminal options to use.</param>
        /// <param name="columns">Requested terminal width.</param>
        /// <param name="rows">Requested terminal height.</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that is invoked when the operation completes.
        /// If callback is a null reference (<c>Nothing</c> in Visual Basic), no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartScripting(this Ssh instance, string command, TerminalOptions options, int columns, int rows, AsyncCallback callback, Object state)
        {
            // Columns and rows are forwarded without range checks here.
            return instance.BeginStartScripting(command, options, columns, rows, callback, state);
        }
        /// <summary>
        /// Terminates an asynchronous StartScripting execution.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginStartScripting.</param>
        /// <returns>Instance of the <see cref="Scripting"/> object used for scripting on a new terminal.</returns>
        public static Scripting EndStartScripting(this Ssh instance, IAsyncResult asyncResult)
        {
            // Returns the Scripting object for the matching Begin call.
            return instance.EndOpStartScripting(asyncResult);
        }





        /// <summary>
        /// Starts a new <a href="Rebex.TerminalEmulation.VirtualTerminal.html">VirtualTerminal</a> over this SSH connection.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartVirtualTerminal(this Ssh instance, AsyncCallback callback, Object state)
        {
            // Virtual terminal with no options.
            return instance.BeginStartVirtualTerminal(callback, state);
        }

        /// <summary>
        /// Starts a new <a href="Rebex.TerminalEmulation.VirtualTerminal.html">VirtualTerminal</a> over this SSH connection with custom options.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="options">Terminal options to use.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartVirtualTerminal(this Ssh instance, TerminalOptions options, AsyncCallback callback, Object state)
        {
            // Virtual terminal with options.
            return instance.BeginStartVirtualTerminal(options, callback, state);
        }

        /// <summary>
        /// Starts a new <a href="Rebex.TerminalEmulation.VirtualTerminal.html">VirtualTerminal</a> over this SSH connection with custom options.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="options">Terminal options to use.</param>
        /// <param name="columns">Requested terminal width.</param>
        /// <param name="rows">Requested terminal height.</param>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is <c>null</c>, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> object representing the asynchronous operation.</returns>
        public static IAsyncResult BeginStartVirtualTerminal(this Ssh instance, TerminalOptions options, int columns, int rows, AsyncCallback callback, Object state)
        {
            // Options plus explicit size, forwarded in the order columns then rows.
            return instance.BeginStartVirtualTerminal(options, columns, rows, callback, state);
        }
        /// <summary>
        /// Terminates an asynchronous StartVirtualTerminal execution.
        /// </summary>
        /// <param name="instance"><see cref="Ssh"/> object containing the connection.</param>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginStartVirtualTerminal.</param>
        /// <returns>Instance of the <see cref="VirtualTerminal"/> object used for communication with the server.</returns>
        public static VirtualTerminal EndStartVirtualTerminal(this Ssh instance, IAsyncResult asyncResult)
        {
            // Returns the VirtualTerminal for the matching Begin call.
            return instance.EndOpStartVirtualTerminal(asyncResult);
        }
#endif
    }
}
