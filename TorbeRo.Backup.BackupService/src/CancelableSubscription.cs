/*
 * Forwards cancellation from one cancelable to another: the constructor hooks a handler on the
 * target's WasCancelled event that calls Cancel on the source, and Dispose unhooks it, so
 * forwarding continues until Dispose runs. A null target is accepted, and then nothing is
 * forwarded.
 */
using System;
using TorbeRo.Base.StreamImpl;

public class CancelableSubscription : IDisposable
{
	#region Constructor

	public CancelableSubscription(ICancelable source, ICancelable target)
	{
		this.SetSource(source);
		SetTarget(target);

		cancelHandler = (o, _) => source.Cancel();
		if(target != null)
		{
			target.WasCancelled += cancelHandler;
		}
	}
	
	#endregion

	#region Public methods

	public ICancelable Source()
	{
		return sourceCancelable;
	}
	
	#endregion

	#region Private methods

	void SetSource(ICancelable value)
	{
		sourceCancelable = value;
	}
	
	#endregion

	#region Public methods

	public ICancelable Target()
	{
		return targetCancelable;
	}
	
	#endregion

	#region Private methods

	void SetTarget(ICancelable value)
	{
		targetCancelable = value;
	}
	
	#endregion

	#region Public methods

	public void Dispose()
	{
		if(Target() != null)
		{
			Target().WasCancelled -= cancelHandler;
		}
	}
	
	#endregion

	#region Members

	ICancelable sourceCancelable;
	/// <summary>
	/// Kept in a field so Dispose removes the same delegate instance that was added.
	/// </summary>
	readonly EventHandler cancelHandler;
	ICancelable targetCancelable;
	
	#endregion
}
