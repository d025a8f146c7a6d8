using System;
using System.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// An asynchronous call of a client operation: runs the owner's operation dispatcher on a pool
	/// thread and keeps its result or exception for the End call.
	/// </summary>
	internal sealed class IAsyncResultNoResult : IAsyncResult
	{
		private readonly bool _isInternal;
		private readonly Func<object, Enum, object[], object> _dispatcher;
		private readonly object _owner;
		private readonly Enum _operation;
		private readonly AsyncCallback _callback;
		private readonly object[] _args;
		private readonly ManualResetEvent _done = new ManualResetEvent(false);
		private volatile bool _completed;

		public IAsyncResultNoResult(bool isInternal, Func<object, Enum, object[], object> dispatcher, object owner, Enum operation, object tag, AsyncCallback callback, object state, object[] args)
		{
			_isInternal = isInternal;
			_dispatcher = dispatcher;
			_owner = owner;
			_operation = operation;
			Tag = tag;
			_callback = callback;
			AsyncState = state;
			_args = args;
		}

		public object Tag { get; private set; }

		public object AsyncState { get; private set; }

		public WaitHandle AsyncWaitHandle { get { return _done; } }

		public bool CompletedSynchronously { get { return false; } }

		public bool IsCompleted { get { return _completed; } }

		/// <summary>
		/// The thread that runs the operation; calls of the owner from it belong to the operation.
		/// </summary>
		public int CallerThreadId { get; private set; }

		public object AsyncResult { get; private set; }

		public Exception AsyncException { get; private set; }

		/// <summary>
		/// Started by a TAP method, which ends the call itself.
		/// </summary>
		public bool IsInternal { get { return _isInternal; } }

		public void Execute()
		{
			CallerThreadId = -1;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				CallerThreadId = Thread.CurrentThread.ManagedThreadId;
				try
				{
					AsyncResult = _dispatcher(_owner, _operation, _args);
				}
				catch (Exception e)
				{
					AsyncException = e;
				}
				_completed = true;
				_done.Set();
				if (_callback != null)
					_callback(this);
			});
		}

		/// <summary>
		/// Checks that the result was returned by a Begin method of the owner for one of the given
		/// operations, and waits for it to complete.
		/// </summary>
		public static IAsyncResultNoResult Unwrap(IAsyncResult asyncResult, object owner, string functionName, params Enum[] operations)
		{
			if (asyncResult == null)
				throw new ArgumentNullException("asyncResult");
			var result = asyncResult as IAsyncResultNoResult;
			if (result == null || result._owner != owner || Array.IndexOf(operations, result._operation) < 0)
				throw new ArgumentException("The IAsyncResult object was not returned from the corresponding " + functionName + " method.", "asyncResult");
			result._done.WaitOne();
			return result;
		}
	}
}
