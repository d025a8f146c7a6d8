/// <summary>
/// Sealed class with no members of its own; its constructor passes identity and flag unchanged to
/// WrapperBase.
/// </summary>
internal sealed class VirtualRegistryKeyEnumeration : WrapperBase, IServiceRole, IRetryPolicy, IEntryProvider, IEntryOwner
{
    public VirtualRegistryKeyEnumeration(IRowIdentity identity, bool flag)
        : base(identity, flag)
    {
    }
}
