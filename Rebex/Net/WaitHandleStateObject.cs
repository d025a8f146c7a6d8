namespace Rebex.Net
{
	/// <summary>
	/// Holds the completion state of an asynchronous operation.
	/// </summary>
	class WaitHandleStateObject
	{
		/// <summary>
		/// A private lock object guards the completion flag and results together.
		/// </summary>
		readonly object m_lock;
		/// <summary>
		/// The callback and state are only stored here. This class never invokes the callback.
		/// </summary>
		readonly AsyncOperationCallback m_callback;
		readonly OperationState m_state;

		bool m_completed = false;
		object[] m_results;

		/// <summary>
		/// Constructs a new instance of the class.
		/// </summary>
		/// <param name="callback">Callback to be invoked when the
		/// operation completes.</param>
		/// <param name="state">The state of the operation.</param>
		public WaitHandleStateObject(AsyncOperationCallback callback, OperationState state)
		{
			m_lock = new object();
			m_callback = callback;
			m_state = state;
		}

		/// <summary>
		/// Returns a value indicating whether the operation has been
		/// marked done.
		/// </summary>
		public bool IsCompleted
		{
			get
			{
				lock (m_lock)
				{
					return m_completed;
				}
			}
		}

		/// <summary>
		/// Returns the operation results.
		/// </summary>
		public object[] Results
		{
			get
			{
				return m_results;
			}
		}

		/// <summary>
		/// Returns a reference to the callback.
		/// </summary>
		public AsyncOperationCallback Callback
		{
			get
			{
				return m_callback;
			}
		}

		/// <summary>
		/// Returns a reference to the operation state.
		/// </summary>
		public OperationState State
		{
			get
			{
				return m_state;
			}
		}

		/// <summary>
		/// Marks the operation done.
		/// </summary>
		/// <param name="result">The operation result.</param>
		public void NotifyOnCompletion(AsyncOperationResult result)
		{
			// The results are written before the flag, both under one lock. A later call
			// overwrites both.
			lock (m_lock)
			{
				m_results = result.Values;
				m_completed = true;
			}
		}

		/// <summary>
		/// Marks the operation done.
		/// </summary>
		public void NotifyOnCompletion()
		{
			// Results are left as they were, which is null if no result-carrying call came first.
			lock (m_lock)
			{
				m_completed = true;
			}
		}
	}
}
