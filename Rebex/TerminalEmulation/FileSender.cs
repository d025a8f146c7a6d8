/*
 * Sends files over a shell channel through the XCA protocol. Each Send drives the protocol until
 * that file completes, and Finish drives it until the whole transfer ends. The protocol asks for
 * data through HXO.DC. That callback supplies the source stored by SendCore, or calls e.C once
 * Finish has set the finishing flag. The state machine allows Idle to Sending to Idle repeatedly,
 * and Idle to Finishing to Finished once. Any call made while sending, finishing or finished
 * throws. The constructor sets transfers.V.LC, and Close resets it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Rebex.TerminalEmulation
{
	[ComVisible(false)]
	public class FileSender : IDisposable, PXO, HXO
	{
		readonly FileTransfers transfers;
		readonly XXO protocol;
		volatile IDisposable resource;

		enum SenderState
		{
			Idle = 0,
			Sending = 1,
			Finishing = 2,
			Finished = 3
		}
		SenderState state;
		ECA transferState;
		bool finishing;
		Stream sourceStream;
		string sourceFileName;
		long? sourceLength;
		DateTime? sourceLastWriteTime;

		internal FileSender(FileTransfers transfers, IShellChannelWriter channel, IShellChannelReader settings, IDisposable resource)
		{
			this.transfers = transfers;
			this.resource = resource;
			this.protocol = new XCA(channel, settings, this, new Action<LogLevel, string>(this.Log),
				transfers.BlockSize == FileTransferBlockSize.OneKilobyte, false);
			transfers.V.LC = true;
		}
		public bool IsFinished {
			get { return protocol.OW; }
		}
		void Log(LogLevel level, string message)
		{
			this.transfers.AC(level, message);
		}

		/// <summary>
		/// Only Idle accepts a request. The lock covers just the transition; the stored state then
		/// rejects concurrent calls until LeaveState runs.
		/// </summary>
		IDisposable EnterState(SenderState requested)
		{
			bool lockTaken = false;
			FileTransfers lockObject = this.transfers;
			try
			 {
				Monitor.Enter(lockObject, ref lockTaken);

				switch (state) {
				case SenderState.Sending:
					throw new InvalidOperationException("The sender is currently sending a file.");
				case SenderState.Finishing:
					throw new InvalidOperationException("The sender is currently finishing the transfer.");
				case SenderState.Finished:
					throw new InvalidOperationException("The sender finished the transfer already.");
				default:
					state = requested;
					return new FileTransfers.IXO(LeaveState);
				}
			}
			finally {
				if (lockTaken)
				 {
					Monitor.Exit(lockObject);
				}
			}
		}
		/// <summary>
		/// Sending returns to Idle so another file can be sent; Finishing becomes Finished, which
		/// blocks every later EnterState.
		/// </summary>
		void LeaveState()
		{
			bool lockTaken = false;
			FileTransfers lockObject = this.transfers;
			try
			 {
				Monitor.Enter(lockObject, ref lockTaken);

				switch (state) {
				case SenderState.Sending:
					state = SenderState.Idle;
					break;
				case SenderState.Finishing:
					state = SenderState.Finished;
					break;
				default:
					throw new InvalidOperationException("Invalid sender state.");
				}
			}
			finally {
				if (lockTaken)
				 {
					Monitor.Exit(lockObject);
				}
			}
		}
		void HXO.DC(FileSendingEventArgs e)
		{
			transferState = e.State;
			if (e.State == ECA.D)
			 {
				// After Finish, no source is supplied; e.C is called instead.
				if (finishing) {
					e.C();
				} else {
					e.D(sourceStream, sourceFileName, sourceLength, sourceLastWriteTime);
				}
			}

			this.transfers.AC(LogLevel.Debug, "OnFileSending('{0}', '{1}', {2}B, {3}B)", ZCA.D(e.State), e.FileName, e.FileBytes,
				e.Length);
			if (this.transfers.Z)
			 {
				switch (e.State) {
				case ECA.D:
				case ECA.C:
				case ECA.O:
				case ECA.T:
					// While finishing, no progress event is raised for ECA.D, because no file is
					// announced.
					if (!finishing || e.State != ECA.D)
						this.transfers.I(this, new FileTransferProgressChangedEventArgs(e.State, e.FileName, e.Length,
							e.LastWriteTime, e.FileBytes));
					break;
				case ECA.A:
					break;
				}
			}
		}
		public void Send(string path)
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

			using (EnterState(SenderState.Sending))
				using (Stream s = LocalPathHelper.V(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				 {
					// Only the file name part of the path is sent; the length comes from the open
					// stream and the timestamp is in UTC.
					SendCore(s, Path.GetFileName(path), s.Length, File.GetLastWriteTimeUtc(path));
				}
		}
		public void Send(Stream source, string fileName)
		{
			Send(source, fileName, null, null);
		}
		public void Send(Stream source, string fileName, long? length, DateTime? lastWriteTime)
		{
			if (source == null) {
				throw new ArgumentNullException("source", "Stream cannot be null.");
			}
			if (!source.CanRead) {
				throw new ArgumentException("Stream is not readable.", "source");
			}
			if (fileName == null) {
				throw new ArgumentNullException("fileName", "String cannot be null.");
			}
			if (fileName.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "fileName");
			}
			// Names of 128 characters or more are rejected; for example, a 127-character name
			// passes.
			if (fileName.Length >= 128) {
				throw new ArgumentException("File name is too long.", "fileName");
			}
			if (IsFinished) {
				throw new InvalidOperationException("File transfer is already finished.");
			}

			using (EnterState(SenderState.Sending))
				SendCore(source, fileName, length, lastWriteTime);
		}
		void SendCore(Stream source, string name, long? length, DateTime? lastWriteTime)
		{
			try
			 {
				sourceStream = source;
				sourceFileName = name;
				sourceLength = length;
				sourceLastWriteTime = lastWriteTime;
				// Reset here because a previous file leaves transferState at ECA.O, which would
				// end the loop below before any step ran.
				transferState = ECA.D;

				this.transfers.YC();

				while (!IsFinished && transferState != ECA.O)
				{
					ProcessStep();
					if (transferState == ECA.A) {
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The file transfer was cancelled.");
					}
					if (resource == null) {
						throw new ObjectDisposedException(typeof(FileSender).Name);
					}
				}
			}
			finally {
				// Cleared so the callback cannot hand a stream to the protocol after this call has
				// returned.
				sourceStream = null;
			}
		}
		public void Finish()
		{
			// Moves the sender to Finishing and, on exit, to Finished, even if the loop throws.
			using (EnterState(SenderState.Finishing))
			{
				finishing = true;
				transfers.YC();

				// Unlike SendCore, this loop ignores ECA.O and runs until the protocol itself
				// reports the transfer finished.
				while (!IsFinished)
				{
					ProcessStep();
					if (transferState == ECA.A) {
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, "The file transfer was cancelled.");
					}
					if (resource == null) {
						throw new ObjectDisposedException(typeof(FileSender).Name);
					}
				}
			}
		}
		void ProcessStep()
		{
			int result = protocol.AW(100);
			// A negative result means the channel ended; this is an error only if the protocol has
			// not yet finished.
			if (result < 0) {
				if (!IsFinished) {
					throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Remote receiver closed the connection.");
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
				// Cleared before TW, so a second Close is a no-op and running loops stop with
				// ObjectDisposedException.
				resource = null;
				try
				 {
					protocol.TW();
				}
				catch (Exception e) {
					this.transfers.AC(LogLevel.Error, "Error while closing sender: {0}", e);
				}
				// Undoes the flag the constructor set, after cancellation has been attempted.
				this.transfers.V.LC = false;
				this.transfers.AC(LogLevel.Debug, "Sender closed.");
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
