/*
 * Runs one transfer protocol step at a time under a private lock that is taken by retrying
 * Monitor.TryEnter once a second. AW records the start tick and timeout, then calls the abstract
 * step JW. If the step throws, AW logs the error, passes it to KW, cancels, and rethrows it
 * wrapped in TerminalException. After every step, AW cancels if R is set and releases stream V
 * once N reaches MXO.A. TW sets R and runs one more step, so the cancellation happens under the
 * lock. NW lets subclasses run code with the lock temporarily released.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Rebex.TerminalEmulation
{
	internal abstract class DMO : XXO
	{
		/// <summary>
		/// Private lock object that serializes AW calls; it is never exposed, so only this class
		/// and NW can hold or release it.
		/// </summary>
		readonly object syncRoot;
		protected readonly HCA C;
		protected readonly PCA O;
		protected readonly IShellChannelReader A;
		protected readonly bool T;
		protected readonly Action<LogLevel, string> J;

		/// <summary>
		/// Cancellation request flag: once set, every later AW returns 1 without stepping, and its
		/// finally block cancels.
		/// </summary>
		protected bool R;
		protected bool Q;

		/// <summary>
		/// U and L hold the tick count and timeout of the current AW call for subclass use; they
		/// are set only when a step actually runs.
		/// </summary>
		protected int U;
		protected int L;

		public DMO(IShellChannelWriter channel, IShellChannelReader settings, Action<LogLevel, string> log, bool option)
		{
			this.syncRoot = new object();
			this.C = new HCA();
			this.O = new PCA(channel);
			this.A = settings;
			T = option;
			J = log;
		}

		protected MXO N;
		protected Stream V;
		protected bool Z;

		public bool OW {
			get { return N == MXO.A; }
		}
		/// <summary>
		/// The wait is retried every 1000 ms without limit, so this blocks until the lock is free.
		/// </summary>
		private void AcquireLock() {
			bool lockTaken;
			do {
				lockTaken = Monitor.TryEnter(this.syncRoot, 1000);
			} while (!lockTaken);
		}
		private void ReleaseLock()
		{
			Monitor.Exit(syncRoot);
			// When cancellation is pending, the thread sleeps 1 ms after releasing the lock.
			if (R)
			 {
				Thread.Sleep(1);
            }
        }
		protected abstract int JW(int timeout);
		public int AW(int timeout)
		{
			AcquireLock();
			try
			 {
				try
				{
					if (R)
					{
						// The finally block below still runs CancelTransfer, because R is true on
						// this path.
						return 1;
					}

					U = Environment.TickCount;
					L = timeout;
					return JW(timeout);
				}
				catch (Exception e)
				{
					TerminalException terminalError = e as TerminalException;
					if (terminalError != null) {
						J(LogLevel.Error, string.Format(CultureInfo.InvariantCulture,
							"YMODEM process failed ({1}): {0}", e, terminalError.Status));
					} else {
						J(LogLevel.Error, string.Format(CultureInfo.InvariantCulture,
							"YMODEM process failed: {0}", e));
					}
					try
					 {
						// CancelTransfer sits in a finally block, so it runs even if KW throws.
						KW(e);
					}
					finally {
						CancelTransfer();
					}
					if (terminalError != null) {
						throw new TerminalException(terminalError.Status, "YMODEM - file transfer failed.", e);
					}
					throw new TerminalException("YMODEM - file transfer failed.", e);
				}
				finally {
					if (R) {
						CancelTransfer();
					}
					// Once the protocol reaches MXO.A, the stream is released here, whether the
					// step succeeded or failed.
					if (N == MXO.A) {
						EW();
					}
				}
			} finally {
				ReleaseLock();
			}
		}
		public void TW()
		{
			R = true;
			AW(100);
        }
		/// <summary>
		/// Sets N to MXO.A in a finally block, so the remote cancellation in RW is attempted at
		/// most once. QW is skipped if KW rethrows.
		/// </summary>
		private void CancelTransfer()
		{
			if (N == MXO.A)
			 {
				return;
			}

			try
			 {
				RW();
			}
			catch (Exception e) {
				TerminalException terminalError = e as TerminalException;
				if (terminalError != null) {
					J(LogLevel.Error, string.Format(CultureInfo.InvariantCulture,
						"YMODEM - cancelation failed ({1}): {0}", e, terminalError.Status));
				} else {
					J(LogLevel.Error, string.Format(CultureInfo.InvariantCulture,
						"YMODEM - cancelation failed: {0}", e));
				}
				KW(e);
			}
			finally {
				N = MXO.A;
			}
			QW();
		}
		protected abstract void RW();
		protected abstract void QW();
		/// <summary>
		/// The caller must already hold the lock. It is re-acquired in a finally block because AW's
		/// outer finally calls Monitor.Exit, which would fail if the lock were not held.
		/// </summary>
		protected void NW(Action action)
		{
			ReleaseLock();
			try
			 {
				action();
			}
			finally {
				AcquireLock();
			}
		}
		protected abstract void KW(Exception error);
		/// <summary>
		/// Closes V only when Z is set, so a stream supplied by the caller stays open. The
		/// reference is always cleared.
		/// </summary>
		protected void EW()
		{
			if (V == null) {
				return;
			}

			if (Z) {
				V.Close();
			}
			V = null;
		}
		protected enum MXO
		{
			D = 0,
			C = 1,
			O = 2,
			A = 3,
			T = 4,
			J = 5
		}
	}
}
