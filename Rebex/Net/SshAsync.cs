using System;
using System.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// State of one asynchronous call: its user state and the dispatcher for its events.
	/// </summary>
	internal sealed class AsyncContext
	{
		public AsyncContext(object state)
		{
			State = state;
		}

		public object State { get; private set; }

		public Rebex.Threading.ActionDispatcher Dispatcher { get; set; }
	}

	/// <summary>
	/// Runs one operation of an Ssh object on a pool thread and reports it as an IAsyncResult.
	/// With synchronous set the callback runs right on the worker thread when the work ends,
	/// otherwise it is queued to the pool.
	/// </summary>
	internal sealed class SshAsyncController : IAsyncResult
	{
		private readonly bool _synchronous;
		private readonly Func<object, Enum, object[], object> _work;
		private readonly object _owner;
		private readonly Enum _operation;
		private readonly AsyncCallback _callback;
		private readonly object[] _arguments;
		private readonly ManualResetEvent _done = new ManualResetEvent(false);
		private volatile bool _completed;

		public SshAsyncController(bool synchronous, Func<object, Enum, object[], object> work, object owner, Enum operation, object context, AsyncCallback callback, object state, object[] arguments)
		{
			_synchronous = synchronous;
			_work = work;
			_owner = owner;
			_operation = operation;
			Context = context;
			_callback = callback;
			AsyncState = state;
			_arguments = arguments;
		}

		public object Context { get; private set; }

		public object Result { get; private set; }

		public Exception Exception { get; private set; }

		public object AsyncState { get; private set; }

		public WaitHandle AsyncWaitHandle { get { return _done; } }

		public bool CompletedSynchronously { get { return false; } }

		public bool IsCompleted { get { return _completed; } }

		public void Start()
		{
			ThreadPool.QueueUserWorkItem(_ => Run());
		}

		private void Run()
		{
			try
			{
				Result = _work(_owner, _operation, _arguments);
			}
			catch (Exception e)
			{
				Exception = e;
			}
			_completed = true;
			_done.Set();
			if (_callback == null)
				return;
			if (_synchronous)
				_callback(this);
			else
				ThreadPool.QueueUserWorkItem(_ => _callback(this));
		}

		/// <summary>
		/// Waits for the operation started by Begin{where} on the object and returns its controller.
		/// </summary>
		public static SshAsyncController EndOp(IAsyncResult ar, object owner, string where, params Enum[] expected)
		{
			if (ar == null)
				throw new ArgumentNullException("asyncResult");
			var controller = ar as SshAsyncController;
			if (controller == null || controller._owner != owner || Array.IndexOf(expected, controller._operation) < 0)
				throw new ArgumentException(string.Format("The IAsyncResult object was not returned from the corresponding Begin{0} method on this object.", where), "asyncResult");
			controller._done.WaitOne();
			return controller;
		}
	}
}
