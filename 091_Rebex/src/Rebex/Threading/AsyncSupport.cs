using System;
using System.Threading;

namespace Rebex.Threading
{
	internal delegate void EventHandler<D>(D e);

	/// <summary>
	/// Runs event handlers in the synchronization context of the thread that created it (a UI
	/// thread, for example); without one, handlers run on the calling thread.
	/// </summary>
	internal sealed class ActionDispatcher : IDisposable
	{
		private SynchronizationContext _context = SynchronizationContext.Current;

		public void BeginInvoke<D>(EventHandler<D> handler, D e)
		{
			SynchronizationContext context = _context;
			if (context == null)
				handler(e);
			else
				context.Post(_ => handler(e), null);
		}

		public void Invoke<D>(EventHandler<D> handler, D e)
		{
			SynchronizationContext context = _context;
			if (context == null)
				handler(e);
			else
				context.Send(_ => handler(e), null);
		}

		public void Dispose()
		{
			_context = null;
		}
	}

	/// <summary>
	/// Called when an asynchronous operation completes.
	/// </summary>
	internal delegate void AsyncCompletedHandler<D>(D data);

	/// <summary>
	/// Called with progress or log data of an asynchronous operation.
	/// </summary>
	internal delegate void AsyncDataHandler<D>(D data);
}
