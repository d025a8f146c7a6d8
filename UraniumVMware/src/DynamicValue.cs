/*
 * Abstract base for the typed value classes: it stores a Type, leaves value access, type code,
 * copying and cloning to subclasses, and reports not-null by default.
 */
using System;

internal abstract class DynamicValue
{
	private Type valueType;

	public Type GetValueType()
	{
		return valueType;
	}

	public void SetValueType(Type type)
	{
		valueType = type;
	}

	public abstract object GetValue();
	public abstract void SetValue(object value);
	public abstract int GetTypeCode();

	public virtual bool IsNull()
	{
		return false;
	}

	public abstract DynamicValue CopyFrom(DynamicValue source);
	public abstract DynamicValue Clone();
	protected DynamicValue()
	{
	}
}
