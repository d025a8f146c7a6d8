/*
 * Immutable boolean constant node that keeps one bool and, optionally, a source location; the
 * one-argument constructor passes a null location. It reports a boolean constant kind and a
 * boolean primitive kind.
 */
using System;

internal sealed class BooleanLiteral : ContextBase, BaseNode, IConstantExpression, ILiteralExpression, ResultValue, IEntryOwner, IExpressionNode
{
    private readonly bool value;

    public BooleanLiteral(Boolean value)
        : this(null, value)
    {
    }

    public BooleanLiteral(ValueSource2 location, Boolean value)
        : base(location)
    {
        this.value = value;
    }

    public bool GetValue()
    {
        return this.value;
    }

    public NodeKind2 GetConstantKind()
    {
        return NodeKind2.BooleanConstant;
    }

    public override PrimitiveKind GetPrimitiveKind()
    {
        return PrimitiveKind.Boolean;
    }
}
