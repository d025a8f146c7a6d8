/// <summary>
/// Adds no members of its own; its constructor passes the source and flag unchanged to WrapperBase.
/// </summary>
internal sealed class CompositeAdapter : WrapperBase, IRequestSource, IEntryProvider, IEntryOwner
{
    public CompositeAdapter(QuerySource source, bool option) : base(source, option)
    {
    }
}
