using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
  #pragma warning disable 1591
  #pragma warning disable 1573
  #pragma warning disable 1570

    /// <summary>
    /// Writes one response element. The shared base content comes first and this class adds no
    /// child elements of its own.
    /// </summary>
    internal class ZOW : XmlObjectWriter<RefreshSharingFolderResponse> {
        private ResponseMessageXmlWriter baseSerializer;
        
        public ZOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        /// <summary>
        /// Returns the cached serializer for this element name and namespace, creating and
        /// registering one on first use. The cache key is the namespace, a slash and the element
        /// name. A null name produces the same key text as an empty name, because concatenating
        /// null adds nothing.
        /// </summary>
        public static ZOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            ZOW serializer = XmlWriterCache.Find<ZOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new ZOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// When ElementName is null, no wrapper element is written and the content goes straight
        /// into whatever element is currently open. Derived serializers rely on this to inline base
        /// content inside their own element.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, RefreshSharingFolderResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The base content must be written before anything else, so that its child elements
            // come before any elements added later in the same sequence.
            this.baseSerializer.Write(writer, value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a sharing-data response: the base content, then the encrypted folder data collection,
    /// then the invalid recipients, in that fixed order.
    /// </summary>
    internal class HOW : XmlObjectWriter<GetSharingMetadataResponse> {
        private ResponseMessageXmlWriter baseSerializer;
        
        private POW encryptedDataSerializer;
        
        private IOW invalidRecipientSerializer;
        
        public HOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static HOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            HOW serializer = XmlWriterCache.Find<HOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new HOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// Each array is written only when it is non-null. A null array omits its wrapper element
        /// entirely, while an empty array still writes an empty wrapper.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, GetSharingMetadataResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            if ((value.EncryptedSharedFolderDataCollection != null)) {
                // The collection wrapper is in the messages namespace with the "m" prefix, while
                // each entry inside it uses the types namespace.
                writer.WriteStartElement("m", "EncryptedSharedFolderDataCollection", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.EncryptedSharedFolderDataCollection.Length); i = (i + 1)) {
                    // GetWriter returns the cached instance after the first call, so reassigning the
                    // field inside the loop keeps reusing the same serializer.
                    this.encryptedDataSerializer = POW.GetWriter("EncryptedSharedFolderData", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.encryptedDataSerializer.Write(writer, value.EncryptedSharedFolderDataCollection[i]);
                }
                writer.WriteEndElement();
            }
            // Invalid recipients are written after the encrypted data, keeping the order of the
            // two collections fixed.
            if ((value.InvalidRecipients != null)) {
                writer.WriteStartElement("m", "InvalidRecipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.InvalidRecipients.Length); i = (i + 1)) {
                    this.invalidRecipientSerializer = IOW.GetWriter("InvalidRecipient", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.invalidRecipientSerializer.Write(writer, value.InvalidRecipients[i]);
                }
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class POW : XmlObjectWriter<DQY> {
        
        public POW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static POW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            POW serializer = XmlWriterCache.Find<POW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new POW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, DQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class IOW : XmlObjectWriter<CQY> {
        
        public IOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static IOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            IOW serializer = XmlWriterCache.Find<IOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new IOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// The three child values are always written in this order: SmtpAddress, ResponseCode,
        /// MessageText.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, CQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ResponseCode, "ResponseCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.MessageText, "MessageText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the base content followed by a ResponseMessages list. Several response serializers
    /// below reuse this class with a null name to inline that list inside their own element.
    /// </summary>
    internal class BOW : XmlObjectWriter {
        private ResponseMessageXmlWriter baseSerializer;
        
        private FOW responseMessageSerializer;
        
        public BOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static BOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            BOW serializer = XmlWriterCache.Find<BOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new BOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// This method does not override a base method. Callers must hold a BOW reference to reach
        /// it.
        /// </summary>
        public void Write(System.Xml.XmlWriter writer, WQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // A null message array omits the ResponseMessages element. An empty array writes it
            // with no children.
            if ((value.ResponseMessages != null)) {
                writer.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.ResponseMessages.Length); i = (i + 1)) {
                    // Each message is written through a serializer built with an empty element
                    // name rather than null. An empty name is not null, so the ElementName checks
                    // in FOW still pass.
                    this.responseMessageSerializer = FOW.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    this.responseMessageSerializer.Write(writer, value.ResponseMessages[i]);
                }
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one delegate response message: the base content, then an optional DelegateUser
    /// element in the messages namespace.
    /// </summary>
    internal class FOW : XmlObjectWriter<YQY> {
        private ResponseMessageXmlWriter baseSerializer;
        
        private XOW delegateUserSerializer;
        
        public FOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static FOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            FOW serializer = XmlWriterCache.Find<FOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new FOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, YQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // The DelegateUser element is written only when a user is present.
            if ((value.DelegateUser != null)) {
                this.delegateUserSerializer = XOW.GetWriter("DelegateUser", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.delegateUserSerializer.Write(writer, value.DelegateUser);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one delegate user. The fixed order of its children is UserId, DelegatePermissions,
    /// ReceiveCopiesOfMeetingMessages, ViewPrivateItems.
    /// </summary>
    internal class XOW : XmlObjectWriter<OQY> {
        private MOW userIdSerializer;
        
        private DAW permissionsSerializer;
        
        public XOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static XOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            XOW serializer = XmlWriterCache.Find<XOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new XOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, OQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((value.UserId != null)) {
                this.userIdSerializer = MOW.GetWriter("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.userIdSerializer.Write(writer, value.UserId);
            }
            if ((value.DelegatePermissions != null)) {
                this.permissionsSerializer = DAW.GetWriter("DelegatePermissions", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.permissionsSerializer.Write(writer, value.DelegatePermissions);
            }
            // The two boolean settings are written only when their companion flags are set. An
            // unset flag omits the element, so the value's default is never sent.
            if (value.ReceiveCopiesOfMeetingMessagesSpecified) {
                ValueWriter.Write(writer, value.ReceiveCopiesOfMeetingMessages, "ReceiveCopiesOfMeetingMessages", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.ViewPrivateItemsSpecified) {
                ValueWriter.Write(writer, value.ViewPrivateItems, "ViewPrivateItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class MOW : XmlObjectWriter<AQY> {
        
        public MOW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static MOW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            MOW serializer = XmlWriterCache.Find<MOW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new MOW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// Writes a user identifier. SID, PrimarySmtpAddress, DisplayName and ExternalUserIdentity
        /// are passed through unconditionally. DistinguishedUser is written only when its companion
        /// flag is set.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, AQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.SID, "SID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.PrimarySmtpAddress, "PrimarySmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.DistinguishedUserSpecified) {
                ValueWriter.Write(writer, value.DistinguishedUser, "DistinguishedUser", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.ExternalUserIdentity, "ExternalUserIdentity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class DAW : XmlObjectWriter<TQY> {
        
        public DAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static DAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            DAW serializer = XmlWriterCache.Find<DAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new DAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// Each folder permission level has its own companion flag and is written only when that
        /// flag is set. The output order is always Calendar, Tasks, Inbox, Contacts, Notes,
        /// Journal, whatever order the flags were set in.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, TQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.CalendarFolderPermissionLevelSpecified) {
                ValueWriter.Write(writer, value.CalendarFolderPermissionLevel, "CalendarFolderPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.TasksFolderPermissionLevelSpecified) {
                ValueWriter.Write(writer, value.TasksFolderPermissionLevel, "TasksFolderPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.InboxFolderPermissionLevelSpecified) {
                ValueWriter.Write(writer, value.InboxFolderPermissionLevel, "InboxFolderPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.ContactsFolderPermissionLevelSpecified) {
                ValueWriter.Write(writer, value.ContactsFolderPermissionLevel, "ContactsFolderPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.NotesFolderPermissionLevelSpecified) {
                ValueWriter.Write(writer, value.NotesFolderPermissionLevel, "NotesFolderPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.JournalFolderPermissionLevelSpecified) {
                ValueWriter.Write(writer, value.JournalFolderPermissionLevel, "JournalFolderPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// This response adds nothing to the ResponseMessages list that BOW writes inline, using a null
    /// name.
    /// </summary>
    internal class CAW : XmlObjectWriter<UpdateDelegateResponse> {
        private BOW baseSerializer;
        
        public CAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = BOW.GetWriter(null, xmlNamespace);
        }
        
        public static CAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            CAW serializer = XmlWriterCache.Find<CAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new CAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, UpdateDelegateResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// This response adds nothing beyond the inline ResponseMessages list.
    /// </summary>
    internal class WAW : XmlObjectWriter<RemoveDelegateResponse> {
        private BOW baseSerializer;
        
        public WAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = BOW.GetWriter(null, xmlNamespace);
        }
        
        public static WAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            WAW serializer = XmlWriterCache.Find<WAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new WAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, RemoveDelegateResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// This response adds nothing beyond the inline ResponseMessages list.
    /// </summary>
    internal class YAW : XmlObjectWriter<AddDelegateResponse> {
        private BOW baseSerializer;
        
        public YAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = BOW.GetWriter(null, xmlNamespace);
        }
        
        public static YAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            YAW serializer = XmlWriterCache.Find<YAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new YAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, AddDelegateResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the inline ResponseMessages list, then the optional DeliverMeetingRequests element.
    /// </summary>
    internal class OAW : XmlObjectWriter<GetDelegateResponse> {
        private BOW baseSerializer;
        
        public OAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = BOW.GetWriter(null, xmlNamespace);
        }
        
        public static OAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            OAW serializer = XmlWriterCache.Find<OAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new OAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, GetDelegateResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // DeliverMeetingRequests is written only when its companion flag is set, and it always
            // comes after the response messages.
            if (value.DeliverMeetingRequestsSpecified) {
                ValueWriter.Write(writer, value.DeliverMeetingRequests, "DeliverMeetingRequests", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an identifier conversion response: the base content, then an optional AlternateId
    /// element in the messages namespace.
    /// </summary>
    internal class AAW : XmlObjectWriter<ConvertIdResponseMessage> {
        private ResponseMessageXmlWriter baseSerializer;
        
        private TAW alternateIdSerializer;
        
        public AAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static AAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            AAW serializer = XmlWriterCache.Find<AAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new AAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, ConvertIdResponseMessage value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            if ((value.WY != null)) {
                this.alternateIdSerializer = TAW.GetWriter("AlternateId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.alternateIdSerializer.Write(writer, value.WY);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// The base of the alternate-id chain. It writes only the Format value, and JAW, RAW and QAW
    /// each inline it first with a null name.
    /// </summary>
    internal class TAW : XmlObjectWriter {
        
        public TAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static TAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            TAW serializer = XmlWriterCache.Find<TAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new TAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// This is a plain method rather than an override, so JAW and QAW call it through a TAW
        /// field.
        /// </summary>
        public void Write(System.Xml.XmlWriter writer, GQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.Format, "Format", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class JAW : XmlObjectWriter<LQY> {
        private TAW baseSerializer;
        
        public JAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = TAW.GetWriter(null, xmlNamespace);
        }
        
        public static JAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            JAW serializer = XmlWriterCache.Find<JAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new JAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// The resulting order is Format from the base, then FolderId.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, LQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.FolderId, "FolderId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class RAW : XmlObjectWriter<NQY> {
        private JAW baseSerializer;
        
        public RAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = JAW.GetWriter(null, xmlNamespace);
        }
        
        public static RAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            RAW serializer = XmlWriterCache.Find<RAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new RAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// Through JAW and TAW the resulting order is Format, FolderId, ItemId.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, NQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.ItemId, "ItemId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class QAW : XmlObjectWriter<EQY> {
        private TAW baseSerializer;
        
        public QAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = TAW.GetWriter(null, xmlNamespace);
        }
        
        public static QAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            QAW serializer = XmlWriterCache.Find<QAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new QAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// The resulting order is Format, Id, Mailbox, and then IsArchive only when its companion
        /// flag is set.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, EQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if (value.IsArchiveSpecified) {
                ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an item synchronisation response in this order: base content, SyncState, the optional
    /// IncludesLastItemInRange, then Changes.
    /// </summary>
    internal class KAW : XmlObjectWriter<SQY> {
        private ResponseMessageXmlWriter baseSerializer;
        
        private UAW changesSerializer;
        
        public KAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static KAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            KAW serializer = XmlWriterCache.Find<KAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new KAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            // IncludesLastItemInRange is written only when its companion flag is set.
            if (value.IncludesLastItemInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            // A null change list omits the Changes element.
            if ((value.TY != null)) {
                this.changesSerializer = UAW.GetWriter("Changes", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.changesSerializer.Write(writer, value.TY);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes item changes from two parallel arrays. D holds the change objects and C holds the
    /// matching choice for each, which picks the element name.
    /// </summary>
    internal class UAW : XmlObjectWriter<VQY> {
        private GAW itemChangeSerializer;
        
        private LAW deleteSerializer;
        
        private NAW readFlagChangeSerializer;
        
        public UAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static UAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            UAW serializer = XmlWriterCache.Find<UAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new UAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, VQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // When D is null, nothing is written inside the element and C is not read.
            if ((value.D != null)) {
                // The two arrays must have equal lengths. Otherwise an InvalidOperationException
                // is thrown before anything is written for the list.
                if ((value.D.Length != value.C.Length)) {
                    throw new System.InvalidOperationException("Element and its metadata element have different lengths.");
                }
                // Changes are written in array order. For example, the choices Create,
                // ReadFlagChange, Delete produce those three elements in that order.
                for (int i = 0; (i < value.D.Length); i = (i + 1)) {
                    ItemsChoiceType2 item = value.C[i];
                    switch (item) {
                        case ItemsChoiceType2.Create:
                            // The object at each position must match the type the choice requires.
                            // A mismatch throws and stops the output partway through.
                            if ((value.D[i] is ZQY == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            // Create and Update share one serializer class and differ only by
                            // element name, so both require the same object type.
                            this.itemChangeSerializer = GAW.GetWriter("Create", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.itemChangeSerializer.Write(writer, ((ZQY)(value.D[i])));
                            break;
                        case ItemsChoiceType2.Delete:
                            if ((value.D[i] is HQY == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.deleteSerializer = LAW.GetWriter("Delete", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.deleteSerializer.Write(writer, ((HQY)(value.D[i])));
                            break;
                        case ItemsChoiceType2.ReadFlagChange:
                            if ((value.D[i] is PQY == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.readFlagChangeSerializer = NAW.GetWriter("ReadFlagChange", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.readFlagChangeSerializer.Write(writer, ((PQY)(value.D[i])));
                            break;
                        // Update is handled inside the default branch. Any other choice value
                        // writes nothing for that position and does not throw.
                        default:
                            if ((item == ItemsChoiceType2.Update)) {
                                if ((value.D[i] is ZQY == false)) {
                                    throw new System.InvalidOperationException("Element name does not match its type.");
                                }
                                this.itemChangeSerializer = GAW.GetWriter("Update", "http://schemas.microsoft.com/exchange/services/2006/types");
                                this.itemChangeSerializer.Write(writer, ((ZQY)(value.D[i])));
                            }
                            break;
                    }
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one created or updated item. The item's runtime type picks the element name and the
    /// serializer.
    /// </summary>
    internal class GAW : XmlObjectWriter<ZQY> {
        private MeetingCancellationXmlWriter meetingCancellationSerializer;
        
        private MeetingMessageXmlWriter meetingMessageSerializer;
        
        private ContactXmlWriter contactSerializer;
        
        private MeetingRequestXmlWriter meetingRequestSerializer;
        
        private MeetingResponseXmlWriter meetingResponseSerializer;
        
        private CalendarItemXmlWriter calendarItemSerializer;
        
        private DistributionListXmlWriter distributionListSerializer;
        
        private MessageXmlWriter messageSerializer;
        
        private PostItemXmlWriter postItemSerializer;
        
        private TaskXmlWriter taskSerializer;
        
        private ItemXmlWriter itemSerializer;
        
        public GAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static GAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            GAW serializer = XmlWriterCache.Find<GAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new GAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, ZQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Types are compared exactly with GetType, not with "is". A subclass of any listed
            // type matches no branch, and the element is left empty.
            if ((value.D != null)) {
                // Each check compares against a different exact type, so at most one branch writes
                // even though the checks are separate ifs rather than else-ifs.
                if ((value.D.GetType() == typeof(MeetingCancellation))) {
                    this.meetingCancellationSerializer = MeetingCancellationXmlWriter.GetWriter("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingCancellationSerializer.Write(writer, ((MeetingCancellation)(value.D)));
                }
                if ((value.D.GetType() == typeof(MeetingMessage))) {
                    this.meetingMessageSerializer = MeetingMessageXmlWriter.GetWriter("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingMessageSerializer.Write(writer, ((MeetingMessage)(value.D)));
                }
                if ((value.D.GetType() == typeof(TOY))) {
                    this.contactSerializer = ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.contactSerializer.Write(writer, ((TOY)(value.D)));
                }
                if ((value.D.GetType() == typeof(MeetingRequest))) {
                    this.meetingRequestSerializer = MeetingRequestXmlWriter.GetWriter("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingRequestSerializer.Write(writer, ((MeetingRequest)(value.D)));
                }
                if ((value.D.GetType() == typeof(MeetingResponse))) {
                    this.meetingResponseSerializer = MeetingResponseXmlWriter.GetWriter("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingResponseSerializer.Write(writer, ((MeetingResponse)(value.D)));
                }
                if ((value.D.GetType() == typeof(CalendarItem))) {
                    this.calendarItemSerializer = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.calendarItemSerializer.Write(writer, ((CalendarItem)(value.D)));
                }
                if ((value.D.GetType() == typeof(DistributionList))) {
                    this.distributionListSerializer = DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.distributionListSerializer.Write(writer, ((DistributionList)(value.D)));
                }
                if ((value.D.GetType() == typeof(TWY))) {
                    this.messageSerializer = MessageXmlWriter.GetWriter("Message", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.messageSerializer.Write(writer, ((TWY)(value.D)));
                }
                if ((value.D.GetType() == typeof(PostItem))) {
                    this.postItemSerializer = PostItemXmlWriter.GetWriter("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.postItemSerializer.Write(writer, ((PostItem)(value.D)));
                }
                if ((value.D.GetType() == typeof(ZOY))) {
                    this.taskSerializer = TaskXmlWriter.GetWriter("Task", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.taskSerializer.Write(writer, ((ZOY)(value.D)));
                }
                // This branch handles the generic item type and passes the value without a cast.
                if ((value.D.GetType() == typeof(AWY))) {
                    this.itemSerializer = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.itemSerializer.Write(writer, value.D);
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class LAW : XmlObjectWriter<HQY> {
        private ItemIdXmlWriter itemIdSerializer;
        
        public LAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static LAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            LAW serializer = XmlWriterCache.Find<LAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new LAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// Writes a deleted item. Only its ItemId is written, and nothing inside the element when
        /// the id is null.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, HQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((value.D != null)) {
                this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemIdSerializer.Write(writer, value.D);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    internal class NAW : XmlObjectWriter<PQY> {
        private ItemIdXmlWriter itemIdSerializer;
        
        public NAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static NAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            NAW serializer = XmlWriterCache.Find<NAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new NAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// ItemId is written only when present, but IsRead is always passed through after it.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, PQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((value.D != null)) {
                this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemIdSerializer.Write(writer, value.D);
            }
            ValueWriter.Write(writer, value.IsRead, "IsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a folder synchronisation response in this order: base content, SyncState, the
    /// optional IncludesLastFolderInRange, then Changes.
    /// </summary>
    internal class EAW : XmlObjectWriter<IQY> {
        private ResponseMessageXmlWriter baseSerializer;
        
        private SAW changesSerializer;
        
        public EAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static EAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            EAW serializer = XmlWriterCache.Find<EAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new EAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, IQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            // IncludesLastFolderInRange is written only when its companion flag is set.
            if (value.IncludesLastFolderInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastFolderInRange, "IncludesLastFolderInRange", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if ((value.TY != null)) {
                this.changesSerializer = SAW.GetWriter("Changes", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.changesSerializer.Write(writer, value.TY);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes folder changes from the parallel arrays D and C. It follows the same rules as the
    /// item change list: the lengths must match, and the type at each position must match its
    /// choice.
    /// </summary>
    internal class SAW : XmlObjectWriter<BQY> {
        private VAW folderChangeSerializer;
        
        private XTW deleteSerializer;
        
        public SAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SAW serializer = XmlWriterCache.Find<SAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, BQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((value.D != null)) {
                // Unequal lengths throw before any change is written.
                if ((value.D.Length != value.C.Length)) {
                    throw new System.InvalidOperationException("Element and its metadata element have different lengths.");
                }
                for (int i = 0; (i < value.D.Length); i = (i + 1)) {
                    ItemsChoiceType1 item = value.C[i];
                    switch (item) {
                        case ItemsChoiceType1.Create:
                            if ((value.D[i] is FQY == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.folderChangeSerializer = VAW.GetWriter("Create", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.folderChangeSerializer.Write(writer, ((FQY)(value.D[i])));
                            break;
                        case ItemsChoiceType1.Delete:
                            if ((value.D[i] is OUY == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.deleteSerializer = XTW.GetWriter("Delete", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.deleteSerializer.Write(writer, ((OUY)(value.D[i])));
                            break;
                        // Update is handled in the default branch. Any other choice value is
                        // skipped silently.
                        default:
                            if ((item == ItemsChoiceType1.Update)) {
                                if ((value.D[i] is FQY == false)) {
                                    throw new System.InvalidOperationException("Element name does not match its type.");
                                }
                                this.folderChangeSerializer = VAW.GetWriter("Update", "http://schemas.microsoft.com/exchange/services/2006/types");
                                this.folderChangeSerializer.Write(writer, ((FQY)(value.D[i])));
                            }
                            break;
                    }
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one created or updated folder, with the element picked by the exact runtime type.
    /// </summary>
    internal class VAW : XmlObjectWriter<FQY> {
        private FolderXmlWriter folderSerializer;
        
        private TasksFolderXmlWriter tasksFolderSerializer;
        
        private CalendarFolderXmlWriter calendarFolderSerializer;
        
        private ContactsFolderXmlWriter contactsFolderSerializer;
        
        private SearchFolderXmlWriter searchFolderSerializer;
        
        public VAW(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static VAW GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            VAW serializer = XmlWriterCache.Find<VAW>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new VAW(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, FQY value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // GetType is compared exactly, so a subclass of a listed folder type writes nothing
            // inside the element.
            if ((value.D != null)) {
                if ((value.D.GetType() == typeof(JKY))) {
                    this.folderSerializer = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.folderSerializer.Write(writer, ((JKY)(value.D)));
                }
                if ((value.D.GetType() == typeof(TasksFolder))) {
                    this.tasksFolderSerializer = TasksFolderXmlWriter.GetWriter("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.tasksFolderSerializer.Write(writer, ((TasksFolder)(value.D)));
                }
                if ((value.D.GetType() == typeof(CalendarFolder))) {
                    this.calendarFolderSerializer = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.calendarFolderSerializer.Write(writer, ((CalendarFolder)(value.D)));
                }
                if ((value.D.GetType() == typeof(ContactsFolder))) {
                    this.contactsFolderSerializer = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.contactsFolderSerializer.Write(writer, ((ContactsFolder)(value.D)));
                }
                if ((value.D.GetType() == typeof(SearchFolder))) {
                    this.searchFolderSerializer = SearchFolderXmlWriter.GetWriter("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.searchFolderSerializer.Write(writer, ((SearchFolder)(value.D)));
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
}
