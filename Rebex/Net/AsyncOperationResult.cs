namespace Rebex.Net
{
	/// <summary>
	/// Called when an asynchronous operation completes, with its result and state (kept by WaitHandleStateObject).
	/// </summary>
	internal delegate void AsyncOperationCallback(AsyncOperationResult result, OperationState state);

	/// <summary>
	/// The values an asynchronous operation completed with (WaitHandleStateObject.NotifyOnCompletion).
	/// </summary>
	internal class AsyncOperationResult
	{
		private readonly object[] values;

		public AsyncOperationResult(params object[] values)
		{
			this.values = values;
		}

		public object[] Values
		{
			get { return values; }
		}
	}
}
