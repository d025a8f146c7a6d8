/*
 * Gives page entries that hold item lists value equality, using the base comparison first and item
 * order otherwise, with a matching hash.
 */
using System.Linq;

internal abstract class ItemListPageEntryBase : PageEntryBase
{
    public abstract System.Collections.ObjectModel.ReadOnlyCollection<PageItem> GetItems();

    protected ItemListPageEntryBase(GeometryInfo geometry, ComponentBase component) : base(geometry, component)
    {
    }

    public bool EqualsEntry(ItemListPageEntryBase other)
    {
        // A non-null base result decides; only a null result falls back to comparing both item
        // lists element by element, in order.
        return CompareEntry(other) ?? GetItems().SequenceEqual(other.GetItems());
    }

    public override bool Equals(object obj)
    {
        return EqualsEntry(obj as ItemListPageEntryBase);
    }

    public override int GetHashCode()
    {
        return CurveBase.CombineHashCodes(GetBaseHashCode(), GetItems());
    }
}
