/// <summary>
/// Adds no members; both constructor arguments go unchanged to WrapperBase.
/// </summary>
internal sealed class EntryWrapper : WrapperBase, IBinding2, IEntryProvider, IEntryOwner
{
    public EntryWrapper(ExcludedType before, bool mapMembers)
        : base(before, mapMembers)
    {
    }
}
