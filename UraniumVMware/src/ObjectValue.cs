using System;

internal sealed class ObjectValue : DynamicValue
{
	private object boxed;

	/// <summary>
	/// Takes only null or a boxed value type; reference objects throw ArgumentException.
	/// </summary>
	public ObjectValue(object value)
	{
		if (value != null && !(value is ValueType))
		{
			throw new ArgumentException();
		}
		boxed = value;
	}

	public object Value2()
	{
		return boxed;
	}

	public void Value2(object value)
	{
		if (value != null && !(value is ValueType))
		{
			throw new ArgumentException();
		}
		boxed = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return Value2();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object value)
	{
		Value2(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetTypeCode()
	{
		return 7;
	}

	/// <summary>
	/// Copies from another ObjectValue field by field into the existing box when the types allow
	/// it; otherwise the box is replaced.
	/// </summary>
	public override DynamicValue CopyFrom(DynamicValue source)
	{
		ahv(source.ahv());
		int typeCode = source.GetTypeCode();
		if (typeCode != 5)
		{
			if (typeCode == 7)
			{
				if (Value2() != null)
				{
					object other = ((ObjectValue)source).Value2();
					Type type = Value2().GetType();
					// A field copy needs a non-null source whose type fits the current one, and
					// the type must be neither primitive nor enum.
					if (other != null && !type.IsPrimitive && !type.IsEnum && type.IsAssignableFrom(other.GetType()))
					{
						System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.SetField);
						foreach (System.Reflection.FieldInfo fieldInfo in fields)
						{
							// Writes into the box this instance already holds, so holders of that
							// same box see the change.
							fieldInfo.SetValue(Value2(), fieldInfo.GetValue(other));
						}
					}
					else
					{
						Value2(other);
					}
				}
				else
				{
					Value2(((ObjectValue)source).Value2());
				}
				return this;
			}
		}
		else
		{
			Value2(((ObjectVariant)source).Value2());
			return this;
		}
		// Any other type code takes whatever GetValue returns, which the setter still checks for a
		// value type.
		Value2(source.GetValue());
		return this;
	}

	public override DynamicValue Clone()
	{
		ObjectValue copy = new ObjectValue(boxed);
		copy.ahv(ahv());
		return copy;
	}
}
