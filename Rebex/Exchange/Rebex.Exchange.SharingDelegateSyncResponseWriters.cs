/*
 * Turns response objects for sharing-folder refresh, sharing metadata, delegate management, id
 * conversion and folder and item synchronization into XML, with one writer class per type. Each
 * writer is obtained through its static GetWriter, which looks it up in XmlWriterCache under the
 * key namespace + "/" + element name and builds and registers a new one on a miss. Write opens and
 * closes an element only when ElementName is set, so a writer made with a null name emits its
 * content straight into whatever element the caller already has open. Derived writers use that to
 * inline a null-named base writer first and then append their own members. Lists and choice arrays
 * are written entry by entry through child writers fetched from the same cache.
 */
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
    /// Writes a RefreshSharingFolderResponse, which carries nothing beyond the common response
    /// fields, so the whole body comes from the inlined ResponseMessageXmlWriter.
    /// </summary>
    internal class RefreshSharingFolderResponseXmlWriter : XmlObjectWriter<RefreshSharingFolderResponse> {
        /// <summary>
        /// Shared response-message writer created with a null element name; its output lands
        /// directly inside this writer's element rather than in a wrapper element of its own.
        /// </summary>
        private ResponseMessageXmlWriter baseSerializer;
        
        public RefreshSharingFolderResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // Fetched once per instance in the constructor, with the same namespace as this
            // writer, so Write does no cache lookup for the base part.
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        /// <summary>
        /// Returns the cached writer for this namespace and element name, creating and registering
        /// one on the first request. For example, namespace N and name Foo give the key "N/Foo"; a
        /// null name concatenates as an empty string, giving the key "N/".
        /// </summary>
        public static RefreshSharingFolderResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            RefreshSharingFolderResponseXmlWriter serializer = XmlWriterCache.Find<RefreshSharingFolderResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new RefreshSharingFolderResponseXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(System.Xml.XmlWriter writer, RefreshSharingFolderResponse value) {
            // A null ElementName means the caller has already opened the element, so only the
            // content is written; the same test guards the WriteEndElement below, which keeps
            // start and end tags paired.
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The value is passed as its ResponseMessage base, so only the shared status fields
            // are written here.
            this.baseSerializer.Write(writer, value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the common response fields, followed by two optional lists, the encrypted folder data
    /// and the invalid recipients, each in its own container element in the messages namespace.
    /// </summary>
    internal class GetSharingMetadataResponseXmlWriter : XmlObjectWriter<GetSharingMetadataResponse> {
        private ResponseMessageXmlWriter baseSerializer;
        
        /// <summary>
        /// Child writer for each EncryptedSharedFolderData entry; it is assigned from the cache
        /// inside the write loop rather than in the constructor, so it stays null until the first
        /// non-empty list is written.
        /// </summary>
        private EncryptedSharedFolderDataXmlWriter encryptedDataSerializer;
        
        /// <summary>
        /// Child writer for each InvalidRecipient entry, filled lazily in the same way as the
        /// encrypted-data writer.
        /// </summary>
        private InvalidRecipientXmlWriter invalidRecipientSerializer;
        
        public GetSharingMetadataResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static GetSharingMetadataResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            GetSharingMetadataResponseXmlWriter serializer = XmlWriterCache.Find<GetSharingMetadataResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new GetSharingMetadataResponseXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(System.Xml.XmlWriter writer, GetSharingMetadataResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The base fields are written first, so they precede both list containers in the
            // output.
            this.baseSerializer.Write(writer, value);
            // A null array omits the container entirely, while an empty array still writes an
            // empty EncryptedSharedFolderDataCollection element with no children.
            if ((value.EncryptedSharedFolderDataCollection != null)) {
                // The container uses the literal prefix "m" for the messages namespace instead of
                // asking XmlNamespacePrefixes, while each entry inside is named in the types
                // namespace.
                writer.WriteStartElement("m", "EncryptedSharedFolderDataCollection", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.EncryptedSharedFolderDataCollection.Length); i = (i + 1)) {
                    // GetWriter returns the cached instance after the first call, so reassigning the
                    // field inside the loop keeps reusing the same serializer.
                    this.encryptedDataSerializer = EncryptedSharedFolderDataXmlWriter.GetWriter("EncryptedSharedFolderData", "http://schemas.microsoft.com/exchange/services/2006/types");
                    // Entries are written in array order, one EncryptedSharedFolderData element
                    // per index.
                    this.encryptedDataSerializer.Write(writer, value.EncryptedSharedFolderDataCollection[i]);
                }
                writer.WriteEndElement();
            }
            // Same rule as for the previous list: null skips the InvalidRecipients container, a
            // zero-length array writes it empty, and each entry becomes an InvalidRecipient
            // element in the types namespace.
            if ((value.InvalidRecipients != null)) {
                writer.WriteStartElement("m", "InvalidRecipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.InvalidRecipients.Length); i = (i + 1)) {
                    this.invalidRecipientSerializer = InvalidRecipientXmlWriter.GetWriter("InvalidRecipient", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.invalidRecipientSerializer.Write(writer, value.InvalidRecipients[i]);
                }
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writer for EncryptedSharedFolderData entries; its Write reads no member of the value, so an
    /// entry produces only its start and end tags, or nothing at all when ElementName is null.
    /// </summary>
    internal class EncryptedSharedFolderDataXmlWriter : XmlObjectWriter<EncryptedSharedFolderData> {
        
        public EncryptedSharedFolderDataXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static EncryptedSharedFolderDataXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            EncryptedSharedFolderDataXmlWriter serializer = XmlWriterCache.Find<EncryptedSharedFolderDataXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new EncryptedSharedFolderDataXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, EncryptedSharedFolderData value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one invalid-recipient entry as three child elements in the types namespace, in the
    /// fixed order SmtpAddress, ResponseCode, MessageText.
    /// </summary>
    internal class InvalidRecipientXmlWriter : XmlObjectWriter<InvalidRecipient> {
        
        public InvalidRecipientXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// Different element names under the same namespace get separate cached instances, because
        /// the name is part of the lookup key.
        /// </summary>
        public static InvalidRecipientXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            InvalidRecipientXmlWriter serializer = XmlWriterCache.Find<InvalidRecipientXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new InvalidRecipientXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, InvalidRecipient value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Each field goes through ValueWriter as an element; none of the three is guarded by a
            // Specified flag or a null test here, so all three calls run for every value.
            ValueWriter.Write(writer, value.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.ResponseCode, "ResponseCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.MessageText, "MessageText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Shared part of the add, remove, update and get delegate responses: the common response
    /// fields, then a ResponseMessages list of per-delegate results. It derives from the
    /// non-generic XmlObjectWriter, so the four delegate response writers reach it only through a
    /// typed field.
    /// </summary>
    internal class BaseDelegateResponseXmlWriter : XmlObjectWriter {
        private ResponseMessageXmlWriter baseSerializer;
        
        /// <summary>
        /// Writer for each DelegateUserResponseMessage in the list; it is reassigned from the cache
        /// for every entry.
        /// </summary>
        private DelegateUserResponseMessageXmlWriter responseMessageSerializer;
        
        public BaseDelegateResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // The common response writer is fetched with a null name so its fields are written
            // inside whatever element this writer, or its caller, has open.
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static BaseDelegateResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            BaseDelegateResponseXmlWriter serializer = XmlWriterCache.Find<BaseDelegateResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new BaseDelegateResponseXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// This method does not override a base method. Callers must hold a BaseDelegateResponseXmlWriter reference to reach
        /// it.
        /// </summary>
        public void Write(System.Xml.XmlWriter writer, BaseDelegateResponseMessage value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The common status fields always precede the ResponseMessages container in the
            // output.
            this.baseSerializer.Write(writer, value);
            // A null array omits the ResponseMessages container; an empty array writes it with no
            // children.
            if ((value.ResponseMessages != null)) {
                writer.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                for (int i = 0; (i < value.ResponseMessages.Length); i = (i + 1)) {
                    // Each message is written through a serializer built with an empty element
                    // name rather than null. An empty name is not null, so the ElementName checks
                    // in DelegateUserResponseMessageXmlWriter still pass.
                    this.responseMessageSerializer = DelegateUserResponseMessageXmlWriter.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    this.responseMessageSerializer.Write(writer, value.ResponseMessages[i]);
                }
                // Closes the ResponseMessages container; it is only reached when the array was not
                // null, matching the start tag written above.
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one per-delegate result: the common response fields, followed by a DelegateUser
    /// element in the messages namespace when the value carries one.
    /// </summary>
    internal class DelegateUserResponseMessageXmlWriter : XmlObjectWriter<DelegateUserResponseMessage> {
        private ResponseMessageXmlWriter baseSerializer;
        
        /// <summary>
        /// Child writer for the DelegateUser part, fetched from the cache on each write that has a
        /// delegate.
        /// </summary>
        private DelegateUserXmlWriter delegateUserSerializer;
        
        public DelegateUserResponseMessageXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // Base writer with a null name, so the status fields are emitted directly inside this
            // result's element.
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static DelegateUserResponseMessageXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            DelegateUserResponseMessageXmlWriter serializer = XmlWriterCache.Find<DelegateUserResponseMessageXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new DelegateUserResponseMessageXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, DelegateUserResponseMessage value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // A null DelegateUser writes nothing further, leaving only the status fields inside
            // the element.
            if ((value.DelegateUser != null)) {
                // The DelegateUser element itself is named in the messages namespace, while
                // DelegateUserXmlWriter writes its children in the types namespace.
                this.delegateUserSerializer = DelegateUserXmlWriter.GetWriter("DelegateUser", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.delegateUserSerializer.Write(writer, value.DelegateUser);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a delegate: its user id and permissions as nested elements when they are set, then
    /// two boolean flags that are emitted only when their Specified companions are true.
    /// </summary>
    internal class DelegateUserXmlWriter : XmlObjectWriter<DelegateUser> {
        /// <summary>
        /// Child writer for the UserId element, fetched from the cache only when a UserId is
        /// present.
        /// </summary>
        private UserIdXmlWriter userIdSerializer;
        
        private DelegatePermissionsXmlWriter permissionsSerializer;
        
        public DelegateUserXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// The only call in these writers asks for the name DelegateUser in the messages namespace,
        /// so one cached instance serves every DelegateUserResponseMessage written here.
        /// </summary>
        public static DelegateUserXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            DelegateUserXmlWriter serializer = XmlWriterCache.Find<DelegateUserXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new DelegateUserXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, DelegateUser value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // UserId and DelegatePermissions are references, so null is their absence test; the
            // two flags below are values and depend on the Specified properties instead.
            if ((value.UserId != null)) {
                this.userIdSerializer = UserIdXmlWriter.GetWriter("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.userIdSerializer.Write(writer, value.UserId);
            }
            if ((value.DelegatePermissions != null)) {
                this.permissionsSerializer = DelegatePermissionsXmlWriter.GetWriter("DelegatePermissions", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.permissionsSerializer.Write(writer, value.DelegatePermissions);
            }
            // With ReceiveCopiesOfMeetingMessagesSpecified false the element is left out whatever
            // ReceiveCopiesOfMeetingMessages holds, so setting the value alone does not make it
            // appear.
            if (value.ReceiveCopiesOfMeetingMessagesSpecified) {
                ValueWriter.Write(writer, value.ReceiveCopiesOfMeetingMessages, "ReceiveCopiesOfMeetingMessages", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // ViewPrivateItems follows the same rule and comes last, after
            // ReceiveCopiesOfMeetingMessages, when both are specified.
            if (value.ViewPrivateItemsSpecified) {
                ValueWriter.Write(writer, value.ViewPrivateItems, "ViewPrivateItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a user identity as child elements SID, PrimarySmtpAddress, DisplayName, optionally
    /// DistinguishedUser, then ExternalUserIdentity, all in the types namespace and in that order.
    /// </summary>
    internal class UserIdXmlWriter : XmlObjectWriter<UserId> {
        
        public UserIdXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static UserIdXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            UserIdXmlWriter serializer = XmlWriterCache.Find<UserIdXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new UserIdXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, UserId value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The three reference members are passed to ValueWriter without a null test here; what
            // appears for a null member is decided inside ValueWriter.
            ValueWriter.Write(writer, value.SID, "SID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.PrimarySmtpAddress, "PrimarySmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // DistinguishedUser is the only member of this writer behind a Specified flag; the
            // other four are handed to ValueWriter on every call.
            if (value.DistinguishedUserSpecified) {
                ValueWriter.Write(writer, value.DistinguishedUser, "DistinguishedUser", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.ExternalUserIdentity, "ExternalUserIdentity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes up to six folder permission levels, each emitted only when its own Specified flag is
    /// set, in the fixed order calendar, tasks, inbox, contacts, notes, journal. With all six flags
    /// false the element is written with no children.
    /// </summary>
    internal class DelegatePermissionsXmlWriter : XmlObjectWriter<DelegatePermissions> {
        
        public DelegatePermissionsXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static DelegatePermissionsXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            DelegatePermissionsXmlWriter serializer = XmlWriterCache.Find<DelegatePermissionsXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new DelegatePermissionsXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, DelegatePermissions value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Example: with only TasksFolderPermissionLevelSpecified and
            // JournalFolderPermissionLevelSpecified true, the output holds
            // TasksFolderPermissionLevel then JournalFolderPermissionLevel and nothing else,
            // regardless of the other level values.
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
    /// This response adds nothing to the ResponseMessages list that BaseDelegateResponseXmlWriter writes inline, using a null
    /// name.
    /// </summary>
    internal class UpdateDelegateResponseXmlWriter : XmlObjectWriter<UpdateDelegateResponse> {
        /// <summary>
        /// Delegate-response base writer with a null name; it supplies the status fields and the
        /// ResponseMessages list for this response.
        /// </summary>
        private BaseDelegateResponseXmlWriter baseSerializer;
        
        public UpdateDelegateResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // Fetched with a null name so BaseDelegateResponseXmlWriter writes no wrapper element
            // of its own, keeping its output inside this UpdateDelegateResponse element.
            this.baseSerializer = BaseDelegateResponseXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static UpdateDelegateResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            UpdateDelegateResponseXmlWriter serializer = XmlWriterCache.Find<UpdateDelegateResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new UpdateDelegateResponseXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, UpdateDelegateResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The value is handed over as a BaseDelegateResponseMessage, which selects the plain,
            // non-override Write on the base writer.
            this.baseSerializer.Write(writer, value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a RemoveDelegateResponse entirely through the shared delegate-response writer;
    /// nothing is added after the ResponseMessages list.
    /// </summary>
    internal class RemoveDelegateResponseXmlWriter : XmlObjectWriter<RemoveDelegateResponse> {
        private BaseDelegateResponseXmlWriter baseSerializer;
        
        public RemoveDelegateResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // Same null-name base lookup as the other delegate responses, so for a given namespace
            // they share one cached BaseDelegateResponseXmlWriter.
            this.baseSerializer = BaseDelegateResponseXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static RemoveDelegateResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            RemoveDelegateResponseXmlWriter serializer = XmlWriterCache.Find<RemoveDelegateResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new RemoveDelegateResponseXmlWriter(elementName, xmlNamespace);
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
    /// Writes an AddDelegateResponse entirely through the shared delegate-response writer, with no
    /// members of its own.
    /// </summary>
    internal class AddDelegateResponseXmlWriter : XmlObjectWriter<AddDelegateResponse> {
        private BaseDelegateResponseXmlWriter baseSerializer;
        
        public AddDelegateResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = BaseDelegateResponseXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static AddDelegateResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            AddDelegateResponseXmlWriter serializer = XmlWriterCache.Find<AddDelegateResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new AddDelegateResponseXmlWriter(elementName, xmlNamespace);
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
    /// Writes the shared delegate-response content and then, only when
    /// DeliverMeetingRequestsSpecified is true, a DeliverMeetingRequests element in the messages
    /// namespace.
    /// </summary>
    internal class GetDelegateResponseXmlWriter : XmlObjectWriter<GetDelegateResponse> {
        private BaseDelegateResponseXmlWriter baseSerializer;
        
        public GetDelegateResponseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = BaseDelegateResponseXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static GetDelegateResponseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            GetDelegateResponseXmlWriter serializer = XmlWriterCache.Find<GetDelegateResponseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new GetDelegateResponseXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, GetDelegateResponse value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // Placed after the base call, so DeliverMeetingRequests follows the ResponseMessages
            // container in the output; with the flag false the element is left out even if
            // DeliverMeetingRequests holds a value.
            if (value.DeliverMeetingRequestsSpecified) {
                ValueWriter.Write(writer, value.DeliverMeetingRequests, "DeliverMeetingRequests", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one id-conversion result: the common response fields, then an AlternateId element
    /// when the value carries one.
    /// </summary>
    internal class ConvertIdResponseMessageXmlWriter : XmlObjectWriter<ConvertIdResponseMessage> {
        private ResponseMessageXmlWriter baseSerializer;
        
        /// <summary>
        /// Typed as the base alternate-id writer rather than a per-subtype writer, so one instance
        /// handles every kind of alternate id held by the result.
        /// </summary>
        private AlternateIdBaseXmlWriter alternateIdSerializer;
        
        public ConvertIdResponseMessageXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static ConvertIdResponseMessageXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            ConvertIdResponseMessageXmlWriter serializer = XmlWriterCache.Find<ConvertIdResponseMessageXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new ConvertIdResponseMessageXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, ConvertIdResponseMessage value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Status fields come first, before the AlternateId child element.
            this.baseSerializer.Write(writer, value);
            if ((value.AlternateId != null)) {
                // Written through AlternateIdBaseXmlWriter under the name AlternateId in the
                // messages namespace; that writer's Write takes an AlternateIdBase, so any subtype
                // instance is accepted and its Format attribute is written.
                this.alternateIdSerializer = AlternateIdBaseXmlWriter.GetWriter("AlternateId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.alternateIdSerializer.Write(writer, value.AlternateId);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// The base of the alternate-id chain. It writes only the Format value, and AlternatePublicFolderIdXmlWriter, AlternatePublicFolderItemIdXmlWriter and AlternateIdXmlWriter
    /// each inline it first with a null name.
    /// </summary>
    internal class AlternateIdBaseXmlWriter : XmlObjectWriter {
        
        public AlternateIdBaseXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// The subtype writers ask for this writer with a null name, so for a given namespace they
        /// receive the instance cached under the bare key namespace + "/";
        /// ConvertIdResponseMessageXmlWriter asks for the name AlternateId and gets a separate
        /// instance.
        /// </summary>
        public static AlternateIdBaseXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            AlternateIdBaseXmlWriter serializer = XmlWriterCache.Find<AlternateIdBaseXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new AlternateIdBaseXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// This is a plain method rather than an override, so AlternatePublicFolderIdXmlWriter and AlternateIdXmlWriter call it through a AlternateIdBaseXmlWriter
        /// field.
        /// </summary>
        public void Write(System.Xml.XmlWriter writer, AlternateIdBase value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Format is written as an attribute, so this call has to run right after the start
            // element and before any child content; the subtype writers keep that order by calling
            // the base first and then adding only attributes.
            ValueWriter.Write(writer, value.Format, "Format", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a public-folder alternate id as attributes only: Format from the base writer, then
    /// FolderId.
    /// </summary>
    internal class AlternatePublicFolderIdXmlWriter : XmlObjectWriter<AlternatePublicFolderId> {
        private AlternateIdBaseXmlWriter baseSerializer;
        
        public AlternatePublicFolderIdXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = AlternateIdBaseXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static AlternatePublicFolderIdXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            AlternatePublicFolderIdXmlWriter serializer = XmlWriterCache.Find<AlternatePublicFolderIdXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new AlternatePublicFolderIdXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, AlternatePublicFolderId value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The inlined base writes Format onto this element first, since it has a null name and
            // opens no element of its own.
            this.baseSerializer.Write(writer, value);
            // FolderId is an attribute too, so it can follow Format on the same open start tag.
            ValueWriter.Write(writer, value.FolderId, "FolderId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Extends the public-folder form with an ItemId attribute, reusing
    /// AlternatePublicFolderIdXmlWriter with a null name as its base.
    /// </summary>
    internal class AlternatePublicFolderItemIdXmlWriter : XmlObjectWriter<AlternatePublicFolderItemId> {
        private AlternatePublicFolderIdXmlWriter baseSerializer;
        
        public AlternatePublicFolderItemIdXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // The base is itself a null-named writer that inlines AlternateIdBaseXmlWriter, so the
            // chain is two levels deep yet still writes every attribute onto this one element.
            this.baseSerializer = AlternatePublicFolderIdXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static AlternatePublicFolderItemIdXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            AlternatePublicFolderItemIdXmlWriter serializer = XmlWriterCache.Find<AlternatePublicFolderItemIdXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new AlternatePublicFolderItemIdXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// Through AlternatePublicFolderIdXmlWriter and AlternateIdBaseXmlWriter the resulting order is Format, FolderId, ItemId.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, AlternatePublicFolderItemId value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Writes Format and FolderId before ItemId; all three are attributes of the same
            // element.
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.ItemId, "ItemId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a mailbox alternate id as attributes: Format, Id, Mailbox, and IsArchive only when
    /// IsArchiveSpecified is true.
    /// </summary>
    internal class AlternateIdXmlWriter : XmlObjectWriter<AlternateId> {
        private AlternateIdBaseXmlWriter baseSerializer;
        
        public AlternateIdXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = AlternateIdBaseXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static AlternateIdXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            AlternateIdXmlWriter serializer = XmlWriterCache.Find<AlternateIdXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new AlternateIdXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, AlternateId value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base call first puts Format on the start tag before Id and Mailbox are added.
            this.baseSerializer.Write(writer, value);
            ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            // IsArchive is a value guarded by its Specified flag; leaving the flag false omits the
            // attribute whatever IsArchive holds.
            if (value.IsArchiveSpecified) {
                ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one item-sync result: the common response fields, SyncState, the optional
    /// IncludesLastItemInRange flag, and a Changes element when changes are present, all in the
    /// messages namespace.
    /// </summary>
    internal class SyncFolderItemsResponseMessageXmlWriter : XmlObjectWriter<SyncFolderItemsResponseMessage> {
        private ResponseMessageXmlWriter baseSerializer;
        
        /// <summary>
        /// Child writer for the Changes element, fetched from the cache when Changes is not null.
        /// </summary>
        private SyncFolderItemsChangesXmlWriter changesSerializer;
        
        public SyncFolderItemsResponseMessageXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static SyncFolderItemsResponseMessageXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderItemsResponseMessageXmlWriter serializer = XmlWriterCache.Find<SyncFolderItemsResponseMessageXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderItemsResponseMessageXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderItemsResponseMessage value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // SyncState is written on every call with no presence test before it, unlike the flag
            // and the Changes block below.
            ValueWriter.Write(writer, value.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            // IncludesLastItemInRange is a value, so its Specified companion decides whether the
            // element appears.
            if (value.IncludesLastItemInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            // A null Changes leaves the element out; the writer is requested under the name
            // Changes in the messages namespace, while the change entries inside use the types
            // namespace.
            if ((value.Changes != null)) {
                this.changesSerializer = SyncFolderItemsChangesXmlWriter.GetWriter("Changes", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.changesSerializer.Write(writer, value.Changes);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes item changes from two parallel arrays. Items holds the change objects and ItemsElementName holds the
    /// matching choice for each, which picks the element name.
    /// </summary>
    internal class SyncFolderItemsChangesXmlWriter : XmlObjectWriter<SyncFolderItemsChanges> {
        /// <summary>
        /// Serves both Create and Update entries; the two cache lookups differ only by element
        /// name, so this field points at whichever of the two was fetched last.
        /// </summary>
        private SyncFolderItemsCreateOrUpdateXmlWriter itemChangeSerializer;
        
        /// <summary>
        /// Writer for Delete entries, fetched on the first Delete seen.
        /// </summary>
        private SyncFolderItemsDeleteXmlWriter deleteSerializer;
        
        /// <summary>
        /// Writer for ReadFlagChange entries, fetched on the first such entry seen.
        /// </summary>
        private SyncFolderItemsReadFlagXmlWriter readFlagChangeSerializer;
        
        public SyncFolderItemsChangesXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SyncFolderItemsChangesXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderItemsChangesXmlWriter serializer = XmlWriterCache.Find<SyncFolderItemsChangesXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderItemsChangesXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        /// <summary>
        /// Items and ItemsElementName are walked together by index, and each choice value selects
        /// the element name and the child writer for the entry at the same position.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, SyncFolderItemsChanges value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // When Items is null, nothing is written inside the element and ItemsElementName is not read.
            if ((value.Items != null)) {
                // The two arrays are read by the same index, so a length mismatch is rejected
                // before any change entry is written, though the Changes start tag may already be
                // out.
                if ((value.Items.Length != value.ItemsElementName.Length)) {
                    throw new System.InvalidOperationException("Element and its metadata element have different lengths.");
                }
                for (int i = 0; (i < value.Items.Length); i = (i + 1)) {
                    // The choice at position i, not the runtime type of Items[i], decides the
                    // element name; each case's type check only confirms the two agree. Example:
                    // ItemsElementName [Create, Delete] with Items [a
                    // SyncFolderItemsCreateOrUpdate, a SyncFolderItemsDelete] writes Create then
                    // Delete, while swapping one array alone throws.
                    ItemsChoiceType2 item = value.ItemsElementName[i];
                    switch (item) {
                        case ItemsChoiceType2.Create:
                            // A mismatched entry throws InvalidOperationException midway through
                            // the loop, leaving any earlier entries already written to the
                            // XmlWriter.
                            if ((value.Items[i] is SyncFolderItemsCreateOrUpdate == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            // The Create writer is cached under the types namespace with the name
                            // Create, separate from the Update instance.
                            this.itemChangeSerializer = SyncFolderItemsCreateOrUpdateXmlWriter.GetWriter("Create", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.itemChangeSerializer.Write(writer, ((SyncFolderItemsCreateOrUpdate)(value.Items[i])));
                            break;
                        case ItemsChoiceType2.Delete:
                            if ((value.Items[i] is SyncFolderItemsDelete == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.deleteSerializer = SyncFolderItemsDeleteXmlWriter.GetWriter("Delete", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.deleteSerializer.Write(writer, ((SyncFolderItemsDelete)(value.Items[i])));
                            break;
                        case ItemsChoiceType2.ReadFlagChange:
                            if ((value.Items[i] is SyncFolderItemsReadFlag == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.readFlagChangeSerializer = SyncFolderItemsReadFlagXmlWriter.GetWriter("ReadFlagChange", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.readFlagChangeSerializer.Write(writer, ((SyncFolderItemsReadFlag)(value.Items[i])));
                            break;
                        default:
                            // Update shares SyncFolderItemsCreateOrUpdate with Create and differs
                            // only in the element name; any choice value other than the four
                            // handled ones writes nothing for that position and the loop moves on.
                            if ((item == ItemsChoiceType2.Update)) {
                                if ((value.Items[i] is SyncFolderItemsCreateOrUpdate == false)) {
                                    throw new System.InvalidOperationException("Element name does not match its type.");
                                }
                                this.itemChangeSerializer = SyncFolderItemsCreateOrUpdateXmlWriter.GetWriter("Update", "http://schemas.microsoft.com/exchange/services/2006/types");
                                this.itemChangeSerializer.Write(writer, ((SyncFolderItemsCreateOrUpdate)(value.Items[i])));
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
    /// Wraps one created or updated item, choosing the child writer and element name by the exact
    /// runtime type of Item among eleven item classes.
    /// </summary>
    internal class SyncFolderItemsCreateOrUpdateXmlWriter : XmlObjectWriter<SyncFolderItemsCreateOrUpdate> {
        /// <summary>
        /// One field per item class; each is filled from the cache only when an item of that exact
        /// class is written.
        /// </summary>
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
        
        public SyncFolderItemsCreateOrUpdateXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SyncFolderItemsCreateOrUpdateXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderItemsCreateOrUpdateXmlWriter serializer = XmlWriterCache.Find<SyncFolderItemsCreateOrUpdateXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderItemsCreateOrUpdateXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderItemsCreateOrUpdate value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The tests use GetType() equality rather than is, so a subclass is matched only by
            // its own class; a type outside this list, including a subclass of a listed one,
            // leaves the wrapper empty. At most one test can hold, so at most one child is
            // written.
            if ((value.Item != null)) {
                if ((value.Item.GetType() == typeof(MeetingCancellation))) {
                    this.meetingCancellationSerializer = MeetingCancellationXmlWriter.GetWriter("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingCancellationSerializer.Write(writer, ((MeetingCancellation)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(MeetingMessage))) {
                    this.meetingMessageSerializer = MeetingMessageXmlWriter.GetWriter("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingMessageSerializer.Write(writer, ((MeetingMessage)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(Contact))) {
                    this.contactSerializer = ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.contactSerializer.Write(writer, ((Contact)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(MeetingRequest))) {
                    this.meetingRequestSerializer = MeetingRequestXmlWriter.GetWriter("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingRequestSerializer.Write(writer, ((MeetingRequest)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(MeetingResponse))) {
                    this.meetingResponseSerializer = MeetingResponseXmlWriter.GetWriter("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.meetingResponseSerializer.Write(writer, ((MeetingResponse)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(CalendarItem))) {
                    // CalendarItemXmlWriter is obtained through GetObjectXmlWriter rather than
                    // GetWriter like the other item writers.
                    this.calendarItemSerializer = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.calendarItemSerializer.Write(writer, ((CalendarItem)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(DistributionList))) {
                    this.distributionListSerializer = DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.distributionListSerializer.Write(writer, ((DistributionList)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(Message))) {
                    this.messageSerializer = MessageXmlWriter.GetWriter("Message", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.messageSerializer.Write(writer, ((Message)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(PostItem))) {
                    this.postItemSerializer = PostItemXmlWriter.GetWriter("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.postItemSerializer.Write(writer, ((PostItem)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(TaskItem))) {
                    // The TaskItem class is written under the element name Task.
                    this.taskSerializer = TaskXmlWriter.GetWriter("Task", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.taskSerializer.Write(writer, ((TaskItem)(value.Item)));
                }
                // Matches only a value whose runtime type is exactly Item, so this branch does not
                // pick up the derived kinds tested above; the value needs no cast since Item is
                // already its declared type.
                if ((value.Item.GetType() == typeof(Item))) {
                    this.itemSerializer = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.itemSerializer.Write(writer, value.Item);
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a deleted item as its ItemId element alone; a null ItemId leaves the Delete element
    /// empty.
    /// </summary>
    internal class SyncFolderItemsDeleteXmlWriter : XmlObjectWriter<SyncFolderItemsDelete> {
        private ItemIdXmlWriter itemIdSerializer;
        
        public SyncFolderItemsDeleteXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SyncFolderItemsDeleteXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderItemsDeleteXmlWriter serializer = XmlWriterCache.Find<SyncFolderItemsDeleteXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderItemsDeleteXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderItemsDelete value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // ItemId is a reference, so null is the only absence test; the ItemId writer is
            // fetched from the cache only when one is present.
            if ((value.ItemId != null)) {
                this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemIdSerializer.Write(writer, value.ItemId);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a read-state change as the optional ItemId element followed by IsRead.
    /// </summary>
    internal class SyncFolderItemsReadFlagXmlWriter : XmlObjectWriter<SyncFolderItemsReadFlag> {
        private ItemIdXmlWriter itemIdSerializer;
        
        public SyncFolderItemsReadFlagXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SyncFolderItemsReadFlagXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderItemsReadFlagXmlWriter serializer = XmlWriterCache.Find<SyncFolderItemsReadFlagXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderItemsReadFlagXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderItemsReadFlag value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if ((value.ItemId != null)) {
                this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                this.itemIdSerializer.Write(writer, value.ItemId);
            }
            // IsRead has no Specified flag and is written on every call, even when ItemId is null
            // and nothing precedes it.
            ValueWriter.Write(writer, value.IsRead, "IsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Folder-hierarchy counterpart of the item sync writer: common fields, SyncState,
    /// IncludesLastFolderInRange when specified, then Changes when not null.
    /// </summary>
    internal class SyncFolderHierarchyResponseMessageXmlWriter : XmlObjectWriter<SyncFolderHierarchyResponseMessage> {
        private ResponseMessageXmlWriter baseSerializer;
        
        private SyncFolderHierarchyChangesXmlWriter changesSerializer;
        
        public SyncFolderHierarchyResponseMessageXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
            this.baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static SyncFolderHierarchyResponseMessageXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderHierarchyResponseMessageXmlWriter serializer = XmlWriterCache.Find<SyncFolderHierarchyResponseMessageXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderHierarchyResponseMessageXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderHierarchyResponseMessage value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            this.baseSerializer.Write(writer, value);
            // SyncState is written unconditionally, matching the item sync writer.
            ValueWriter.Write(writer, value.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            if (value.IncludesLastFolderInRangeSpecified) {
                ValueWriter.Write(writer, value.IncludesLastFolderInRange, "IncludesLastFolderInRange", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            // A null Changes omits the element; otherwise the change list is written through a
            // Changes writer in the messages namespace.
            if ((value.Changes != null)) {
                this.changesSerializer = SyncFolderHierarchyChangesXmlWriter.GetWriter("Changes", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.changesSerializer.Write(writer, value.Changes);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes folder changes from the parallel arrays Items and ItemsElementName. It follows the same rules as the
    /// item change list: the lengths must match, and the type at each position must match its
    /// choice.
    /// </summary>
    internal class SyncFolderHierarchyChangesXmlWriter : XmlObjectWriter<SyncFolderHierarchyChanges> {
        /// <summary>
        /// Serves both Create and Update folder entries, reassigned to whichever cached instance
        /// matches the current element name.
        /// </summary>
        private SyncFolderHierarchyCreateOrUpdateXmlWriter folderChangeSerializer;
        
        /// <summary>
        /// Writer for Delete folder entries, fetched on the first Delete seen.
        /// </summary>
        private SyncFolderHierarchyDeleteWriter deleteSerializer;
        
        public SyncFolderHierarchyChangesXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SyncFolderHierarchyChangesXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderHierarchyChangesXmlWriter serializer = XmlWriterCache.Find<SyncFolderHierarchyChangesXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderHierarchyChangesXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderHierarchyChanges value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // When Items is null nothing is written inside the element and ItemsElementName is not
            // read.
            if ((value.Items != null)) {
                if ((value.Items.Length != value.ItemsElementName.Length)) {
                    throw new System.InvalidOperationException("Element and its metadata element have different lengths.");
                }
                for (int i = 0; (i < value.Items.Length); i = (i + 1)) {
                    // Only three choices are handled: Create and Update both expect
                    // SyncFolderHierarchyCreateOrUpdate and differ in element name, Delete expects
                    // SyncFolderHierarchyDelete; any other value writes nothing for that position.
                    ItemsChoiceType1 item = value.ItemsElementName[i];
                    switch (item) {
                        case ItemsChoiceType1.Create:
                            if ((value.Items[i] is SyncFolderHierarchyCreateOrUpdate == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.folderChangeSerializer = SyncFolderHierarchyCreateOrUpdateXmlWriter.GetWriter("Create", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.folderChangeSerializer.Write(writer, ((SyncFolderHierarchyCreateOrUpdate)(value.Items[i])));
                            break;
                        case ItemsChoiceType1.Delete:
                            if ((value.Items[i] is SyncFolderHierarchyDelete == false)) {
                                throw new System.InvalidOperationException("Element name does not match its type.");
                            }
                            this.deleteSerializer = SyncFolderHierarchyDeleteWriter.GetWriter("Delete", "http://schemas.microsoft.com/exchange/services/2006/types");
                            this.deleteSerializer.Write(writer, ((SyncFolderHierarchyDelete)(value.Items[i])));
                            break;
                        default:
                            // The type test for Update mirrors Create, so a mismatched entry
                            // throws InvalidOperationException after earlier entries were already
                            // written.
                            if ((item == ItemsChoiceType1.Update)) {
                                if ((value.Items[i] is SyncFolderHierarchyCreateOrUpdate == false)) {
                                    throw new System.InvalidOperationException("Element name does not match its type.");
                                }
                                this.folderChangeSerializer = SyncFolderHierarchyCreateOrUpdateXmlWriter.GetWriter("Update", "http://schemas.microsoft.com/exchange/services/2006/types");
                                this.folderChangeSerializer.Write(writer, ((SyncFolderHierarchyCreateOrUpdate)(value.Items[i])));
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
    /// Wraps one created or updated folder, choosing among five folder classes by exact runtime
    /// type.
    /// </summary>
    internal class SyncFolderHierarchyCreateOrUpdateXmlWriter : XmlObjectWriter<SyncFolderHierarchyCreateOrUpdate> {
        private FolderXmlWriter folderSerializer;
        
        private TasksFolderXmlWriter tasksFolderSerializer;
        
        private CalendarFolderXmlWriter calendarFolderSerializer;
        
        private ContactsFolderXmlWriter contactsFolderSerializer;
        
        private SearchFolderXmlWriter searchFolderSerializer;
        
        public SyncFolderHierarchyCreateOrUpdateXmlWriter(global::System.String elementName, global::System.String xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static SyncFolderHierarchyCreateOrUpdateXmlWriter GetWriter(global::System.String elementName, global::System.String xmlNamespace) {
            SyncFolderHierarchyCreateOrUpdateXmlWriter serializer = XmlWriterCache.Find<SyncFolderHierarchyCreateOrUpdateXmlWriter>((xmlNamespace + ("/" + elementName)));
            if ((serializer == null)) {
                serializer = new SyncFolderHierarchyCreateOrUpdateXmlWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        
        public override void Write(System.Xml.XmlWriter writer, SyncFolderHierarchyCreateOrUpdate value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Exact GetType() comparisons mean a TasksFolder is written only by its own branch,
            // never as a plain Folder, and a folder class outside these five leaves the wrapper
            // element empty.
            if ((value.Item != null)) {
                // Matches only values whose runtime type is exactly Folder, not its derived folder
                // kinds.
                if ((value.Item.GetType() == typeof(Folder))) {
                    this.folderSerializer = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.folderSerializer.Write(writer, ((Folder)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(TasksFolder))) {
                    this.tasksFolderSerializer = TasksFolderXmlWriter.GetWriter("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.tasksFolderSerializer.Write(writer, ((TasksFolder)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(CalendarFolder))) {
                    this.calendarFolderSerializer = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.calendarFolderSerializer.Write(writer, ((CalendarFolder)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(ContactsFolder))) {
                    this.contactsFolderSerializer = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.contactsFolderSerializer.Write(writer, ((ContactsFolder)(value.Item)));
                }
                if ((value.Item.GetType() == typeof(SearchFolder))) {
                    this.searchFolderSerializer = SearchFolderXmlWriter.GetWriter("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.searchFolderSerializer.Write(writer, ((SearchFolder)(value.Item)));
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
}
