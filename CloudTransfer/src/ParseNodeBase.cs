/*
 * Declares an abstract node whose constructor only forwards its arguments to GeometryBase.
 */
#region

#endregion

internal abstract class ParseNodeBase : GeometryBase
{
    internal ParseNodeBase(GeometryInfo info, ComponentBase component) : base(info, component)
    {
    }
}
