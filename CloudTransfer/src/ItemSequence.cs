using System;
using System.Collections.ObjectModel;
using System.Linq;

internal abstract class ItemSequence : ProtocolBase
{
    public abstract ReadOnlyCollection<LineStringBase> ArgumentExpressionList { get; }
    protected ItemSequence(GeometryInfo astToUse, ComponentBase jToken) : base(astToUse, jToken)
    {
    }

    public bool ContentEquals(ItemSequence other)
    {
        // BaseEqual yields a nullable verdict; only when it has no value are the argument lists
        // compared, element by element and in order, through SequenceEqual.
        var baseEqual = BaseEqual(other);
        if (!baseEqual.HasValue)
            return ArgumentExpressionList.SequenceEqual(other.ArgumentExpressionList);
        else 
            return baseEqual.Value;
    }

    public override bool Equals(object obj)
    {
        var statement = obj as ItemSequence;
        return ContentEquals(statement);
    }

    public override int GetHashCode()
    {
        // Combines the identifier name with the argument list into one hash through the shared
        // CurveBase helper.
        return CurveBase.CombineHashCodes(IdentifierName, ArgumentExpressionList);
    }
}
