using System.Collections.Generic;

/// <summary>
/// A list of entries identified by a prefixed name.
/// </summary>
internal class QualifiedNode : EntryList, IDescribable, IEntryOwner, IAxisHost
{
    private string prefix;

    private string name;

    public QualifiedNode(string name, IEnumerable<Diagnostic> items)
        : base(items)
    {
        // The parameter itself is replaced, so a null name is split as an empty string, and prefix
        // and name come only from NameSplitter.
        name = name ?? string.Empty;
        NameSplitter.Split(name, out this.prefix, out this.name);
    }

    /// <summary>
    /// Gets the Name of the node.
    /// </summary>
    public string Name
    {
        get { return this.name; }
    }

    /// <summary>
    /// Gets the Prefix of the node.
    /// </summary>
    public string GetPrefix()
    {
        return this.prefix;
    }

    public NodeAxis GetParentAxis()
    {
        // Both axes search the same entries and differ only by their axis string.
        return new AxisQuery(this, StringLookup.GetString(-588468926), this.Entries());
    }

    public NodeAxis GetChildAxis()
    {
        return new AxisQuery(this, StringLookup.GetString(-588468919), this.Entries());
    }

    public SchemaType GetSchemaInfo()
    {
        // This node never provides schema information.
        return null;
    }
}
