/// <summary>
/// Writes an item collection as one XML document: an outer element with attributes, plus an
/// optional attribute holding ond().adsc() as an absolute URI; an inner element with the
/// collection-level content from bhi; and one child element per item, carrying an affi attribute
/// and the item content. affk and affl bracket the writing.
/// </summary>
internal sealed class XmlDocumentWriter : cta
{
    internal XmlDocumentWriter(drr settings) : base(settings)
    {
        contentWriter = new bhi(settings);
    }

    internal void WriteEnvelope(ItemCollection collection)
    {
        System.Collections.Generic.IEnumerable<ContentItem> items = collection.aiox();
        affk();
        affg().WriteStartElement(string.Empty, StringLookup.GetString(-588462465), StringLookup.GetString(-588462178));
        if (ond().adsc() != null)
        {
            affg().WriteAttributeString(StringLookup.GetString(-588448750), StringLookup.GetString(-588448729),
                ond().adsc().AbsoluteUri);
        }

        affg().WriteAttributeString(StringLookup.GetString(-588466503), StringLookup.GetString(-588448513), StringLookup.GetString(-588462178));
        affg().WriteAttributeString(StringLookup.GetString(-588462441), StringLookup.GetString(-588448513), StringLookup.GetString(-588448803));
        affg().WriteStartElement(string.Empty, StringLookup.GetString(-588448914), StringLookup.GetString(-588462178));
        contentWriter.vdf(collection);
        if (items != null)
        {
            foreach (ContentItem item in items)
            {
                // Validation runs before the item's start element, so an invalid item stops output
                // before a half-written child is opened.
                ItemValidator.adpu(item);
                affg().WriteStartElement(string.Empty, StringLookup.GetString(-588448898), StringLookup.GetString(-588462178));
                affg().WriteAttributeString(StringLookup.GetString(-588449205), affi(item.abmu()));
                contentWriter.vdg(item);
                affg().WriteEndElement();
            }
        }

        // Closes the inner element, then the outer one; a null item sequence leaves the inner
        // element holding only the collection content.
        affg().WriteEndElement();
        affg().WriteEndElement();
        affl();
    }

    private readonly bhi contentWriter;
}
