/// <summary>
/// Abstract Channel subtype that adds no members of its own.
/// </summary>
internal abstract class ProtocolBase : Channel
{
    /// <summary>
    /// Passes both arguments unchanged to the Channel base constructor.
    /// </summary>
    protected ProtocolBase(GeometryInfo geometryInfo, ComponentBase component) : base(geometryInfo, component) { }
}
