/// <summary>
/// Abstract CurveBase subclass whose protected constructor only forwards its GeometryInfo and
/// ComponentBase to the base constructor.
/// </summary>
internal abstract class PassThroughBase : CurveBase
{
    protected PassThroughBase(GeometryInfo info, ComponentBase component) : base(info, component)
    {

    }
}
