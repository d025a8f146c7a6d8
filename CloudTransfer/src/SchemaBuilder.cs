/// <summary>
/// Collects the parts of a named schema as it is built: entries, callables, signatures, imports,
/// and bindings grouped under a key. The Add methods append in call order. The getters return the
/// live collections, so additions made later show through a list obtained earlier. Only imports and
/// bindings get special handling on the way in.
/// </summary>
internal sealed class SchemaBuilder
{
    public SchemaBuilder(string name)
    {
        this.name = name;
        entries = new System.Collections.Generic.List<IBaseEntity>();
        callables = new System.Collections.Generic.List<ModuleInfo>();
        signatures = new System.Collections.Generic.List<DataEntry>();
        bindings = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<jn>>();
        imports = new System.Collections.Generic.List<string>();
    }

    public string GetName()
    {
        return name;
    }

    public System.Collections.Generic.List<IBaseEntity> GetEntries()
    {
        return entries;
    }

    public System.Collections.Generic.List<ModuleInfo> GetCallables()
    {
        return callables;
    }

    public System.Collections.Generic.List<DataEntry> GetSignatures()
    {
        return signatures;
    }

    public System.Collections.Generic.IEnumerable<string> GetImports()
    {
        return imports;
    }

    public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<jn>>> GetBindings()
    {
        return bindings;
    }

    public void AddEntry(IBaseEntity entry)
    {
        entries.Add(entry);
    }

    public void AddCallable(ModuleInfo callable)
    {
        callables.Add(callable);
    }

    public void AddImport(string import)
    {
        // Skips one reserved value from StringLookup and any import already present, so each
        // import appears once, in first-seen order; Contains is a linear scan.
        if (import != StringLookup.GetString(-588466910) && !imports.Contains(import))
        {
            imports.Add(import);
        }
    }

    public void AddBinding(jn binding)
    {
        System.Collections.Generic.List<jn> list;
        // Groups bindings under the key that dej.ahyq returns and creates the list on first use.
        // The key is computed again for the store, so it must come out the same for the same
        // binding.
        if (!bindings.TryGetValue(dej.ahyq(binding), out list))
        {
            list = new System.Collections.Generic.List<jn>();
            bindings[dej.ahyq(binding)] = list;
        }

        list.Add(binding);
    }

    internal void AddSignature(DataEntry signature)
    {
        signatures.Add(signature);
    }

    private readonly string name;
    private readonly System.Collections.Generic.List<IBaseEntity> entries;
    private readonly System.Collections.Generic.List<DataEntry> signatures;
    private readonly System.Collections.Generic.List<ModuleInfo> callables;
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<jn>>
        bindings;

    private readonly System.Collections.Generic.List<string> imports;
}
