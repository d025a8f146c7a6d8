/// <summary>
/// Extends BaseRequestHandler with two overrides: one rebuilds a node from its parent in a new
/// handler scoped to the entry, and the other wraps the left expression in a PipelineStep.
/// </summary>
internal sealed class PageCacheHandler : BaseRequestHandler
{
    public PageCacheHandler(HandlerContext context, IDataContainer container, RouteOptions options)
        : base(context, container, options) { }

    protected override ExpressionNode CloneForRequest(DataEntry entry, VisitableNode6 node)
    {
        // Options are cloned for the entry only when present; otherwise the new handler receives
        // null.
        BaseRequestHandler handler = new PageCacheHandler(GetContext(), FrameworkLookup.Resolve(entry), GetOptions() != null ? GetOptions().CloneFor(entry) : null);
        return handler.BuildNode(node.GetParent());
    }
    protected override ExpressionNode InternalCreateExpression(ExpressionNode left, DataEntry entry, VisitableNode15 accessor)
    {
        PipelineStep step = new PipelineStep(GetSource(), FrameworkLookup.Resolve(entry), GetSettings().GetValue(), left);
        return step.Define(accessor);
    }
}
