/// <summary>
/// An ItemNode that pairs an inner node with an IEntryProvider, both null-checked by Guard.udq at
/// construction. Key returns the provider, and Kind always reports SortKeyKind.Forwarded. Accept
/// checks the visitor, then dispatches to its __n121f74550454a25dba5f754c method with this node.
/// </summary>
internal sealed class ForwardedItemNode : ItemNode
{
    private readonly ItemNode inner;
    private readonly IEntryProvider provider;
    public ForwardedItemNode(ItemNode inner, IEntryProvider provider)
    {
        Guard.udq<ItemNode>(inner, StringLookup.GetString(-588449788));
        Guard.udq<IEntryProvider>(provider, StringLookup.GetString(-588458027));
        this.inner = inner;
        this.provider = provider;
    }

    public ItemNode GetInner()
    {
        return inner;
    }

    public override IEntryProvider Key()
    {
        return provider;
    }

    internal override SortKeyKind Kind()
    {
        return SortKeyKind.Forwarded;
    }

    public override T Accept<T>(ItemVisitor<T> visitor)
    {
        Guard.udq<ItemVisitor<T>>(visitor, StringLookup.GetString(-588503726));
        return visitor.__n121f74550454a25dba5f754c(this);
    }
}
