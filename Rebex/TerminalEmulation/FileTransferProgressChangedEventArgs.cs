using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Contains event data for a file transfer progress change.
	/// </summary>
	[ComVisible(false)]
	public class FileTransferProgressChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FileTransferProgressChangedEventArgs"/> class.
		/// </summary>
		internal FileTransferProgressChangedEventArgs(FileTransferState state, string fileName, long? length, DateTime? lastWriteTime, long bytesTransferred)
		{
			this.FileName = fileName;
			this.Length = length;
			this.LastWriteTime = lastWriteTime;
			this.BytesTransferred = bytesTransferred;

			// Only FileTransferred and the default branch compute a percentage. Transferring and
			// TransferCompleted leave ProgressPercentage at 0.
			switch (state)
			{
				case FileTransferState.Transferring:
					this.State = FileTransferProgressState.FileTransferring;
					break;

				case FileTransferState.TransferCompleted:
					this.State = FileTransferProgressState.TransferCompleted;
					break;

				case FileTransferState.FileTransferred:
					this.State = FileTransferProgressState.FileTransferred;
					// A finished file of unknown length reports 100.
					CalculateProgress(true);
					break;

				default:
					this.State = FileTransferProgressState.DataBlockTransferred;
					CalculateProgress(false);
					break;
			}
		}

		/// <summary>
		/// Gets the state of this event.
		/// </summary>
		public FileTransferProgressState State { get; private set; }

		/// <summary>
		/// Gets the name of currently transferred file.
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
		/// Gets percentage of the length of transferred data.
		/// </summary>
		public double ProgressPercentage { get; private set; }

		/// <summary>
		/// Gets the length (in bytes) of currently sent file.
		/// </summary>
		public long BytesTransferred { get; private set; }

		/// <summary>
		/// Calculates percent of completion of currently transfered file.
		/// </summary>
		/// <param name="raiseOnCompleted">Whether to report full progress when the file length is unknown.</param>
		private void CalculateProgress(bool raiseOnCompleted)
		{
			long? length = this.Length;
			if (length.HasValue)
			{
				ProgressPercentage = CalculateProgressPercent(this.BytesTransferred, this.Length.Value);
			}
			else
			{
				// With no known length, progress is 100 when the file is done and 0 while it is
				// still transferring.
				ProgressPercentage = raiseOnCompleted ? 100 : 0;
			}
		}

		private static double CalculateProgressPercent(long process, long globalProcess)
		{
			// A negative length means the size is unknown, so progress is reported as 0.
			if (globalProcess < 0) // -1 - unspecified size
			{
				// unknown length => unknown progress
				return 0d;
			}

			// Covers a zero length, which avoids dividing by zero, and overshoot. For example,
			// length 0 gives 100.
			if (process >= globalProcess)
			{
				return 100d;
			}
			else
			{
				// The result is clamped to 0 to 100. For example, 250 of 1000 bytes gives 25.
				double calculations = (100d * process) / globalProcess;
				if (calculations >= 100d)
				{
					return 100d;
				}
				if (calculations <= 0d)
				{
					return 0d;
				}
				return calculations;
			}
		}
	}
}
