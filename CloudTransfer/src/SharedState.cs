/// <summary>
/// State shared between threads
/// </summary>
internal sealed class SharedState
{
	#region Fields and Properties
	/// <summary>
	/// This 64-bit value is read and written through Interlocked, so a 32-bit process never sees a
	/// half-written value.
	/// </summary>
	private long ticks;

	/// <summary>
	/// volatile makes each write visible to other threads, but name and item are updated
	/// separately, not as a pair.
	/// </summary>
	private volatile string name;

	private volatile CachedItem item;
	#endregion

	public SharedState()
	{
	}

	#region Methods
	public long GetTicks()
	{
		return System.Threading.Interlocked.Read(ref ticks);
	}

	public void SetTicks(long value)
	{
		System.Threading.Interlocked.Exchange(ref ticks, value);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public CachedItem GetItem()
	{
		return item;
	}

	public void SetItem(CachedItem value)
	{
		item = value;
	}
	#endregion
}
