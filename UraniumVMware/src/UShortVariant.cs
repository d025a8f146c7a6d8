using System;

/// <summary>
/// Holds an unsigned 16-bit value.
/// </summary>
internal sealed class UShortVariant : DynamicValue
{
    private ushort _value;

    public ushort Amount2()
    {
        return _value;
    }

    public void Amount2(ushort val)
    {
        _value = val;
    }

    public object Value()
    {
        return Amount2();
    }

    public override object GetValue()
    {
        return Value();
    }

    /// <summary>
    /// Each numeric type is checked first so its cast runs unchecked and wraps around; for example,
    /// an int 65537 becomes 1 and -1 becomes 65535. Other types go through Convert, which throws
    /// when the value is out of range.
    /// </summary>
    public override void SetValue(object val)
    {
        if (val is short)
        {
            Amount2((ushort)(short)val);
            return;
        }
        if (val is int)
        {
            Amount2((ushort)(int)val);
            return;
        }
        if (val is long)
        {
            Amount2((ushort)(long)val);
            return;
        }
        if (val is uint)
        {
            Amount2((ushort)(uint)val);
            return;
        }
        if (val is ulong)
        {
            Amount2((ushort)(ulong)val);
            return;
        }
        if (val is float)
        {
            // Converting float or double to ushort drops the fraction, so 3.9 becomes 3.
            Amount2((ushort)(float)val);
            return;
        }
        if (val is double)
        {
            Amount2((ushort)(double)val);
            return;
        }
        Amount2(Convert.ToUInt16(val));
    }

    public override DynamicValue Clone()
    {
        UShortVariant Element = new UShortVariant();
        Element.Amount2(this._value);
        Element.UnionType(this.UnionType());

        return Element;
    }

    public override int TypeCode()
    {
        return 13;
    }

    /// <summary>
    /// Integer sources wrap around, while the string and object cases use Convert and throw when
    /// the value is out of range.
    /// </summary>
    public override DynamicValue CopyFrom(DynamicValue Element)
    {
        this.UnionType(Element.UnionType());
        switch (Element.TypeCode())
        {
            case 24:
                // true gives 1 and false gives 0.
                this.Amount2((ushort)Convert.ToByte(((BoolValue)Element).GetBool())); break;
            case 14:
                this.Amount2((ushort)((ByteValue)Element).GetByte()); break;
            case 12:
                this.Amount2((ushort)((Int16Value)Element).GetInt16()); break;
            case 2:
                this.Amount2((ushort)((IntValue)Element).Value()); break;
            case 19:
                this.Amount2((ushort)((Int32Value)Element).GetInt32()); break;
            case 13:
                this.Amount2(((UShortVariant)Element).Amount2()); break;
            case 22:
                this.Amount2((ushort)(uint)((UIntValue)Element).GetValue()); break;
            case 21:
                this.Amount2((ushort)((LongValue)Element).Value2()); break;
            case 11:
                this.Amount2((ushort)((ULongValue)Element).GetULong()); break;
            case 15:
                this.Amount2(Convert.ToUInt16(((StringValue)Element).GetString())); break;
            case 5:
                this.Amount2(Convert.ToUInt16(((ObjectVariant)Element).Value2())); break;
            case 0:
                // The pointer is cast to int first, so a value over 32 bits is cut down before it
                // is narrowed.
                this.Amount2((ushort)(int)((IntPtrValue)Element).Value2()); break;
            case 23:
                this.Amount2((ushort)(uint)((UIntPtrValue)Element).GetUIntPtr()); break;
            case 3:
                this.Amount2((ushort)(float)((FloatValue)Element).GetValue()); break;
            case 9:
                this.Amount2((ushort)((DoubleVariant)Element).Amount2()); break;
            default: throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
