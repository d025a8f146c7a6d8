/*
 * Holds the symbols and bindings of a named scope and tracks which symbols have been looked up. A
 * lookup through the ISymbolScope indexer marks the entry as referenced. GetEntries yields only
 * the entries still unmarked, so a name looked up before enumeration is left out. Bindings can be
 * supplied up front or added later with AddBinding.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SymbolTable : ISymbolScope
{
    private readonly Dictionary<string, SymbolEntry> entries;
    private List<Binding> bindings;
    private string scopeName;
    private ElementLayout context;
    internal SymbolTable(string scopeName,  ElementLayout context,  IList<SymbolEntry> symbols,  List<Binding> bindings)
    {
        this.SetScopeName(scopeName);
        this.SetContext(context);
        // A null or empty symbol list leaves the dictionary null; the indexer and GetEntries
        // tolerate that. Duplicate names make Add throw.
        if (symbols != null && symbols.Count > 0)
        {
            this.entries = new Dictionary<string,  SymbolEntry>();
            foreach (SymbolEntry entry in symbols)
            {
                this.entries.Add(entry.GetName(), entry);
            }
        }
        // The caller's list is kept by reference, so AddBinding appends to that same list.
        this.bindings = bindings;
    }
    
    IEnumerable<SymbolEntry> ISymbolScope.GetEntries()
    {
        if (this.entries == null)
        {
            yield break;
        }
        // The filter runs lazily as the caller enumerates, so it reflects the referenced flags at
        // that moment.
        foreach (SymbolEntry entry in this.entries.Values.Where(e => !e.IsReferenced()))
        {
            yield return entry;
        }
        yield break;
    }
    
    internal string GetScopeName()
    {
        return this.scopeName;
    }
    
    private void SetScopeName(string value)
    {
        this.scopeName = value;
    }
    
    internal ElementLayout GetContext()
    {
        return this.context;
    }
    
    private void SetContext(ElementLayout value)
    {
        this.context = value;
    }
    
    internal ISymbolScope AsScope()
    {
        return this;
    }
    
    internal IList<Binding> GetBindings()
    {
        IList<Binding> result = this.bindings;
        if (result == null)
        {
            // With no bindings an empty array is returned instead of null; it has a fixed size, so
            // adding to it through IList throws NotSupportedException.
            result = new Binding[0];
        }
        return result;
    }
    
    SymbolEntry ISymbolScope.this[string name]
    {
        get
        {
            SymbolEntry entry;
            if (this.entries != null && this.entries.TryGetValue(name, out entry))
            {
                // The entry is marked before it is returned, which drops it from later GetEntries
                // results.
                entry.SetReferenced(true);
                return entry;
            }
            // An unknown name, or a table built without symbols, gives SymbolEntry.Missing rather
            // than null.
            return SymbolEntry.Missing;
        }
        
    }
    
    internal void AddBinding(Binding binding)
    {
        if (this.bindings == null)
        {
            // The list is created on the first added binding when none was passed in.
            this.bindings = new List<Binding>();
        }
        this.bindings.Add(binding);
    }
}
