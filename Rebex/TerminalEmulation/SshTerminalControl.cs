using System;
using System.ComponentModel;

using Rebex;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Hosts an SSH console with terminal emulation.
    /// </summary>
    /// <remarks>
    /// Please note that this is a convenience class that applies certain settings by default.
    /// If you want a more fine-grained control, you should use the underlying objects directly.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SshTerminalControl : TerminalControl
    {
        /// <summary>
        /// Empty defaults are allowed at design time, but Connect rejects an empty host.
        /// </summary>
        private const string Default_ServerName = "";
        private const int Default_ServerPort = 22;
        private const string Default_UserName = "";
        private const string Default_Password = "";

        private readonly Rebex.Net.Ssh ssh;
        private string serverName = Default_ServerName;
        private int serverPort = Default_ServerPort;
        private string userName = Default_UserName;
        private string userPassword = Default_Password;
        private Rebex.Net.SshPrivateKey userKey;

        /// <summary>
        /// Initializes an instance of the SshTerminalControl class.
        /// </summary>
        public SshTerminalControl()
        {
            this.ssh = new Rebex.Net.Ssh();
        }

        /// <summary>
        /// Gets or sets a proxy object that is used to connect to the SSH server.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rebex.Net.Proxy Proxy
        {
            get { return this.ssh.Proxy; }
            set { this.ssh.Proxy = value; }
        }

        /// <summary>
        /// Gets or sets the server address - either a hostname or a dotted string IP address.
        /// </summary>
        [Description("Gets or sets the server address - either a hostname or a dotted string IP address.")]
        [DefaultValue(Default_ServerName)]
        public string ServerName
        {
            set
            {
                // Rejecting null keeps the Trim call in Connect from throwing. UserPassword has no
                // such check and accepts null.
                if (value == null)
                    throw new ArgumentNullException("value");
                this.serverName = value;
            }
            get { return this.serverName; }
        }

        /// <summary>
        /// Gets or sets the server port. Default value is 22.
        /// </summary>
        [Description("Gets or sets the server port. Default value is 22.")]
        [DefaultValue(Default_ServerPort)]
        public int ServerPort
        {
            set { this.serverPort = value; }
            get { return this.serverPort; }
        }

        /// <summary>
        /// Gets or sets additional parameters sent in the protocol identification string.
        /// </summary>
        [Browsable(false)]
        public Rebex.Net.SshParameters ServerParameters
        {
            get { return this.ssh.Settings.SshParameters; }
            set { this.ssh.Settings.SshParameters = value; }
        }

        /// <summary>
        /// Gets or sets the username to be used to authenticate to the server.
        /// </summary>
        [Description("Gets or sets the username to be used to authenticate to the server.")]
        [DefaultValue(Default_UserName)]
        public string UserName
        {
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                this.userName = value;
            }
            get { return this.userName; }
        }

        /// <summary>
        /// Gets or sets the password to be used to authenticate to the server.
        /// </summary>
        [Description("Gets or sets the password to be used to authenticate to the server.")]
        [DefaultValue(Default_Password)]
        public string UserPassword
        {
            set { this.userPassword = value; }
            get { return this.userPassword; }
        }

        /// <summary>
        /// Gets or sets the private key to be used to authenticate to the server.
        /// </summary>
        [Browsable(false)]
        public Rebex.Net.SshPrivateKey UserPrivateKey
        {
            set { this.userKey = value; }
            get { return this.userKey; }
        }

        /// <summary>
        /// Gets the fingerprint of the server's public key.
        /// </summary>
        [Browsable(false)]
        public string Fingerprint
        {
            get { return this.ssh.Fingerprint; }
        }


        /// <summary>
        /// This property is inherited and not relevant for this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            set { base.Text = value; }
            get { return base.Text; }
        }


        /// <summary>
        /// Gets or sets the log writer to be used to generate detailed protocol trace.
        /// </summary>
        public ILogWriter LogWriter
        {
            set { this.ssh.LogWriter = value; }
            get { return this.ssh.LogWriter; }
        }

        /// <summary>
        /// Occurs when the connection is established.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Invokes the <see cref="Connected"/> event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnConnected(EventArgs e)
        {
            var handler = Connected;
            if (handler != null)
            {
                handler(this, e);
            }
        }


        /// <summary>
        /// Overrides the OnDisconnected method from TerminalControl in order to disconnect the Ssh object as well.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnDisconnected(EventArgs e)
        {
            // The base class is notified first, then the SSH session is closed.
            base.OnDisconnected(e);
            this.ssh.Disconnect();
        }

        /// <summary>
        /// Overrides the Dispose method from Control to handle additional work
        /// when the flag passed is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The Ssh object is owned by this control, so it is disposed only on an explicit
            // dispose, not from a finalizer.
            base.Dispose(disposing);
            if (disposing)
            {
                this.ssh.Dispose();
            }
        }

        /// <summary>
        /// Establishes a connection to the server and logs in.
        /// </summary>
        /// <remarks>
        /// If the operation fails, the control may already be connected.
        /// If this behavior is unwanted, you should call the Disconnect method before the Connect method and
        /// catch any exception related to calling Disconnect when it is not needed.
        /// </remarks>
        [GenerateAsyncMethods(BothStyles = true)]
        public void Connect()
        {
            // The same validation appears in BeginConnect and ConnectAsync and must stay in step.
            // It runs on the caller's thread so bad input fails before any work starts.
            if (this.ssh.IsConnected)
                throw new Net.SshException("Already connected to the server.");

            // Only the trimmed copy is used for connecting; the stored ServerName keeps any
            // surrounding spaces.
            string serverName = this.serverName.Trim();
            if (serverName.Length == 0)
                throw new Net.SshException("Hostname cannot be empty.");

            if (!Net.ProxySocket.IsValidHost(serverName))
                throw new Net.SshException("Hostname is invalid.");

            int serverPort = this.serverPort;
            // Valid ports are 1 to 65535. Port 0 and values above UInt16.MaxValue are rejected.
            if (serverPort < 1 || serverPort > UInt16.MaxValue)
                throw new Net.SshException("Port is out of range of valid values.");

            ConnectInternal(serverName, serverPort);
        }

        private void ConnectInternal(string serverName, int serverPort)
        {
            // connect to a server
            this.ssh.Connect(serverName, serverPort);

            // If Login throws, the finally block disconnects and the exception still propagates.
            // Without this, a failed login would leave a connected but unauthenticated session.
            bool loginSuccessful = false;
            try
            {
                // authenticate using credentials
                this.ssh.Login(this.userName, this.userPassword, this.userKey);
                loginSuccessful = true;
            }
            finally
            {
                if (!loginSuccessful)
                {
                    // immediately close the connection if we couldn't authenticate
                    this.ssh.Disconnect();
                }
            }

            // bind the control to SSH tunnel
            this.Bind(this.ssh);

            // ConnectInternal can run on a worker thread, so the Connected event is marshalled to
            // the UI thread before handlers run.
            if (InvokeRequired)
            {
                Invoke(new Action<EventArgs>(OnConnected), EventArgs.Empty);
            }
            else
            {
                OnConnected(EventArgs.Empty);     
            }
        }


        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        public void Disconnect()
        {
            // Unbinding happens even when not connected. Disconnected is raised only if a
            // connection existed.
            this.Unbind();
            if (this.ssh.IsConnected)
            {
                this.ssh.Disconnect();
                OnDisconnected(EventArgs.Empty);
            }
        }

        private enum AsyncMethod
        {
            Connect,
        }

        private static IAsyncResult BeginWithNoReturnValueAsync(
            bool backgroundThread, SshTerminalControl instance, AsyncMethod method,
            AsyncCallback callback, object state, params object[] parameters)
        {
            // backgroundThread selects how the worker runs: BeginConnect passes false and the Task
            // path passes true.
            var asyncResult = new WorkerAsyncResult(backgroundThread,
                                                    ExecuteAsyncOperation,
                                                    instance, method,
                                                    null, callback, state, parameters);
            asyncResult.Start();
            return asyncResult;
        }

        /// <summary>
        /// The exception is returned through the out parameter rather than thrown, so the Task
        /// callback can turn it into a faulted or canceled task.
        /// </summary>
        private static object WaitEndInternal(IAsyncResult asyncResult, SshTerminalControl instance, string methodName, out Exception ex, params Enum[] methodNames)
        {
            var waitAsyncResult = WorkerAsyncResult.VerifyAndWait(asyncResult, instance, methodName, methodNames);
            ex = waitAsyncResult.CompletionException;
            return waitAsyncResult.ReturnValue;
        }

        private static object WaitEnd(IAsyncResult asyncResult, SshTerminalControl instance, string methodName, params Enum[] methodNames)
        {
            Exception ex;
            var result = WaitEndInternal(asyncResult, instance, methodName, out ex, methodNames);
            if (ex != null)
                throw ex;
            return result;
        }

        /// <summary>
        /// Always false, so Connect is never treated as cancelable and the Cancelable branch in
        /// CreateTask does not run.
        /// </summary>
        private static bool IsCancelable(object thisObject, AsyncMethod method)
        {
            return false;
        }

        private static object ExecuteAsyncOperation(object thisObject, Enum methodName, object[] parameters)
        {
            var instance = (SshTerminalControl)thisObject;
            var method = (AsyncMethod)(object)methodName;

            switch (method)
            {
                case AsyncMethod.Connect:
                    // Parameter order is server name then port, matching the arguments passed by
                    // BeginConnect and ConnectAsync.
                    instance.ConnectInternal((string)parameters[0], (int)parameters[1]);
                    return null;
                default:
                    throw new InvalidOperationException("Invalid asynchronous method.");
            }
        }

        private static System.Threading.Tasks.Task<T> CreateTask<T, TSource>(SshTerminalControl instance, AsyncMethod method, Func<TSource, T> convert, object state, params object[] parameters)
        {
            // The state object becomes the task's AsyncState.
            var taskCompletionSource = new System.Threading.Tasks.TaskCompletionSource<T>(state);

            var args = new
                {
                    Instance = instance,
                    Completion = taskCompletionSource,
                    Cancelable = IsCancelable(instance, method),
                    Convert = convert,
                };
            AsyncCallback callback = delegate(IAsyncResult iar)
                {
                    // Get information about the operation progress
                    try
                    {
                        Exception ex;
                        // Runs when the worker finishes. Errors from waiting, as well as from the
                        // operation, end up on the task instead of escaping the callback.
                        var result = WaitEndInternal(iar, args.Instance, null, out ex, method);

                        // If there is no exception information
                        if (ex == null)
                        {
                            T convertedResult;
                            if (args.Convert != null)
                            {
                                // Get the result
                                var unconvertedResult = (TSource) result;
                                convertedResult = args.Convert(unconvertedResult);
                            }
                            else
                            {
                                // Without a converter the raw result is cast; for Connect it is
                                // null, which T = object accepts.
                                convertedResult = (T)result;    
                            }
                            
                            // Indicate that the program was finished without any errors
                            args.Completion.TrySetResult(convertedResult);
                        }
                        else
                        {
                            // There is an exception information
                            // If the operation was canceled
                            if (ex is System.OperationCanceledException)
                            {
                                // Set the sourceCompletion.Task.IsCanceled property to true
                                args.Completion.TrySetCanceled();
                            }
                            // In other cases
                            else
                            {
                                // Set the operation result to faulty and set the sourceCompletion.Task.Exception property to assign the exception
                                args.Completion.TrySetException(ex);
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        args.Completion.TrySetCanceled();
                    }
                    catch (Exception exn)
                    {
                        args.Completion.TrySetException(exn);
                    }


                    if (args.Cancelable)
                    {
                        // AggregateException refresh
                        var exc = args.Completion.Task.Exception;
                    }
                };

            // The task is returned right away; it completes only when the callback above sets its
            // result.
            var ar = BeginWithNoReturnValueAsync(true, args.Instance, method, callback, state, parameters);

            return args.Completion.Task;
        }

        private static System.Threading.Tasks.Task<T> CreateTask<T>(SshTerminalControl instance, AsyncMethod method, object state, params object[] parameters)
        {
            return CreateTask<T, T>(instance, method, null, state, parameters);
        }

        /// <summary>
        /// Begins an asynchronous Connect operation.
        /// For more info see Using Asynchronous Mechanisms.
        /// </summary>
        /// <param name="callback">An AsyncCallback delegate that is invoked when the operation completes.
        /// If callback is null, no delegate is invoked.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous operation.</param>
        /// <returns>An IAsyncResult object representing the asynchronous operation.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public IAsyncResult BeginConnect(AsyncCallback callback, Object state)
        {
            if (this.ssh.IsConnected)
                throw new Net.SshException("Already connected to the server.");

            string serverName = this.serverName.Trim();
            if (serverName.Length == 0)
                throw new Net.SshException("Hostname cannot be empty.");

            if (!Net.ProxySocket.IsValidHost(serverName))
                throw new Net.SshException("Hostname is invalid.");

            int serverPort = this.serverPort;
            if (serverPort < 1 || serverPort > UInt16.MaxValue)
                throw new Net.SshException("Port is out of range of valid values.");

            // this.serverPort equals the validated local copy, since both were read in the same
            // call.
            return BeginWithNoReturnValueAsync(false, this, AsyncMethod.Connect, callback, state, serverName, this.serverPort);
        }

        /// <summary>
        /// Begins an asynchronous Connect operation.
        /// For more info see Async/Await - Best Practices in Asynchronous Programming (http://msdn.microsoft.com/en-us/magazine/jj991977.aspx).
        /// </summary>
        /// <param name="state">The optional user-provided object.</param>
        /// <returns><see cref="Task"/> object.</returns>
        public System.Threading.Tasks.Task ConnectAsync(object state = null)
        {
            if (this.ssh.IsConnected)
                throw new Net.SshException("Already connected to the server.");

            string serverName = this.serverName.Trim();
            if (serverName.Length == 0)
                throw new Net.SshException("Hostname cannot be empty.");

            if (!Net.ProxySocket.IsValidHost(serverName))
                throw new Net.SshException("Hostname is invalid.");

            int serverPort = this.serverPort;
            if (serverPort < 1 || serverPort > UInt16.MaxValue)
                throw new Net.SshException("Port is out of range of valid values.");

            return CreateTask<object>(this, AsyncMethod.Connect, state, serverName, this.serverPort);
        }

        /// <summary>
        /// Ends an asynchronous Connect operation.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult object returned by BeginConnect.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void EndConnect(IAsyncResult asyncResult)
        {
            // Validates that asyncResult came from this control's Connect, waits for it, and
            // rethrows any failure from the worker.
            WaitEnd(asyncResult, this, AsyncMethod.Connect.ToString(), AsyncMethod.Connect);
        }

    }
}
