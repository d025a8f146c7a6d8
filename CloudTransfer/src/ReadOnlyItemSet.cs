/// <summary>
/// Defines an abstract read-only set of items in the node tree.
/// </summary>
internal abstract class ReadOnlyItemSet : TreeNodeBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReadOnlyItemSet"/> class.
    /// </summary>
    /// <param name="info">The geometry information of this node.</param>
    /// <param name="component">The component this node belongs to.</param>
    protected ReadOnlyItemSet(GeometryInfo info, ComponentBase component)
        : base(info, component)
    {
    }
}
