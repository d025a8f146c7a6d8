using System;
using System.Collections.Generic;
using System.Threading;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// A FIFO queue of actions posted from any thread and run by whichever thread calls RunPending.
	/// </summary>
	internal class ActionQueue
	{
		class WorkItem
		{
			readonly Action action;
			readonly ManualResetEvent completed;

			public WorkItem(Action action)
			{
				this.action = action;
				completed = new ManualResetEvent(false);
			}

			public void Run()
			{
				try
				 {
					action();
				}
				finally {
					completed.Set();
				}
			}

			public WaitHandle Completed {
				get { return completed; }
			}
		}

		Queue<WorkItem> queue;
		public ActionQueue()
		{
			queue = new Queue<WorkItem>();
		}
		/// <summary>
		/// Runs items until the queue is empty. Each action runs outside the lock, so an action may
		/// enqueue more work, and that work runs in this same call.
		/// </summary>
		public void RunPending()
		{
			bool lockTaken;
			Queue<WorkItem> lockObject = null;
			while (true)
			{
				lockTaken = false;
				WorkItem item;
				try
				 {
					Monitor.Enter(lockObject = queue, ref lockTaken);
					if (queue.Count == 0)
					break;
					item = queue.Dequeue();
				}
				finally {
					if (lockTaken)
					 {
						Monitor.Exit(lockObject);
					}
				}
				item.Run();
			}
		}
		/// <summary>
		/// Returns a handle that is signalled once the action has run, including when the action
		/// throws.
		/// </summary>
		public WaitHandle Enqueue(Action action)
		{
			bool lockTaken = false;
			Queue<WorkItem> lockObject = null;
			WorkItem item;
			try
			 {
				Monitor.Enter(lockObject = this.queue, ref lockTaken);

				item = new WorkItem(action);
                this.queue.Enqueue(item);
			}
			finally {
				if (lockTaken)
				 {
					Monitor.Exit(lockObject);
				}
			}
			return item.Completed;
		}
	}
}
