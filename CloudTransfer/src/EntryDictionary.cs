/*
 * Exposes a string-keyed map of ValueEntry objects through the generic dictionary and collection
 * interfaces by forwarding to a private Dictionary. Key lookups, adds and removals behave exactly
 * as that Dictionary does. Only the pair-based Contains and Remove add a rule of their own: they
 * compare entries by their text form rather than by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class EntryDictionary : IEnumerable, IDictionary<string, ValueEntry>, ICollection<KeyValuePair<string, ValueEntry>>, IEnumerable<KeyValuePair<string, ValueEntry>>
{
    private Dictionary<string, ValueEntry> items = new Dictionary<string, ValueEntry>();
    public EntryDictionary()
    {
    }
    
    public void Add(string key,  ValueEntry value)
    {
        // A key that is already present makes Dictionary.Add throw; the indexer setter overwrites
        // instead.
        this.items.Add(key, value);
    }
    
    public bool ContainsKey(string key)
    {
        return this.items.ContainsKey(key);
    }
    
    public ICollection<string> Keys
    {
        get
        {
            // Keys and Values return the inner dictionary's live collections, so they reflect
            // later changes.
            return this.items.Keys;
        }
    }
    
    public bool Remove(string key)
    {
        return this.items.Remove(key);
    }
    
    public bool TryGetValue(string key,  out ValueEntry value)
    {
        return this.items.TryGetValue(key, out value);
    }
    
    public ICollection<ValueEntry> Values
    {
        get
        {
            return this.items.Values;
        }
    }
    
    public ValueEntry this[string key]
    {
        get
        {
            return this.items[key];
        }
        
        set
        {
            this.items[key] = value;
        }
        
    }
    
    public void Add(KeyValuePair<string, ValueEntry> item)
    {
        this.Add(item.Key, item.Value);
    }
    
    public void Clear()
    {
        this.items.Clear();
    }
    
    public bool Contains(KeyValuePair<string, ValueEntry> item)
    {
        ValueEntry existing;
        // Two entries match when ValueEntry.ToText of their raw values gives the same string under
        // ordinal comparison, so a different object holding the same text counts as equal.
        if (this.TryGetValue(item.Key, out existing) && string.Equals(ValueEntry.ToText(item.Value.GetRawValue()), ValueEntry.ToText(existing.GetRawValue()), StringComparison.Ordinal))
        {
            return true;
        }
        return false;
    }
    
    public void CopyTo(KeyValuePair<string, ValueEntry>[] array,  int arrayIndex)
    {
        ArgumentChecks.ThrowIfNull(StringLookup.GetString(-588395061), array);
        // Pairs are written in the inner dictionary's enumeration order starting at arrayIndex. If
        // the array is too short, a write throws after the earlier slots have already been filled.
        foreach (KeyValuePair<string, ValueEntry> pair in this.items)
        {
            array[arrayIndex++] = pair;
        }
    }
    
    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }
    
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }
    
    public bool Remove(KeyValuePair<string, ValueEntry> item)
    {
        // The pair is removed only when its key exists and its value matches by text; otherwise
        // nothing changes and false is returned.
        return this.Contains(item) && this.Remove(item.Key);
    }
    
    public IEnumerator<KeyValuePair<string, ValueEntry>> GetEnumerator()
    {
        return this.items.GetEnumerator();
    }
    
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        IEnumerable enumerable = this.items;
        return enumerable.GetEnumerator();
    }
}
