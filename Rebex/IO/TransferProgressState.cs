/*
 * Progress states run from 1 to 5, from DirectoryProcessing to TransferCompleted; 0 is unnamed.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum TransferProgressState
	{
		DirectoryProcessing = 1,
		FileTransferring = 2,
		FileTransferred = 3,
		DataBlockProcessed = 4,
		TransferCompleted = 5
	}
}
