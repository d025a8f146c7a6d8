/// <summary>
/// Abstract GeometryBase subclass whose protected constructor passes its GeometryInfo and
/// ComponentBase straight to the base, adding nothing else.
/// </summary>
internal abstract class PassThroughLeafBase : GeometryBase
{
    protected PassThroughLeafBase(GeometryInfo info, ComponentBase component) : base(info, component)
    {

    }
}
