internal sealed class Descriptor
{
	private byte kind;

	private int count;

	private TypeTagBase owner;

	public Descriptor()
	{
	}

	public byte Kind()
	{
		return kind;
	}

	public void Kind(byte value)
	{
		kind = value;
	}

	public int Count()
	{
		return count;
	}

	public void Count(int value)
	{
		count = value;
	}

	public TypeTagBase Owner()
	{
		return owner;
	}

	public void Owner(TypeTagBase value)
	{
		owner = value;
	}
}
