using System;
using System.Threading;

namespace Rebex.Threading
{
	internal delegate void EventHandler<TArgs>(TArgs e);

	/// <summary>
	/// Runs event handlers in the synchronization context of the thread that created it (a UI
	/// thread, for example); without one, handlers run on the calling thread.
	/// </summary>
	internal sealed class ActionDispatcher : IDisposable
	{
		private SynchronizationContext _context = SynchronizationContext.Current;

		public void BeginInvoke<TArgs>(EventHandler<TArgs> handler, TArgs e)
		{
			SynchronizationContext context = _context;
			if (context == null)
				handler(e);
			else
				context.Post(_ => handler(e), null);
		}

		public void Invoke<TArgs>(EventHandler<TArgs> handler, TArgs e)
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
	internal delegate void AsyncCompletedHandler<TData>(TData data);

	/// <summary>
	/// Called with progress or log data of an asynchronous operation.
	/// </summary>
	internal delegate void AsyncDataHandler<TData>(TData data);
}
