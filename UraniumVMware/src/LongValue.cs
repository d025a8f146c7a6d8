using System;

internal sealed class LongValue : DynamicValue
{
	private long storedValue;

	public LongValue()
	{
	}

	public long Value2()
	{
		return storedValue;
	}

	public void Value(long newValue)
	{
		storedValue = newValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return Value2();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object source)
	{
		// A ulong above long.MaxValue turns negative, and the float and double casts drop
		// fractions.
		if (source is ulong)
		{
			Value((long)(ulong)source);
			return;
		}
		if (source is float)
		{
			Value((long)(float)source);
			return;
		}
		if (source is double)
		{
			Value((long)(double)source);
			return;
		}
		// Other types go through Convert.ToInt64, which throws on overflow or on text that is not
		// a number.
		Value(Convert.ToInt64(source));
	}

	public override DynamicValue Clone()
	{
		LongValue copy = new LongValue();
		copy.Value(storedValue);
		copy.ahv(ahv());
		return copy;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetTypeCode()
	{
		return 21;
	}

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
		case 22:
			Value((long)(uint)((UIntValue)source).GetValue());
			break;
		case 21:
			Value(((LongValue)source).Value2());
			break;
		case 11:
			// This cast wraps values above long.MaxValue into negatives.
			Value((long)((ULongValue)source).GetULong());
			break;
		case 15:
			Value(Convert.ToInt64(((StringValue)source).fr()));
			break;
		case 5:
			Value(Convert.ToInt64(((ObjectVariant)source).Value2()));
			break;
		case 0:
			Value((long)((IntPtrValue)source).Value2());
			break;
		case 23:
			Value((long)(ulong)((UIntPtrValue)source).amj());
			break;
		case 3:
			Value((long)(float)((FloatValue)source).GetValue());
			break;
		case 9:
			Value((long)((DoubleVariant)source).Amount2());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
