/*
 * Holds a UIntPtr as a node with type code 20. The value is read and set through the paired Value
 * methods, or as an object through BoxedValue.
 */
using System;

internal sealed class NativeUIntValue : TypedNode
{
	private UIntPtr current;

	public NativeUIntValue()
		: base(20)
	{
	}

	public UIntPtr Value()
	{
		return current;
	}

	public void Value(UIntPtr value)
	{
		current = value;
	}

	/// <summary>
	/// The clone gets both the value and the source's bmk result, so it matches the original.
	/// </summary>
	public override TypedNode Clone()
	{
		NativeUIntValue copy = new NativeUIntValue();
		copy.Value(current);
		copy.ajy(bmk());
		return copy;
	}

	public override object BoxedValue
	{
		get
		{
			return Value();
		}
		set
		{
			// The unboxing cast only accepts a boxed UIntPtr; any other boxed type throws
			// InvalidCastException.
			Value((UIntPtr)value);
		}
	}

	/// <summary>
	/// Copies the source's bmk value first, then converts its payload by the source's type code. A
	/// code with no case throws ArgumentOutOfRangeException.
	/// </summary>
	public override TypedNode CopyFrom(TypedNode value)
	{
		ajy(value.bmk());
		switch (value.ajy())
		{
		case 20:
			Value(((NativeUIntValue)value).Value());
			break;
		case 12:
			Value((UIntPtr)(uint)((ByteValue)value).ajm());
			break;
		case 1:
			Value((UIntPtr)(ulong)((CountNode)value).uc());
			break;
		case 16:
			Value((UIntPtr)(uint)((HashNode)value).bfh());
			break;
		case 3:
			Value((UIntPtr)((UIntNode)value).GetAmount());
			break;
		case 13:
			Value((UIntPtr)(ulong)((CharNode)value).sj());
			break;
		case 14:
			Value((UIntPtr)((EnumNode)value).ob());
			break;
		case 7:
			Value((nuint)((LongNode)value).bfl());
			break;
		case 22:
			Value((UIntPtr)(ulong)((DoubleNode)value).vs());
			break;
		case 19:
			Value(new UIntPtr(Convert.ToUInt64(((EnumWrapper)value).it())));
			break;
		case 8:
			Value((UIntPtr)(ulong)((ByteArrayNode)value).bes());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
