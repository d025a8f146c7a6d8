/// <summary>
/// Mutable record pairing a byte kind and an int priority with a target Entity; it holds no logic
/// beyond its getters and setters.
/// </summary>
internal sealed class RoutingEntry
{
	private byte kind;
	private int priority;
	private Entity target;

	public RoutingEntry()
	{
	}


	public byte GetKind()
	{
		return this.kind;
	}


	public void SetKind(byte a)
	{
		this.kind = a;
	}


	public int GetPriority()
	{
		return this.priority;
	}


	public void SetPriority(int a)
	{
		this.priority = a;
	}


	public Entity GetTarget()
	{
		return this.target;
	}


	public void SetTarget(Entity a)
	{
		this.target = a;
	}
}
