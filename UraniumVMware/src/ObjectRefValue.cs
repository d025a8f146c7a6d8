using System;

internal sealed class ObjectRefValue : NullValue
{
	private DynamicValue target;

	public ObjectRefValue()
	{
	}

	public DynamicValue Target()
	{
		return target;
	}

	public void Target(DynamicValue newTarget)
	{
		target = newTarget;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetTypeCode()
	{
		return 1;
	}

	/// <summary>
	/// Copies only from another reference value, with the same target shared rather than cloned;
	/// any other type throws.
	/// </summary>
	public override DynamicValue CopyFrom(DynamicValue source)
	{
		ahv(source.ahv());
		if (source.GetTypeCode() == 1)
		{
			Target(((ObjectRefValue)source).Target());
			return this;
		}
		throw new ArgumentOutOfRangeException();
	}

	public override DynamicValue Clone()
	{
		ObjectRefValue copy = new ObjectRefValue();
		copy.Target(Target());
		copy.ahv(ahv());
		return copy;
	}
}
