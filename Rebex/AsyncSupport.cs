using System;
using System.Threading;

namespace Rebex
{
	/// <summary>
	/// Marks a synchronous method that has asynchronous (Begin/End or task) variants.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	internal sealed class AsyncVariantAttribute : Attribute
	{
		public bool OldStyleOnly { get; set; }
	}

	/// <summary>
	/// Marks a method with asynchronous variants of one or both styles.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	internal sealed class AsyncMethodAttribute : Attribute
	{
		public bool OldStyleOnly { get; set; }

		public bool BothStyles { get; set; }
	}

	/// <summary>
	/// Marks a public method of a client class that has asynchronous variants (Begin/End and task).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	internal sealed class EQAttribute : Attribute
	{
		public bool OldStyleOnly { get; set; }

		/// <summary>
		/// The asynchronous variants return nothing whatever the method returns.
		/// </summary>
		public bool IgnoreReturnType { get; set; }
	}

	/// <summary>
	/// Marks a public entry point of a client class (an operation that takes the object's lock).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	internal sealed class PublicMethodAttribute : Attribute
	{
	}

	/// <summary>
	/// Calls a method of an object with the given arguments on a pool thread, as an IAsyncResult.
	/// </summary>
	internal sealed class AsyncMethodCall : IAsyncResult
	{
		private readonly object _target;
		private readonly System.Reflection.MethodInfo _method;
		private readonly AsyncCallback _callback;
		private readonly object[] _arguments;
		private readonly ManualResetEvent _done = new ManualResetEvent(false);
		private object _result;
		private volatile bool _completed;

		public AsyncMethodCall(object target, System.Reflection.MethodInfo method, AsyncCallback callback, object state, object[] arguments)
		{
			_target = target;
			_method = method;
			_callback = callback;
			AsyncState = state;
			_arguments = arguments;
		}

		public object AsyncState { get; private set; }

		public WaitHandle AsyncWaitHandle { get { return _done; } }

		public bool CompletedSynchronously { get { return false; } }

		public bool IsCompleted { get { return _completed; } }

		/// <summary>
		/// Starts the call.
		/// </summary>
		public void Start()
		{
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					_result = _method.Invoke(_target, _arguments);
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					_result = e.InnerException;
				}
				catch (Exception e)
				{
					_result = e;
				}
				_completed = true;
				_done.Set();
				_callback?.Invoke(this);
			});
		}

		/// <summary>
		/// Waits for the call and returns its result, or the exception it threw; the target and
		/// method must be those the call was started with.
		/// </summary>
		public object End(object target, System.Reflection.MethodInfo method)
		{
			if (target != _target || method.Name != _method.Name)
				throw new ArgumentException("The IAsyncResult object was not returned from the corresponding method on this object.", "asyncResult");
			_done.WaitOne();
			return _result;
		}
	}
}
