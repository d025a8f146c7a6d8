/// <summary>
/// Gives sequence-backed channels value equality, comparing their point lists element by element
/// when a quicker check cannot decide.
/// </summary>
internal abstract class EquatableSequenceBase : Channel
{
    public abstract System.Collections.ObjectModel.ReadOnlyCollection<SpatialPoint2> GetItems();

    protected EquatableSequenceBase(GeometryInfo info, ComponentBase component)
        : base(info, component)
    {
    }

    public bool IsEquivalentTo(EquatableSequenceBase other)
    {
        var quickResult = CheckReferenceEquality(other);
        // A null result means the quick check was inconclusive, so the point lists are compared in
        // order.
        if (!quickResult.HasValue)
        {
            return System.Linq.Enumerable.SequenceEqual(GetItems(), other.GetItems());
        }
        return quickResult.GetValueOrDefault();
    }

    public override bool Equals(object obj)
    {
        // Any object that is not this type arrives as null.
        return IsEquivalentTo(obj as EquatableSequenceBase);
    }

    public override int GetHashCode()
    {
        // Hashing the same items that Equals compares keeps equal sequences hashing alike.
        return CurveBase.CombineSequenceHash(GetTypeHashSeed(), GetItems());
    }
}
