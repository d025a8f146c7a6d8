/*
 * Carries transfer progress as event data: the state, the running byte total, and the bytes since
 * the previous event.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Serializable]
	public class Pop3TransferProgressEventArgs : EventArgs
	{
		private Pop3TransferState _state;

		private long _bytesTransferred;

		private int _bytesSinceLastEvent;

		public Pop3TransferState State => _state;

		public long BytesTransferred => _bytesTransferred;

		public long BytesSinceLastEvent => _bytesSinceLastEvent;

		public Pop3TransferProgressEventArgs(Pop3TransferState state, long bytesTransferred, int bytesSinceLastEvent)
		{
			_state = state;
			// With state None both counts stay zero whatever is passed; for example, (None, 500,
			// 20) reports 0 and 0.
			if (state != Pop3TransferState.None)
			{
				_bytesTransferred = bytesTransferred;
				_bytesSinceLastEvent = bytesSinceLastEvent;
			}
		}
	}
}
