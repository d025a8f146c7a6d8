/*
 * Writes an item collection as one nested block, all inside the delegate passed to ntq. The block
 * is opened, gets an optional base URI entry, then holds one inner block per item. Each inner
 * block has two entries, each a looked-up key followed by a value: the item's name, then the nts
 * result for the item.
 */
using System;

internal sealed class ContentItemsWriter : WriterBase
{
    private readonly BaseUriSource baseUriSource;

    internal ContentItemsWriter(WriterContext context) : base(context)
    {
        this.baseUriSource = context.rwk();
    }

    internal void WriteItems(ItemCollection items)
    {
        // Enumeration happens later, inside the delegate.
        System.Collections.Generic.IEnumerable<ContentItem> contentItems = items.aiox();
        this.ntq(delegate {
            this.ntl().__nc7fded906eceac9fb9b500cc();
            Uri baseUri;
            // The base URI entry is written only when the source supplies one through the out
            // parameter.
            if (this.baseUriSource.__n74211b75fd8922f7e2783364(out baseUri))
            {
                this.ntp(baseUri);
            }
            WriterHelper.xqo(this.ntl());
            this.ntl().__na0c64f2d5ec935b7c3facb66();
            // A null sequence still produces the opened and closed section, just with no items.
            if (contentItems != null)
            {
                foreach (ContentItem item in contentItems)
                {
                    ItemValidator.adpu(item);
                    // The item is checked only after ItemValidator.adpu has run on it. A null or
                    // empty name throws, leaving earlier items already written.
                    if (string.IsNullOrEmpty(item.Name))
                    {
                        throw new ResolutionException(ErrorMessages2.kjp());
                    }
                    this.ntl().__nc7fded906eceac9fb9b500cc();
                    this.ntl().__n6563b03da5243e563b60bc21(StringLookup.GetString(-588467814));
                    this.ntl().__n94954c55b07d41a1001ce4a8(item.Name);
                    this.ntl().__n6563b03da5243e563b60bc21(StringLookup.GetString(-588461237));
                    this.ntl().__n94954c55b07d41a1001ce4a8(this.nts(item.abmu()));
                    this.ntl().__nafe5eaee1b4cfc069fcfd18f();
                }
            }
            // These two closing calls match the opening calls made before the base URI and before
            // the item loop, in reverse order.
            this.ntl().__n71def91365fc79c2030bf7ec();
            this.ntl().__nafe5eaee1b4cfc069fcfd18f();
        });
    }
}
