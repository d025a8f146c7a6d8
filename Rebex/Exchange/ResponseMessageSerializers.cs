/*
 * Turns Exchange Web Services response objects into XML, with one writer class per object type
 * that renders a value as an element with attributes and child elements. Every writer follows the
 * same pattern. A static GetInstance returns a cached writer keyed by namespace, slash and element
 * name. Write opens the element only when ElementName is not null, emits the fields in a fixed
 * order, and closes what it opened. Response-level writers first pass the value to a
 * ResponseMessageXmlWriter that has no element name, so the common fields land inside the same
 * element; nested objects go to further cached writers. Optional scalars depend on their Specified
 * flags, and nested objects and lists are written only when not null.
 */
namespace Rebex.Exchange {
    using System;
    using System.Xml;
    /// <summary>
    /// Writes an ExpandDL response in three steps: the common response fields, then the five paging
    /// values as Attribute-kind values in the messages namespace, then the DLExpansion child. The
    /// DLExpansion element is requested in the messages namespace, but its own paging values are
    /// written in the types namespace.
    /// </summary>
    internal class ExpandDLResponseMessageSerializer : XmlObjectWriter<ExpandDLResponseMessage> {
        /// <summary>
        /// Writer for the fields that all response messages share. It is built once per instance in
        /// the constructor and reused by every Write call on that instance.
        /// </summary>
        private ResponseMessageXmlWriter responseMessageSerializer;
        /// <summary>
        /// Holds whichever DLExpansion writer Write fetched last. Write assigns it just before
        /// using it, so the value it held before a call is never read.
        /// </summary>
        private DLExpansionSerializer dlExpansionSerializer;
        /// <summary>
        /// Element name and namespace go to the base constructor. No DLExpansion writer is created
        /// here; Write fetches one only when a response actually has a DLExpansion.
        /// </summary>
        public ExpandDLResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            // The shared response writer is created with a null element name. In Write below, a null
            // ElementName means no wrapping start or end element is written, so the values go
            // straight into whatever element is open on the writer.
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        /// <summary>
        /// Returns the cached writer for this element name and namespace, creating and registering
        /// one on the first request. The key is the namespace, a slash and the element name:
        /// "DLExpansion" in the messages namespace gives the messages namespace string followed by
        /// "/DLExpansion". A null element name concatenates as an empty string, so null and "" ask
        /// the cache with the same key.
        /// </summary>
        public static ExpandDLResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            ExpandDLResponseMessageSerializer serializer = XmlWriterCache.Find<ExpandDLResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            // On a miss the new writer is added to the cache, so a later Find with the same key
            // can return it instead of building another.
            if (serializer == null) {
                serializer = new ExpandDLResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// Order matters: the optional start element, the shared response fields, the paging
        /// values, DLExpansion, and then the matching end element. Each Specified flag gates its
        /// own value. A false flag leaves that value out entirely rather than writing a default
        /// such as 0 or false.
        /// </summary>
        public override void Write(XmlWriter writer, ExpandDLResponseMessage value) {
            if (ElementName != null) {
                // The prefix comes from XmlNamespacePrefixes.GetPrefix for this namespace, not from a literal. The local
                // name and namespace are the ones this instance was registered under.
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Writes the common response fields first. They go inside the element opened above or,
            // when ElementName is null, into whatever element the caller has open.
            responseMessageSerializer.Write(writer, value);
            // Example: with IndexedPagingOffsetSpecified true and IndexedPagingOffset 20, the
            // value 20 is written under the name IndexedPagingOffset. With the flag false, nothing
            // is written whatever the property holds.
            if (value.IndexedPagingOffsetSpecified) {
                ValueWriter.Write(writer, value.IndexedPagingOffset, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.NumeratorOffsetSpecified) {
                ValueWriter.Write(writer, value.NumeratorOffset, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // AbsoluteDenominator and NumeratorOffset each have their own flag, so either may
            // appear without the other.
            if (value.AbsoluteDenominatorSpecified) {
                ValueWriter.Write(writer, value.AbsoluteDenominator, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.IncludesLastItemInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.TotalItemsInViewSpecified) {
                ValueWriter.Write(writer, value.TotalItemsInView, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // A null DLExpansion writes no child. A non-null one goes to the writer for
            // DLExpansion in the messages namespace.
            if (value.DLExpansion != null) {
                // The lookup runs on each call rather than in the constructor, so no DLExpansion
                // writer is fetched for responses that lack one.
                this.dlExpansionSerializer = DLExpansionSerializer.GetInstance("DLExpansion", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.dlExpansionSerializer.Write(writer, value.DLExpansion);
            }
            // Closes only what this call opened. When ElementName is null nothing was opened, and
            // the caller's element is left open for the caller to close.
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a DLExpansion: the five paging values in the types namespace, followed by one Mailbox
    /// element per qualifying address.
    /// </summary>
    internal class DLExpansionSerializer : XmlObjectWriter<DLExpansion> {
        /// <summary>
        /// Last Mailbox address writer fetched inside the loop. It is assigned before each use.
        /// </summary>
        private EmailAddressXmlWriter mailboxSerializer;
        public DLExpansionSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        /// <summary>
        /// Same lookup as the other GetInstance methods: find by the namespace/element-name key,
        /// otherwise construct and add.
        /// </summary>
        public static DLExpansionSerializer GetInstance(string elementName, string xmlNamespace) {
            DLExpansionSerializer serializer = XmlWriterCache.Find<DLExpansionSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new DLExpansionSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// Keep the Attribute-kind values ahead of the Mailbox loop. An XmlWriter accepts
        /// attributes only while the current start tag is open, and starting any child element
        /// closes that tag.
        /// </summary>
        public override void Write(XmlWriter writer, DLExpansion value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.IndexedPagingOffsetSpecified) {
                ValueWriter.Write(writer, value.IndexedPagingOffset, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.NumeratorOffsetSpecified) {
                ValueWriter.Write(writer, value.NumeratorOffset, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.AbsoluteDenominatorSpecified) {
                ValueWriter.Write(writer, value.AbsoluteDenominator, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.IncludesLastItemInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.TotalItemsInViewSpecified) {
                ValueWriter.Write(writer, value.TotalItemsInView, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // A null Mailbox list writes nothing. An empty list also writes nothing visible,
            // because no wrapper element surrounds the addresses.
            if (value.Mailbox != null) {
                foreach (EwsEmailAddress item in value.Mailbox) {
                    // Only items whose runtime type is exactly EwsEmailAddress are written. Instances of a
                    // subclass are skipped without any error. A null item would throw at GetType.
                    if (item.GetType() == typeof(EwsEmailAddress)) {
                        // Each qualifying address becomes its own Mailbox element in the types
                        // namespace. For example, three plain EwsEmailAddress items give three
                        // sibling Mailbox elements in list order.
                        mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                        mailboxSerializer.Write(writer, item);
                    }
                }
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetUMPrompt response: the common response fields followed by an AudioData element
    /// in the messages namespace.
    /// </summary>
    internal class GetUMPromptResponseMessageSerializer : XmlObjectWriter<GetUMPromptResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        public GetUMPromptResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static GetUMPromptResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            GetUMPromptResponseMessageSerializer serializer = XmlWriterCache.Find<GetUMPromptResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GetUMPromptResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GetUMPromptResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // AudioData has no Specified flag and no null check here, so it is always handed to
            // ValueWriter. How an empty or null value is rendered depends on ValueWriter.
            ValueWriter.Write(writer, value.AudioData, "AudioData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetUMPromptNames response: the common fields, then the prompt names inside a
    /// PromptNames wrapper.
    /// </summary>
    internal class GetUMPromptNamesResponseMessageSerializer : XmlObjectWriter<GetUMPromptNamesResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        public GetUMPromptNamesResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static GetUMPromptNamesResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            GetUMPromptNamesResponseMessageSerializer serializer = XmlWriterCache.Find<GetUMPromptNamesResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GetUMPromptNamesResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GetUMPromptNamesResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // The wrapper uses the literal "m" prefix rather than XmlNamespacePrefixes.GetPrefix.
            // A non-null but empty PromptNames still produces an empty PromptNames element; only
            // null leaves it out.
            if (value.PromptNames != null) {
                writer.WriteStartElement("m", "PromptNames", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Each name becomes a String element in the types namespace, while the PromptNames
                // wrapper sits in the messages namespace. Two names give a wrapper with two String
                // children, in list order.
                foreach (string item in value.PromptNames) {
                    ValueWriter.Write(writer, item, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a CreateUMPrompt response using only the shared response writer's output, wrapped in
    /// this writer's element when ElementName is set.
    /// </summary>
    internal class CreateUMPromptResponseMessageSerializer : XmlObjectWriter<CreateUMPromptResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        public CreateUMPromptResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static CreateUMPromptResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            CreateUMPromptResponseMessageSerializer serializer = XmlWriterCache.Find<CreateUMPromptResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new CreateUMPromptResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, CreateUMPromptResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Same shape as the CreateUMPrompt writer: it writes only the common response fields,
    /// optionally wrapped.
    /// </summary>
    internal class DeleteUMPromptsResponseMessageSerializer : XmlObjectWriter<DeleteUMPromptsResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        public DeleteUMPromptsResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static DeleteUMPromptsResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            DeleteUMPromptsResponseMessageSerializer serializer = XmlWriterCache.Find<DeleteUMPromptsResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new DeleteUMPromptsResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, DeleteUMPromptsResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a DisconnectPhoneCallResponse. It writes no fields beyond the common response ones.
    /// </summary>
    internal class DisconnectPhoneCallResponseMessageSerializer : XmlObjectWriter<DisconnectPhoneCallResponse> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        public DisconnectPhoneCallResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static DisconnectPhoneCallResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            DisconnectPhoneCallResponseMessageSerializer serializer = XmlWriterCache.Find<DisconnectPhoneCallResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new DisconnectPhoneCallResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, DisconnectPhoneCallResponse value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetPhoneCallInformation response: the common fields, then an optional
    /// PhoneCallInformation child.
    /// </summary>
    internal class GetPhoneCallInformationResponseMessageSerializer : XmlObjectWriter<GetPhoneCallInformationResponse> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private PhoneCallInformationSerializer phoneCallInformationSerializer;
        public GetPhoneCallInformationResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static GetPhoneCallInformationResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            GetPhoneCallInformationResponseMessageSerializer serializer = XmlWriterCache.Find<GetPhoneCallInformationResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GetPhoneCallInformationResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GetPhoneCallInformationResponse value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // The PhoneCallInformation element is requested in the messages namespace. The values
            // inside it are written in the types namespace by PhoneCallInformationSerializer.
            if (value.PhoneCallInformation != null) {
                phoneCallInformationSerializer = PhoneCallInformationSerializer.GetInstance("PhoneCallInformation", "http://schemas.microsoft.com/exchange/services/2006/messages");
                phoneCallInformationSerializer.Write(writer, value.PhoneCallInformation);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the state of a phone call as a sequence of child elements in the types namespace.
    /// </summary>
    internal class PhoneCallInformationSerializer : XmlObjectWriter<PhoneCallInformation> {
        public PhoneCallInformationSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static PhoneCallInformationSerializer GetInstance(string elementName, string xmlNamespace) {
            PhoneCallInformationSerializer serializer = XmlWriterCache.Find<PhoneCallInformationSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new PhoneCallInformationSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, PhoneCallInformation value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The first three values are always handed to ValueWriter in this order. Moving one of
            // them changes the order of the children in the output.
            ValueWriter.Write(writer, value.PhoneCallState, "PhoneCallState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ConnectionFailureCause, "ConnectionFailureCause", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.SIPResponseText, "SIPResponseText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // SIPResponseCode is gated by its Specified flag. A code of 0 with the flag false is
            // omitted rather than written as 0.
            if (value.SIPResponseCodeSpecified) {
                ValueWriter.Write(writer, value.SIPResponseCode, "SIPResponseCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a PlayOnPhone response: the common fields followed by an optional PhoneCallId child
    /// in the messages namespace.
    /// </summary>
    internal class PlayOnPhoneResponseMessageSerializer : XmlObjectWriter<PlayOnPhoneResponse> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private PhoneCallIdSerializer phoneCallIdSerializer;
        public PlayOnPhoneResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static PlayOnPhoneResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            PlayOnPhoneResponseMessageSerializer serializer = XmlWriterCache.Find<PlayOnPhoneResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new PlayOnPhoneResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, PlayOnPhoneResponse value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // When PhoneCallId is null no element is written, so the response carries only the
            // common fields.
            if (value.PhoneCallId != null) {
                this.phoneCallIdSerializer = PhoneCallIdSerializer.GetInstance("PhoneCallId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.phoneCallIdSerializer.Write(writer, value.PhoneCallId);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a PhoneCallId element holding a single Id value. Id goes through the XmlValueKind.Attribute form of
    /// ValueWriter.C, the same form the paging values use, rather than XmlValueKind.Element.
    /// </summary>
    internal class PhoneCallIdSerializer : XmlObjectWriter<PhoneCallId> {
        public PhoneCallIdSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        /// <summary>
        /// PlayOnPhoneResponseMessageSerializer asks for this writer under PhoneCallId in the
        /// messages namespace. Other element names or namespaces get separate cache keys.
        /// </summary>
        public static PhoneCallIdSerializer GetInstance(string elementName, string xmlNamespace) {
            PhoneCallIdSerializer serializer = XmlWriterCache.Find<PhoneCallIdSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new PhoneCallIdSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// When ElementName is null, the Id value goes to whatever element the caller has open
        /// instead of a PhoneCallId element of its own.
        /// </summary>
        public override void Write(XmlWriter writer, PhoneCallId value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes one MailTips response message: the common response fields, then its MailTips child.
    /// GetMailTipsResponseMessageSerializer uses this writer for each entry of its ResponseMessages
    /// list.
    /// </summary>
    internal class MailTipsResponseMessageSerializer : XmlObjectWriter<MailTipsResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        /// <summary>
        /// Last MailTips writer fetched by Write. It is assigned before use whenever MailTips is
        /// present.
        /// </summary>
        private MailTipsSerializer mailTipsSerializer;
        public MailTipsResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static MailTipsResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            MailTipsResponseMessageSerializer serializer = XmlWriterCache.Find<MailTipsResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new MailTipsResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, MailTipsResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // The MailTips element is requested in the messages namespace. The tips inside it are
            // written in the types namespace.
            if (value.MailTips != null) {
                this.mailTipsSerializer = MailTipsSerializer.GetInstance("MailTips", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.mailTipsSerializer.Write(writer, value.MailTips);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the mail tips for one recipient as child elements in the types namespace. Children
    /// appear in the order of the calls below, so reordering the calls changes the XML.
    /// </summary>
    internal class MailTipsSerializer : XmlObjectWriter<MailTips> {
        /// <summary>
        /// Address writer fetched for RecipientAddress. It is assigned only when an address is
        /// present.
        /// </summary>
        private EmailAddressXmlWriter mailboxSerializer;
        /// <summary>
        /// Out-of-office writer fetched for OutOfOffice. It is assigned only when that tip is
        /// present.
        /// </summary>
        private OutOfOfficeMailTipSerializer outOfOfficeSerializer;
        public MailTipsSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static MailTipsSerializer GetInstance(string elementName, string xmlNamespace) {
            MailTipsSerializer serializer = XmlWriterCache.Find<MailTipsSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new MailTipsSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, MailTips value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // RecipientAddress is written with the e-mail address writer under the
            // RecipientAddress name, and only when it is not null.
            if (value.RecipientAddress != null) {
                mailboxSerializer = EmailAddressXmlWriter.GetWriter("RecipientAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
                mailboxSerializer.Write(writer, value.RecipientAddress);
            }
            // PendingMailTips and CustomMailTip are always passed to ValueWriter. The count, size
            // and boolean tips after OutOfOffice each depend on their own Specified flag.
            ValueWriter.Write(writer, value.PendingMailTips, "PendingMailTips", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.OutOfOffice != null) {
                this.outOfOfficeSerializer = OutOfOfficeMailTipSerializer.GetInstance("OutOfOffice", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.outOfOfficeSerializer.Write(writer, value.OutOfOffice);
            }
            // Example: a MailboxFull of false is written only when MailboxFullSpecified is true.
            // With the flag false the element is left out, which is not the same as writing false.
            if (value.MailboxFullSpecified) {
                ValueWriter.Write(writer, value.MailboxFull, "MailboxFull", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // CustomMailTip comes between MailboxFull and TotalMemberCount and has no flag, so it
            // is always passed on.
            ValueWriter.Write(writer, value.CustomMailTip, "CustomMailTip", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // TotalMemberCount and ExternalMemberCount are gated independently, so either can be
            // written without the other.
            if (value.TotalMemberCountSpecified) {
                ValueWriter.Write(writer, value.TotalMemberCount, "TotalMemberCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.ExternalMemberCountSpecified) {
                ValueWriter.Write(writer, value.ExternalMemberCount, "ExternalMemberCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // MaxMessageSize follows the same rule: written only when its flag is true, whatever
            // the size value is.
            if (value.MaxMessageSizeSpecified) {
                ValueWriter.Write(writer, value.MaxMessageSize, "MaxMessageSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.DeliveryRestrictedSpecified) {
                ValueWriter.Write(writer, value.DeliveryRestricted, "DeliveryRestricted", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsModeratedSpecified) {
                ValueWriter.Write(writer, value.IsModerated, "IsModerated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.InvalidRecipientSpecified) {
                ValueWriter.Write(writer, value.InvalidRecipient, "InvalidRecipient", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Scope is the last child written. Anything added after this block would appear after
            // Scope in the output.
            if (value.ScopeSpecified) {
                ValueWriter.Write(writer, value.Scope, "Scope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes an out-of-office tip with an optional ReplyBody followed by an optional Duration,
    /// both in the types namespace.
    /// </summary>
    internal class OutOfOfficeMailTipSerializer : XmlObjectWriter<OutOfOfficeMailTip> {
        /// <summary>
        /// Last ReplyBody writer fetched. It is assigned only when a ReplyBody is present.
        /// </summary>
        private ReplyBodySerializer replyBodySerializer;
        /// <summary>
        /// Last Duration writer fetched. It is assigned only when a Duration is present.
        /// </summary>
        private DurationSerializer durationSerializer;
        public OutOfOfficeMailTipSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static OutOfOfficeMailTipSerializer GetInstance(string elementName, string xmlNamespace) {
            OutOfOfficeMailTipSerializer serializer = XmlWriterCache.Find<OutOfOfficeMailTipSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new OutOfOfficeMailTipSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, OutOfOfficeMailTip value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Both children are optional. A tip with neither produces an empty element, or nothing
            // at all when ElementName is null.
            if (value.ReplyBody != null) {
                this.replyBodySerializer = ReplyBodySerializer.GetInstance("ReplyBody", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.replyBodySerializer.Write(writer, value.ReplyBody);
            }
            if (value.Duration != null) {
                this.durationSerializer = DurationSerializer.GetInstance("Duration", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.durationSerializer.Write(writer, value.Duration);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a ReplyBody as lang followed by Message. lang uses the XmlValueKind.Attribute form of ValueWriter.C
    /// and Message uses XmlValueKind.Element.
    /// </summary>
    internal class ReplyBodySerializer : XmlObjectWriter<ReplyBody> {
        public ReplyBodySerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        /// <summary>
        /// OutOfOfficeMailTipSerializer fetches this writer under ReplyBody in the types namespace.
        /// </summary>
        public static ReplyBodySerializer GetInstance(string elementName, string xmlNamespace) {
            ReplyBodySerializer serializer = XmlWriterCache.Find<ReplyBodySerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ReplyBodySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, ReplyBody value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Keep lang ahead of Message, because an XmlWriter accepts attributes only until the
            // first child element is started.
            ValueWriter.Write(writer, value.Lang, "lang", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, value.Message, "Message", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a time span as a StartTime element and then an EndTime element, both in the types
    /// namespace.
    /// </summary>
    internal class DurationSerializer : XmlObjectWriter<Duration> {
        public DurationSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static DurationSerializer GetInstance(string elementName, string xmlNamespace) {
            DurationSerializer serializer = XmlWriterCache.Find<DurationSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new DurationSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, Duration value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Neither time is checked for a flag or null, so both are always passed to
            // ValueWriter, StartTime first.
            ValueWriter.Write(writer, value.StartTime, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.EndTime, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetMailTips response: the common fields plus a ResponseMessages list, with each
    /// entry handed to MailTipsResponseMessageSerializer.
    /// </summary>
    internal class GetMailTipsResponseMessageSerializer : XmlObjectWriter<GetMailTipsResponse> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        /// <summary>
        /// Per-entry writer fetched inside the loop. It is reassigned on every iteration before
        /// use.
        /// </summary>
        private MailTipsResponseMessageSerializer mailTipsResponseSerializer;
        public GetMailTipsResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static GetMailTipsResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            GetMailTipsResponseMessageSerializer serializer = XmlWriterCache.Find<GetMailTipsResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GetMailTipsResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GetMailTipsResponse value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // A null list writes no ResponseMessages element, while an empty list writes an empty
            // one. The wrapper uses the literal "m" prefix.
            if (value.ResponseMessages != null) {
                writer.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Entries are written in list order, each through the writer cached under the
                // empty element name in the messages namespace.
                foreach (MailTipsResponseMessage item in value.ResponseMessages) {
                    // The per-recipient writer is registered under an empty element name, which is
                    // not the same as null. The ElementName != null check in
                    // MailTipsResponseMessageSerializer.Write therefore passes for it.
                    mailTipsResponseSerializer = MailTipsResponseMessageSerializer.GetInstance("", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    mailTipsResponseSerializer.Write(writer, item);
                }
                // Closes ResponseMessages before the optional outer end element, so the nesting
                // stays balanced.
                writer.WriteEndElement();
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetPasswordExpirationDate response: the common fields, then PasswordExpirationDate.
    /// </summary>
    internal class GetPasswordExpirationDateResponseMessageSerializer : XmlObjectWriter<GetPasswordExpirationDateResponse> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        public GetPasswordExpirationDateResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static GetPasswordExpirationDateResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            GetPasswordExpirationDateResponseMessageSerializer serializer = XmlWriterCache.Find<GetPasswordExpirationDateResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GetPasswordExpirationDateResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GetPasswordExpirationDateResponse value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // The date is always passed, with no Specified check, and it sits in the messages
            // namespace rather than types.
            ValueWriter.Write(writer, value.PasswordExpirationDate, "PasswordExpirationDate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a ResolveNames response: the common fields, then an optional ResolutionSet.
    /// </summary>
    internal class ResolveNamesResponseMessageSerializer : XmlObjectWriter<ResolveNamesResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private ResolutionSetSerializer resolutionSetSerializer;
        public ResolveNamesResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static ResolveNamesResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            ResolveNamesResponseMessageSerializer serializer = XmlWriterCache.Find<ResolveNamesResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ResolveNamesResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, ResolveNamesResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // The ResolutionSet element is requested in the messages namespace. Its paging values
            // and Resolution children are written in the types namespace.
            if (value.ResolutionSet != null) {
                resolutionSetSerializer = ResolutionSetSerializer.GetInstance("ResolutionSet", "http://schemas.microsoft.com/exchange/services/2006/messages");
                resolutionSetSerializer.Write(writer, value.ResolutionSet);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a set of name resolutions: the paging values first, then one Resolution element per
    /// qualifying entry.
    /// </summary>
    internal class ResolutionSetSerializer : XmlObjectWriter<ResolutionSet> {
        private ResolutionSerializer resolutionSerializer;
        public ResolutionSetSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static ResolutionSetSerializer GetInstance(string elementName, string xmlNamespace) {
            ResolutionSetSerializer serializer = XmlWriterCache.Find<ResolutionSetSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ResolutionSetSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, ResolutionSet value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // These are the same five paging values, in the same order, as in DLExpansion and
            // FindItemParent, each gated by its own flag.
            if (value.IndexedPagingOffsetSpecified) {
                ValueWriter.Write(writer, value.IndexedPagingOffset, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.NumeratorOffsetSpecified) {
                ValueWriter.Write(writer, value.NumeratorOffset, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.AbsoluteDenominatorSpecified) {
                ValueWriter.Write(writer, value.AbsoluteDenominator, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.IncludesLastItemInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.TotalItemsInViewSpecified) {
                ValueWriter.Write(writer, value.TotalItemsInView, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // A null Resolution list writes no children. No wrapper element surrounds the entries,
            // so they sit directly inside ResolutionSet.
            if (value.Resolution != null) {
                foreach (Resolution item in value.Resolution) {
                    // Only entries whose type is exactly Resolution are written. Subclass instances are
                    // skipped, and a null entry would throw at GetType.
                    if (item.GetType() == typeof(Resolution)) {
                        resolutionSerializer = ResolutionSerializer.GetInstance("Resolution", "http://schemas.microsoft.com/exchange/services/2006/types");
                        resolutionSerializer.Write(writer, item);
                    }
                }
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes one resolution: an optional Mailbox followed by an optional Contact, both in the
    /// types namespace.
    /// </summary>
    internal class ResolutionSerializer : XmlObjectWriter<Resolution> {
        private EmailAddressXmlWriter mailboxSerializer;
        private ContactXmlWriter contactSerializer;
        public ResolutionSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static ResolutionSerializer GetInstance(string elementName, string xmlNamespace) {
            ResolutionSerializer serializer = XmlWriterCache.Find<ResolutionSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ResolutionSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, Resolution value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Mailbox and Contact are checked separately, so a resolution can produce either one,
            // both, or neither.
            if (value.Mailbox != null) {
                mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                mailboxSerializer.Write(writer, value.Mailbox);
            }
            if (value.Contact != null) {
                // Contact goes to the contact writer under the Contact element name and is written
                // after Mailbox.
                contactSerializer = ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                contactSerializer.Write(writer, value.Contact);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetClientAccessToken response: the common fields, then an optional Token child.
    /// </summary>
    internal class GetClientAccessTokenResponseMessageSerializer : XmlObjectWriter<GetClientAccessTokenResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private ClientAccessTokenSerializer tokenSerializer;
        public GetClientAccessTokenResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static GetClientAccessTokenResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            GetClientAccessTokenResponseMessageSerializer serializer = XmlWriterCache.Find<GetClientAccessTokenResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GetClientAccessTokenResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GetClientAccessTokenResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // The Token element is requested in the messages namespace. Its fields are written in
            // the types namespace by ClientAccessTokenSerializer.
            if (value.Token != null) {
                this.tokenSerializer = ClientAccessTokenSerializer.GetInstance("Token", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.tokenSerializer.Write(writer, value.Token);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a token's four values as child elements in the types namespace.
    /// </summary>
    internal class ClientAccessTokenSerializer : XmlObjectWriter<ClientAccessToken> {
        public ClientAccessTokenSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static ClientAccessTokenSerializer GetInstance(string elementName, string xmlNamespace) {
            ClientAccessTokenSerializer serializer = XmlWriterCache.Find<ClientAccessTokenSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ClientAccessTokenSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, ClientAccessToken value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // All four values are always passed to ValueWriter, in the order Id, TokenType,
            // TokenValue, TTL; none of them has a Specified flag.
            ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.TokenType, "TokenType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.TokenValue, "TokenValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.TTL, "TTL", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a FindItem response: the common fields, an optional RootFolder, then an optional
    /// HighlightTerms list.
    /// </summary>
    internal class FindItemResponseMessageSerializer : XmlObjectWriter<FindItemResponseMessage> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private FindItemParentSerializer rootFolderSerializer;
        /// <summary>
        /// Last Term writer fetched inside the HighlightTerms loop. It is reassigned for every
        /// term.
        /// </summary>
        private HighlightTermWriter termSerializer;
        public FindItemResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static FindItemResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            FindItemResponseMessageSerializer serializer = XmlWriterCache.Find<FindItemResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new FindItemResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, FindItemResponseMessage value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, value);
            // RootFolder carries the paging values and the found items, and is handed to
            // FindItemParentSerializer in the messages namespace.
            if (value.RootFolder != null) {
                this.rootFolderSerializer = FindItemParentSerializer.GetInstance("RootFolder", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.rootFolderSerializer.Write(writer, value.RootFolder);
            }
            // A null HighlightTerms writes nothing, while an empty one writes an empty
            // HighlightTerms element under the literal "m" prefix.
            if (value.HighlightTerms != null) {
                writer.WriteStartElement("m", "HighlightTerms", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Unlike the Mailbox and Resolution loops, terms are not filtered by exact type.
                // Every item goes to the Term writer in the types namespace.
                foreach (HighlightTerm item in value.HighlightTerms) {
                    termSerializer = HighlightTermWriter.GetWriter("Term", "http://schemas.microsoft.com/exchange/services/2006/types");
                    termSerializer.Write(writer, item);
                }
                writer.WriteEndElement();
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the RootFolder of a FindItem result: the paging values, then either a Groups element
    /// or an Items element, depending on the runtime type of Item.
    /// </summary>
    internal class FindItemParentSerializer : XmlObjectWriter<FindItemParent> {
        private GroupsSerializer groupsSerializer;
        private ArrayOfRealItemsWriter itemsSerializer;
        public FindItemParentSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static FindItemParentSerializer GetInstance(string elementName, string xmlNamespace) {
            FindItemParentSerializer serializer = XmlWriterCache.Find<FindItemParentSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new FindItemParentSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, FindItemParent value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The paging values come before either child element, so they are written while the
            // RootFolder start tag is still open.
            if (value.IndexedPagingOffsetSpecified) {
                ValueWriter.Write(writer, value.IndexedPagingOffset, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.NumeratorOffsetSpecified) {
                ValueWriter.Write(writer, value.NumeratorOffset, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.AbsoluteDenominatorSpecified) {
                ValueWriter.Write(writer, value.AbsoluteDenominator, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.IncludesLastItemInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.TotalItemsInViewSpecified) {
                ValueWriter.Write(writer, value.TotalItemsInView, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // Item is compared against two exact types. ArrayOfGroupedItems gives Groups,
            // ArrayOfRealItems gives Items, and any other type, including a subclass of either,
            // writes nothing for Item.
            if (value.Item != null) {
                if (value.Item.GetType() == typeof(ArrayOfGroupedItems)) {
                    groupsSerializer = GroupsSerializer.GetInstance("Groups", "http://schemas.microsoft.com/exchange/services/2006/types");
                    groupsSerializer.Write(writer, (ArrayOfGroupedItems)value.Item);
                }
                // This is checked separately rather than as an else. An object has a single
                // runtime type, so at most one of the two branches runs.
                if (value.Item.GetType() == typeof(ArrayOfRealItems)) {
                    this.itemsSerializer = ArrayOfRealItemsWriter.GetWriter("Items", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.itemsSerializer.Write(writer, (ArrayOfRealItems)value.Item);
                }
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the Groups element, with one GroupedItems child per group whose type is exactly GroupedItems.
    /// </summary>
    internal class GroupsSerializer : XmlObjectWriter<ArrayOfGroupedItems> {
        /// <summary>
        /// Last GroupedItems writer fetched. It is assigned inside the loop before each use.
        /// </summary>
        private GroupedItemsSerializer groupedItemsSerializer;
        public GroupsSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static GroupsSerializer GetInstance(string elementName, string xmlNamespace) {
            GroupsSerializer serializer = XmlWriterCache.Find<GroupsSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GroupsSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, ArrayOfGroupedItems value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Groups are written in collection order. A null collection leaves the Groups element
            // empty when ElementName is set.
            if (value.GroupedItems != null) {
                foreach (GroupedItems item in value.GroupedItems) {
                    // Only exact GroupedItems pass. For example, a list of three in which one
                    // entry is of a derived type yields two GroupedItems elements.
                    if (item.GetType() == typeof(GroupedItems)) {
                        this.groupedItemsSerializer = GroupedItemsSerializer.GetInstance("GroupedItems", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.groupedItemsSerializer.Write(writer, item);
                    }
                }
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes one group: its GroupIndex, then its Items, both in the types namespace.
    /// </summary>
    internal class GroupedItemsSerializer : XmlObjectWriter<GroupedItems> {
        private ArrayOfRealItemsWriter itemsSerializer;
        public GroupedItemsSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static GroupedItemsSerializer GetInstance(string elementName, string xmlNamespace) {
            GroupedItemsSerializer serializer = XmlWriterCache.Find<GroupedItemsSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new GroupedItemsSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, GroupedItems value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // GroupIndex is always written and comes first. Items follows only when it is not
            // null.
            ValueWriter.Write(writer, value.GroupIndex, "GroupIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.Items != null) {
                // Items uses the same ArrayOfRealItemsWriter under the same name as the ungrouped
                // branch in FindItemParentSerializer, so grouped and ungrouped results share one
                // Items format.
                this.itemsSerializer = ArrayOfRealItemsWriter.GetWriter("Items", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemsSerializer.Write(writer, value.Items);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
}
