using System.Collections.ObjectModel;

/// <summary>
///     Geometry node made of several line strings.
/// </summary>
internal sealed class MultiLineStringNode : ItemListBase
{
    private ComparableSequence[] collection;

    /// <summary>
    /// Initializes a new instance of the <see cref="MultiLineStringNode"/> class.
    /// </summary>
    internal MultiLineStringNode(GeometryInfo info, ComponentBase component, params ComparableSequence[] items)
        : base(info, component)
    {
        // A null item list is stored as an empty array, so IsEmpty and Accept never see null.
        this.collection = items ?? new ComparableSequence[0];
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MultiLineStringNode"/> class.
    /// </summary>
    internal MultiLineStringNode(ComponentBase component, params ComparableSequence[] items)
        : this(GeometryInfo.Default, component, items)
    {
    }

    public override bool IsEmpty()
    {
        return this.collection.Length == 0;
    }

    public override ReadOnlyCollection<CurveBase> Children()
    {
        // Both views wrap the same array without copying it. They are read-only to callers but
        // share the node's storage.
        return new ReadOnlyCollection<CurveBase>(this.collection);
    }

    public override ReadOnlyCollection<ComparableSequence> GetItems()
    {
        return new ReadOnlyCollection<ComparableSequence>(this.collection);
    }

    public override void Accept(ReadSource source)
    {
        // The base visit runs first. Then the line strings are emitted in array order between
        // BeginGeometry and EndGeometry.
        base.Accept(source);
        source.BeginGeometry(GeometryType.MultiLineString);
        for (int i = 0; i < this.collection.Length; i++)
        {
            this.collection[i].Accept(source);
        }

        source.EndGeometry();
    }
}
