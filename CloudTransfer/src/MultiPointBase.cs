/*
 * Base for multi-point tree nodes whose equality and hash code both come from the ordered point
 * list that subclasses return from GetItems.
 */
using System.Linq;

internal abstract class MultiPointBase : TreeNodeBase
{
    #region Methods

    public abstract System.Collections.ObjectModel.ReadOnlyCollection<SpatialPoint> GetItems();

    public bool IsEqualTo(MultiPointBase other)
    {
        var equal = EqualsNull(other);
        if (equal == null)
        {
            // Order matters here: the same points in a different order compare unequal.
            return GetItems().SequenceEqual(other.GetItems());
        }
        return equal.GetValueOrDefault();
    }

    public override bool Equals(object obj)
    {
        return IsEqualTo(obj as MultiPointBase);
    }

    public override int GetHashCode()
    {
        // The hash mixes JsonKey with the same item list that equality compares.
        return CurveBase.CalculateHashCode<SpatialPoint>(JsonKey(), GetItems());
    }

    #endregion

    #region Constructors

    protected MultiPointBase(GeometryInfo ctx, ComponentBase component)
        : base(ctx, component)
    {
    }

    #endregion
}
