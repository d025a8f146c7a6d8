using System;

internal sealed class IntValue : DynamicValue
{
	private int storedValue;

	public IntValue()
	{
	}

	public int Value()
	{
		return storedValue;
	}

	public void Value(int newValue)
	{
		storedValue = newValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return Value();
	}

	/// <summary>
	/// Narrowing casts drop the high bits of whole numbers and cut fractions toward zero; a long of
	/// 4294967297 gives 1.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object source)
	{
		if (source is long)
		{
			Value((int)(long)source);
			return;
		}
		if (source is ushort)
		{
			Value((int)(ushort)source);
			return;
		}
		if (source is uint)
		{
			Value((int)(uint)source);
			return;
		}
		if (source is ulong)
		{
			Value((int)(ulong)source);
			return;
		}
		if (source is float)
		{
			Value((int)(float)source);
			return;
		}
		if (source is double)
		{
			Value((int)(double)source);
			return;
		}
		// Any other type goes through Convert.ToInt32, which throws on overflow, unlike the casts
		// above.
		Value(Convert.ToInt32(source));
	}

	public override DynamicValue Clone()
	{
		IntValue copy = new IntValue();
		copy.Value(storedValue);
		copy.ahv(ahv());
		return copy;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetTypeCode()
	{
		return 2;
	}

	/// <summary>
	/// Takes the shared state first, then converts the payload by the source's type code; unknown
	/// codes throw.
	/// </summary>
	public override DynamicValue CopyFrom(DynamicValue source)
	{
		ahv(source.ahv());
		switch (source.GetTypeCode())
		{
		case 24:
			// A true bool becomes 1, false becomes 0.
			Value(Convert.ToByte(((BoolValue)source).akt()));
			break;
		case 14:
			Value(((ByteValue)source).GetByte());
			break;
		case 12:
			Value(((Int16Value)source).afy());
			break;
		case 2:
			Value(((IntValue)source).Value());
			break;
		case 19:
			Value(((Int32Value)source).ft());
			break;
		case 13:
			Value(((UShortVariant)source).Amount2());
			break;
		case 21:
			Value(Convert.ToInt32(((LongValue)source).Value2()));
			break;
		case 15:
			Value(Convert.ToInt32(((StringValue)source).fr()));
			break;
		case 5:
			Value(Convert.ToInt32(((ObjectVariant)source).Value2()));
			break;
		case 0:
			// This cast throws OverflowException in a 64-bit process when the pointer does not fit
			// an int.
			Value((int)((IntPtrValue)source).Value2());
			break;
		case 23:
			Value((int)(uint)((UIntPtrValue)source).amj());
			break;
		case 3:
			// Fractions are cut toward zero, so 2.9 gives 2.
			Value((int)(float)((FloatValue)source).GetValue());
			break;
		case 9:
			Value((int)((DoubleVariant)source).Amount2());
			break;
		case 11:
			Value((int)((ULongValue)source).GetULong());
			break;
		case 22:
			Value((int)(uint)((UIntValue)source).GetValue());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
