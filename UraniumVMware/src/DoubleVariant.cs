using System;

/// <summary>
/// Holds a double value.
/// </summary>
internal sealed class DoubleVariant : DynamicValue
{
    private double _value;

    /// <summary>
    /// TypeCode 9 marks this kind of value for the CopyFrom switches.
    /// </summary>
    public double Amount2()
    {
        return _value;
    }

    public void Amount2(double val)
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

    public override void SetValue(object val)
    {
        Amount2(Convert.ToDouble(val));
    }

    public override DynamicValue Clone()
    {
        DoubleVariant Element = new DoubleVariant();
        Element.Amount2(this._value);
        Element.UnionType(this.UnionType());

        return Element;
    }

    public override int TypeCode()
    {
        return 9;
    }

    /// <summary>
    /// The union type is copied before the switch, so an unknown type code throws after that field
    /// has already changed.
    /// </summary>
    public override DynamicValue CopyFrom(DynamicValue Element)
    {
        this.UnionType(Element.UnionType());
        switch (Element.TypeCode())
        {
            case 9:
                this.Amount2(((DoubleVariant)Element).Amount2()); break;
            case 3:
                this.Amount2((float)((FloatValue)Element).GetValue()); break;
            case 14:
                this.Amount2(((ByteValue)Element).GetByte()); break;
            case 12:
                this.Amount2(((Int16Value)Element).GetInt16()); break;
            case 2:
                this.Amount2(((IntValue)Element).Value()); break;
            case 21:
                this.Amount2(((LongValue)Element).Value2()); break;
            case 19:
                this.Amount2(((Int32Value)Element).GetInt32()); break;
            case 13:
                this.Amount2(((UShortVariant)Element).Amount2()); break;
            case 22:
                this.Amount2((uint)((UIntValue)Element).GetValue()); break;
            case 11:
                this.Amount2(((ULongValue)Element).GetULong()); break;
            case 5:
                // The cast unboxes, so it only works when the object holds a boxed double exactly.
                this.Amount2((double)((ObjectVariant)Element).Value2()); break;
            default: throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
