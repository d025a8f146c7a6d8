using System;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;

namespace Rebex.Threading
{
    /// <summary>
    /// Delivers completion, progress and log notifications on the synchronization context of the caller.
    /// </summary>
    internal class SynchronizationContextNotifier : IDisposable
    {
        /// <summary>
        /// Captures the synchronization context that is current when this instance is created. All
        /// posted callbacks run on that context.
        /// </summary>
        private readonly AsyncOperation m_context;
        private ManualResetEvent m_finishEvent;
        private bool m_disposed;

        public SynchronizationContextNotifier()
        {
            // Construct on the thread whose context should receive the callbacks, because the
            // context is taken at this point.
            m_context = AsyncOperationManager.CreateOperation(this);
        }

        private bool IsParallel
        {
            // Only a derived context counts as parallel. The base SynchronizationContext would
            // just queue work to the thread pool, so in that case callbacks are invoked inline on
            // the calling thread.
            get
            {
                if (m_context.SynchronizationContext != null)
                    return m_context.SynchronizationContext.GetType() != typeof(SynchronizationContext);

                return false;
            }
        }

        private void CheckDisposed()
        {
            if (m_disposed)
                throw new InvalidOperationException("Operation already completed.");
        }

        /// <summary>
        /// Can be called only once. Afterwards every method of this instance throws
        /// InvalidOperationException. When forceSynchronous is true, the delegate runs on the
        /// current thread even if a parallel context was captured.
        /// </summary>
        public void Complete<TData>(bool forceSynchronous, AsyncCompletedHandler<TData> completionDelegate, TData completionDelegateData)
        {
            CheckDisposed();

            if (forceSynchronous || !IsParallel)
            {
                completionDelegate(completionDelegateData);
            }
            else
            {
                SendOrPostCallback postCompletion = new SendOrPostCallback(
                    (operationState) =>
                        {
                            object[] pair = (object[])operationState;

                            AsyncCompletedHandler<TData> cd = (AsyncCompletedHandler<TData>)pair[0];
                            TData delegateData = (TData)pair[1];

                            cd(delegateData);
                        }
                    );

                // PostOperationCompleted ends the AsyncOperation, and no further Post is allowed
                // on it. This is why the m_disposed flag is set after this call.
                m_context.PostOperationCompleted(postCompletion, new object[] { completionDelegate, completionDelegateData });
            }

            // Set in both branches. On the posted path the delegate may still run after this line.
            m_disposed = true;
        }

        /// <summary>
        /// Handles asynchronous invoke of the progress notification delagate.
        /// </summary>
        /// <typeparam name="TData">Type of progress data.</typeparam>
        /// <param name="progressDelegate">Prgoress notification delegate.</param>
        /// <param name="progressDelegateData">Progress data.</param>
        public void SendProgress<TData>(AsyncDataHandler<TData> progressDelegate, TData progressDelegateData)
        {
            CheckDisposed();

            if (IsParallel)
            {
                SendOrPostCallback reportProgress = new SendOrPostCallback(
                    (operationState) =>
                        {
                            object[] pair = (object[])operationState;
                            var sendProgress = (AsyncDataHandler<TData>)pair[0];
                            TData delegateData = (TData)pair[1];

                            sendProgress(delegateData);
                        }
                    );

                // Post does not wait. The progress delegate runs later on the context thread, and
                // the caller continues without waiting for it.
                m_context.Post(reportProgress, new object[] { progressDelegate, progressDelegateData });
            }
            else
            {
                progressDelegate(progressDelegateData);
            }

        }

        public void SendProgress<TData>(System.EventHandler<TData> progressDelegate, object sender, TData progressDelegateData)
        {
            CheckDisposed();

            if (IsParallel)
            {
                SendOrPostCallback reportProgress = new SendOrPostCallback(
                    (operationState) =>
                    {
                        object[] pair = (object[])operationState;
                        System.EventHandler<TData> sendProgress = (System.EventHandler<TData>)pair[0];
                        object sendSender = pair[1];
                        TData delegateData = (TData)pair[2];

                        sendProgress(sendSender, delegateData);
                    }
                    );

                m_context.Post(reportProgress, new object[] { progressDelegate, sender, progressDelegateData });
            }
            else
            {
                progressDelegate(sender, progressDelegateData);
            }
        }

        /// <summary>
        /// Unlike SendProgress, this blocks the calling thread until the delegate has finished on
        /// the context thread. Do not call it from that context's own thread, because the wait
        /// would hold the very thread that must run the callback.
        /// </summary>
        public void SendLogData<TData>(AsyncDataHandler<TData> progressDelegate, TData progressDelegateData)
        {
            CheckDisposed();

            if (!IsParallel)
            {
                progressDelegate(progressDelegateData);
            }
            else
            {
                // One event is created lazily and reused for every log call. It is reset before
                // each post so that the wait below matches this callback and not an earlier one.
                if (m_finishEvent == null)
                {
                    m_finishEvent = new ManualResetEvent(false);
                }
                else
                {
                    bool success = m_finishEvent.Reset();
                    Debug.Assert(success, "Failed to call m_finishEvent.Reset()");
                }

                SendOrPostCallback reportProgress = new SendOrPostCallback(ProgressSenderWithFinished<TData>);

                m_context.Post(reportProgress, new object[] { progressDelegate, progressDelegateData, m_finishEvent });

                // Waits with no timeout. It returns only after the posted callback calls Set.
                bool done = m_finishEvent.WaitOne();
                Debug.Assert(done, "m_finishEvent.WaitOne() return false. Timeout probably");
            }
        }


        /// <summary>
        /// Handles asynchronous progress notification delegate invoke.
        /// </summary>
        /// <typeparam name="TData">Type of LogData.</typeparam>
        /// <param name="progressDelegate">Log notification delegate.</param>
        /// <param name="sender">The generic object that acts as source of the event.</param>
        /// <param name="progressDelegateData">Log data.</param>
        public void SendLogData<TData>(System.EventHandler<TData> progressDelegate, object sender, TData progressDelegateData)
        {
            // Same blocking rule as the AsyncDataHandler<TData> overload, applied to event-handler delegates.
            CheckDisposed();

            if (!IsParallel)
            {
                progressDelegate(sender, progressDelegateData);
            }
            else
            {
                if (m_finishEvent == null)
                {
                    m_finishEvent = new ManualResetEvent(false);
                }
                else
                {
                    bool success = m_finishEvent.Reset();

                    Debug.Assert(success, "Failed to call m_finishEvent.Reset()");
                }

                SendOrPostCallback reportProgress = new SendOrPostCallback(ProgressSenderEventWithFinished<TData>);

                m_context.Post(reportProgress, new object[] { progressDelegate, sender, progressDelegateData, m_finishEvent });


                bool done = m_finishEvent.WaitOne();
                Debug.Assert(done, "Failed to call m_finishEvent.WaitOne()");
            }
        }


        /// <summary>
        /// Runs on the context thread. The event is set only after the delegate returns, which
        /// releases the waiting caller.
        /// </summary>
        private static void ProgressSenderWithFinished<TData>(object operationState)
        {
            object[] pair = (object[])operationState;

            AsyncDataHandler<TData> sendLog = (AsyncDataHandler<TData>)pair[0];
            TData delegateData = (TData)pair[1];

            sendLog(delegateData);

            ManualResetEvent finishEvent = (ManualResetEvent)pair[2];
            if (finishEvent != null)
            {
                bool success = finishEvent.Set();
                Debug.Assert(success, "Failed to call finishEvent.set()");
            }
        }


        /// <summary>
        /// Same contract as ProgressSenderWithFinished, with the arguments laid out as handler,
        /// sender, data and event.
        /// </summary>
        private static void ProgressSenderEventWithFinished<TData>(object operationState)
        {
            object[] pair = (object[])operationState;

            System.EventHandler<TData> sendProgress = (System.EventHandler<TData>)pair[0];
            object sender = pair[1];
            TData delegateData = (TData)pair[2];

            sendProgress(sender, delegateData);

            ManualResetEvent finishEvent = (ManualResetEvent)pair[3];
            if (finishEvent != null)
            {
                bool success = finishEvent.Set();
                Debug.Assert(success, "Failed to call finishEvent.set()");
            }
        }


        #region IDisposable Members

        /// <summary>
        /// Releases only the finish event. It neither completes m_context nor sets m_disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_finishEvent != null)
                {
                    m_finishEvent.Close();
                }
            }

            // Cleared on both paths, so a later SendLogData call creates a fresh event instead of
            // using a closed one.
            m_finishEvent = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
