using System.Runtime.InteropServices;

/// <summary>
/// Menu item that adds a separator when the menu is built.
/// </summary>
[ComVisible(false)]
public sealed class SeparatorItem : NamedItemCollection
{
    public SeparatorItem()
    {
    }

    /// <summary>
    /// The separator is keyed by this item's key, and the item is reported as built right after it
    /// is added.
    /// </summary>
    internal override void BuildMenu(ContentWriter writer)
    {
        writer.AddSeparator(this.GetKey());
        this.OnItemBuilt();
    }
}
