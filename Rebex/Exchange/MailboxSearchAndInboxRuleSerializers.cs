/*
 * Turns the response objects for Exchange Web Services mailbox search and inbox rules into XML,
 * with one writer class per object type. Each writer puts its fields out as child elements in a
 * fixed order. Every writer is obtained through a static GetInstance or GetWriter method that
 * looks it up in XmlWriterCache under the key namespace + "/" + name, and builds and registers a
 * new one when the lookup returns null. Top-level response writers first hand the shared response
 * content to a ResponseMessageXmlWriter taken in their constructor, then descend into nested
 * writers, which fetch their own child writers for each nested object or array element. A writer
 * whose ElementName is null writes no enclosing element, so its fields land inside whatever
 * element the caller has open. Null object and array references, and false Specified flags, cause
 * the matching elements to be skipped.
 */
namespace Rebex.Exchange
{
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Writes the seven SearchableMailbox fields as child elements in the types namespace, from
    /// Guid through ReferenceId. GetSearchableMailboxesResponseSerializer fetches it once per array
    /// element under the name SearchableMailbox.
    /// </summary>
    internal class SearchableMailboxXmlWriter : XmlObjectWriter<SearchableMailbox>
    {
        /// <summary>
        /// Only passes name and namespace to the base. The other writers in this file obtain
        /// instances through GetWriter, so calling the constructor directly produces a writer that
        /// is never registered in XmlWriterCache.
        /// </summary>
        public SearchableMailboxXmlWriter(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// Returns the writer registered for this name and namespace. For example, name
        /// "SearchableMailbox" with namespace "ns" builds the key "ns/SearchableMailbox", and a
        /// second call with the same pair finds the instance the first call added.
        /// </summary>
        public static SearchableMailboxXmlWriter GetWriter(string name, string serializerNamespace)
        {
            SearchableMailboxXmlWriter ret;
            // The key joins namespace and name with a slash. A null name leaves just the namespace
            // plus a trailing slash, because C# string concatenation treats null as empty: "ns" +
            // ("/" + null) gives "ns/".
            ret = XmlWriterCache.Find<SearchableMailboxXmlWriter>((serializerNamespace + ("/" + name)));
            // A null lookup result is the only case in which a new instance is built. That
            // instance is handed to XmlWriterCache.Add before it is returned.
            if ((ret == null))
            {
                ret = new SearchableMailboxXmlWriter(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// value must not be null, because its properties are read with no check. The start and end
        /// calls sit behind the same ElementName test, so they always come in pairs. When
        /// ElementName is null, the fields become direct children of the element the caller already
        /// has open.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, SearchableMailbox value)
        {
            if ((base.ElementName != null))
            {
                // The prefix for the enclosing element comes from XmlNamespacePrefixes for this
                // writer's namespace, while each field below passes only its namespace and element
                // name to ValueWriter.
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // The fields go out in exactly this sequence, and that sequence becomes the order of
            // child elements in the output. Swapping two of these calls swaps the two elements in
            // the XML.
            ValueWriter.Write(writer, value.Guid, "Guid", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.PrimarySmtpAddress, "PrimarySmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.IsExternalMailbox, "IsExternalMailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ExternalEmailAddress, "ExternalEmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.IsMembershipGroup, "IsMembershipGroup", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ReferenceId, "ReferenceId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Closes the element opened at the top, and only when one was opened, so nesting stays
            // balanced for callers that use a null name.
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a SearchMailboxes response message in two parts: the content shared by all response
    /// messages first, then the optional SearchMailboxesResult element in the messages namespace.
    /// </summary>
    internal class SearchMailboxesResponseSerializer : XmlObjectWriter<SearchMailboxesResponseMessage>
    {
        /// <summary>
        /// Writer for the shared response-message content. It is set once in the constructor and
        /// reused by every Write call on this instance.
        /// </summary>
        private ResponseMessageXmlWriter baseSerializer;
        
        /// <summary>
        /// Holds the most recent result writer fetched inside Write. It is refreshed from the cache
        /// on each call that has a result, not prepared in the constructor.
        /// </summary>
        private SearchMailboxesResultSerializer resultSerializer;
        
        public SearchMailboxesResponseSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
            // Fetched with a null name and this writer's own namespace, once per instance, instead
            // of being looked up on every Write as the child writers are.
            baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        /// <summary>
        /// Uses the same find-or-create pattern as the other factory methods. On a cache miss the
        /// constructor runs, and it fetches the base response writer before the new instance is
        /// registered with XmlWriterCache.Add.
        /// </summary>
        public static SearchMailboxesResponseSerializer GetInstance(string name, string serializerNamespace)
        {
            SearchMailboxesResponseSerializer ret;
            ret = XmlWriterCache.Find<SearchMailboxesResponseSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new SearchMailboxesResponseSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// value must be non-null. It is handed both to the base writer and to the result branch
        /// below, so the shared fields and the result end up inside the same enclosing element.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, SearchMailboxesResponseMessage value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Runs before the result element, so the shared response content always comes first
            // inside the open element. Moving this call after the result would reverse their order
            // in the output.
            baseSerializer.Write(writer, value);
            // A null result writes nothing further, and no empty placeholder element appears for
            // it.
            if ((value.SearchMailboxesResult != null))
            {
                // The result element is named in the messages namespace, while the writers it
                // calls for its own children use the types namespace.
                resultSerializer = SearchMailboxesResultSerializer.GetInstance("SearchMailboxesResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
                resultSerializer.Write(writer, value.SearchMailboxesResult);
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one SearchMailboxesResult: an optional SearchQueries list, then five scalar summary
    /// fields, then up to five more optional lists. Each list is wrapped in its own element with
    /// the prefix t.
    /// </summary>
    internal class SearchMailboxesResultSerializer : XmlObjectWriter<SearchMailboxesResult>
    {
        /// <summary>
        /// This field and the five below each hold the last child writer taken from the cache
        /// inside Write. Nothing reads them outside the loop that assigns them.
        /// </summary>
        private MailboxQuerySerializer mailboxQuerySerializer;
        
        private KeywordStatSerializer keywordStatSerializer;
        
        private SearchPreviewItemSerializer previewItemSerializer;
        
        private FailedMailboxWriter failedMailboxSerializer;
        
        private RefinerSerializer refinerSerializer;
        
        private MailboxStatSerializer mailboxStatSerializer;
        
        public SearchMailboxesResultSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static SearchMailboxesResultSerializer GetInstance(string name, string serializerNamespace)
        {
            SearchMailboxesResultSerializer ret;
            ret = XmlWriterCache.Find<SearchMailboxesResultSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new SearchMailboxesResultSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// Every list follows the same shape. A null array skips the wrapper entirely, while a
        /// non-null array opens the wrapper, writes each element through its cached child writer,
        /// and closes the wrapper.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, SearchMailboxesResult value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // An empty array still produces an empty SearchQueries element, because the wrapper
            // opens before a loop that runs zero times. Only null suppresses the wrapper.
            if ((value.SearchQueries != null))
            {
                // Wrapper elements pass the prefix t explicitly instead of looking it up through
                // XmlNamespacePrefixes as the enclosing element does.
                writer.WriteStartElement("t", "SearchQueries", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.SearchQueries.Length); i++)
                {
                    // The cache lookup repeats on every iteration and, for this fixed name and
                    // namespace, keeps finding the same instance. Each array element must be
                    // non-null, because the child writer reads its members directly.
                    mailboxQuerySerializer = MailboxQuerySerializer.GetInstance("MailboxQuery", "http://schemas.microsoft.com/exchange/services/2006/types");
                    mailboxQuerySerializer.Write(writer, value.SearchQueries[i]);
                }
                // Closes SearchQueries before the scalar fields are written, so those fields
                // become siblings of the list, not children of it.
                writer.WriteEndElement();
            }
            // These five scalars are written without any condition, after the query list and
            // before the other lists, whether or not any list is present.
            ValueWriter.Write(writer, value.ResultType, "ResultType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ItemCount, "ItemCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.PageItemCount, "PageItemCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.PageItemSize, "PageItemSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // KeywordStats follows the same null-versus-empty rule. Each entry is written under
            // the element name KeywordStat.
            if ((value.KeywordStats != null))
            {
                writer.WriteStartElement("t", "KeywordStats", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.KeywordStats.Length); i++)
                {
                    keywordStatSerializer = KeywordStatSerializer.GetInstance("KeywordStat", "http://schemas.microsoft.com/exchange/services/2006/types");
                    keywordStatSerializer.Write(writer, value.KeywordStats[i]);
                }
                writer.WriteEndElement();
            }
            // Preview items go inside an Items wrapper. Each item is handed to
            // SearchPreviewItemSerializer, which writes a SearchPreviewItem element for it.
            if ((value.Items != null))
            {
                writer.WriteStartElement("t", "Items", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.Items.Length); i++)
                {
                    previewItemSerializer = SearchPreviewItemSerializer.GetInstance("SearchPreviewItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    previewItemSerializer.Write(writer, value.Items[i]);
                }
                writer.WriteEndElement();
            }
            // Failed mailboxes come from FailedMailboxWriter through GetWriter rather than
            // GetInstance. GetSearchableMailboxesResponseSerializer asks for it with the same name
            // and namespace.
            if ((value.FailedMailboxes != null))
            {
                writer.WriteStartElement("t", "FailedMailboxes", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.FailedMailboxes.Length); i++)
                {
                    failedMailboxSerializer = FailedMailboxWriter.GetWriter("FailedMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                    failedMailboxSerializer.Write(writer, value.FailedMailboxes[i]);
                }
                writer.WriteEndElement();
            }
            // Refiners come after failed mailboxes. Changing the order of these blocks changes the
            // order of the list elements in the output.
            if ((value.Refiners != null))
            {
                writer.WriteStartElement("t", "Refiners", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.Refiners.Length); i++)
                {
                    refinerSerializer = RefinerSerializer.GetInstance("Refiner", "http://schemas.microsoft.com/exchange/services/2006/types");
                    refinerSerializer.Write(writer, value.Refiners[i]);
                }
                writer.WriteEndElement();
            }
            // MailboxStats is the last list written inside the result element.
            if ((value.MailboxStats != null))
            {
                writer.WriteStartElement("t", "MailboxStats", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.MailboxStats.Length); i++)
                {
                    mailboxStatSerializer = MailboxStatSerializer.GetInstance("MailboxStat", "http://schemas.microsoft.com/exchange/services/2006/types");
                    mailboxStatSerializer.Write(writer, value.MailboxStats[i]);
                }
                writer.WriteEndElement();
            }
            // Each list wrapper above was already closed inside its own block, so this only closes
            // the enclosing element, and only if one was opened.
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one MailboxQuery: the Query text first, then an optional MailboxSearchScopes list
    /// holding one MailboxSearchScope element per scope.
    /// </summary>
    internal class MailboxQuerySerializer : XmlObjectWriter<MailboxQuery>
    {
        /// <summary>
        /// Holds the last scope writer fetched in the loop. It is reassigned on every iteration.
        /// </summary>
        private MailboxSearchScopeSerializer searchScopeSerializer;
        
        public MailboxQuerySerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// Called once per query from the SearchMailboxesResult writer's loop. After the first call
        /// the lookup keeps finding the same instance for that name and namespace.
        /// </summary>
        public static MailboxQuerySerializer GetInstance(string name, string serializerNamespace)
        {
            MailboxQuerySerializer ret;
            ret = XmlWriterCache.Find<MailboxQuerySerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new MailboxQuerySerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, MailboxQuery value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Query is written before the scope list, whatever the list holds.
            ValueWriter.Write(writer, value.Query, "Query", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null scope array leaves out the MailboxSearchScopes wrapper. An empty array writes
            // the wrapper with no children.
            if ((value.MailboxSearchScopes != null))
            {
                writer.WriteStartElement("t", "MailboxSearchScopes", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.MailboxSearchScopes.Length); i++)
                {
                    // Each scope must be non-null, because MailboxSearchScopeSerializer reads
                    // Mailbox and SearchScope from it without a check.
                    searchScopeSerializer = MailboxSearchScopeSerializer.GetInstance("MailboxSearchScope", "http://schemas.microsoft.com/exchange/services/2006/types");
                    searchScopeSerializer.Write(writer, value.MailboxSearchScopes[i]);
                }
                writer.WriteEndElement();
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one MailboxSearchScope: the Mailbox and SearchScope values, then an optional
    /// ExtendedAttributes list with one item per attribute, each written by
    /// ExtendedAttributeSerializer.
    /// </summary>
    internal class MailboxSearchScopeSerializer : XmlObjectWriter<MailboxSearchScope>
    {
        /// <summary>
        /// Holds the last attribute writer fetched in the loop below.
        /// </summary>
        private ExtendedAttributeSerializer extendedAttributeSerializer;
        
        public MailboxSearchScopeSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static MailboxSearchScopeSerializer GetInstance(string name, string serializerNamespace)
        {
            MailboxSearchScopeSerializer ret;
            ret = XmlWriterCache.Find<MailboxSearchScopeSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new MailboxSearchScopeSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, MailboxSearchScope value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Mailbox and SearchScope are written without any condition, before any extended
            // attributes.
            ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.SearchScope, "SearchScope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The ExtendedAttributes list follows the same rule as the others: null skips the
            // wrapper, and empty writes it with no children.
            if ((value.ExtendedAttributes != null))
            {
                writer.WriteStartElement("t", "ExtendedAttributes", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.ExtendedAttributes.Length); i++)
                {
                    // Each attribute is written under the element name ExtendedAttribute in the
                    // types namespace.
                    extendedAttributeSerializer = ExtendedAttributeSerializer.GetInstance("ExtendedAttribute", "http://schemas.microsoft.com/exchange/services/2006/types");
                    extendedAttributeSerializer.Write(writer, value.ExtendedAttributes[i]);
                }
                writer.WriteEndElement();
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a name/value pair as two child elements, Name then Value. It has no child writers of
    /// its own.
    /// </summary>
    internal class ExtendedAttributeSerializer : XmlObjectWriter<ExtendedAttribute>
    {
        public ExtendedAttributeSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// The cache key for the call made by the scope writer is the types namespace followed by
        /// "/ExtendedAttribute".
        /// </summary>
        public static ExtendedAttributeSerializer GetInstance(string name, string serializerNamespace)
        {
            ExtendedAttributeSerializer ret;
            ret = XmlWriterCache.Find<ExtendedAttributeSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new ExtendedAttributeSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// value must be non-null, because both properties are read directly.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, ExtendedAttribute value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a keyword statistic as Keyword, ItemHits and Size. The same class is also fetched
    /// under the name KeywordStatisticsSearchResult, which gives a second cache entry with the same
    /// fields inside a differently named element.
    /// </summary>
    internal class KeywordStatSerializer : XmlObjectWriter<KeywordStat>
    {
        public KeywordStatSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// Two different names reach this method, KeywordStat and KeywordStatisticsSearchResult.
        /// They produce two separate keys, so each caller gets a writer carrying its own element
        /// name.
        /// </summary>
        public static KeywordStatSerializer GetInstance(string name, string serializerNamespace)
        {
            KeywordStatSerializer ret;
            ret = XmlWriterCache.Find<KeywordStatSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new KeywordStatSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// The three fields go out in the order Keyword, ItemHits, Size, and none of them has a
        /// presence flag.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, KeywordStat value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            ValueWriter.Write(writer, value.Keyword, "Keyword", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ItemHits, "ItemHits", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one search preview item in this order: identity and mailbox references, then
    /// descriptive strings, recipient lists, optional times, size and flags, and finally the
    /// extended properties.
    /// </summary>
    internal class SearchPreviewItemSerializer : XmlObjectWriter<SearchPreviewItem>
    {
        /// <summary>
        /// Used for both the Id and ParentId elements. Each use fetches a writer under its own
        /// name, so afterwards the field holds whichever writer was fetched last.
        /// </summary>
        private ItemIdXmlWriter itemIdSerializer;
        
        /// <summary>
        /// Holds the writer for the nested Mailbox element when the item has one.
        /// </summary>
        private PreviewItemMailboxSerializer mailboxSerializer;
        
        /// <summary>
        /// Holds the writer for the ExtendedProperties element when the item has any.
        /// </summary>
        private NonEmptyArrayOfExtendedPropertyWriter extendedPropertiesSerializer;
        
        public SearchPreviewItemSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static SearchPreviewItemSerializer GetInstance(string name, string serializerNamespace)
        {
            SearchPreviewItemSerializer ret;
            ret = XmlWriterCache.Find<SearchPreviewItemSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new SearchPreviewItemSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SearchPreviewItem value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Id, Mailbox and ParentId are object references, so null checks decide whether they
            // appear. The value-type fields further down rely on Specified flags instead.
            if ((value.Id != null))
            {
                // Fetched under the name Id. The ParentId branch below asks for the same writer
                // type under a different name, which gives it a separate cache key.
                itemIdSerializer = ItemIdXmlWriter.GetWriter("Id", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdSerializer.Write(writer, value.Id);
            }
            if ((value.Mailbox != null))
            {
                mailboxSerializer = PreviewItemMailboxSerializer.GetInstance("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                mailboxSerializer.Write(writer, value.Mailbox);
            }
            // ParentId comes after Mailbox. Since it is written by the same writer type as Id,
            // only the element name tells the two apart in the output.
            if ((value.ParentId != null))
            {
                itemIdSerializer = ItemIdXmlWriter.GetWriter("ParentId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdSerializer.Write(writer, value.ParentId);
            }
            // These five string-like fields are written without any check here. Any handling of
            // null values is left to ValueWriter.
            ValueWriter.Write(writer, value.ItemClass, "ItemClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.UniqueHash, "UniqueHash", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.SortValue, "SortValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.OwaLink, "OwaLink", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Sender, "Sender", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Recipient addresses become repeated SmtpAddress elements written straight through
            // ValueWriter, with no per-item writer. As with the other lists, an empty array gives
            // an empty wrapper and a null array gives none.
            if ((value.ToRecipients != null))
            {
                writer.WriteStartElement("t", "ToRecipients", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.ToRecipients.Length); i++)
                {
                    ValueWriter.Write(writer, value.ToRecipients[i], "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            // Cc and Bcc recipients repeat the To pattern under their own wrapper names, in the
            // order To, Cc, Bcc.
            if ((value.CcRecipients != null))
            {
                writer.WriteStartElement("t", "CcRecipients", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.CcRecipients.Length); i++)
                {
                    ValueWriter.Write(writer, value.CcRecipients[i], "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((value.BccRecipients != null))
            {
                writer.WriteStartElement("t", "BccRecipients", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.BccRecipients.Length); i++)
                {
                    ValueWriter.Write(writer, value.BccRecipients[i], "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            // When a Specified flag is false, the element is left out whatever the paired value
            // holds. For example, with CreatedTimeSpecified false no CreatedTime element appears,
            // even if CreatedTime holds a date.
            if (value.CreatedTimeSpecified)
            {
                ValueWriter.Write(writer, value.CreatedTime, "CreatedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.ReceivedTimeSpecified)
            {
                ValueWriter.Write(writer, value.ReceivedTime, "ReceivedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.SentTimeSpecified)
            {
                ValueWriter.Write(writer, value.SentTime, "SentTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Subject sits between the flagged time fields and the flagged size, and is written
            // with no flag check.
            ValueWriter.Write(writer, value.Subject, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.SizeSpecified)
            {
                ValueWriter.Write(writer, value.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Preview, like Subject, has no presence flag and is written every time.
            ValueWriter.Write(writer, value.Preview, "Preview", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.ImportanceSpecified)
            {
                ValueWriter.Write(writer, value.Importance, "Importance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.ReadSpecified)
            {
                ValueWriter.Write(writer, value.Read, "Read", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.HasAttachmentSpecified)
            {
                ValueWriter.Write(writer, value.HasAttachment, "HasAttachment", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // The whole ExtendedProperties array goes to one writer in a single call under the
            // name ExtendedProperties, instead of being wrapped and looped here like the recipient
            // lists.
            if ((value.ExtendedProperties != null))
            {
                extendedPropertiesSerializer = NonEmptyArrayOfExtendedPropertyWriter.GetWriter("ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
                extendedPropertiesSerializer.Write(writer, value.ExtendedProperties);
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the mailbox reference of a preview item as two child elements, MailboxId and
    /// PrimarySmtpAddress.
    /// </summary>
    internal class PreviewItemMailboxSerializer : XmlObjectWriter<PreviewItemMailbox>
    {
        public PreviewItemMailboxSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// Reached from SearchPreviewItemSerializer with the name Mailbox, so the element it writes
        /// is called Mailbox rather than carrying the class name.
        /// </summary>
        public static PreviewItemMailboxSerializer GetInstance(string name, string serializerNamespace)
        {
            PreviewItemMailboxSerializer ret;
            ret = XmlWriterCache.Find<PreviewItemMailboxSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new PreviewItemMailboxSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, PreviewItemMailbox value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            ValueWriter.Write(writer, value.MailboxId, "MailboxId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.PrimarySmtpAddress, "PrimarySmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one refiner as Name, Value, Count and Token, in that order, with no presence flags.
    /// </summary>
    internal class RefinerSerializer : XmlObjectWriter<Refiner>
    {
        public RefinerSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// The name passed by the result writer is Refiner, so each refiner becomes a Refiner
        /// element inside the Refiners wrapper.
        /// </summary>
        public static RefinerSerializer GetInstance(string name, string serializerNamespace)
        {
            RefinerSerializer ret;
            ret = XmlWriterCache.Find<RefinerSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new RefinerSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, Refiner value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Count, "Count", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Token, "Token", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes per-mailbox search statistics as MailboxId, DisplayName, ItemCount and Size.
    /// </summary>
    internal class MailboxStatSerializer : XmlObjectWriter<MailboxStat>
    {
        public MailboxStatSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static MailboxStatSerializer GetInstance(string name, string serializerNamespace)
        {
            MailboxStatSerializer ret;
            ret = XmlWriterCache.Find<MailboxStatSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new MailboxStatSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// value must be non-null. All four fields are written without any condition.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, MailboxStat value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            ValueWriter.Write(writer, value.MailboxId, "MailboxId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ItemCount, "ItemCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a GetSearchableMailboxes response: the shared response content, then the optional
    /// SearchableMailboxes and FailedMailboxes lists.
    /// </summary>
    internal class GetSearchableMailboxesResponseSerializer : XmlObjectWriter<GetSearchableMailboxesResponse>
    {
        /// <summary>
        /// Shared response-content writer, fetched once in the constructor with a null name.
        /// </summary>
        private ResponseMessageXmlWriter baseSerializer;
        
        private SearchableMailboxXmlWriter searchableMailboxSerializer;
        
        private FailedMailboxWriter failedMailboxSerializer;
        
        public GetSearchableMailboxesResponseSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
            // Fetched with this writer's own namespace, so the shared content is written in the
            // same namespace the response itself uses.
            baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static GetSearchableMailboxesResponseSerializer GetInstance(string name, string serializerNamespace)
        {
            GetSearchableMailboxesResponseSerializer ret;
            ret = XmlWriterCache.Find<GetSearchableMailboxesResponseSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new GetSearchableMailboxesResponseSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, GetSearchableMailboxesResponse value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Writes the shared content first, so both lists follow it inside the open element.
            baseSerializer.Write(writer, value);
            if ((value.SearchableMailboxes != null))
            {
                // Here the list wrappers are in the messages namespace with the prefix m, while
                // each item inside them is written in the types namespace.
                writer.WriteStartElement("m", "SearchableMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.SearchableMailboxes.Length); i++)
                {
                    // Each array element must be non-null, because SearchableMailboxXmlWriter
                    // reads all seven of its fields directly.
                    searchableMailboxSerializer = SearchableMailboxXmlWriter.GetWriter("SearchableMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                    searchableMailboxSerializer.Write(writer, value.SearchableMailboxes[i]);
                }
                writer.WriteEndElement();
            }
            if ((value.FailedMailboxes != null))
            {
                // This FailedMailboxes wrapper differs from the one in SearchMailboxesResult only
                // in namespace and prefix. Its items use the same writer name and namespace as
                // that one.
                writer.WriteStartElement("m", "FailedMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.FailedMailboxes.Length); i++)
                {
                    failedMailboxSerializer = FailedMailboxWriter.GetWriter("FailedMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                    failedMailboxSerializer.Write(writer, value.FailedMailboxes[i]);
                }
                writer.WriteEndElement();
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a MailboxStatisticsSearch response: the shared response content, then an optional
    /// MailboxStatisticsSearchResult element.
    /// </summary>
    internal class MailboxStatisticsSearchResponseSerializer : XmlObjectWriter<MailboxStatisticsSearchResponse>
    {
        private ResponseMessageXmlWriter baseSerializer;
        
        private MailboxStatisticsSearchResultSerializer searchResultSerializer;
        
        public MailboxStatisticsSearchResponseSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
            // Same base-writer setup as the other response writers: a null name and this writer's
            // namespace, resolved once per instance.
            baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static MailboxStatisticsSearchResponseSerializer GetInstance(string name, string serializerNamespace)
        {
            MailboxStatisticsSearchResponseSerializer ret;
            ret = XmlWriterCache.Find<MailboxStatisticsSearchResponseSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new MailboxStatisticsSearchResponseSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, MailboxStatisticsSearchResponse value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            baseSerializer.Write(writer, value);
            // A null result leaves the response holding only the shared content.
            if ((value.MailboxStatisticsSearchResult != null))
            {
                // The result element is named in the messages namespace. Its children, written by
                // the result writer, use the types namespace.
                searchResultSerializer = MailboxStatisticsSearchResultSerializer.GetInstance("MailboxStatisticsSearchResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
                searchResultSerializer.Write(writer, value.MailboxStatisticsSearchResult);
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an optional UserMailbox followed by an optional keyword statistics entry. Each is
    /// written by its own cached writer and only when the reference is non-null.
    /// </summary>
    internal class MailboxStatisticsSearchResultSerializer : XmlObjectWriter<MailboxStatisticsSearchResult>
    {
        /// <summary>
        /// Holds the writer for the UserMailbox element, whose fields are written as attributes
        /// rather than child elements.
        /// </summary>
        private UserMailboxSerializer userMailboxSerializer;
        
        private KeywordStatSerializer keywordStatSerializer;
        
        public MailboxStatisticsSearchResultSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static MailboxStatisticsSearchResultSerializer GetInstance(string name, string serializerNamespace)
        {
            MailboxStatisticsSearchResultSerializer ret;
            ret = XmlWriterCache.Find<MailboxStatisticsSearchResultSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new MailboxStatisticsSearchResultSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, MailboxStatisticsSearchResult value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // A null UserMailbox leaves out that element, and the keyword entry, if any, is still
            // written.
            if ((value.UserMailbox != null))
            {
                userMailboxSerializer = UserMailboxSerializer.GetInstance("UserMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                userMailboxSerializer.Write(writer, value.UserMailbox);
            }
            if ((value.KeywordStatisticsSearchResult != null))
            {
                // Reuses the KeywordStat writer class under the name
                // KeywordStatisticsSearchResult. The element therefore takes that name while its
                // Keyword, ItemHits and Size children stay the same.
                keywordStatSerializer = KeywordStatSerializer.GetInstance("KeywordStatisticsSearchResult", "http://schemas.microsoft.com/exchange/services/2006/types");
                keywordStatSerializer.Write(writer, value.KeywordStatisticsSearchResult);
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes Id and IsArchive. Unlike the other writers in this file, both are passed XmlValueKind.Attribute
    /// instead of XmlValueKind.Element.
    /// </summary>
    internal class UserMailboxSerializer : XmlObjectWriter<UserMailbox>
    {
        public UserMailboxSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        /// <summary>
        /// Reached with the name UserMailbox from the statistics result writer, so the attributes
        /// land on a UserMailbox element.
        /// </summary>
        public static UserMailboxSerializer GetInstance(string name, string serializerNamespace)
        {
            UserMailboxSerializer ret;
            ret = XmlWriterCache.Find<UserMailboxSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new UserMailboxSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, UserMailbox value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Attributes attach to the element currently open on the XmlWriter, so they have to
            // follow WriteStartElement directly. With a null ElementName they would attach to
            // whatever element the caller has open.
            ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an UpdateInboxRules response: the shared response content, then an optional
    /// RuleOperationErrors list in the messages namespace.
    /// </summary>
    internal class UpdateInboxRulesResponseSerializer : XmlObjectWriter<UpdateInboxRulesResponse>
    {
        private ResponseMessageXmlWriter baseSerializer;
        
        private RuleOperationErrorSerializer ruleOperationErrorSerializer;
        
        public UpdateInboxRulesResponseSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
            // Resolved once per instance, so every Write on this writer reuses the same base
            // writer.
            baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static UpdateInboxRulesResponseSerializer GetInstance(string name, string serializerNamespace)
        {
            UpdateInboxRulesResponseSerializer ret;
            ret = XmlWriterCache.Find<UpdateInboxRulesResponseSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new UpdateInboxRulesResponseSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, UpdateInboxRulesResponse value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // The shared content comes before the error list, the same ordering used by every
            // response writer in this file.
            baseSerializer.Write(writer, value);
            if ((value.RuleOperationErrors != null))
            {
                // The wrapper is in the messages namespace, while each RuleOperationError inside
                // it is written in the types namespace.
                writer.WriteStartElement("m", "RuleOperationErrors", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.RuleOperationErrors.Length); i++)
                {
                    // Each entry must be non-null, because RuleOperationErrorSerializer reads
                    // OperationIndex and ValidationErrors from it directly.
                    ruleOperationErrorSerializer = RuleOperationErrorSerializer.GetInstance("RuleOperationError", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ruleOperationErrorSerializer.Write(writer, value.RuleOperationErrors[i]);
                }
                writer.WriteEndElement();
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one rule-operation error: its OperationIndex, then an optional ValidationErrors list
    /// written by RuleValidationErrorSerializer.
    /// </summary>
    internal class RuleOperationErrorSerializer : XmlObjectWriter<RuleOperationError>
    {
        private RuleValidationErrorSerializer errorSerializer;
        
        public RuleOperationErrorSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static RuleOperationErrorSerializer GetInstance(string name, string serializerNamespace)
        {
            RuleOperationErrorSerializer ret;
            ret = XmlWriterCache.Find<RuleOperationErrorSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new RuleOperationErrorSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, RuleOperationError value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // OperationIndex is written before the validation errors and without any flag, so a
            // zero index is written just like any other value.
            ValueWriter.Write(writer, value.OperationIndex, "OperationIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null ValidationErrors array leaves out the wrapper, and an empty one writes an
            // empty ValidationErrors element.
            if ((value.ValidationErrors != null))
            {
                writer.WriteStartElement("t", "ValidationErrors", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < value.ValidationErrors.Length); i++)
                {
                    // Each validation error is wrapped in an element named Error, not
                    // RuleValidationError. Changing this name changes both the element name and
                    // the cache key the writer is stored under.
                    errorSerializer = RuleValidationErrorSerializer.GetInstance("Error", "http://schemas.microsoft.com/exchange/services/2006/types");
                    errorSerializer.Write(writer, value.ValidationErrors[i]);
                }
                writer.WriteEndElement();
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one rule validation error as FieldURI, ErrorCode, ErrorMessage and FieldValue, in
    /// that order, with no presence checks.
    /// </summary>
    internal class RuleValidationErrorSerializer : XmlObjectWriter<RuleValidationError>
    {
        public RuleValidationErrorSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static RuleValidationErrorSerializer GetInstance(string name, string serializerNamespace)
        {
            RuleValidationErrorSerializer ret;
            ret = XmlWriterCache.Find<RuleValidationErrorSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new RuleValidationErrorSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        /// <summary>
        /// value must be non-null. The enclosing element is named Error when reached from
        /// RuleOperationErrorSerializer.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, RuleValidationError value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            ValueWriter.Write(writer, value.FieldURI, "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ErrorCode, "ErrorCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ErrorMessage, "ErrorMessage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.FieldValue, "FieldValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a GetInboxRules response: the shared response content, an optional
    /// OutlookRuleBlobExists flag, then an optional InboxRules list.
    /// </summary>
    internal class GetInboxRulesResponseSerializer : XmlObjectWriter<GetInboxRulesResponse>
    {
        private ResponseMessageXmlWriter baseSerializer;
        
        private RuleSerializer ruleSerializer;
        
        public GetInboxRulesResponseSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
            // Resolved once per instance, using the same null-name pattern as the other response
            // writers.
            baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static GetInboxRulesResponseSerializer GetInstance(string name, string serializerNamespace)
        {
            GetInboxRulesResponseSerializer ret;
            ret = XmlWriterCache.Find<GetInboxRulesResponseSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new GetInboxRulesResponseSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, GetInboxRulesResponse value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            baseSerializer.Write(writer, value);
            // OutlookRuleBlobExists goes out in the messages namespace, unlike the fields of each
            // Rule, and only when its Specified flag is set. It always comes before the rules
            // list.
            if (value.OutlookRuleBlobExistsSpecified)
            {
                ValueWriter.Write(writer, value.OutlookRuleBlobExists, "OutlookRuleBlobExists", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            // A null InboxRules array leaves out the wrapper. An empty array still writes an empty
            // InboxRules element.
            if ((value.InboxRules != null))
            {
                writer.WriteStartElement("m", "InboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.InboxRules.Length); i++)
                {
                    // Each rule is written as a Rule element in the types namespace and must be
                    // non-null.
                    ruleSerializer = RuleSerializer.GetInstance("Rule", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ruleSerializer.Write(writer, value.InboxRules[i]);
                }
                writer.WriteEndElement();
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one inbox rule: identity and state fields, two optional flags, then the optional
    /// Conditions, Exceptions and Actions blocks.
    /// </summary>
    internal class RuleSerializer : XmlObjectWriter<Rule>
    {
        /// <summary>
        /// Used for both Conditions and Exceptions. Each use fetches a writer under its own name,
        /// so the field ends up holding the one fetched last.
        /// </summary>
        private RulePredicatesWriter predicatesSerializer;
        
        /// <summary>
        /// Holds the writer for the Actions block when the rule has one.
        /// </summary>
        private RuleActionsWriter actionsSerializer;
        
        public RuleSerializer(string name, string xmlNamespace) : 
                base(name, xmlNamespace)
        {
        }
        
        public static RuleSerializer GetInstance(string name, string serializerNamespace)
        {
            RuleSerializer ret;
            ret = XmlWriterCache.Find<RuleSerializer>((serializerNamespace + ("/" + name)));
            if ((ret == null))
            {
                ret = new RuleSerializer(name, serializerNamespace);
                XmlWriterCache.Add(ret);
            }
            return ret;
        }
        
        public override void Write(System.Xml.XmlWriter writer, Rule value)
        {
            if ((base.ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // RuleId, DisplayName, Priority and IsEnabled are always written. IsNotSupported and
            // IsInError appear only when their Specified flags are true.
            ValueWriter.Write(writer, value.RuleId, "RuleId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Priority, "Priority", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.IsEnabled, "IsEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.IsNotSupportedSpecified)
            {
                ValueWriter.Write(writer, value.IsNotSupported, "IsNotSupported", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsInErrorSpecified)
            {
                ValueWriter.Write(writer, value.IsInError, "IsInError", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Conditions, Exceptions and Actions are each skipped when null, and they keep this
            // order in the output when present.
            if ((value.Conditions != null))
            {
                // One writer type serves both Conditions and Exceptions. It is fetched under a
                // different name for each, so each block gets its own element name and cache key.
                predicatesSerializer = RulePredicatesWriter.GetWriter("Conditions", "http://schemas.microsoft.com/exchange/services/2006/types");
                predicatesSerializer.Write(writer, value.Conditions);
            }
            if ((value.Exceptions != null))
            {
                predicatesSerializer = RulePredicatesWriter.GetWriter("Exceptions", "http://schemas.microsoft.com/exchange/services/2006/types");
                predicatesSerializer.Write(writer, value.Exceptions);
            }
            if ((value.Actions != null))
            {
                // Actions comes last inside the Rule element and uses RuleActionsWriter under the
                // name Actions.
                actionsSerializer = RuleActionsWriter.GetWriter("Actions", "http://schemas.microsoft.com/exchange/services/2006/types");
                actionsSerializer.Write(writer, value.Actions);
            }
            if ((base.ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
}
