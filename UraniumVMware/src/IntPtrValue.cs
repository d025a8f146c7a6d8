using System;

internal sealed class IntPtrValue : DynamicValue
{
	private IntPtr pointer;

	public IntPtrValue()
	{
	}

	public IntPtr Value2()
	{
		return pointer;
	}

	public void Value(IntPtr newValue)
	{
		pointer = newValue;
	}

	public override DynamicValue Clone()
	{
		IntPtrValue copy = new IntPtrValue();
		copy.Value(pointer);
		copy.ahv(ahv());
		return copy;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return Value2();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object source)
	{
		// Throws InvalidCastException unless source is a boxed IntPtr.
		Value((IntPtr)source);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetTypeCode()
	{
		return 0;
	}

	public override DynamicValue CopyFrom(DynamicValue source)
	{
		ahv(source.ahv());
		switch (source.GetTypeCode())
		{
		case 0:
			Value(((IntPtrValue)source).Value2());
			break;
		case 14:
			Value(new IntPtr(((ByteValue)source).GetByte()));
			break;
		case 12:
			Value(new IntPtr(((Int16Value)source).afy()));
			break;
		case 2:
			Value(new IntPtr(((IntValue)source).Value()));
			break;
		case 19:
			Value(new IntPtr(((Int32Value)source).ft()));
			break;
		case 13:
			Value(new IntPtr(((UShortVariant)source).Amount2()));
			break;
		case 22:
			// The value widens to long first, so a large uint keeps its size instead of turning
			// negative.
			Value(new IntPtr((long)(uint)((UIntValue)source).GetValue()));
			break;
		case 21:
			Value(new IntPtr(((LongValue)source).Value2()));
			break;
		case 11:
			// A ulong above long.MaxValue turns negative when cast to long.
			Value(new IntPtr((long)((ULongValue)source).GetULong()));
			break;
		case 5:
			Value((IntPtr)((ObjectVariant)source).Value2());
			break;
		case 3:
			Value(new IntPtr((long)(float)((FloatValue)source).GetValue()));
			break;
		case 15:
			// The text is read as a long and then wrapped, so non-numeric text throws
			// FormatException.
			Value(new IntPtr(Convert.ToInt64(((StringValue)source).fr())));
			break;
		case 9:
			Value(new IntPtr((long)((DoubleVariant)source).Amount2()));
			break;
		case 20:
		{
			cn other = (cn)source;
			Value(other.atu());
			break;
		}
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
