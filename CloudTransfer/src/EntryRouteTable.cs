using System;
using System.Collections.Generic;

/// <summary>
/// Maps DataEntry keys to RouteOptions and exposes them as a lazily built list of child entries.
/// The constructor checks module and container through NameSplitter.fut before storing them.
/// AddAssociation stores or replaces the options for an entry and resets the cached list, so the
/// next Entries call rebuilds it from the dictionary with one cdh per pair. GetAssociation returns
/// null for a null or unknown entry.
/// </summary>
internal sealed class EntryRouteTable : avf, IEntryCollection, IDescribable, IEntryOwner, IEntityScope, RouteOptions
{
    private readonly ModuleInfo module;
    private readonly IDataContainer container;
    /// <summary>
    /// A single static delegate is passed to GetValue on every call instead of allocating a new one
    /// each time.
    /// </summary>
    private static readonly Func<EntryRouteTable, IEnumerable<IEntityChild>> buildEntries = BuildEntries;
    private readonly Dictionary<DataEntry, RouteOptions> associations = new Dictionary<DataEntry, RouteOptions>();
    private readonly ThreadSafeLazy<EntryRouteTable, IEnumerable<IEntityChild>> entries = new ThreadSafeLazy<EntryRouteTable, IEnumerable<IEntityChild>>();
    public EntryRouteTable(ModuleInfo module, string name, IDataContainer container)
        : base(name)
    {
        NameSplitter.fut<ModuleInfo>(module, StringLookup.GetString(-588467830));
        NameSplitter.fut<IDataContainer>(container, StringLookup.GetString(-588468203));
        this.module = module;
        this.container = container;
    }
    public IDataContainer Container()
    {
        return this.container;
    }
    public StorageKind StorageKind()
    {
        return global::StorageKind.EntitySet;
    }
    public ModuleInfo Table()
    {
        return this.module;
    }
    public IEnumerable<IEntityChild> Entries()
    {
        return this.entries.GetValue(this, buildEntries, null);
    }
    public void AddAssociation(DataEntry entry, RouteOptions options)
    {
        // The indexer replaces the options for an existing entry instead of throwing on a
        // duplicate.
        this.associations[entry] = options;
        // Without this reset, Entries would keep returning the list built before the change.
        this.entries.Reset(null);
    }
    public RouteOptions GetAssociation(DataEntry entry)
    {
        DataEntry key = entry;
        RouteOptions options;
        if (key != null && this.associations.TryGetValue(key, out options))
            return options;
        else
            return null;
    }
    private IEnumerable<IEntityChild> BuildEntryList()
    {
        List<IEntityChild> result = new List<IEntityChild>();
        foreach (KeyValuePair<DataEntry, RouteOptions> entry in this.associations)
        {
            result.Add(new cdh(entry.Key, entry.Value));
        }
        return result;
    }
    private static IEnumerable<IEntityChild> BuildEntries(EntryRouteTable table)
    {
        return table.BuildEntryList();
    }
}
