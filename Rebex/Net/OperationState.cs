/*
 * Holds a caller's state object, a notifier handle assigned later, and an Id drawn from a
 * process-wide counter that Interlocked.Increment advances atomically. Id is settable, so distinct
 * values are guaranteed only for the ones the constructor assigns.
 */
using System.Threading;

namespace Rebex.Net
{
	internal class OperationState
	{
		private Threading.SynchronizationContextNotifier handle;

		private readonly object state;

		private int id;

		private static int lastId;

		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public object State
		{
			get
			{
				return this.state;
			}
		}

		public Threading.SynchronizationContextNotifier Handle
		{
			get
			{
				return this.handle;
			}
			set
			{
				this.handle = value;
			}
		}

		public OperationState(object state)
		{
			this.id = Interlocked.Increment(ref OperationState.lastId);
			this.state = state;
		}
	}
}
