namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// The stage of a terminal file transfer an event reports.
	/// </summary>
	internal enum FileTransferState
	{
		FileRequest,
		Transferring,
		FileTransferred,
		TransferCompleted,
	}

	/// <summary>
	/// What the sender does after a file request: send the given file, finish or cancel the transfer.
	/// </summary>
	internal enum FileSendAction
	{
		Send,
		Finish,
		Cancel,
	}
}
