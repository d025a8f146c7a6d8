/*
 * An owner whose children are built once on first request and cached by ThreadSafeLazy. Each h
 * from the cbd source in jca is wrapped in an os bound to this owner. CreateOwner looks up a class
 * by jca.gdu(); when the lookup yields nothing IVersioned, it falls back to a new axm built from
 * the resolved name.
 */
using System;
using System.Collections.Generic;

internal sealed class ImportedEntryOwner : ur, jn, IEntryOwner, dbc
{
    private readonly ThreadSafeLazy<ImportedEntryOwner, IEnumerable<bmi>> children = new ThreadSafeLazy<ImportedEntryOwner, IEnumerable<bmi>>();
    public ImportedEntryOwner(ImportScope scope, IEntryCollection entries, ov options,
        cbd source, string name)
        : base(scope, entries, options, source, name)
    {
    }
    private static readonly Func<ImportedEntryOwner, IEnumerable<bmi>> buildChildren =
        (ImportedEntryOwner owner) => owner.BuildChildren();
    public IEnumerable<bmi> Children()
    {
        return this.children.GetValue(this, buildChildren, null);
    }
    protected override IValueHolder CreateOwner()
    {
        // The as-cast makes a found class that is not IVersioned fall through to the axm fallback,
        // just like a missing one.
        return (IValueHolder) (this.jcl().FindClass(this.jca.gdu()) as IVersioned ?? new axm(this.jcl().ResolveName(this.jca.gdu())));
    }
    private IEnumerable<bmi> BuildChildren()
    {
        List<bmi> result = new List<bmi>();
        foreach (h entry in ((cbd) this.jca).aaen())
        {
            result.Add(new os(this, entry));
        }
        return result;
    }
}
