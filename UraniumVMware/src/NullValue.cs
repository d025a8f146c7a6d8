/*
 * Abstract DynamicValue that reports IsNull as true and throws InvalidOperationException on any
 * value get or set.
 */
using System;

internal abstract class NullValue : DynamicValue
{
	public override object GetValue()
	{
		throw new InvalidOperationException();
	}

	public override void SetValue(object value)
	{
		throw new InvalidOperationException();
	}

	public override bool IsNull()
	{
		return true;
	}

	protected NullValue()
	{
	}
}
