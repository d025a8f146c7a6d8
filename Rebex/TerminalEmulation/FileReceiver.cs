/*
 * Receives a sequence of files over a shell channel, one call at a time: ReadNext drives the BCA
 * protocol until the next file header arrives, then Receive drives it until that file's data is
 * done. The protocol reports each step through ZXO.M. That callback stores the file name, length
 * and timestamp, then either sets WaitForExecution (header phase) or hands over the target stream.
 * A four-value state machine, changed only while holding a lock on the shared FileTransfers
 * object, makes ReadNext and Receive alternate and rejects overlapping calls. Close cancels the
 * protocol through TW and disposes the owned resource once.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Rebex.TerminalEmulation
{
	[ComVisible(false)]
	public class FileReceiver : IDisposable, PXO, ZXO
	{
		readonly FileTransfers transfers;
		readonly XXO protocol;
		/// <summary>
		/// Volatile because Close may clear it from another thread; the transfer loops check it
		/// after each step and stop with ObjectDisposedException.
		/// </summary>
		volatile IDisposable resource;

		enum ReceiverState
		{
			ReadingHeader = 1,
			HeaderRead,
			Receiving,
			Ready
		}
		ReceiverState state;
		ECA transferState;
		bool headerOnly;
		Stream targetStream;
		string fileName;
		long? length;
		DateTime? lastWriteTime;

		internal FileReceiver(FileTransfers transfers, IShellChannelWriter channel, IShellChannelReader settings, IDisposable resource)
		{
			this.transfers = transfers;
			this.resource = resource;
			this.protocol = new BCA(channel, settings, this, new Action<LogLevel, string>(this.Log),
				transfers.EnableStreaming, true);
			// ECA.O is the value ReadNext requires before it reads the first header.
			transferState = ECA.O;
			this.state = ReceiverState.Ready;
		}
		public string FileName {
			get { return fileName; }
			private set { fileName = value; }
		}
		public long? Length {
			get { return length; }
			private set { length = value; }
		}
		public DateTime? LastWriteTime {
			get { return lastWriteTime; }
			private set { lastWriteTime = value; }
		}
		public bool IsFinished {
			get { return protocol.OW; }
		}
		void Log(LogLevel level, string message)
		{
			this.transfers.AC(level, message);
		}

		void CheckReadyToReceive()
		{
			if (IsFinished)
			 {
				throw new InvalidOperationException("File transfer is already finished.");
			}
			if (transferState != ECA.D)
			 {
				throw new InvalidOperationException("Method called in an invalid state. Call ReadNext() method first.");
			}
		}
		/// <summary>
		/// Allowed moves are Ready to ReadingHeader and HeaderRead to Receiving; every other
		/// request throws. The lock is held only for the transition. The state value itself blocks
		/// concurrent callers while the operation runs. For example, calling ReadNext twice finds
		/// HeaderRead and throws "Call Receive() first".
		/// </summary>
		IDisposable EnterState(ReceiverState requested)
		{
			bool lockTaken = false;
			FileTransfers lockObject = this.transfers;
			try
			 {
				Monitor.Enter(lockObject, ref lockTaken);

				switch (state) {
				case ReceiverState.ReadingHeader:
					throw new InvalidOperationException("The receiver is currently reading next file header.");
				case ReceiverState.HeaderRead:
					if (requested == ReceiverState.Receiving) {
						state = ReceiverState.Receiving;
					} else {
						throw new InvalidOperationException("Method called in an invalid state. Call Receive() method first.");
					}
					break;
				case ReceiverState.Receiving:
					throw new InvalidOperationException("The receiver is currently receiving a file.");
				case ReceiverState.Ready:
					if (requested == ReceiverState.ReadingHeader)
					 {
						state = ReceiverState.ReadingHeader;
					} else {
						throw new InvalidOperationException("Method called in an invalid state. Call ReadNext() method first.");
					}
					break;
				}
				// The returned object wraps LeaveState, so the using block moves the state forward
				// even when the operation throws.
				return new FileTransfers.IXO(LeaveState);
			}
			finally {
				if (lockTaken)
				 {
					Monitor.Exit(lockObject);
				}
			}
		}
		/// <summary>
		/// Completes the move begun by EnterState: ReadingHeader becomes HeaderRead, and Receiving
		/// becomes Ready.
		/// </summary>
		void LeaveState()
		{
			bool lockTaken = false;
			FileTransfers lockObject = this.transfers;
			try
			 {
				Monitor.Enter(lockObject, ref lockTaken);

				switch (state) {
				case ReceiverState.ReadingHeader:
					state = ReceiverState.HeaderRead;
					break;
				case ReceiverState.Receiving:
					state = ReceiverState.Ready;
					break;
				default:
					throw new InvalidOperationException("Invalid receiver state.");
				}
			}
			finally {
				if (lockTaken)
				 {
					Monitor.Exit(lockObject);
				}
			}
		}
		void ZXO.M(FileReceivingEventArgs e)
		{
			// Recorded so that the ReadNext and Receive loops can test it after each protocol
			// step.
			transferState = e.State;
			if (e.State == ECA.D)
			 {
				FileName = e.FileName;
				Length = e.Length;
				LastWriteTime = e.LastWriteTime;
				// In header-only mode, the event is told to wait instead of taking a stream. The
				// check below then suppresses the progress event for this header.
				if (headerOnly)
					e.WaitForExecution = true;
				else
					e.D(targetStream);
			}

			this.transfers.AC(LogLevel.Debug, "OnFileReceiving('{0}', '{1}', {2}B, {3}B)", ZCA.D(e.State), e.FileName, e.FileBytes,
				e.Length);
			if (this.transfers.Z)
			 {
				switch (e.State) {
				case ECA.D:
				case ECA.C:
				case ECA.O:
				case ECA.T:
					if (!e.WaitForExecution)
						this.transfers.I(this, new FileTransferProgressChangedEventArgs(e.State, e.FileName, e.Length,
							e.LastWriteTime, e.FileBytes));
					break;
				// A state of ECA.A raises no progress event; the loops turn it into a cancellation
				// exception instead.
				case ECA.A:
					break;
				}
			}
		}
		public bool ReadNext()
		{
			// Checked before EnterState so that a finished transfer returns false without changing
			// the state machine.
			if (IsFinished)
			 {
				return false;
			}

			using (EnterState(ReceiverState.ReadingHeader))
			{
				if (IsFinished) {
					return false;
				}

				// A previous header whose file was never received leaves transferState at ECA.D,
				// so a second read is rejected.
				if (transferState != ECA.O)
				 {
					throw new InvalidOperationException("Method called in an invalid state. Call Receive() method first.");
				}

				headerOnly = true;
				transfers.YC();

				while (!IsFinished && transferState != ECA.D)
				{
					ProcessStep();
					if (transferState == ECA.A) {
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The file transfer was cancelled.");
					}
					if (resource == null) {
						throw new ObjectDisposedException(typeof(FileReceiver).Name);
					}
				}

				// True only when the loop stopped on a new header rather than on protocol
				// completion.
				return !IsFinished;
			}
		}
		public void Receive(string path)
		{
			if (path == null) {
				throw new ArgumentNullException("path", "Path cannot be null.");
			}
			if (path.Length == 0) {
				throw new ArgumentException("Path cannot be empty.", "path");
			}
			if (IsFinished) {
				throw new InvalidOperationException("File transfer is already finished.");
			}

			using (EnterState(ReceiverState.Receiving))
			{
				CheckReadyToReceive();
				// FileMode.Create creates the file or truncates an existing one. The stream is
				// disposed once ReceiveCore returns or throws.
				using (Stream s = LocalPathHelper.V(path, FileMode.Create, FileAccess.Write, FileShare.Read))
					ReceiveCore(s);
			}
		}
		public void Receive(Stream target)
		{
			if (target == null) {
				throw new ArgumentNullException("target", "Stream cannot be null.");
			}
			if (!target.CanWrite) {
				throw new ArgumentException("Stream is not writable.", "target");
			}
			if (IsFinished) {
				throw new InvalidOperationException("File transfer is already finished.");
			}

			using (EnterState(ReceiverState.Receiving))
			{
				CheckReadyToReceive();
				ReceiveCore(target);
			}
		}
		void ReceiveCore(Stream target)
		{
			try
			 {
				// The target is cleared in the finally block, so the protocol callback cannot hand
				// over a stream after this call ends.
				targetStream = target;
				headerOnly = false;
				this.transfers.YC();

				// Runs until transferState becomes ECA.O, which is also the value the next
				// ReadNext requires.
				while (!IsFinished && transferState != ECA.O)
				{
					ProcessStep();
					if (transferState == ECA.A) {
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The file transfer was canceled.");
					}
					if (resource == null) {
						throw new ObjectDisposedException(typeof(FileReceiver).Name);
					}
				}
			}
			finally {
				targetStream = null;
			}
		}
		void ProcessStep()
		{
			// Each call runs one protocol step with a 100 ms timeout.
			int result = protocol.AW(100);
			// A negative result is treated as a closed connection, and is an error only while the
			// protocol is not yet finished.
			if (result < 0) {
				if (!IsFinished) {
					throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Remote sender closed the connection.");
				}
				return;
			}

			if (result == 0) {
				transfers.OC();
			} else {
				transfers.YC();
			}
		}
		internal void UC(bool disposing)
		{
			// With disposing false, nothing is released.
			if (!disposing) {
				return;
			}

			bool lockTaken = false;
			FileTransfers lockObject = this.transfers;
			try
			 {
				Monitor.Enter(lockObject, ref lockTaken);
				if (resource == null) {
					return;
				}

				IDisposable owned = resource;
				// Cleared before TW runs, so a repeated Close returns early and any running
				// transfer loop stops.
				resource = null;

				try
				 {
					// Errors from TW are logged, not rethrown, so the owned resource is still
					// disposed.
					protocol.TW();
				}
				catch (Exception e) {
					this.transfers.AC(LogLevel.Error, "Error while closing receiver: {0}", e);
				}
				this.transfers.AC(LogLevel.Debug, "Receiver closed.");
				owned.Dispose();
			}
			finally {
				if (lockTaken)
				 {
					Monitor.Exit(lockObject);
				}
			}
		}
		public void Close()
		{
			UC(true);
			GC.SuppressFinalize(this);
		}
		void IDisposable.Dispose()
		{
			Close();
		}
	}
}
