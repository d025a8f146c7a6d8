namespace Rebex.Exchange {
    using System;
    using System.Xml;
    /// <summary>
    /// Writes one expand-distribution-list response. The shared response parts come first, then the
    /// paging values, then the DLExpansion child. Callers get instances through GetInstance rather
    /// than the constructor, so each element name and namespace pair shares one writer.
    /// </summary>
    internal class ExpandDLResponseMessageSerializer : XmlObjectWriter<SUY> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private DLExpansionSerializer dlExpansionSerializer;
        public ExpandDLResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
            // The shared response writer is created with a null element name. In WE below, a null
            // ElementName means no wrapping start or end element is written, so the values go
            // straight into whatever element is open on the writer.
            responseMessageSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        public static ExpandDLResponseMessageSerializer GetInstance(string elementName, string xmlNamespace) {
            ExpandDLResponseMessageSerializer serializer = XmlWriterCache.Find<ExpandDLResponseMessageSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ExpandDLResponseMessageSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// The output order follows the order of the calls below. Moving a call reorders the XML
        /// elements, and readers that expect a fixed sequence would then fail.
        /// </summary>
        public override void Write(XmlWriter writer, SUY value) {
            // This check and the matching check before WriteEndElement must stay identical, or
            // start and end elements become unbalanced.
            if (ElementName != null) {
                // The prefix comes from XmlNamespacePrefixes.GetPrefix for this namespace, not from a literal. The local
                // name and namespace are the ones this instance was registered under.
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The cast makes the common response fields go first, before any type-specific
            // element.
            responseMessageSerializer.Write(writer, (HXW)value);
            // Each paging value is written only when its flag is set, so an unset value leaves no
            // element at all rather than a default such as 0 or false. These five are written in
            // the messages namespace, unlike the types namespace that DLExpansionSerializer uses
            // for the same names.
            if (value.HY) {
                ValueWriter.Write(writer, value.ZY, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.IY) {
                ValueWriter.Write(writer, value.PY, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.FY) {
                ValueWriter.Write(writer, value.BY, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.AY) {
                ValueWriter.Write(writer, value.OY, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.MY) {
                ValueWriter.Write(writer, value.XY, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // A null expansion writes nothing. The serializer is fetched again on every call, so
            // the field only holds the one used last.
            if (value.VY != null) {
                this.dlExpansionSerializer = DLExpansionSerializer.GetInstance("DLExpansion", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.dlExpansionSerializer.Write(writer, value.VY);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a DLExpansion element: optional paging values in the types namespace, then one
    /// Mailbox element per member.
    /// </summary>
    internal class DLExpansionSerializer : XmlObjectWriter<VUY> {
        private EmailAddressXmlWriter mailboxSerializer;
        public DLExpansionSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static DLExpansionSerializer GetInstance(string elementName, string xmlNamespace) {
            DLExpansionSerializer serializer = XmlWriterCache.Find<DLExpansionSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new DLExpansionSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, VUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The bool flags gate each value, so only values marked as present are written.
            if (value.O) {
                ValueWriter.Write(writer, value.C, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.T) {
                ValueWriter.Write(writer, value.A, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.R) {
                ValueWriter.Write(writer, value.J, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.U) {
                ValueWriter.Write(writer, value.Q, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.N) {
                ValueWriter.Write(writer, value.L, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // A null member list writes no Mailbox elements. An empty list does the same.
            if (value.D != null) {
                foreach (BDY item in value.D) {
                    // Only items whose runtime type is exactly BDY are written. Instances of a
                    // subclass are skipped without any error. A null item would throw at GetType.
                    if (item.GetType() == typeof(BDY)) {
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
    /// Writes a GetUMPrompt response: the common response fields followed by AudioData.
    /// </summary>
    internal class GetUMPromptResponseMessageSerializer : XmlObjectWriter<ZUY> {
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
        public override void Write(XmlWriter writer, ZUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            // AudioData is written without a presence check. What happens for a null value is left
            // to ValueWriter.C.
            ValueWriter.Write(writer, value.DO, "AudioData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetUMPromptNames response with an optional PromptNames list.
    /// </summary>
    internal class GetUMPromptNamesResponseMessageSerializer : XmlObjectWriter<HUY> {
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
        public override void Write(XmlWriter writer, HUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            // A non-null but empty list still writes an empty PromptNames element. Only null omits
            // it.
            if (value.CO != null) {
                // The wrapper uses the literal prefix "m" and the messages namespace. Each entry
                // inside it is a String element in the types namespace.
                writer.WriteStartElement("m", "PromptNames", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (string item in value.CO) {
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
    /// Writes only the common response fields. The create response has no type-specific content
    /// here.
    /// </summary>
    internal class CreateUMPromptResponseMessageSerializer : XmlObjectWriter<PUY> {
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
        public override void Write(XmlWriter writer, PUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes only the common response fields, the same shape as the create-prompt response.
    /// </summary>
    internal class DeleteUMPromptsResponseMessageSerializer : XmlObjectWriter<IUY> {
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
        public override void Write(XmlWriter writer, IUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes only the common response fields for a disconnected call.
    /// </summary>
    internal class DisconnectPhoneCallResponseMessageSerializer : XmlObjectWriter<BUY> {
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
        public override void Write(XmlWriter writer, BUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a phone call information response: the common fields, then an optional
    /// PhoneCallInformation child.
    /// </summary>
    internal class GetPhoneCallInformationResponseMessageSerializer : XmlObjectWriter<FUY> {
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
        public override void Write(XmlWriter writer, FUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            // A null value omits the whole PhoneCallInformation element.
            if (value.WO != null) {
                phoneCallInformationSerializer = PhoneCallInformationSerializer.GetInstance("PhoneCallInformation", "http://schemas.microsoft.com/exchange/services/2006/messages");
                phoneCallInformationSerializer.Write(writer, value.WO);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the state of a call. The two enum values and the response text are always written.
    /// The response code appears only when its flag is set.
    /// </summary>
    internal class PhoneCallInformationSerializer : XmlObjectWriter<XUY> {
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
        public override void Write(XmlWriter writer, XUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The cast to Enum picks the enum form of ValueWriter.C rather than a numeric one.
            ValueWriter.Write(writer, (Enum)value.D, "PhoneCallState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, (Enum)value.C, "ConnectionFailureCause", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.O, "SIPResponseText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The response code is a value that needs a separate presence flag, so the flag, not
            // the value, decides whether the element is written.
            if (value.T) {
                ValueWriter.Write(writer, value.A, "SIPResponseCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a play-on-phone response with an optional PhoneCallId child.
    /// </summary>
    internal class PlayOnPhoneResponseMessageSerializer : XmlObjectWriter<MUY> {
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
        public override void Write(XmlWriter writer, MUY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (value.YO != null) {
                this.phoneCallIdSerializer = PhoneCallIdSerializer.GetInstance("PhoneCallId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.phoneCallIdSerializer.Write(writer, value.YO);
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
    internal class PhoneCallIdSerializer : XmlObjectWriter<DGY> {
        public PhoneCallIdSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static PhoneCallIdSerializer GetInstance(string elementName, string xmlNamespace) {
            PhoneCallIdSerializer serializer = XmlWriterCache.Find<PhoneCallIdSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new PhoneCallIdSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, DGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes one mail tips response: the common fields and an optional MailTips child. This is
    /// also the per-recipient writer used inside GetMailTipsResponseMessageSerializer.
    /// </summary>
    internal class MailTipsResponseMessageSerializer : XmlObjectWriter<CGY> {
        private ResponseMessageXmlWriter responseMessageSerializer;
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
        public override void Write(XmlWriter writer, CGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (value.OO != null) {
                this.mailTipsSerializer = MailTipsSerializer.GetInstance("MailTips", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.mailTipsSerializer.Write(writer, value.OO);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the mail tips of one recipient. RecipientAddress and OutOfOffice are written when
    /// they are not null. PendingMailTips and CustomMailTip are always written. Every other value
    /// depends on its own flag.
    /// </summary>
    internal class MailTipsSerializer : XmlObjectWriter<WGY> {
        private EmailAddressXmlWriter mailboxSerializer;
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
        public override void Write(XmlWriter writer, WGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.D != null) {
                // RecipientAddress is written through the SBC writer, the same writer used for
                // Mailbox elements elsewhere, only under another element name.
                mailboxSerializer = EmailAddressXmlWriter.GetWriter("RecipientAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
                mailboxSerializer.Write(writer, value.D);
            }
            // PendingMailTips is written on every call, even when no other tip is present.
            ValueWriter.Write(writer, (Enum)value.C, "PendingMailTips", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.O != null) {
                this.outOfOfficeSerializer = OutOfOfficeMailTipSerializer.GetInstance("OutOfOffice", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.outOfOfficeSerializer.Write(writer, value.O);
            }
            // Each flag and value pair is separate. Setting a value without its flag drops that
            // element from the output.
            if (value.T) {
                ValueWriter.Write(writer, value.A, "MailboxFull", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.J, "CustomMailTip", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.Q) {
                ValueWriter.Write(writer, value.R, "TotalMemberCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.L) {
                ValueWriter.Write(writer, value.U, "ExternalMemberCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.V) {
                ValueWriter.Write(writer, value.N, "MaxMessageSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.I) {
                ValueWriter.Write(writer, value.Z, "DeliveryRestricted", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.M) {
                ValueWriter.Write(writer, value.B, "IsModerated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.WC) {
                ValueWriter.Write(writer, value.DC, "InvalidRecipient", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.OC) {
                ValueWriter.Write(writer, value.YC, "Scope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the OutOfOffice tip. Both children are optional, so an instance with both null
    /// produces an empty OutOfOffice element.
    /// </summary>
    internal class OutOfOfficeMailTipSerializer : XmlObjectWriter<YGY> {
        private ReplyBodySerializer replyBodySerializer;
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
        public override void Write(XmlWriter writer, YGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.D != null) {
                this.replyBodySerializer = ReplyBodySerializer.GetInstance("ReplyBody", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.replyBodySerializer.Write(writer, value.D);
            }
            if (value.C != null) {
                this.durationSerializer = DurationSerializer.GetInstance("Duration", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.durationSerializer.Write(writer, value.C);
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
    internal class ReplyBodySerializer : XmlObjectWriter<OGY> {
        public ReplyBodySerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
        }
        public static ReplyBodySerializer GetInstance(string elementName, string xmlNamespace) {
            ReplyBodySerializer serializer = XmlWriterCache.Find<ReplyBodySerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null) {
                serializer = new ReplyBodySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter writer, OGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.C, "lang", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, value.D, "Message", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a Duration as StartTime then EndTime, both unconditionally and in that fixed order.
    /// </summary>
    internal class DurationSerializer : XmlObjectWriter<AGY> {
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
        public override void Write(XmlWriter writer, AGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.D, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.C, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a GetMailTips response: the common fields, then a ResponseMessages list with one
    /// entry per recipient.
    /// </summary>
    internal class GetMailTipsResponseMessageSerializer : XmlObjectWriter<TGY> {
        private ResponseMessageXmlWriter responseMessageSerializer;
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
        public override void Write(XmlWriter writer, TGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            // A null list omits ResponseMessages. An empty list writes an empty wrapper.
            if (value.SW != null) {
                writer.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (CGY item in value.SW) {
                    // The per-recipient writer is registered under an empty element name, which is
                    // not the same as null. The ElementName != null check in
                    // MailTipsResponseMessageSerializer.WE therefore passes for it.
                    mailTipsResponseSerializer = MailTipsResponseMessageSerializer.GetInstance("", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    mailTipsResponseSerializer.Write(writer, item);
                }
                writer.WriteEndElement();
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a password expiration response: the common fields, then PasswordExpirationDate, which
    /// has no presence check.
    /// </summary>
    internal class GetPasswordExpirationDateResponseMessageSerializer : XmlObjectWriter<JGY> {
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
        public override void Write(XmlWriter writer, JGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            ValueWriter.Write(writer, value.AO, "PasswordExpirationDate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a ResolveNames response with an optional ResolutionSet child.
    /// </summary>
    internal class ResolveNamesResponseMessageSerializer : XmlObjectWriter<RGY> {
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
        public override void Write(XmlWriter writer, RGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (value.TO != null) {
                resolutionSetSerializer = ResolutionSetSerializer.GetInstance("ResolutionSet", "http://schemas.microsoft.com/exchange/services/2006/messages");
                resolutionSetSerializer.Write(writer, value.TO);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a ResolutionSet: the paging values in the types namespace, then one Resolution per
    /// entry.
    /// </summary>
    internal class ResolutionSetSerializer : XmlObjectWriter<QGY> {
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
        public override void Write(XmlWriter writer, QGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.O) {
                ValueWriter.Write(writer, value.C, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.T) {
                ValueWriter.Write(writer, value.A, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.R) {
                ValueWriter.Write(writer, value.J, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.U) {
                ValueWriter.Write(writer, value.Q, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.N) {
                ValueWriter.Write(writer, value.L, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.D != null) {
                foreach (KGY item in value.D) {
                    // Only entries whose type is exactly KGY are written. Subclass instances are
                    // skipped, and a null entry would throw at GetType.
                    if (item.GetType() == typeof(KGY)) {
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
    /// Writes one Resolution. Mailbox comes before Contact, and each one is skipped when it is
    /// null.
    /// </summary>
    internal class ResolutionSerializer : XmlObjectWriter<KGY> {
        private EmailAddressXmlWriter mailboxSerializer;
        private DDW contactSerializer;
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
        public override void Write(XmlWriter writer, KGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.D != null) {
                mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                mailboxSerializer.Write(writer, value.D);
            }
            if (value.C != null) {
                contactSerializer = DDW.YE("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                contactSerializer.Write(writer, value.C);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a client access token response with an optional Token child.
    /// </summary>
    internal class GetClientAccessTokenResponseMessageSerializer : XmlObjectWriter<UGY> {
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
        public override void Write(XmlWriter writer, UGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (value.JO != null) {
                this.tokenSerializer = ClientAccessTokenSerializer.GetInstance("Token", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.tokenSerializer.Write(writer, value.JO);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a token's four values in a fixed order: Id, TokenType, TokenValue, TTL. None of them
    /// has a presence check.
    /// </summary>
    internal class ClientAccessTokenSerializer : XmlObjectWriter<GGY> {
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
        public override void Write(XmlWriter writer, GGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, (Enum)value.C, "TokenType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.O, "TokenValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.A, "TTL", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes a FindItem response: the common fields, then an optional RootFolder, then an optional
    /// HighlightTerms list.
    /// </summary>
    internal class FindItemResponseMessageSerializer : XmlObjectWriter<LGY> {
        private ResponseMessageXmlWriter responseMessageSerializer;
        private FindItemParentSerializer rootFolderSerializer;
        private GRW termSerializer;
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
        public override void Write(XmlWriter writer, LGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            responseMessageSerializer.Write(writer, (HXW)value);
            if (value.RO != null) {
                this.rootFolderSerializer = FindItemParentSerializer.GetInstance("RootFolder", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.rootFolderSerializer.Write(writer, value.RO);
            }
            // A non-null empty term list still writes an empty HighlightTerms element.
            if (value.QO != null) {
                writer.WriteStartElement("m", "HighlightTerms", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ZGY item in value.QO) {
                    termSerializer = GRW.YE("Term", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    /// Writes the RootFolder of a FindItem result: the paging values, then either Groups or Items,
    /// chosen by the exact runtime type of the content.
    /// </summary>
    internal class FindItemParentSerializer : XmlObjectWriter<NGY> {
        private GroupsSerializer groupsSerializer;
        private URW itemsSerializer;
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
        public override void Write(XmlWriter writer, NGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.O) {
                ValueWriter.Write(writer, value.C, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.T) {
                ValueWriter.Write(writer, value.A, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.R) {
                ValueWriter.Write(writer, value.J, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.U) {
                ValueWriter.Write(writer, value.Q, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.N) {
                ValueWriter.Write(writer, value.L, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // The two type checks are independent and compare exact types. Content of any other
            // type, including a subclass of either one, writes nothing after the paging values.
            if (value.D != null) {
                if (value.D.GetType() == typeof(EGY)) {
                    groupsSerializer = GroupsSerializer.GetInstance("Groups", "http://schemas.microsoft.com/exchange/services/2006/types");
                    groupsSerializer.Write(writer, (EGY)value.D);
                }
                if (value.D.GetType() == typeof(VGY)) {
                    this.itemsSerializer = URW.YE("Items", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.itemsSerializer.Write(writer, (VGY)value.D);
                }
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes the Groups element, with one GroupedItems child per group whose type is exactly SGY.
    /// </summary>
    internal class GroupsSerializer : XmlObjectWriter<EGY> {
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
        public override void Write(XmlWriter writer, EGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.D != null) {
                foreach (SGY item in value.D) {
                    if (item.GetType() == typeof(SGY)) {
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
    /// Writes one group: GroupIndex is always written first, then an Items element when the item
    /// list is not null.
    /// </summary>
    internal class GroupedItemsSerializer : XmlObjectWriter<SGY> {
        private URW itemsSerializer;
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
        public override void Write(XmlWriter writer, SGY value) {
            if (ElementName != null) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.D, "GroupIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.C != null) {
                this.itemsSerializer = URW.YE("Items", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemsSerializer.Write(writer, value.C);
            }
            if (ElementName != null) {
                writer.WriteEndElement();
            }
        }
    }
}
