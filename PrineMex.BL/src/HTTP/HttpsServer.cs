/*
 * Accepts requests on one port, over HTTPS where possible or plain HTTP otherwise, and hands each
 * request to subscribers of ProcessRequest on a pool of worker threads. Start binds the listener
 * and then starts one accept thread running Run and one thread per worker slot running Work. Run
 * issues asynchronous accepts whose callback, Accept, enqueues each context and releases one count
 * on the _ready semaphore; workers wait on that semaphore and dequeue. The shared _stop event ends
 * both loops, and Dispose sets it before joining the threads and stopping the listener.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Threading;
using PrineMex.Http.Configuration;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Threading;

namespace PrineMex.BL.HTTP
{
    [Obsolete("No longer in use/maintained")]
    public class HttpsServer : IDisposable
    {
        #region fields

        private HttpListener _httpsListener;
        private readonly Thread _httpsThread;
        private readonly IScanConfig _scanConfig;
        private readonly int _listenPort;
        /// <summary>
        /// Holds contexts that have been accepted but not yet taken by a worker. Each enqueue is
        /// paired with one release of _ready, so the semaphore count follows the queue length.
        /// </summary>
        private readonly ConcurrentQueue<HttpListenerContext> _contexts;
        /// <summary>
        /// Manual-reset, so once it is set it stays signalled for the accept loop and for every
        /// worker.
        /// </summary>
        private readonly ManualResetEvent _stop;
        private readonly Thread[] _workers;
        /// <summary>
        /// Starts at zero with an upper bound of int.MaxValue, so Release does not hit the maximum
        /// however many contexts pile up.
        /// </summary>
        private readonly Semaphore _ready;
        /// <summary>
        /// Becomes true whenever the listener ends up on plain HTTP, whether the configuration
        /// asked for it or the HTTPS attempt failed.
        /// </summary>
        public bool IsFallback = false;
        /// <summary>
        /// Number of workers currently inside a loop iteration. It is changed only through
        /// Interlocked and is read by GetWorkerCount.
        /// </summary>
        private int _workercount = 0;

        #endregion

        #region constructors

        /// <summary>
        /// Only allocates objects; no port is bound and no thread runs until Start. maxThreads sets
        /// the length of the worker array, so the default starts 255 workers, and with 0 no worker
        /// starts and accepted contexts stay queued.
        /// </summary>
        public HttpsServer(IScanConfig scanConfig, int listenPort = 9524, int maxThreads = 255)
        {
            _workers = new Thread[maxThreads];
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _listenPort = listenPort;
            _contexts = new ConcurrentQueue<HttpListenerContext>();
            _stop = new ManualResetEvent(false);
            _ready = new Semaphore(0, int.MaxValue);
            _httpsListener = new HttpListener();
            _httpsThread = new Thread(Run) { IsBackground = true };
        }

        #endregion

        #region methods

        /// <summary>
        /// Sets the stop event first so Run and Work leave their wait loops, then joins them. The
        /// accept thread is joined only if it was started, because Join on an unstarted thread
        /// throws. Worker slots are still null when Start returned early, which is why the join is
        /// null-conditional. The listener is stopped only after every thread has exited.
        /// </summary>
        public void Dispose()
        {
            _stop.Set();
            if (_httpsThread.ThreadState != ThreadState.Unstarted)
                _httpsThread.Join();
            foreach (var worker in _workers)
            {
                worker?.Join();
            }
            _httpsListener.Stop();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region event

        public event Action<HttpListenerContext> ProcessRequest;

        #endregion

        #region Server Errorfix

        /// <summary>
        /// Tries one of three bind paths. Any exception, including the deliberate throws for
        /// unsupported systems, lands in the catch, which retries on plain HTTP. Threads start only
        /// if a listener started; if the fallback also fails, the method logs and returns with
        /// nothing running.
        /// </summary>
        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        public void Start()
        {
            try
            {
                if (_scanConfig.EnableServicePortOnHttp)
                {
                    Logger.Info("The usage of the service port for http connections is no longer required for the service to handle scans. Port num: " + _listenPort);
                    UrlReservation[] reservations = UrlReservation.GetAll();
                    foreach (var res in reservations)
                    {
                        if (res.Url.ToLower() == $"http://+:{_listenPort}/" || res.Url.ToLower() == $"https://+:{_listenPort}/")
                        {
                            UrlReservation.Delete(res);
                        }
                    }
                    _httpsListener.Prefixes.Add(string.Format("http://+:{0}/", _listenPort));
                    _httpsListener.Start();
                    IsFallback = true;
                }
                else if (Utils.GetWindowsVersion(Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor) > WindowsVersion.Win2003)
                {
                    PredicateHolder.BindSslCertificate(_scanConfig, _listenPort);
                    _httpsListener.Prefixes.Add($"https://+:{_listenPort}/");
                    _httpsListener.Start();
                }
                else if (_scanConfig.ScanServerIsVistaOrLater)
                {
                    // Both remaining branches throw on purpose, so that the catch below performs
                    // the HTTP fallback.
                    throw new Exception("Trying to start the HTTPS listener with the wrong privileges (admin)");
                }
                else
                {
                    throw new Exception("OS version is below Vista!");
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Failed to start HTTPS/HTTP server on port " + _listenPort + ".");
                try
                {
                    UrlReservation[] reservations = UrlReservation.GetAll();
                    foreach (var res in reservations)
                    {
                        if (res.Url.ToLower() == $"http://+:{_listenPort}/" || res.Url.ToLower() == $"https://+:{_listenPort}/")
                        {
                            UrlReservation.Delete(res);
                        }
                    }
                    // Binds the fallback through a fresh listener instead of the one whose setup
                    // failed.
                    _httpsListener = new HttpListener();
                    _httpsListener.Prefixes.Add(string.Format("http://+:{0}/", _listenPort));
                    _httpsListener.Start();
                    IsFallback = true;
                }
                catch (Exception ex2)
                {
                    Logger.Info(ex2, "Failed to start HTTP-fallback on port " + _listenPort + ".");
                    return;
                }
            }
            _httpsThread.Start();
            for (int i = 0; i != _workers.Length; ++i)
            {
                _workers[i] = new Thread(Work) { IsBackground = true };
                _workers[i].Start();
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Runs one accept at a time. Each pass begins an accept and waits until either the accept
        /// completes (index 1) or _stop is set (index 0). WaitAny reports the lowest signalled
        /// index, so when both are signalled the stop wins and the thread returns. The loop also
        /// ends once the listener is no longer listening.
        /// </summary>
        private void Run()
        {
            // Set Server Culture to Invariant Culture
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var handler = new ThreadExceptionHandler();
            while (_httpsListener.IsListening)
            {
                var ar = _httpsListener.BeginGetContext(Accept, null);
                // wait for an event to tell us what to do.
                int action = WaitHandle.WaitAny(new WaitHandle[] { _stop, ar.AsyncWaitHandle });
                if (action == 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Completion callback for BeginGetContext. Enqueueing before Release means a worker woken
        /// by the semaphore finds a context waiting. EndGetContext throws once the listener has
        /// been stopped, and such failures are dropped without logging.
        /// </summary>
        private void Accept(IAsyncResult ar)
        {
            try
            {
                // queue up the context....
                _contexts.Enqueue(_httpsListener.EndGetContext(ar));
                _ready.Release();
            }
            catch (Exception)
            {
                // if we can't accept the connection there's not not to much we can do about it.
            }
        }

        /// <summary>
        /// _ready sits at index 0 and WaitAny returns the lowest signalled index. A worker
        /// therefore keeps taking queued contexts after _stop is set and exits only once the
        /// semaphore count is zero. Each wake takes one semaphore count and dequeues one context.
        /// Exceptions from handlers are logged and the worker carries on.
        /// </summary>
        private void Work()
        {
            // Set Server Culture to Invariant Culture
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var handler = new ThreadExceptionHandler();
            var waits = new WaitHandle[] { _ready, _stop };
            while (WaitHandle.WaitAny(waits) == 0)
            {
                Interlocked.Increment(ref _workercount);
                HttpListenerContext context;
                if (_contexts.TryDequeue(out context))
                {
                    // Do Work here
                    try
                    {
                        ProcessRequest(context);
                    }
                    catch (Exception ex)
                    {
                        // Most likely the client (browser) disconnected
                        Logger.Info(ex, "Exception in HttpsServer.Work");
                    }
                }
                Interlocked.Decrement(ref _workercount);
            }
        }

        #endregion

        /// <summary>
        /// The value is a momentary snapshot and can change right after it is read.
        /// </summary>
        public int GetWorkerCount()
        {
            return _workercount;
        }

        public int GetQueueCount()
        {
            return _contexts.Count;
        }
    }
}
