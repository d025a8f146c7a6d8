/*
 * Serializes reference links to XML in two shapes: a single link becomes its own payload, and a
 * collection becomes one wrapper element holding an optional count, one element per link and an
 * optional next-page link. Both paths put their output between WritePayloadStart and
 * WritePayloadEnd. Both also use WriteLinkElement, which picks the element's namespace by whether
 * the link is top level.
 */
using System.Collections.Generic;

/// <summary>
/// Writes single reference links and collections of them as Atom payloads.
/// </summary>
internal sealed class AtomFeedWriter : SerializerBase
{
    internal AtomFeedWriter(OutputContext context)
        : base(context)
    {
    }

    internal void WriteEntry(ReferenceLink link)
    {
        this.WritePayloadStart();
        this.WriteLinkElement(link, true);
        this.WritePayloadEnd();
    }

    internal void WriteFeed(ReferenceLinkCollection links)
    {
        this.WritePayloadStart();
        // The wrapper element and the attribute written after it both use the data namespace, and
        // XmlWriter needs the attribute before any child content.
        this.GetXmlWriter().WriteStartElement(string.Empty, StringLookup.GetString(-588448784), this.GetContext().GetNamespaces().GetDataNamespace());
        this.GetXmlWriter().WriteAttributeString(StringLookup.GetString(-588466503), this.GetContext().GetNamespaces().GetDataNamespace());

        long? count = links.Count;
        if (count.HasValue)
        {
            this.WriteCount(links.Count.Value, true);
        }

        IEnumerable<ReferenceLink> items = links.GetLinks();
        if (items != null)
        {
            foreach (ReferenceLink link in items)
            {
                // Links inside a collection get this extra collection check on top of the per-link
                // validation that WriteLinkElement runs.
                ValidationHelper.ValidateLinkInCollection(link);
                this.WriteLinkElement(link, false);
            }
        }

        if (links.GetNextPageLink() != null)
        {
            string nextLink = this.UriToString(links.GetNextPageLink());
            this.GetXmlWriter().WriteElementString(string.Empty, StringLookup.GetString(-588448824), this.GetContext().GetNamespaces().GetDataNamespace(), nextLink);
        }

        this.GetXmlWriter().WriteEndElement();
        this.WritePayloadEnd();
    }

    private void WriteLinkElement(ReferenceLink link, bool isTopLevel)
    {
        ValidationHelper.ValidateLink(link);
        // The metadata namespace is used only for a top-level link, and only when
        // UseMetadataNamespace is true. Links inside a feed always take the data namespace, and
        // only top-level links also carry the namespace attribute.
        string ns = this.UseMetadataNamespace() && isTopLevel
            ? StringLookup.GetString(-588468508)
            : this.GetContext().GetNamespaces().GetDataNamespace();
        this.GetXmlWriter().WriteStartElement(string.Empty, StringLookup.GetString(-588448809), ns);
        if (isTopLevel)
        {
            this.GetXmlWriter().WriteAttributeString(StringLookup.GetString(-588466503), ns);
        }

        this.GetXmlWriter().WriteString(this.UriToString(link.GetUrl()));
        this.GetXmlWriter().WriteEndElement();
    }
}
