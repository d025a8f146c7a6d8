using System;
using System.IO;

using Rebex;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Contains event data for sending a file.
	/// </summary>
	[Serializable]
	internal class FileSendingEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// The files and transferBytes arguments are not stored.
		/// </summary>
		internal FileSendingEventArgs(FileTransferState state, string fileName, long? length, DateTime? lastWriteTime, FileSendAction action, long fileBytes, long transferBytes, int files)
		{
			this.State = state;
			this.FileName = fileName;
			this.Action = action;

			this.Length = length;
			this.LastWriteTime = lastWriteTime;
			this.FileBytes = fileBytes;
		}

		#endregion

		#region Managed properties

		/// <summary>
		/// Gets the state of the file transfer when this event is raised.
		/// </summary>
		public FileTransferState State { get; private set; }

		/// <summary>
		/// Gets the name of currently sent file.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Gets the file transfer action indicating what to do in the event.
		/// </summary>
		public FileSendAction Action { get; private set; }

		#endregion

		#region Internal properties

		/// <summary>
		/// Gets the stream being sent.
		/// </summary>
		internal Stream InputStream { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this file transfer request owns the transferred stream (typically when the transfer gets cancelled).
		/// </summary>
		internal bool StreamOwner { get; private set; }

		/// <summary>
		/// Gets the length (in bytes) of the file.
		/// </summary>
		internal long? Length { get; private set; }

		/// <summary>
		/// Gets the last write time of the file (in Coordinated Universal Time).
		/// </summary>
		internal DateTime? LastWriteTime { get; private set; }

		/// <summary>
		/// Gets the length of currently transferred data.
		/// </summary>
		internal long FileBytes { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Specifies a file to send.
		/// </summary>
		/// <param name="source">Readable stream containing the file to send.</param>
		/// <param name="fileName">Remote file name.</param>
		/// <param name="length">The length (in bytes) of the new file.</param>
		/// <param name="lastWriteTime">The time, in Coordinated Universal Time (UTC), that tells remote machine when the current file was last written to.</param>
		public void Next(Stream source, string fileName, long? length, DateTime? lastWriteTime)
		{
			if (State != FileTransferState.FileRequest)
			{
				throw new InvalidOperationException("Next method is enabled for new file request only.");
			}

			if (source == null)
			{
				throw new ArgumentNullException("source", "Stream cannot be null.");
			}

			if (!source.CanRead)
			{
				throw new ArgumentException("Stream is not readable.", "source");
			}

			if (fileName == null)
			{
				throw new ArgumentNullException("fileName", "String cannot be null.");
			}

			if (fileName.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "fileName");
			}

			// File names must be 1 to 127 characters.
			if (fileName.Length >= 128)
			{
				throw new ArgumentException("File name is too long.", "fileName");
			}

			// The previous stream is closed only if this instance owned it.
			if (InputStream != null && StreamOwner)
			{
				InputStream.Close();
			}

			InputStream = source;
			// Next takes ownership, so a later Next, Finish or Cancel closes this stream.
			StreamOwner = true;
			FileName = fileName;
			Length = length;
			LastWriteTime = lastWriteTime;
			Action = FileSendAction.Send;
		}

		/// <summary>
		/// Specifies that no more files are being transferred.
		/// </summary>
		public void Finish()
		{
			if (State != FileTransferState.FileRequest)
			{
				throw new InvalidOperationException("Finish method is enabled for new file request only.");
			}

			if (InputStream != null && StreamOwner)
			{
				InputStream.Close();
			}

			// Finish clears all file details, so nothing from the previous file carries over.
			InputStream = null;
			FileName = null;
			Length = null;
			LastWriteTime = null;
			Action = FileSendAction.Finish;
		}

		/// <summary>
		/// Cancels transfer of currently processed file.
		/// </summary>
		public void Cancel()
		{
			// Cancel can be called in any state, unlike Next and Finish.
			if (InputStream != null)
			{
				if (StreamOwner)
				{
					InputStream.Close();
				}
			}

			InputStream = null;
			Action = FileSendAction.Cancel;
		}

		#endregion
	}
}
