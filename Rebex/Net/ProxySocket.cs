/*
 * Supplies the asynchronous Begin/End plumbing shared by proxy connectors, and the factories that
 * choose and configure a connector from proxy settings or from an existing connector. Create
 * builds a concrete ProxySocketImpl, either direct or a tunnel, and copies timeout, local port
 * range, encoding, log writer and credentials onto it. A subclass starts work with BeginOperation,
 * records the outcome with SetOperationResult or SetOperationError, and then signals
 * CompleteOperation. The caller's End method goes through EndOperation, which checks that the
 * IAsyncResult belongs to this instance and method, waits under the configured timeout and returns
 * the stored result or throws the stored error. Each instance allows one pending operation at a
 * time, and a timeout closes the current socket under a lock and makes later SetSocket calls fail.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace Rebex.Net
{
        /// <summary>
        /// Completion record for one asynchronous operation on a ProxySocketImpl. It holds either a
        /// result or an error, a manual-reset event that stays signaled once set, and the caller's
        /// callback.
        /// </summary>
        internal class ProxyAsyncResult : IAsyncResult
        {
                /// <summary>
                /// The connector that created this record; EndOperation compares it with the
                /// instance being ended to reject results from another connector.
                /// </summary>
                private object owner;
                private object asyncState;
                private object result;
                private Exception error;
                private AsyncCallback callback;
                /// <summary>
                /// Compared in EndOperation, so a record from BeginListen cannot be passed to
                /// EndConnect.
                /// </summary>
                private string methodName;
                private bool isCompleted;
                /// <summary>
                /// Makes End usable once; a second call throws instead of returning the result
                /// again.
                /// </summary>
                private bool endCalled;
                /// <summary>
                /// Starts unsignaled; Complete sets it and nothing resets it, so any wait after
                /// completion returns at once.
                /// </summary>
                private ManualResetEvent waitHandle = new ManualResetEvent( false );
                public ProxyAsyncResult( object owner, string methodName, AsyncCallback callback, object asyncState )
                {
                        this.owner = owner;
                        this.callback = callback;
                        this.asyncState = asyncState;
                        this.methodName = methodName;
                }
                public object AsyncState
                {
                        get
                        {
                                return asyncState;
                        }
                }
                public WaitHandle AsyncWaitHandle
                {
                        get
                        {
                                return waitHandle;
                        }
                }
                public bool CompletedSynchronously
                {
                        get
                        {
                                // Always false, because completion is only ever reported through
                                // Complete, even when the work finished on the calling thread.
                                return false;
                        }
                }
                public bool IsCompleted
                {
                        get
                        {
                                return isCompleted;
                        }
                }
                public object Owner
                {
                        get
                        {
                                return owner;
                        }
                }
                public AsyncCallback Callback
                {
                        get
                        {
                                return callback;
                        }
                }
                public string MethodName
                {
                        get
                        {
                                return methodName;
                        }
                }
                /// <summary>
                /// Sets the flag, then the event, then runs the callback. Because the event is
                /// already set, a callback that calls End does not block in EndOperation's wait.
                /// </summary>
                public void Complete()
                {
                        isCompleted = true;
                        waitHandle.Set();
                        if( callback != null )
                        {
                                // Runs on whatever thread called Complete.
                                callback( this );
                        }
                }
                /// <summary>
                /// Returns the stored result or throws the stored error. A repeated call throws
                /// InvalidOperationException whose text names End plus the operation, e.g.
                /// "EndConnect".
                /// </summary>
                public object End( string operationName )
                {
                        if( endCalled )
                        {
                                throw new InvalidOperationException( string.Format( "End{0} can only be called once for each asynchronous operation.", operationName ) );
                        }
                        endCalled = true;
                        if( error != null )
                        {
                                throw error;
                        }
                        return result;
                }
                /// <summary>
                /// SetResult and SetError each clear the other's field, so whichever is called last
                /// before Complete decides what End returns.
                /// </summary>
                public void SetResult( object value )
                {
                        result = value;
                        error = null;
                }
                public void SetError( Exception exception )
                {
                        result = null;
                        error = exception;
                }
        }
        /// <summary>
        /// Base for connectors that open a TCP connection directly or through a proxy tunnel.
        /// Create fills the settings fields, and a subclass installs the connected socket with
        /// SetSocket.
        /// </summary>
        internal abstract class ProxySocketImpl
        {
                /// <summary>
                /// Credential fields are filled by Create only for proxy types other than None,
                /// with null proxy values stored as empty strings.
                /// </summary>
                protected ProxyAuthentication authenticationMethod;
                protected string userName;
                protected string password;
                protected string domain;
                protected string proxyHost;
                /// <summary>
                /// The single outstanding operation; BeginOperation refuses to start another while
                /// this is non-null, and EndOperation or FailOperation clears it.
                /// </summary>
                protected IAsyncResult pendingResult;
                /// <summary>
                /// Current connection socket; SetSocket and Abort touch it under syncRoot so that a
                /// timeout and a newly installed socket cannot interleave.
                /// </summary>
                private Socket socket;
                /// <summary>
                /// Set by Abort when EndOperation's wait times out and never cleared, so every
                /// later SetSocket on this instance throws a Timeout exception.
                /// </summary>
                private bool timedOut;
                /// <summary>
                /// Milliseconds. It is used as the send and receive timeout of sockets from
                /// CreateSocket and as the limit for EndOperation's wait; zero or less there means
                /// waiting without limit.
                /// </summary>
                private int timeout;
                private ILogWriter logWriter;
                /// <summary>
                /// Shared across all instances and incremented atomically; each instance's
                /// instanceId is passed to the log writer so output from different connectors can
                /// be told apart.
                /// </summary>
                private static int instanceCounter;
                private readonly int instanceId;
                /// <summary>
                /// EndConnect, EndListen and EndAccept only accept records that BeginOperation
                /// created with the method names "Connect", "Listen" and "Accept".
                /// </summary>
                public abstract IAsyncResult BeginConnect( string host, int port, AsyncCallback callback, object state );
                public abstract IAsyncResult BeginConnect( IPEndPoint endPoint, AsyncCallback callback, object state );
                public abstract IAsyncResult BeginListen( ProxySocketImpl controlSocket, AsyncCallback callback, object state );
                public abstract IAsyncResult BeginAccept( AsyncCallback callback, object state );
                private object syncRoot = new object();
                /// <summary>
                /// Stays -1 unless Create copies a port from the proxy settings or from a template.
                /// </summary>
                protected int proxyPort = -1;
                /// <summary>
                /// With PortRange.Any, SetSocket with bindLocalPort set does no explicit bind.
                /// </summary>
                protected PortRange localPortRange = PortRange.Any;
                protected Encoding encoding = EncodingTools.Default;
                /// <summary>
                /// Both sizes default to 8192; the setters raise anything below 1024 to 1024, so
                /// 512 becomes 1024.
                /// </summary>
                private int sendBufferSize = 8192;
                private int receiveBufferSize = 8192;
                /// <summary>
                /// Ids come from the shared counter via Interlocked, so concurrently created
                /// instances still get distinct values 1, 2, 3 and so on.
                /// </summary>
                public ProxySocketImpl()
                {
                        instanceId = Interlocked.Increment( ref instanceCounter );
                }
                /// <summary>
                /// Wraps an already existing socket; every setting keeps its field default.
                /// </summary>
                public ProxySocketImpl( Socket socket )
                {
                        this.socket = socket;
                }
                public Encoding Encoding
                {
                        set
                        {
                                encoding = value;
                        }
                }
                /// <summary>
                /// Write-only; it affects sockets created afterwards by CreateSocket and later
                /// waits in EndOperation.
                /// </summary>
                public int Timeout
                {
                        set
                        {
                                timeout = value;
                        }
                }
                public Socket Socket
                {
                        get
                        {
                                return socket;
                        }
                }
                public int SendBufferSize
                {
                        get
                        {
                                return sendBufferSize;
                        }
                        set
                        {
                                sendBufferSize = Math.Max( 1024, value );
                        }
                }
                public int ReceiveBufferSize
                {
                        get
                        {
                                return receiveBufferSize;
                        }
                        set
                        {
                                receiveBufferSize = Math.Max( 1024, value );
                        }
                }
                /// <summary>
                /// Writes only when a log writer is set and this message's level is not below the
                /// writer's Level.
                /// </summary>
                internal void Log( LogLevel level, string area, string message, byte[] data, int offset, int length )
                {
                        if( logWriter != null )
                        {
                                if( logWriter.Level <= level )
                                {
                                        logWriter.Write( level, typeof( ProxySocket ), instanceId, area, message, data, offset, length );
                                }
                        }
                }
                /// <summary>
                /// Formats only when arguments are given, so a plain message that contains braces
                /// is passed through as it is instead of going through string.Format.
                /// </summary>
                internal void Log( LogLevel level, string area, string format, params object[] args )
                {
                        if( logWriter != null )
                        {
                                if( logWriter.Level <= level )
                                {
                                        string message;
                                        if( args == null || args.Length == 0 )
                                        {
                                                message = format;
                                        }
                                        else
                                        {
                                                message = string.Format( format, args );
                                        }
                                        logWriter.Write( level, typeof( ProxySocket ), instanceId, area, message );
                                }
                        }
                }
                /// <summary>
                /// Creates a TCP stream socket with the configured buffer sizes, skipped when
                /// PlatformHelper reports they cannot be set, uses the timeout for both directions
                /// and disables Nagle batching through NoDelay.
                /// </summary>
                internal Socket CreateSocket( AddressFamily addressFamily )
                {
                        Socket newSocket = new Socket( addressFamily, SocketType.Stream, ProtocolType.Tcp );
                        if( !PlatformHelper.CannotSetSocketBufferSize )
                        {
                                newSocket.ReceiveBufferSize = receiveBufferSize;
                                newSocket.SendBufferSize = sendBufferSize;
                        }
                        newSocket.SendTimeout = timeout;
                        newSocket.ReceiveTimeout = timeout;
                        newSocket.NoDelay = true;
                        return newSocket;
                }
                /// <summary>
                /// Installs the socket under the lock. If Abort has already run, it throws Timeout
                /// instead, so an operation finishing after its End timed out fails rather than
                /// installing a socket that Abort never saw.
                /// </summary>
                internal void SetSocket( Socket newSocket )
                {
                        bool lockTaken = false;
                        object lockObject = default( object );
                        try
                        {
                                // Monitor.Enter with a lockTaken flag is the expansion of a lock
                                // statement; the finally exits only if the lock was actually
                                // acquired.
                                Monitor.Enter( lockObject = syncRoot, ref lockTaken );
                                if( timedOut )
                                {
                                        throw new ProxySocketException( "An operation timed out.", ProxySocketExceptionStatus.Timeout );
                                }
                                socket = newSocket;
                        }
                        finally
                        {
                                if( lockTaken )
                                {
                                        Monitor.Exit( lockObject );
                                }
                        }
                }
                /// <summary>
                /// Binding to IPAddress.Any within localPortRange happens after SetSocket, so on a
                /// timed-out instance the exception comes before any bind.
                /// </summary>
                protected void SetSocket( Socket newSocket, bool bindLocalPort )
                {
                        SetSocket( newSocket );
                        if( bindLocalPort )
                        {
                                if( localPortRange != PortRange.Any )
                                {
                                        localPortRange.Bind( newSocket, IPAddress.Any );
                                }
                        }
                }
                /// <summary>
                /// Copies settings from an existing connector. The timeout and port range always
                /// come from the arguments, not from the template. For a DirectSocketImpl template only the
                /// buffer sizes are copied. Other types must have a parameterless constructor.
                /// </summary>
                public static ProxySocketImpl Create( ProxySocketImpl template, int timeout, PortRange portRange )
                {
                        ProxySocketImpl instance;
                        if( template is DirectSocketImpl )
                        {
                                instance = new DirectSocketImpl();
                                instance.sendBufferSize = template.sendBufferSize;
                                instance.receiveBufferSize = template.receiveBufferSize;
                        }
                        else
                        {
                                // authenticationMethod, encoding and the log writer are not among
                                // the copied fields, so the new instance keeps its field defaults
                                // for them.
                                instance = ( ProxySocketImpl )Activator.CreateInstance( template.GetType() );
                                instance.proxyHost = template.proxyHost;
                                instance.proxyPort = template.proxyPort;
                                instance.userName = template.userName;
                                instance.password = template.password;
                                instance.domain = template.domain;
                                instance.sendBufferSize = template.sendBufferSize;
                                instance.receiveBufferSize = template.receiveBufferSize;
                        }
                        instance.localPortRange = portRange;
                        instance.timeout = timeout;
                        return instance;
                }
                /// <summary>
                /// Builds a connector from proxy settings. The host is checked whenever the proxy
                /// type is not None, even if direct is true, so a direct request with a tunnel type
                /// and an empty host still throws.
                /// </summary>
                public static ProxySocketImpl Create( Proxy proxy, int timeout, bool direct )
                {
                        ProxyType proxyType = proxy.ProxyType;
                        string host = proxy.Host;
                        if( proxyType != ProxyType.None )
                        {
                                if( host == null )
                                {
                                        throw new ProxySocketException( "Hostname cannot be null.", ProxySocketExceptionStatus.ProxyNameResolutionFailure );
                                }
                                // A whitespace-only host such as "  " is rejected as well.
                                if( host.Trim().Length == 0 )
                                {
                                        throw new ProxySocketException( "Hostname cannot be empty.", ProxySocketExceptionStatus.ProxyNameResolutionFailure );
                                }
                        }
                        // The override comes after validation and also turns off the credential
                        // copying below, because that check uses the overridden type.
                        if( direct )
                        {
                                proxyType = ProxyType.None;
                        }
                        ProxySocketImpl instance;
                        switch( proxyType )
                        {
                                case ProxyType.Socks4:
                                        instance = new Socks4Tunnel();
                                        break;
                                case ProxyType.Socks4a:
                                        instance = new Socks4aTunnel();
                                        break;
                                case ProxyType.Socks5:
                                        instance = new Socks5Tunnel();
                                        break;
                                case ProxyType.HttpConnect:
                                        instance = new HttpConnectTunnel();
                                        break;
                                // ProxyType.None, the direct override and any unlisted type all
                                // use DirectSocketImpl.
                                default:
                                        instance = new DirectSocketImpl();
                                        break;
                        }
                        instance.localPortRange = proxy.LocalPortRange;
                        instance.timeout = timeout;
                        instance.encoding = proxy.Encoding;
                        instance.logWriter = proxy.LogWriter;
                        // Only tunnels receive the proxy endpoint and credentials; a direct
                        // connector keeps null strings and port -1.
                        if( proxyType != ProxyType.None )
                        {
                                instance.authenticationMethod = proxy.AuthenticationMethod;
                                instance.proxyHost = host;
                                instance.proxyPort = proxy.Port;
                                string proxyUserName = proxy.UserName;
                                string proxyPassword = proxy.Password;
                                string proxyDomain = proxy.Domain;
                                // Null user name, password and domain become empty strings, so
                                // tunnel code always sees non-null values.
                                if( proxyUserName != null )
                                {
                                        instance.userName = proxyUserName;
                                }
                                else
                                {
                                        instance.userName = "";
                                }
                                if( proxyPassword != null )
                                {
                                        instance.password = proxyPassword;
                                }
                                else
                                {
                                        instance.password = "";
                                }
                                if( proxyDomain != null )
                                {
                                        instance.domain = proxyDomain;
                                }
                                else
                                {
                                        instance.domain = "";
                                }
                        }
                        return instance;
                }
                /// <summary>
                /// Creates the record for a new operation and registers it as pending; throws if
                /// another operation has not yet been ended or failed.
                /// </summary>
                protected ProxyAsyncResult BeginOperation( string methodName, AsyncCallback callback, object state )
                {
                        if( pendingResult != null )
                        {
                                throw new InvalidOperationException( "Another asynchronous operation is pending." );
                        }
                        ProxyAsyncResult result = new ProxyAsyncResult( this, methodName, callback, state );
                        pendingResult = result;
                        return result;
                }
                /// <summary>
                /// Validates the record, waits for completion, clears the pending slot and hands
                /// back what End returns.
                /// </summary>
                private object EndOperation( IAsyncResult asyncResult, object owner, string methodName )
                {
                        ProxyAsyncResult result = asyncResult as ProxyAsyncResult;
                        object[] args;
                        // For example, passing a record from BeginListen to EndConnect fails the
                        // MethodName test and produces an ArgumentException naming EndConnect and
                        // BeginConnect.
                        if( result == null || result.Owner != owner || result.MethodName != methodName )
                        {
                                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                                string format = "The IAsyncResult object supplied to End{0} was not returned from the corresponding Begin{0} method on this class.";
                                args = new object[ 1 ];
                                args[ 0 ] = methodName;
                                throw new ArgumentException( string.Format( culture, format, args ), "asyncResult" );
                        }
                        // With a timeout of 30000, if Complete has not been called within 30
                        // seconds, Abort closes the socket and a Timeout ProxySocketException is
                        // thrown instead of a result.
                        if( timeout > 0 )
                        {
                                if( !result.AsyncWaitHandle.WaitOne( timeout, false ) )
                                {
                                        Abort();
                                        throw new ProxySocketException( "An operation timed out.", ProxySocketExceptionStatus.Timeout );
                                }
                        }
                        else
                        {
                                // A timeout of zero or less waits until Complete is called,
                                // however long that takes.
                                result.AsyncWaitHandle.WaitOne();
                        }
                        // Cleared before End, which may rethrow a stored error, so the next Begin
                        // is allowed either way.
                        if( pendingResult == result )
                        {
                                pendingResult = null;
                        }
                        object value = result.End( methodName );
                        return value;
                }
                /// <summary>
                /// Takes the socket reference and sets timedOut together under the lock, then
                /// closes the socket after releasing it.
                /// </summary>
                private void Abort()
                {
                        bool lockTaken = false;
                        object lockObject = default( object );
                        Socket current;
                        try
                        {
                                Monitor.Enter( lockObject = syncRoot, ref lockTaken );
                                current = socket;
                                timedOut = true;
                        }
                        finally
                        {
                                if( lockTaken )
                                {
                                        Monitor.Exit( lockObject );
                                }
                        }
                        if( current != null )
                        {
                                current.Close();
                        }
                }
                /// <summary>
                /// Clears the pending slot so a new Begin is allowed, and converts a
                /// SocketException into a ProxySocketException; other exceptions come back
                /// unchanged. It returns the exception rather than throwing it.
                /// </summary>
                protected Exception FailOperation( Exception exception )
                {
                        pendingResult = null;
                        if( exception is SocketException )
                        {
                                return new ProxySocketException( ( SocketException )exception );
                        }
                        return exception;
                }
                /// <summary>
                /// Does nothing when no operation is pending.
                /// </summary>
                protected void SetOperationResult( object value )
                {
                        ProxyAsyncResult result = pendingResult as ProxyAsyncResult;
                        if( result != null )
                        {
                                result.SetResult( value );
                        }
                }
                /// <summary>
                /// Wraps a SocketException like FailOperation does, but stores it for End to throw
                /// and leaves the pending slot set so EndOperation can still match the record.
                /// </summary>
                protected void SetOperationError( Exception exception )
                {
                        ProxyAsyncResult result = pendingResult as ProxyAsyncResult;
                        if( result != null )
                        {
                                SocketException socketException = exception as SocketException;
                                if( socketException == null )
                                {
                                        result.SetError( exception );
                                        return;
                                }
                                result.SetError( new ProxySocketException( socketException ) );
                        }
                }
                /// <summary>
                /// Must follow SetOperationResult or SetOperationError, because Complete may run a
                /// callback that calls End immediately.
                /// </summary>
                protected void CompleteOperation()
                {
                        ProxyAsyncResult result = pendingResult as ProxyAsyncResult;
                        if( result != null )
                        {
                                result.Complete();
                        }
                }
                public void EndConnect( IAsyncResult asyncResult )
                {
                        EndOperation( asyncResult, this, "Connect" );
                }
                /// <summary>
                /// The listen operation's stored result is cast to IPEndPoint, so it must be an
                /// IPEndPoint or null, or the cast throws.
                /// </summary>
                public IPEndPoint EndListen( IAsyncResult asyncResult )
                {
                        return ( IPEndPoint )EndOperation( asyncResult, this, "Listen" );
                }
                public void EndAccept( IAsyncResult asyncResult )
                {
                        EndOperation( asyncResult, this, "Accept" );
                }
                /// <summary>
                /// Closes the current socket if there is one, without taking the lock or setting
                /// timedOut.
                /// </summary>
                public virtual void Close()
                {
                        Socket current = socket;
                        if( current != null )
                        {
                                current.Close();
                        }
                }
        }
}
