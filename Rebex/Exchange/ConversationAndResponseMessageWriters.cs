/*
 * Serializes response and conversation objects to XML through a family of writer classes, each
 * bound to one element name and namespace. Every writer is obtained through its static GetWriter,
 * which looks it up in XmlWriterCache under the key namespace + "/" + name and builds and adds a
 * new one on a miss. Each Write opens the writer's own element only when ElementName is non-null,
 * writes the object's children in a fixed order, then closes that element. Response writers first
 * call a base writer obtained with a null element name, then write their own children after its
 * output. Polymorphic arrays go to per-type writers chosen by exact runtime type.
 */
using System;
using System.Xml;
namespace Rebex.Exchange
{
    /// <summary>
    /// Writes an ArrayOfRealItems as an optional wrapper element whose children are the items. Each
    /// item is written by the writer for its exact runtime type, always under an element name in
    /// the types namespace.
    /// </summary>
    internal class ArrayOfRealItemsWriter : XmlObjectWriter<ArrayOfRealItems>
    {
        /// <summary>
        /// These fields only hold per-type item writers. Each is reassigned from the cache every
        /// time a matching item is written, and is used straight away, so Write does not depend on
        /// any value they carried from an earlier call.
        /// </summary>
        MessageXmlWriter messageWriter;
        DistributionListXmlWriter distributionListWriter;
        MeetingRequestXmlWriter meetingRequestWriter;
        MeetingMessageXmlWriter meetingMessageWriter;
        CalendarItemXmlWriter calendarItemWriter;
        MeetingCancellationXmlWriter meetingCancellationWriter;
        PostItemXmlWriter postItemWriter;
        TaskXmlWriter taskWriter;
        ContactXmlWriter contactWriter;
        ItemXmlWriter itemWriter;
        MeetingResponseXmlWriter meetingResponseWriter;
        /// <summary>
        /// Only stores the element name and namespace through the base constructor. No child
        /// writers are fetched here; Write looks them up as it needs them.
        /// </summary>
        public ArrayOfRealItemsWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
        }
        /// <summary>
        /// Returns the writer for this name and namespace, looked up under the key namespace + "/"
        /// + name. For example, GetWriter("Items", ns) searches for ns + "/Items". A null name
        /// becomes an empty string under C# concatenation, so the key is ns + "/". On a miss, a new
        /// writer is built, passed to XmlWriterCache.Add and returned.
        /// </summary>
        public static ArrayOfRealItemsWriter GetWriter(String elementName, String elementNamespace)
        {
            ArrayOfRealItemsWriter w;
            w = XmlWriterCache.Find<ArrayOfRealItemsWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new ArrayOfRealItemsWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        /// <summary>
        /// Writes the optional wrapper, then each item in array order. A null Items array gives an
        /// empty wrapper, or no output at all when ElementName is null. A null entry inside the
        /// array throws NullReferenceException at the GetType call.
        /// </summary>
        public override void Write(XmlWriter writer, ArrayOfRealItems obj)
        {
            // With a null ElementName the items go straight into whatever element is currently
            // open. This check and the matching one after the loop must stay paired, or the start
            // and end tags stop balancing.
            if ((ElementName != null))
            {
                // The start tag's prefix comes from XmlNamespacePrefixes for this writer's
                // namespace, whereas the list wrappers elsewhere in this file hard-code the prefix
                // m or t.
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((obj.Items != null))
            {
                for (int i = 0; (i < obj.Items.Length); i = (i + 1))
                {
                    // Dispatch tests exact type equality, not assignability. An item whose type
                    // derives from one of the listed types, or is not listed at all, is skipped
                    // and writes nothing. The tests are separate ifs, but GetType returns a single
                    // type, so at most one branch runs for each item.
                    if ((obj.Items[i].GetType() == typeof(Message)))
                    {
                        this.messageWriter = MessageXmlWriter.GetWriter("Message", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.messageWriter.Write(writer, ((Message)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(DistributionList)))
                    {
                        this.distributionListWriter = DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.distributionListWriter.Write(writer, ((DistributionList)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(MeetingRequest)))
                    {
                        this.meetingRequestWriter = MeetingRequestXmlWriter.GetWriter("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.meetingRequestWriter.Write(writer, ((MeetingRequest)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(MeetingMessage)))
                    {
                        this.meetingMessageWriter = MeetingMessageXmlWriter.GetWriter("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.meetingMessageWriter.Write(writer, ((MeetingMessage)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(CalendarItem)))
                    {
                        // CalendarItem is the only type in this loop fetched through
                        // GetObjectXmlWriter instead of GetWriter. It still uses the element name
                        // CalendarItem in the types namespace.
                        this.calendarItemWriter = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.calendarItemWriter.Write(writer, ((CalendarItem)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(MeetingCancellation)))
                    {
                        this.meetingCancellationWriter = MeetingCancellationXmlWriter.GetWriter("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.meetingCancellationWriter.Write(writer, ((MeetingCancellation)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(PostItem)))
                    {
                        this.postItemWriter = PostItemXmlWriter.GetWriter("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.postItemWriter.Write(writer, ((PostItem)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(TaskItem)))
                    {
                        // The runtime type tested is TaskItem, but the element is written under
                        // the name Task.
                        this.taskWriter = TaskXmlWriter.GetWriter("Task", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.taskWriter.Write(writer, ((TaskItem)(obj.Items[i])));
                    }
                    if ((obj.Items[i].GetType() == typeof(Contact)))
                    {
                        this.contactWriter = ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.contactWriter.Write(writer, ((Contact)(obj.Items[i])));
                    }
                    // Only entries whose runtime type is exactly Item reach this branch. They are
                    // passed without a cast, because the array's element type is already accepted
                    // by the item writer's Write.
                    if ((obj.Items[i].GetType() == typeof(Item)))
                    {
                        this.itemWriter = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemWriter.Write(writer, obj.Items[i]);
                    }
                    if ((obj.Items[i].GetType() == typeof(MeetingResponse)))
                    {
                        this.meetingResponseWriter = MeetingResponseXmlWriter.GetWriter("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.meetingResponseWriter.Write(writer, ((MeetingResponse)(obj.Items[i])));
                    }
                }
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a highlight term as a Scope child followed by a Value child, both in the types
    /// namespace. They are wrapped in this writer's own element when it has a name.
    /// </summary>
    internal class HighlightTermWriter : XmlObjectWriter<HighlightTerm>
    {
        public HighlightTermWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
        }
        public static HighlightTermWriter GetWriter(String elementName, String elementNamespace)
        {
            HighlightTermWriter w;
            w = XmlWriterCache.Find<HighlightTermWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new HighlightTermWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, HighlightTerm obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Scope and Value have no Specified flag, so both are handed to ValueWriter on every
            // call, and both are written as elements rather than attributes.
            ValueWriter.Write(writer, obj.Scope, "Scope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes an HGY object in three parts: the shared response fields through an unnamed
    /// ResponseMessageXmlWriter, then an optional Groups list, then a PhotoUrl element in the
    /// messages namespace.
    /// </summary>
    internal class LRW : XmlObjectWriter<HGY>
    {
        ResponseMessageXmlWriter baseWriter;
        FederatedDirectoryGroupWriter groupWriter;
        public LRW(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            // The base writer is fetched once, here, with a null name and this writer's namespace.
            // Because LRW instances are kept in the cache, every later Write on the same instance
            // reuses it.
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static LRW GetWriter(String elementName, String elementNamespace)
        {
            LRW w;
            w = XmlWriterCache.Find<LRW>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new LRW(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        /// <summary>
        /// The order is fixed: base response fields first, then Groups, then PhotoUrl. Moving these
        /// steps changes the order of child elements in the output.
        /// </summary>
        public override void Write(XmlWriter writer, HGY obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            if ((obj.Groups != null))
            {
                // The Groups wrapper uses the fixed prefix m in the messages namespace, while each
                // Group child goes to the types namespace. An empty array still produces an empty
                // Groups element; a null array omits it entirely.
                writer.WriteStartElement("m", "Groups", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < obj.Groups.Length); i = (i + 1))
                {
                    // The group writer is looked up in the cache on every iteration rather than
                    // once before the loop. Every lookup uses the same key, types namespace +
                    // "/Group".
                    this.groupWriter = FederatedDirectoryGroupWriter.GetWriter("Group", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.groupWriter.Write(writer, obj.Groups[i]);
                }
                writer.WriteEndElement();
            }
            // PhotoUrl is passed to ValueWriter whatever its value; any handling of null is left
            // to ValueWriter.
            ValueWriter.Write(writer, obj.PhotoUrl, "PhotoUrl", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a federated directory group as a flat sequence of child elements, all in the types
    /// namespace, inside this writer's optional element.
    /// </summary>
    internal class FederatedDirectoryGroupWriter : XmlObjectWriter<FederatedDirectoryGroup>
    {
        public FederatedDirectoryGroupWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
        }
        public static FederatedDirectoryGroupWriter GetWriter(String elementName, String elementNamespace)
        {
            FederatedDirectoryGroupWriter w;
            w = XmlWriterCache.Find<FederatedDirectoryGroupWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new FederatedDirectoryGroupWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        /// <summary>
        /// Text fields such as Alias, DisplayName and SmtpAddress go to ValueWriter on every call.
        /// GroupType, IsMember, IsPinned and JoinDate are written only when their paired Specified
        /// flag is true. For example, IsMember set to false with IsMemberSpecified false produces
        /// no IsMember element at all.
        /// </summary>
        public override void Write(XmlWriter writer, FederatedDirectoryGroup obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, obj.Alias, "Alias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.CalendarUrl, "CalendarUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.ExternalDirectoryObjectId, "ExternalDirectoryObjectId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Flagged and unflagged fields are interleaved in a fixed order. GroupType, when
            // present, sits between ExternalDirectoryObjectId and InboxUrl. Moving a block here
            // moves its element in the output.
            if (obj.GroupTypeSpecified)
            {
                ValueWriter.Write(writer, obj.GroupType, "GroupType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, obj.InboxUrl, "InboxUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (obj.IsMemberSpecified)
            {
                ValueWriter.Write(writer, obj.IsMember, "IsMember", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.IsPinnedSpecified)
            {
                ValueWriter.Write(writer, obj.IsPinned, "IsPinned", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // When JoinDateSpecified is false, LegacyDn follows IsPinned, or IsMember, or InboxUrl
            // directly, depending on which earlier flags were set.
            if (obj.JoinDateSpecified)
            {
                ValueWriter.Write(writer, obj.JoinDate, "JoinDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, obj.LegacyDn, "LegacyDn", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.PeopleUrl, "PeopleUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.PhotoUrl, "PhotoUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a persona lookup response: the shared response fields from the unnamed base writer,
    /// then at most one Persona element.
    /// </summary>
    internal class GetPersonaResponseWriter : XmlObjectWriter<GetPersonaResponse>
    {
        ResponseMessageXmlWriter baseWriter;
        PersonaXmlWriter personaWriter;
        public GetPersonaResponseWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            // The base writer is created with a null name, so the key it is looked up under is the
            // namespace followed by a bare slash.
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static GetPersonaResponseWriter GetWriter(String elementName, String elementNamespace)
        {
            GetPersonaResponseWriter w;
            w = XmlWriterCache.Find<GetPersonaResponseWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new GetPersonaResponseWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, GetPersonaResponse obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            // A null Persona leaves only the base fields. Here Persona is requested in the
            // messages namespace, while FindPeopleResponseWriter requests Persona children in the
            // types namespace. The two calls therefore use different cache keys.
            if ((obj.Persona != null))
            {
                this.personaWriter = PersonaXmlWriter.GetWriter("Persona", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.personaWriter.Write(writer, obj.Persona);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a people search response: base fields, an optional People list of Persona elements,
    /// then up to three paging counters, each gated by its own Specified flag.
    /// </summary>
    internal class FindPeopleResponseWriter : XmlObjectWriter<FindPeopleResponse>
    {
        ResponseMessageXmlWriter baseWriter;
        PersonaXmlWriter personaWriter;
        public FindPeopleResponseWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static FindPeopleResponseWriter GetWriter(String elementName, String elementNamespace)
        {
            FindPeopleResponseWriter w;
            w = XmlWriterCache.Find<FindPeopleResponseWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new FindPeopleResponseWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, FindPeopleResponse obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            if ((obj.People != null))
            {
                // People of length zero produces an empty People element, while a null People
                // produces none. The wrapper uses the prefix m; each Persona child is in the types
                // namespace.
                writer.WriteStartElement("m", "People", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < obj.People.Length); i = (i + 1))
                {
                    this.personaWriter = PersonaXmlWriter.GetWriter("Persona", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.personaWriter.Write(writer, obj.People[i]);
                }
                writer.WriteEndElement();
            }
            // The three counters are independent. If only FirstMatchingRowIndexSpecified is true,
            // the output after People holds just the FirstMatchingRowIndex element.
            if (obj.TotalNumberOfPeopleInViewSpecified)
            {
                ValueWriter.Write(writer, obj.TotalNumberOfPeopleInView, "TotalNumberOfPeopleInView", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if (obj.FirstMatchingRowIndexSpecified)
            {
                ValueWriter.Write(writer, obj.FirstMatchingRowIndex, "FirstMatchingRowIndex", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if (obj.FirstLoadedRowIndexSpecified)
            {
                ValueWriter.Write(writer, obj.FirstLoadedRowIndex, "FirstLoadedRowIndex", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a conversation search response: base fields, an optional Conversations list, an
    /// optional HighlightTerms list, then two flagged counters in the messages namespace.
    /// </summary>
    internal class FindConversationResponseWriter : XmlObjectWriter<FindConversationResponse>
    {
        ResponseMessageXmlWriter baseWriter;
        ConversationSummaryWriter conversationWriter;
        HighlightTermWriter termWriter;
        public FindConversationResponseWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static FindConversationResponseWriter GetWriter(String elementName, String elementNamespace)
        {
            FindConversationResponseWriter w;
            w = XmlWriterCache.Find<FindConversationResponseWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new FindConversationResponseWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, FindConversationResponse obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The base fields must come before the lists, since everything after this call is
            // appended behind them inside the same element.
            this.baseWriter.Write(writer, obj);
            // For example, two conversations and an empty HighlightTerms array produce a
            // Conversations element with two Conversation children, followed by an empty
            // HighlightTerms element.
            if ((obj.Conversations != null))
            {
                writer.WriteStartElement("m", "Conversations", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < obj.Conversations.Length); i = (i + 1))
                {
                    // Each Conversation child goes through ConversationSummaryWriter, which writes
                    // the full summary sequence defined further down.
                    this.conversationWriter = ConversationSummaryWriter.GetWriter("Conversation", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.conversationWriter.Write(writer, obj.Conversations[i]);
                }
                writer.WriteEndElement();
            }
            if (obj.HighlightTerms != null)
            {
                writer.WriteStartElement("m", "HighlightTerms", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < obj.HighlightTerms.Length); i = (i + 1))
                {
                    // Each term becomes a Term element in the types namespace, written by
                    // HighlightTermWriter as a Scope and Value pair.
                    this.termWriter = HighlightTermWriter.GetWriter("Term", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.termWriter.Write(writer, obj.HighlightTerms[i]);
                }
                writer.WriteEndElement();
            }
            // TotalConversationsInView and IndexedOffset appear only when their flags are set, and
            // always in that order.
            if (obj.TotalConversationsInViewSpecified)
            {
                ValueWriter.Write(writer, obj.TotalConversationsInView, "TotalConversationsInView", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if (obj.IndexedOffsetSpecified)
            {
                ValueWriter.Write(writer, obj.IndexedOffset, "IndexedOffset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a conversation summary as a long fixed sequence of child elements in the types
    /// namespace. The sequence mixes string lists, value fields gated by Specified flags, and lists
    /// of item ids dispatched by type. Most fields come in a local and a Global pair that are
    /// written next to each other.
    /// </summary>
    internal class ConversationSummaryWriter : XmlObjectWriter<ConversationSummary>
    {
        /// <summary>
        /// itemIdWriter serves both ConversationId and the plain ItemId entries in the id lists. It
        /// is fetched again under the needed element name before each use, so its current value
        /// depends on what was written last.
        /// </summary>
        ItemIdXmlWriter itemIdWriter;
        RecurringMasterItemIdXmlWriter recurringMasterItemIdWriter;
        RecurringMasterItemIdRangesXmlWriter recurringMasterItemIdRangesWriter;
        OccurrenceItemIdXmlWriter occurrenceItemIdWriter;
        public ConversationSummaryWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
        }
        public static ConversationSummaryWriter GetWriter(String elementName, String elementNamespace)
        {
            ConversationSummaryWriter w;
            w = XmlWriterCache.Find<ConversationSummaryWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new ConversationSummaryWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, ConversationSummary obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // ConversationId is an item-id object written under the element name ConversationId.
            // That name gives it a cache key separate from the ItemId entries written later with
            // the same writer type.
            if ((obj.ConversationId != null))
            {
                this.itemIdWriter = ItemIdXmlWriter.GetWriter("ConversationId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemIdWriter.Write(writer, obj.ConversationId);
            }
            ValueWriter.Write(writer, obj.ConversationTopic, "ConversationTopic", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Each string list becomes a t-prefixed wrapper with one String child per entry. The
            // same pattern repeats for every sender, recipient and category list. A null list is
            // omitted, while an empty list gives an empty wrapper.
            if ((obj.UniqueRecipients != null))
            {
                writer.WriteStartElement("t", "UniqueRecipients", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.UniqueRecipients.Length); i = (i + 1))
                {
                    // Entries are passed to ValueWriter one by one; this loop does no null check
                    // of its own.
                    ValueWriter.Write(writer, obj.UniqueRecipients[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.GlobalUniqueRecipients != null))
            {
                writer.WriteStartElement("t", "GlobalUniqueRecipients", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.GlobalUniqueRecipients.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.GlobalUniqueRecipients[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.UniqueUnreadSenders != null))
            {
                writer.WriteStartElement("t", "UniqueUnreadSenders", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.UniqueUnreadSenders.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.UniqueUnreadSenders[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.GlobalUniqueUnreadSenders != null))
            {
                writer.WriteStartElement("t", "GlobalUniqueUnreadSenders", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.GlobalUniqueUnreadSenders.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.GlobalUniqueUnreadSenders[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.UniqueSenders != null))
            {
                writer.WriteStartElement("t", "UniqueSenders", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.UniqueSenders.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.UniqueSenders[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.GlobalUniqueSenders != null))
            {
                writer.WriteStartElement("t", "GlobalUniqueSenders", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.GlobalUniqueSenders.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.GlobalUniqueSenders[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            // Flagged scalars are written only when their Specified flag is true, each local field
            // followed by its Global counterpart. With both flags set, LastDeliveryTime comes
            // first and GlobalLastDeliveryTime second.
            if (obj.LastDeliveryTimeSpecified)
            {
                ValueWriter.Write(writer, obj.LastDeliveryTime, "LastDeliveryTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalLastDeliveryTimeSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalLastDeliveryTime, "GlobalLastDeliveryTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if ((obj.Categories != null))
            {
                writer.WriteStartElement("t", "Categories", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.Categories.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.Categories[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.GlobalCategories != null))
            {
                writer.WriteStartElement("t", "GlobalCategories", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.GlobalCategories.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.GlobalCategories[i], "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (obj.FlagStatusSpecified)
            {
                ValueWriter.Write(writer, obj.FlagStatus, "FlagStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalFlagStatusSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalFlagStatus, "GlobalFlagStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.HasAttachmentsSpecified)
            {
                ValueWriter.Write(writer, obj.HasAttachments, "HasAttachments", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalHasAttachmentsSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalHasAttachments, "GlobalHasAttachments", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.MessageCountSpecified)
            {
                ValueWriter.Write(writer, obj.MessageCount, "MessageCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalMessageCountSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalMessageCount, "GlobalMessageCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.UnreadCountSpecified)
            {
                ValueWriter.Write(writer, obj.UnreadCount, "UnreadCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalUnreadCountSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalUnreadCount, "GlobalUnreadCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.SizeSpecified)
            {
                ValueWriter.Write(writer, obj.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalSizeSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalSize, "GlobalSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if ((obj.ItemClasses != null))
            {
                writer.WriteStartElement("t", "ItemClasses", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.ItemClasses.Length); i = (i + 1))
                {
                    // Item class lists use ItemClass as the child name instead of String.
                    ValueWriter.Write(writer, obj.ItemClasses[i], "ItemClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((obj.GlobalItemClasses != null))
            {
                writer.WriteStartElement("t", "GlobalItemClasses", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.GlobalItemClasses.Length); i = (i + 1))
                {
                    ValueWriter.Write(writer, obj.GlobalItemClasses[i], "ItemClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (obj.ImportanceSpecified)
            {
                ValueWriter.Write(writer, obj.Importance, "Importance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalImportanceSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalImportance, "GlobalImportance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // ItemIds entries are dispatched by exact runtime type across four id kinds. An entry
            // of any other type, or of a type derived from one of them, is skipped while the
            // wrapper is still written. For example, [ItemId, OccurrenceItemId] yields an ItemId
            // child followed by an OccurrenceItemId child, in array order.
            if (obj.ItemIds != null)
            {
                writer.WriteStartElement("t", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.ItemIds.Length); i = (i + 1))
                {
                    // The order of these checks does not change the output, because only one can
                    // match. GlobalItemIds and DraftItemIds test the same four types in different
                    // orders with the same effect.
                    if ((obj.ItemIds[i].GetType() == typeof(RecurringMasterItemId)))
                    {
                        this.recurringMasterItemIdWriter = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdWriter.Write(writer, ((RecurringMasterItemId)(obj.ItemIds[i])));
                    }
                    if ((obj.ItemIds[i].GetType() == typeof(RecurringMasterItemIdRanges)))
                    {
                        this.recurringMasterItemIdRangesWriter = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesWriter.Write(writer, ((RecurringMasterItemIdRanges)(obj.ItemIds[i])));
                    }
                    if ((obj.ItemIds[i].GetType() == typeof(ItemId)))
                    {
                        // Plain ids in this list are written as ItemId, which points itemIdWriter
                        // away from the ConversationId writer fetched earlier.
                        this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdWriter.Write(writer, ((ItemId)(obj.ItemIds[i])));
                    }
                    if ((obj.ItemIds[i].GetType() == typeof(OccurrenceItemId)))
                    {
                        this.occurrenceItemIdWriter = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdWriter.Write(writer, ((OccurrenceItemId)(obj.ItemIds[i])));
                    }
                }
                writer.WriteEndElement();
            }
            // GlobalItemIds follows the same rules as ItemIds: a null list is omitted, an empty
            // list gives an empty wrapper, and only the four exact id types produce children.
            if ((obj.GlobalItemIds != null))
            {
                writer.WriteStartElement("t", "GlobalItemIds", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.GlobalItemIds.Length); i = (i + 1))
                {
                    if ((obj.GlobalItemIds[i].GetType() == typeof(RecurringMasterItemIdRanges)))
                    {
                        this.recurringMasterItemIdRangesWriter = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesWriter.Write(writer, ((RecurringMasterItemIdRanges)(obj.GlobalItemIds[i])));
                    }
                    if ((obj.GlobalItemIds[i].GetType() == typeof(ItemId)))
                    {
                        this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdWriter.Write(writer, ((ItemId)(obj.GlobalItemIds[i])));
                    }
                    if ((obj.GlobalItemIds[i].GetType() == typeof(OccurrenceItemId)))
                    {
                        this.occurrenceItemIdWriter = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdWriter.Write(writer, ((OccurrenceItemId)(obj.GlobalItemIds[i])));
                    }
                    if ((obj.GlobalItemIds[i].GetType() == typeof(RecurringMasterItemId)))
                    {
                        this.recurringMasterItemIdWriter = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdWriter.Write(writer, ((RecurringMasterItemId)(obj.GlobalItemIds[i])));
                    }
                }
                writer.WriteEndElement();
            }
            if (obj.LastModifiedTimeSpecified)
            {
                ValueWriter.Write(writer, obj.LastModifiedTime, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // InstanceKey and Preview have no Specified flag and are handed to ValueWriter on
            // every call, between LastModifiedTime and NextPredictedAction.
            ValueWriter.Write(writer, obj.InstanceKey, "InstanceKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, obj.Preview, "Preview", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (obj.NextPredictedActionSpecified)
            {
                ValueWriter.Write(writer, obj.NextPredictedAction, "NextPredictedAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GroupingActionSpecified)
            {
                ValueWriter.Write(writer, obj.GroupingAction, "GroupingAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.MailboxScopeSpecified)
            {
                ValueWriter.Write(writer, obj.MailboxScope, "MailboxScope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.IconIndexSpecified)
            {
                ValueWriter.Write(writer, obj.IconIndex, "IconIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalIconIndexSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalIconIndex, "GlobalIconIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // DraftItemIds uses the same four-way exact-type dispatch and the same null versus
            // empty handling as the other id lists.
            if ((obj.DraftItemIds != null))
            {
                writer.WriteStartElement("t", "DraftItemIds", "http://schemas.microsoft.com/exchange/services/2006/types");
                for (int i = 0; (i < obj.DraftItemIds.Length); i = (i + 1))
                {
                    if ((obj.DraftItemIds[i].GetType() == typeof(RecurringMasterItemIdRanges)))
                    {
                        this.recurringMasterItemIdRangesWriter = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesWriter.Write(writer, ((RecurringMasterItemIdRanges)(obj.DraftItemIds[i])));
                    }
                    if ((obj.DraftItemIds[i].GetType() == typeof(OccurrenceItemId)))
                    {
                        this.occurrenceItemIdWriter = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdWriter.Write(writer, ((OccurrenceItemId)(obj.DraftItemIds[i])));
                    }
                    if ((obj.DraftItemIds[i].GetType() == typeof(ItemId)))
                    {
                        this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdWriter.Write(writer, ((ItemId)(obj.DraftItemIds[i])));
                    }
                    if ((obj.DraftItemIds[i].GetType() == typeof(RecurringMasterItemId)))
                    {
                        this.recurringMasterItemIdWriter = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdWriter.Write(writer, ((RecurringMasterItemId)(obj.DraftItemIds[i])));
                    }
                }
                writer.WriteEndElement();
            }
            // HasIrm and GlobalHasIrm close the sequence and come after DraftItemIds.
            if (obj.HasIrmSpecified)
            {
                ValueWriter.Write(writer, obj.HasIrm, "HasIrm", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (obj.GlobalHasIrmSpecified)
            {
                ValueWriter.Write(writer, obj.GlobalHasIrm, "GlobalHasIrm", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a delete-attachment response: base fields, then an optional RootItemId element in the
    /// messages namespace.
    /// </summary>
    internal class DeleteAttachmentResponseMessageWriter : XmlObjectWriter<DeleteAttachmentResponseMessage>
    {
        ResponseMessageXmlWriter baseWriter;
        RootItemIdXmlWriter rootItemIdWriter;
        public DeleteAttachmentResponseMessageWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static DeleteAttachmentResponseMessageWriter GetWriter(String elementName, String elementNamespace)
        {
            DeleteAttachmentResponseMessageWriter w;
            w = XmlWriterCache.Find<DeleteAttachmentResponseMessageWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new DeleteAttachmentResponseMessageWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, DeleteAttachmentResponseMessage obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            // A null RootItemId leaves only the base response fields inside the element.
            if ((obj.RootItemId != null))
            {
                this.rootItemIdWriter = RootItemIdXmlWriter.GetWriter("RootItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.rootItemIdWriter.Write(writer, obj.RootItemId);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes an attachment response: base fields, then an optional Attachments list in the
    /// messages namespace holding file and item attachments.
    /// </summary>
    internal class AttachmentInfoResponseMessageWriter : XmlObjectWriter<AttachmentInfoResponseMessage>
    {
        ResponseMessageXmlWriter baseWriter;
        FileAttachmentXmlWriter fileAttachmentWriter;
        ItemAttachmentXmlWriter itemAttachmentWriter;
        public AttachmentInfoResponseMessageWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static AttachmentInfoResponseMessageWriter GetWriter(String elementName, String elementNamespace)
        {
            AttachmentInfoResponseMessageWriter w;
            w = XmlWriterCache.Find<AttachmentInfoResponseMessageWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new AttachmentInfoResponseMessageWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, AttachmentInfoResponseMessage obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            if ((obj.Attachments != null))
            {
                writer.WriteStartElement("m", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < obj.Attachments.Length); i = (i + 1))
                {
                    // Only entries of exact type FileAttachment or ItemAttachment are written,
                    // both through GetObjectXmlWriter in the types namespace. Any other attachment
                    // type leaves no child, though the Attachments wrapper is still written.
                    if ((obj.Attachments[i].GetType() == typeof(FileAttachment)))
                    {
                        this.fileAttachmentWriter = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.fileAttachmentWriter.Write(writer, ((FileAttachment)(obj.Attachments[i])));
                    }
                    if ((obj.Attachments[i].GetType() == typeof(ItemAttachment)))
                    {
                        this.itemAttachmentWriter = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemAttachmentWriter.Write(writer, ((ItemAttachment)(obj.Attachments[i])));
                    }
                }
                writer.WriteEndElement();
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes base fields and an optional Items element by handing the array to
    /// ArrayOfRealItemsWriter, named Items in the messages namespace. Both update writers below
    /// also use this writer, obtained with a null name.
    /// </summary>
    internal class ItemInfoResponseMessageWriter : XmlObjectWriter<ItemInfoResponseMessage>
    {
        ResponseMessageXmlWriter baseWriter;
        ArrayOfRealItemsWriter itemsWriter;
        public ItemInfoResponseMessageWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        /// <summary>
        /// When the update writers call this with a null name, the lookup key becomes the namespace
        /// followed by a bare slash. Update writers that share a namespace therefore share this
        /// cached entry.
        /// </summary>
        public static ItemInfoResponseMessageWriter GetWriter(String elementName, String elementNamespace)
        {
            ItemInfoResponseMessageWriter w;
            w = XmlWriterCache.Find<ItemInfoResponseMessageWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new ItemInfoResponseMessageWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, ItemInfoResponseMessage obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            // Because of this null test, the inner writer's own null check matters only when
            // obj.Items is set but its inner Items array is null. That case yields an empty Items
            // element.
            if ((obj.Items != null))
            {
                // Items is named in the messages namespace, while each item inside it is written
                // in the types namespace by ArrayOfRealItemsWriter.
                this.itemsWriter = ArrayOfRealItemsWriter.GetWriter("Items", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemsWriter.Write(writer, obj.Items);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Extends the items response. The unwrapped ItemInfoResponseMessageWriter base writes the common fields and Items first,
    /// then this writer adds Attachments and ConflictResults.
    /// </summary>
    internal class UpdateItemInRecoverableItemsResponseMessageWriter : XmlObjectWriter<UpdateItemInRecoverableItemsResponseMessage>
    {
        ItemInfoResponseMessageWriter baseWriter;
        ItemAttachmentXmlWriter itemAttachmentWriter;
        FileAttachmentXmlWriter fileAttachmentWriter;
        ConflictResultsWriter conflictResultsWriter;
        public UpdateItemInRecoverableItemsResponseMessageWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            // The base writer is an unwrapped ItemInfoResponseMessageWriter, not GPC, so the Items element comes before
            // Attachments in the output.
            this.baseWriter = ItemInfoResponseMessageWriter.GetWriter(null, elementNamespace);
        }
        public static UpdateItemInRecoverableItemsResponseMessageWriter GetWriter(String elementName, String elementNamespace)
        {
            UpdateItemInRecoverableItemsResponseMessageWriter w;
            w = XmlWriterCache.Find<UpdateItemInRecoverableItemsResponseMessageWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new UpdateItemInRecoverableItemsResponseMessageWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        /// <summary>
        /// Attachments are tested in the opposite order to AttachmentInfoResponseMessageWriter,
        /// ItemAttachment first. Since exact-type tests match at most once, children still follow
        /// array order.
        /// </summary>
        public override void Write(XmlWriter writer, UpdateItemInRecoverableItemsResponseMessage obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            if ((obj.Attachments != null))
            {
                writer.WriteStartElement("m", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < obj.Attachments.Length); i = (i + 1))
                {
                    if ((obj.Attachments[i].GetType() == typeof(ItemAttachment)))
                    {
                        this.itemAttachmentWriter = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemAttachmentWriter.Write(writer, ((ItemAttachment)(obj.Attachments[i])));
                    }
                    if ((obj.Attachments[i].GetType() == typeof(FileAttachment)))
                    {
                        this.fileAttachmentWriter = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.fileAttachmentWriter.Write(writer, ((FileAttachment)(obj.Attachments[i])));
                    }
                }
                writer.WriteEndElement();
            }
            // ConflictResults comes last, after Attachments; a null value omits it.
            if ((obj.ConflictResults != null))
            {
                this.conflictResultsWriter = ConflictResultsWriter.GetWriter("ConflictResults", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.conflictResultsWriter.Write(writer, obj.ConflictResults);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a conflict summary holding only a Count element in the types namespace. Count is
    /// passed to ValueWriter without any Specified check.
    /// </summary>
    internal class ConflictResultsWriter : XmlObjectWriter<ConflictResults>
    {
        public ConflictResultsWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
        }
        public static ConflictResultsWriter GetWriter(String elementName, String elementNamespace)
        {
            ConflictResultsWriter w;
            w = XmlWriterCache.Find<ConflictResultsWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new ConflictResultsWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, ConflictResults obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, obj.Count, "Count", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes an update-item response with the same layering as the recoverable-items writer but
    /// without Attachments. Base fields and Items come from an unnamed
    /// ItemInfoResponseMessageWriter, followed by an optional ConflictResults element in the
    /// messages namespace.
    /// </summary>
    internal class UpdateItemResponseMessageWriter : XmlObjectWriter<UpdateItemResponseMessage>
    {
        ItemInfoResponseMessageWriter baseWriter;
        ConflictResultsWriter conflictResultsWriter;
        public UpdateItemResponseMessageWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            // The base writer is fetched once at construction with a null name, so its output has
            // no wrapper and sits directly inside this writer's element.
            this.baseWriter = ItemInfoResponseMessageWriter.GetWriter(null, elementNamespace);
        }
        public static UpdateItemResponseMessageWriter GetWriter(String elementName, String elementNamespace)
        {
            UpdateItemResponseMessageWriter w;
            w = XmlWriterCache.Find<UpdateItemResponseMessageWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new UpdateItemResponseMessageWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, UpdateItemResponseMessage obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Items is written by the base call, so ConflictResults always follows Items in the
            // output.
            this.baseWriter.Write(writer, obj);
            if ((obj.ConflictResults != null))
            {
                this.conflictResultsWriter = ConflictResultsWriter.GetWriter("ConflictResults", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.conflictResultsWriter.Write(writer, obj.ConflictResults);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a folder search response: base fields, then an optional RootFolder element in the
    /// messages namespace.
    /// </summary>
    internal class FindFolderResponseMessageWriter : XmlObjectWriter<FindFolderResponseMessage>
    {
        ResponseMessageXmlWriter baseWriter;
        FindItemParentSerializer rootFolderWriter;
        public FindFolderResponseMessageWriter(String elementName, String elementNamespace) : base(elementName, elementNamespace)
        {
            this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, elementNamespace);
        }
        public static FindFolderResponseMessageWriter GetWriter(String elementName, String elementNamespace)
        {
            FindFolderResponseMessageWriter w;
            w = XmlWriterCache.Find<FindFolderResponseMessageWriter>(elementNamespace + "/" + elementName);
            if (w != null)
            {
                return w;
            }
            else
            {
                w = new FindFolderResponseMessageWriter(elementName, elementNamespace);
                XmlWriterCache.Add(w);
                return w;
            }
        }
        public override void Write(XmlWriter writer, FindFolderResponseMessage obj)
        {
            if ((ElementName != null))
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseWriter.Write(writer, obj);
            if ((obj.RootFolder != null))
            {
                // Unlike every other child writer in this file, this serializer is obtained with
                // GetInstance and called through WriteObject rather than GetWriter and Write.
                this.rootFolderWriter = FindItemParentSerializer.GetInstance("RootFolder", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.rootFolderWriter.WriteObject(writer, obj.RootFolder);
            }
            if ((ElementName != null))
            {
                writer.WriteEndElement();
            }
        }
    }
}
