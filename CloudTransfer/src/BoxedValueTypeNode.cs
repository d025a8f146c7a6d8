/*
 * Holds a boxed struct, enum or primitive, or null, behind the ValueNode get and set calls; the
 * constructor and WriteValue reject any non-value-type object with ArgumentException. AssignFrom
 * takes its context and value from another node, choosing how by that node's kind.
 */
using System;
using System.Reflection;

/// <summary>
/// Value node holding a boxed value type
/// </summary>
internal sealed class BoxedValueTypeNode : ValueNode
{
    private object value;

    public BoxedValueTypeNode(object value)
    {
        // Null passes, but a reference-type object such as a string throws.
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }

        this.value = value;
    }

    public object ReadValue()
    {
        return value;
    }

    public void WriteValue(object value)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }

        this.value = value;
    }

    public override object GetValue()
    {
        return ReadValue();
    }

    public override void SetValue(object value)
    {
        WriteValue(value);
    }

    /// <summary>
    /// Kind 7 marks this class; AssignFrom relies on it to cast the other node to BoxedValueTypeNode,
    /// and kind 5 to ValueSource.
    /// </summary>
    public override int GetKind()
    {
        return 7;
    }

    public override ValueNode AssignFrom(ValueNode other)
    {
        // The context is copied first, whatever kind the other node is.
        SetContext(other.GetContext());

        int kind = other.GetKind();
        if (kind == 5)
        {
            WriteValue(((ValueSource)other).GetSourceValue());
        }
        else if (kind == 7)
        {
            // With no current box there is nothing to update in place, so the other node's value
            // is stored as it is.
            if (ReadValue() != null)
            {
                object otherValue = ((BoxedValueTypeNode)other).ReadValue();
                Type type = ReadValue().GetType();
                // FieldInfo.SetValue on the boxed object changes that same box, so anyone holding
                // the reference sees the new fields. Primitives, enums, a null other value and an
                // incompatible type fall to WriteValue and replace the box.
                if (otherValue != null && !type.IsPrimitive && !type.IsEnum && type.IsAssignableFrom(otherValue.GetType()))
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField | BindingFlags.SetField))
                    {
                        field.SetValue(ReadValue(), field.GetValue(otherValue));
                    }
                }
                else
                {
                    WriteValue(otherValue);
                }
            }
            else
            {
                WriteValue(((BoxedValueTypeNode)other).ReadValue());
            }
        }
        else
        {
            WriteValue(other.GetValue());
        }

        return this;
    }

    public override ValueNode Clone()
    {
        // The copy keeps the same box reference, so a later in-place field copy through either
        // node shows in both.
        BoxedValueTypeNode copy = new BoxedValueTypeNode(value);
        copy.SetContext(GetContext());
        return copy;
    }
}
