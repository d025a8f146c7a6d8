/// <summary>
/// Wraps an inner ItemNode with a name; Guard checks both, and they are fixed at construction. It
/// reports kind ali.NamedExpression and forwards visitors to the visitor's handler for this node.
/// </summary>
internal sealed class NamedExpression : ItemNode
{
    public NamedExpression(ItemNode inner, string name)
    {
        Guard.udq<ItemNode>(inner, StringLookup.GetString(-588449788));
        Guard.uds(name, StringLookup.GetString(-588504278));
        this.name = name;
        this.inner = inner;
    }

    public ItemNode GetInner()
    {
        return inner;
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    public override IEntryProvider GetSourceType()
    {
        // With no source type, OverloadBinder.GetArgumentTypes records null for this node when it
        // is an argument.
        return null;
    }

    internal override ali GetKind()
    {
        return ali.NamedExpression;
    }

    public override T Accept<T>(axn<T> visitor)
    {
        Guard.udq<axn<T>>(visitor, StringLookup.GetString(-588503726));
        return visitor.__n5cbd196af10bc390b86af9f3(this);
    }

    private readonly ItemNode inner;
    private readonly string name;
}
