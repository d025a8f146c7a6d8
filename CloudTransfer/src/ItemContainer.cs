/*
 * An abstract element that stores its own copy of the child items given at construction, together
 * with a context, and hands both back through getters.
 */
using System.Collections.Generic;

/// <summary>
/// An element that holds child items and a context.
/// </summary>
internal abstract class ItemContainer : ElementBase
{
    private readonly List<ChildItem> items;

    private readonly ElementContext context;

    protected ItemContainer(string name, IEnumerable<ChildItem> items, ElementContext context, ElementStyle style, ElementLayout layout)
        : base(name, style, layout)
    {
        // Copying means later changes to the caller's sequence don't reach this container; a null
        // items argument makes the List constructor throw.
        this.items = new List<ChildItem>(items);
        this.context = context;
    }

    public IEnumerable<ChildItem> GetItems()
    {
        return this.items;
    }

    public ElementContext GetContext()
    {
        return this.context;
    }
}
