/*
 * Holds one ulong as a DynamicValue, following the same pattern as ByteValue. SetValue unboxes
 * supported numbers and casts them. CopyFrom dispatches on the source's GetTypeCode and casts the
 * source to the matching class. GetTypeCode here returns 11.
 */
using System;

internal sealed class ULongValue : DynamicValue
{
	private ulong ulongValue;

	public ULongValue()
	{
	}

	public ulong GetULong()
	{
		return ulongValue;
	}

	public void SetULong(ulong value)
	{
		ulongValue = value;
	}

	public override object GetValue()
	{
		return GetULong();
	}

	/// <summary>
	/// Signed types are cast directly, so in an unchecked context an int -1 becomes
	/// 18446744073709551615. There are no ushort, uint or ulong branches, so those reach
	/// Convert.ToUInt64.
	/// </summary>
	public override void SetValue(object value)
	{
		if (value is short)
		{
			SetULong((ulong)(short)value);
		}
		else if (value is int)
		{
			SetULong((ulong)(int)value);
		}
		else if (value is long)
		{
			SetULong((ulong)(long)value);
		}
		else if (value is float)
		{
			SetULong((ulong)(float)value);
		}
		else if (value is double)
		{
			SetULong((ulong)(double)value);
		}
		else
		{
			// Convert.ToUInt64 returns 0 for null. It throws OverflowException for negative or
			// too-large values and FormatException for unparsable strings.
			SetULong(Convert.ToUInt64(value));
		}
	}

	public override DynamicValue Clone()
	{
		ULongValue copy = new ULongValue();
		copy.SetULong(ulongValue);
		copy.SetValueType(GetValueType());
		return copy;
	}

	public override int GetTypeCode()
	{
		return 11;
	}

	public override DynamicValue CopyFrom(DynamicValue source)
	{
		SetValueType(source.GetValueType());
		switch (source.GetTypeCode())
		{
		case 24:
			SetULong((ulong)Convert.ToByte(((BoolValue)source).akt()));
			break;
		case 14:
			SetULong((ulong)((ByteValue)source).GetByte());
			break;
		case 12:
			SetULong((ulong)((Int16Value)source).afy());
			break;
		case 2:
			SetULong((ulong)((IntValue)source).Value());
			break;
		case 19:
			SetULong((ulong)((Int32Value)source).ft());
			break;
		case 13:
			SetULong((ulong)((UShortVariant)source).Amount2());
			break;
		case 22:
			SetULong((ulong)(uint)((UIntValue)source).GetValue());
			break;
		case 21:
			SetULong((ulong)((LongValue)source).Value2());
			break;
		case 11:
			SetULong(((ULongValue)source).GetULong());
			break;
		case 15:
			SetULong(Convert.ToUInt64(((StringValue)source).fr()));
			break;
		case 5:
			SetULong(Convert.ToUInt64(((ObjectVariant)source).Value2()));
			break;
		case 0:
			// The pointer value is taken as a long before widening, so a negative value wraps in
			// an unchecked context.
			SetULong((ulong)(long)((IntPtrValue)source).Value2());
			break;
		case 23:
			SetULong((ulong)((UIntPtrValue)source).amj());
			break;
		case 3:
			SetULong((ulong)(float)((FloatValue)source).GetValue());
			break;
		case 9:
			SetULong((ulong)((DoubleVariant)source).Amount2());
			break;
		// The source's Type has already been copied by this point even though the method throws.
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
