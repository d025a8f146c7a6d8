/// <summary>
/// Mutable holder pairing a name with a string-keyed metadata dictionary; the dictionary is null
/// until set, and GetMetadata returns the stored reference itself, so changes made through it are
/// shared.
/// </summary>
internal sealed class MetadataItem
{
    public MetadataItem()
    {
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public System.Collections.Generic.IDictionary<string, object> GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(System.Collections.Generic.IDictionary<string, object> value)
    {
        metadata = value;
    }

    private string name;
    private System.Collections.Generic.IDictionary<string, object> metadata;
}
