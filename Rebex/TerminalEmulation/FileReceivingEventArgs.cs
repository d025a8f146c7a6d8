using System;
using System.IO;

using Rebex;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Contains event data for receiving a file.
	/// </summary>
	[Serializable]
	internal class FileReceivingEventArgs : EventArgs
	{
		#region Members

		/// <summary>
		/// May be null, and ProcessData then returns null.
		/// </summary>
		private readonly FileTransferPacket m_packet;

		#endregion

		#region Constructors

		/// <summary>
		/// Only the values shown are stored. StreamOwner starts false and OutputStream starts null.
		/// </summary>
		internal FileReceivingEventArgs(FileTransferState state, FileTransferPacket packet, string fileName, long? length, DateTime? lastWriteTime, FileReceiveAction action, long fileBytes, long transferBytes, int files)
		{
			this.m_packet = packet;

			this.State = state;
			this.FileName = fileName;
			this.Length = length;
			this.LastWriteTime = lastWriteTime;
			this.Action = action;
			this.FileBytes = fileBytes;
		}

		#endregion

		#region Managed properties

		/// <summary>
		/// Gets the state of the file transfer when this event is raised.
		/// </summary>
		public FileTransferState State { get; private set; }

		/// <summary>
		/// Gets the name of currently received file.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Gets the length (in bytes) of the file.
		/// </summary>
		public long? Length { get; private set; }

		/// <summary>
		/// Gets the last write time of the file (in Coordinated Universal Time).
		/// </summary>
		public DateTime? LastWriteTime { get; private set; }

		/// <summary>
		/// Gets the file transfer action indicating what to do with the received file.
		/// </summary>
		public FileReceiveAction Action { get; private set; }

		#endregion

		#region Internal properties

		/// <summary>
		/// Gets the file being currently transfered.
		/// </summary>
		internal Stream OutputStream { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this file transfer request owns the transferred stream (typically when the transfer gets cancelled).
		/// </summary>
		internal bool StreamOwner { get; private set; }

		/// <summary>
		/// Gets or sets a value synchronizing <see cref="Accept"/> and the background operation engaged in actual file transfer.
		/// </summary>
		internal bool WaitForExecution { get; set; }

		/// <summary>
		/// Gets the length of currently transferred data.
		/// </summary>
		internal long FileBytes { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Specifies a target stream to save the received file to.
		/// </summary>
		/// <param name="target">Writable stream to receive the file.</param>
		public void Accept(Stream target)
		{
			// Accept is allowed only while the event reports a new file request.
			if (State != FileTransferState.FileRequest)
			{
				throw new InvalidOperationException("Accept method is enabled for new file request only.");
			}

			if (target == null)
			{
				throw new ArgumentNullException("target", "Stream cannot be null.");
			}

			if (!target.CanWrite)
			{
				throw new ArgumentException("Stream is not writable.", "target");
			}

			// A stream this instance owns is closed before it is replaced. A stream the caller
			// supplied is left open.
			if (OutputStream != null)
			{
				if (StreamOwner)
				{
					OutputStream.Close();
				}
			}

			// The caller keeps ownership of the target, so this class never closes it.
			StreamOwner = false;
			OutputStream = target;
			Action = FileReceiveAction.Accept;
		}

		/// <summary>
		/// Cancels transfer of currently received file.
		/// </summary>
		public void AcceptCancel()
		{
			// AcceptCancel can be called in any state, unlike Accept.
			if (OutputStream != null)
			{
				if (StreamOwner)
				{
					OutputStream.Close();
				}
			}

			OutputStream = null;
			Action = FileReceiveAction.Cancel;
		}

		/// <summary>
		/// Processes received data.
		/// </summary>
		public byte[] ProcessData()
		{
			if (m_packet != null)
			{
				return m_packet.PerformUnknown();
			}

			return null;
		}

		#endregion
	}
}
