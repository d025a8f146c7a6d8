/// <summary>
/// Abstract expression node whose constructor forwards info and component to its base.
/// </summary>
internal abstract class ExpressionBase : TreeNodeBase
{
    protected ExpressionBase(GeometryInfo info, ComponentBase component)
        : base(info, component)
    {
    }
}
