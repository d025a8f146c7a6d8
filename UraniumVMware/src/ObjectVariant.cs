using System;

/// <summary>
/// Holds an object value.
/// </summary>
internal sealed class ObjectVariant : DynamicValue
{
    private object _value;

    public object Value2()
    {
        return _value;
    }

    public void Value2(object val)
    {
        _value = val;
    }

    public object Value()
    {
        return Value2();
    }

    public override object GetValue()
    {
        return Value();
    }

    public override void SetValue(object val)
    {
        Value2(val);
    }

    public override int TypeCode()
    {
        return 5;
    }

    /// <summary>
    /// Takes any variant's boxed value unchanged, so the stored object keeps its source type.
    /// </summary>
    public override DynamicValue CopyFrom(DynamicValue Element)
    {
        this.UnionType(Element.UnionType());
        this.Value2(Element.Value());

        return this;
    }

    public override DynamicValue Clone()
    {
        ObjectVariant Element = new ObjectVariant();
        // Copies only the reference, so the clone and the original share the same object.
        Element.Value2(this._value);
        Element.UnionType(this.UnionType());

        return Element;
    }
}
