/*
 * Holds one byte as a DynamicValue, alongside the Type kept by the base class. SetValue narrows a
 * boxed number to a byte. CopyFrom reads another DynamicValue by switching on its GetTypeCode
 * result and casting it to the class that code goes with. GetTypeCode here returns 14, the case
 * other classes use to read this one.
 */
using System;

internal sealed class ByteValue : DynamicValue
{
	private byte byteValue;

	public ByteValue()
	{
	}

	public byte GetByte()
	{
		return byteValue;
	}

	public void SetByte(byte value)
	{
		byteValue = value;
	}

	public override DynamicValue Clone()
	{
		ByteValue copy = new ByteValue();
		copy.SetByte(byteValue);
		copy.SetValueType(GetValueType());
		return copy;
	}

	public override object GetValue()
	{
		return GetByte();
	}

	/// <summary>
	/// Each listed type is unboxed to its exact type before the byte cast, because unboxing needs
	/// the exact boxed type. In an unchecked context, out-of-range integers wrap, so an int 300
	/// becomes 44 (300 - 256).
	/// </summary>
	public override void SetValue(object value)
	{
		if (value is short)
		{
			SetByte((byte)(short)value);
		}
		else if (value is int)
		{
			SetByte((byte)(int)value);
		}
		else if (value is long)
		{
			SetByte((byte)(long)value);
		}
		else if (value is ushort)
		{
			SetByte((byte)(ushort)value);
		}
		else if (value is uint)
		{
			SetByte((byte)(uint)value);
		}
		else if (value is ulong)
		{
			SetByte((byte)(ulong)value);
		}
		else if (value is float)
		{
			SetByte((byte)(float)value);
		}
		else if (value is double)
		{
			SetByte((byte)(double)value);
		}
		else
		{
			// Every other type goes through Convert.ToByte, including byte, bool, decimal and
			// string. It throws OverflowException for out-of-range numbers and FormatException for
			// an unparsable string, and it returns 0 for null.
			SetByte(Convert.ToByte(value));
		}
	}

	public override int GetTypeCode()
	{
		return 14;
	}

	public override DynamicValue CopyFrom(DynamicValue source)
	{
		// The source's Type is copied before the switch, so it is already replaced when an unknown
		// code ends in ArgumentOutOfRangeException.
		SetValueType(source.GetValueType());
		switch (source.GetTypeCode())
		{
		case 24:
			SetByte(Convert.ToByte(((BoolValue)source).akt()));
			break;
		case 14:
			SetByte(((ByteValue)source).GetByte());
			break;
		case 12:
			SetByte((byte)((Int16Value)source).afy());
			break;
		case 2:
			SetByte((byte)((IntValue)source).Value());
			break;
		case 21:
			SetByte((byte)((LongValue)source).Value2());
			break;
		case 19:
			SetByte((byte)((Int32Value)source).ft());
			break;
		case 15:
			SetByte(Convert.ToByte(((StringValue)source).fr()));
			break;
		case 9:
			SetByte((byte)((DoubleVariant)source).Amount2());
			break;
		case 3:
			SetByte((byte)(float)((FloatValue)source).GetValue());
			break;
		case 0:
			SetByte((byte)(int)((IntPtrValue)source).Value2());
			break;
		case 23:
			SetByte((byte)(uint)((UIntPtrValue)source).amj());
			break;
		case 13:
			SetByte((byte)((UShortVariant)source).Amount2());
			break;
		case 22:
			SetByte((byte)(uint)((UIntValue)source).GetValue());
			break;
		case 11:
			SetByte((byte)((ULongValue)source).GetULong());
			break;
		case 5:
			SetByte(Convert.ToByte(((ObjectVariant)source).Value2()));
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		// Returns this, so the call can be used as an expression.
		return this;
	}
}
