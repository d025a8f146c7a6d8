using System.Collections.ObjectModel;
using System.Linq;

/// <summary>
/// Defines an abstract ordered sequence of points that compares by its content.
/// </summary>
internal abstract class LineStringBase : PassThroughLeafBase
{
    /// <summary>
    /// Gets the items of this sequence.
    /// </summary>
    /// <returns>The items in their order.</returns>
    public abstract ReadOnlyCollection<SpatialPoint2> ListItems();

    /// <summary>
    /// Initializes a new instance of the <see cref="LineStringBase"/> class.
    /// </summary>
    /// <param name="info">The geometry information of this sequence.</param>
    /// <param name="component">The component this sequence belongs to.</param>
    protected LineStringBase(GeometryInfo info, ComponentBase component)
        : base(info, component)
    {
    }

    /// <summary>
    /// Determines whether the specified sequence is equal to the current sequence.
    /// </summary>
    /// <returns>true if the specified sequence is equal to this sequence; otherwise, false.</returns>
    /// <param name="other">The sequence to compare with the current sequence.</param>
    public bool ContentEquals(LineStringBase other)
    {
        // A null result means the base class could not decide, so only a null falls through to the
        // item comparison.
        bool? isEqual = this.IsEquivalentTo(other);

        if (!isEqual.HasValue)
        {
            // Items are compared pairwise in order, so the same points in another order or with a
            // different count are not equal.
            return this.ListItems().SequenceEqual(other.ListItems());
        }

        return isEqual.GetValueOrDefault();
    }

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current sequence.
    /// </summary>
    /// <returns>true if the specified <see cref="T:System.Object"/> is equal to this sequence; otherwise, false.</returns>
    /// <param name="obj">The object to compare with the current sequence.</param>
    public override bool Equals(object obj)
    {
        // An object that is not an LineStringBase reaches ContentEquals as null.
        return this.ContentEquals(obj as LineStringBase);
    }

    /// <summary>
    /// Returns the hash code for this sequence.
    /// </summary>
    /// <returns>A 32-bit signed integer hash code.</returns>
    public override int GetHashCode()
    {
        // The class name is part of the hash, along with the items in their order.
        return CurveBase.CombineHashCodes<SpatialPoint2>(this.GetClassName(), this.ListItems());
    }
}
