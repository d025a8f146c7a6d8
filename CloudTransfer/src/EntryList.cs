/// <summary>
/// Wraps a sequence of Diagnostic items given at construction and returns that same sequence,
/// unchanged, from Entries.
/// </summary>
internal class EntryList : EntryCollectionBase, IEntryCollection, IEntryOwner
{
    private readonly System.Collections.Generic.IEnumerable<Diagnostic> entries;
    public EntryList( System.Collections.Generic.IEnumerable<Diagnostic> items)
    {
        entries = items;
    }
    public System.Collections.Generic.IEnumerable<Diagnostic> Entries()
    {
        return entries;
    }
}
