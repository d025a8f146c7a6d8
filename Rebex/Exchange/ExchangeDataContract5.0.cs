/*
 * Turns Exchange Web Services request data (modern groups, memberships, response shapes,
 * conversation actions, sort and group-by clauses, and item and folder change descriptions) into
 * XML on an XmlWriter, with one writer class per data type. Each class is obtained through a
 * static GetInstance that looks in XmlWriterCache under the namespace, a slash and the element
 * name, and creates and registers an instance if none is found. Write opens the class's own
 * element only when ElementName is non-null, so a nameless instance writes its content into
 * whatever element the caller already has open. Derived types rely on this: their constructors
 * fetch a nameless base writer and call it first inside their own element. Members whose type
 * varies are matched by exact runtime type and sent to writers fetched on each call under the
 * matching element name.
 */
namespace Rebex.Exchange
{
    using System;
    using System.Xml;
    
    /// <summary>
    /// Writes a ModernGroup as a flat run of child elements in the types namespace; GroupType is
    /// the only member gated by a Specified flag.
    /// </summary>
    internal class ModernGroupSerializer : XmlObjectWriter<ModernGroup>
    {
        public ModernGroupSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        /// <summary>
        /// Returns the cached writer for this namespace and element name, or builds and registers
        /// one. For example, elementName "ModernGroup" with the types namespace gives a key made of
        /// that namespace URI followed by "/ModernGroup".
        /// </summary>
        public static ModernGroupSerializer GetInstance(string elementName, string xmlNamespace)
        {
            // C# concatenation treats a null elementName as an empty string, so a nameless
            // instance is keyed by the namespace plus a trailing slash.
            ModernGroupSerializer serializer = XmlWriterCache.Find<ModernGroupSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new ModernGroupSerializer(elementName, xmlNamespace);
                // Once registered, later lookups under the same key can return this instance
                // instead of building another.
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// Each child element appears in the same order as these statements, so moving a line
        /// reorders the XML that is produced.
        /// </summary>
        public override void Write( System.Xml.XmlWriter writer,  ModernGroup value)
        {
            // With a null ElementName no element is opened, and every field becomes a direct child
            // of the element the caller has open.
            if (ElementName != null)
            {
                // The prefix comes from XmlNamespacePrefixes for this writer's own namespace, not
                // from a literal.
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.MailboxType, "MailboxType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Alias, "Alias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // GroupType is written only when GroupTypeSpecified is true; when it is false the
            // output has no GroupType element at all.
            if (value.GroupTypeSpecified)
            {
                ValueWriter.Write(writer, value.GroupType, "GroupType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Description and the members after it are passed to ValueWriter with no flag or null
            // check here, so whether an absent value yields an element depends on ValueWriter.
            ValueWriter.Write(writer, value.Description, "Description", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Photo, "Photo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.SharePointUrl, "SharePointUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.InboxUrl, "InboxUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.CalendarUrl, "CalendarUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.DomainController, "DomainController", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // This check mirrors the opening one. If the two ever differed, the writer's element
            // nesting would no longer match.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the two directory identifiers shared by users and groups. The user and group writers
    /// use a nameless instance of it, so these elements land inside their own wrappers.
    /// </summary>
    internal class DirectoryEntitySerializer : XmlObjectWriter<DirectoryEntity>
    {
        public DirectoryEntitySerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        /// <summary>
        /// Same cache lookup as the other writers. The nameless instance requested by the user and
        /// group writers sits under the namespace plus "/".
        /// </summary>
        public static DirectoryEntitySerializer GetInstance(string elementName, string xmlNamespace)
        {
            DirectoryEntitySerializer serializer = XmlWriterCache.Find<DirectoryEntitySerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new DirectoryEntitySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// ExternalDirectoryObjectId always comes before LegacyDn, and neither is gated by a
        /// Specified flag here.
        /// </summary>
        public override void Write( System.Xml.XmlWriter writer,  DirectoryEntity value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.ExternalDirectoryObjectId, "ExternalDirectoryObjectId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.LegacyDn, "LegacyDn", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a UserEntity as its own wrapper element whose content is only the inherited directory
    /// fields.
    /// </summary>
    internal class UserEntitySerializer : XmlObjectWriter<UserEntity>
    {
        /// <summary>
        /// Nameless directory writer that supplies the inherited fields without adding a second
        /// element.
        /// </summary>
        private DirectoryEntitySerializer baseSerializer;
        public UserEntitySerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // Fetched with a null name so the base opens no element of its own. In the Write shown
            // for that class the namespace is used only to open an element, so here it affects
            // only the cache key; the group writer asks for the same key and gets the same
            // instance.
            baseSerializer=DirectoryEntitySerializer.GetInstance( null, xmlNamespace);
        }
        public static UserEntitySerializer GetInstance(string elementName, string xmlNamespace)
        {
            UserEntitySerializer serializer = XmlWriterCache.Find<UserEntitySerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new UserEntitySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// The wrapper is opened first, then the base writes its two children into it, then the
        /// wrapper is closed.
        /// </summary>
        public override void Write( System.Xml.XmlWriter writer,  UserEntity value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The UserEntity is passed as a DirectoryEntity, so only ExternalDirectoryObjectId and
            // LegacyDn are written. No user-specific child element comes from this writer.
            baseSerializer.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Same shape as the user writer: an optional GroupEntity wrapper whose content comes entirely
    /// from the shared directory fields.
    /// </summary>
    internal class GroupEntitySerializer : XmlObjectWriter<GroupEntity>
    {
        private DirectoryEntitySerializer baseSerializer;
        public GroupEntitySerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // When the namespace is the same, this is the same nameless directory writer that
            // UserEntitySerializer holds.
            baseSerializer=DirectoryEntitySerializer.GetInstance( null, xmlNamespace);
        }
        public static GroupEntitySerializer GetInstance(string elementName, string xmlNamespace)
        {
            GroupEntitySerializer serializer = XmlWriterCache.Find<GroupEntitySerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new GroupEntitySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  GroupEntity value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Only the inherited directory identifiers appear inside the group's wrapper.
            baseSerializer.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a membership record in a fixed order: an optional Group element, an optional User
    /// element, three values gated by Specified flags, then JoinedBy.
    /// </summary>
    internal class GroupMembershipSerializer : XmlObjectWriter<GroupMembership>
    {
        /// <summary>
        /// These two fields hold the writers last fetched in Write. Write fetches them again on
        /// every call, so nothing depends on their earlier values.
        /// </summary>
        private GroupEntitySerializer groupSerializer;
        private UserEntitySerializer userSerializer;
        public GroupMembershipSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static GroupMembershipSerializer GetInstance(string elementName, string xmlNamespace)
        {
            GroupMembershipSerializer serializer = XmlWriterCache.Find<GroupMembershipSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new GroupMembershipSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// The members are written inside this writer's element when it has a name, and straight
        /// into the caller's element when it has none.
        /// </summary>
        public override void Write( System.Xml.XmlWriter writer,  GroupMembership value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null Group produces no Group element. Otherwise the named GroupEntity writer wraps
            // the directory identifiers in a Group element.
            if (value.Group != null)
            {
                groupSerializer=GroupEntitySerializer.GetInstance( "Group", "http://schemas.microsoft.com/exchange/services/2006/types");
                groupSerializer.Write(writer, value.Group);
            }
            // The User element always follows Group. Its writer is looked up under the types
            // namespace and the name "User" on each call.
            if (value.User != null)
            {
                userSerializer=UserEntitySerializer.GetInstance( "User", "http://schemas.microsoft.com/exchange/services/2006/types");
                userSerializer.Write(writer, value.User);
            }
            // IsMember, JoinDate and IsPin each appear only when their Specified flag is true. A
            // membership with all three flags false carries only the Group, User and JoinedBy
            // parts.
            if (value.IsMemberSpecified)
            {
                ValueWriter.Write(writer, value.IsMember, "IsMember", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.JoinDateSpecified)
            {
                ValueWriter.Write(writer, value.JoinDate, "JoinDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsPinSpecified)
            {
                ValueWriter.Write(writer, value.IsPin, "IsPin", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // JoinedBy has no flag or null check here; how a missing value is rendered is left to
            // ValueWriter.
            ValueWriter.Write(writer, value.JoinedBy, "JoinedBy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an item response shape: the BaseShape element, then an optional AdditionalProperties
    /// list whose entries are written according to their exact path type.
    /// </summary>
    internal class ItemResponseShapeSerializer : XmlObjectWriter<ItemResponseShapeType>
    {
        /// <summary>
        /// These four fields are overwritten with a fresh lookup each time an entry of the matching
        /// type is met in the list.
        /// </summary>
        private PathToUnindexedFieldWriter fieldUriSerializer;
        private PathToExtendedFieldWriter extendedFieldUriSerializer;
        private BasePathToElementWriter pathSerializer;
        private PathToIndexedFieldWriter indexedFieldUriSerializer;
        public ItemResponseShapeSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static ItemResponseShapeSerializer GetInstance(string elementName, string xmlNamespace)
        {
            ItemResponseShapeSerializer serializer = XmlWriterCache.Find<ItemResponseShapeSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new ItemResponseShapeSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  ItemResponseShapeType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // BaseShape is always written and is always the first child, before any additional
            // properties.
            ValueWriter.Write(writer, value.BaseShape, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null list leaves out AdditionalProperties entirely. A non-null but empty list
            // still writes an empty AdditionalProperties element.
            if (value.AdditionalProperties != null)
            {
                // This element uses the literal prefix "t", while the wrapper's prefix is looked
                // up through XmlNamespacePrefixes.
                writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (BasePathToElement path in value.AdditionalProperties)
                {
                    // Matching uses exact runtime type, so at most one branch runs for each entry
                    // and the order of the checks does not change the output. An entry whose type
                    // is a subclass of one of these four, or any other type, matches nothing and
                    // is left out silently. A null entry throws here, because GetType is called on
                    // it.
                    if (path.GetType() == typeof(PathToUnindexedField))
                    {
                        fieldUriSerializer=PathToUnindexedFieldWriter.GetWriter( "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                        fieldUriSerializer.Write(writer, (PathToUnindexedField)path);
                    }
                    if (path.GetType() == typeof(PathToExtendedField))
                    {
                        extendedFieldUriSerializer=PathToExtendedFieldWriter.GetWriter( "ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                        extendedFieldUriSerializer.Write(writer, (PathToExtendedField)path);
                    }
                    // A plain BasePathToElement, one that is none of the three derived path types,
                    // is written as a Path element by its own writer.
                    if (path.GetType() == typeof(BasePathToElement))
                    {
                        pathSerializer=BasePathToElementWriter.GetWriter( "Path", "http://schemas.microsoft.com/exchange/services/2006/types");
                        pathSerializer.Write(writer, path);
                    }
                    if (path.GetType() == typeof(PathToIndexedField))
                    {
                        indexedFieldUriSerializer=PathToIndexedFieldWriter.GetWriter( "IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                        indexedFieldUriSerializer.Write(writer, (PathToIndexedField)path);
                    }
                }
                // Closes AdditionalProperties before the optional wrapper is closed below, keeping
                // the nesting balanced.
                writer.WriteEndElement();
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one conversation action: Action, the conversation and folder identifiers, options
    /// gated by Specified flags, a Categories list, retention data and a flag, always in this
    /// order.
    /// </summary>
    internal class ConversationActionSerializer : XmlObjectWriter<ConversationActionType>
    {
        private ItemIdXmlWriter itemIdSerializer;
        /// <summary>
        /// A single field serves both the ContextFolderId and DestinationFolderId writes. It is
        /// reassigned before each write, so the element name matches the value being written.
        /// </summary>
        private TargetFolderIdWriter folderIdSerializer;
        private FlagXmlWriter flagSerializer;
        public ConversationActionSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static ConversationActionSerializer GetInstance(string elementName, string xmlNamespace)
        {
            ConversationActionSerializer serializer = XmlWriterCache.Find<ConversationActionSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new ConversationActionSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  ConversationActionType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Action is always written. After it every member is gated by a null check or a
            // Specified flag, except RetentionPolicyTagId.
            ValueWriter.Write(writer, value.Action, "Action", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.ConversationId != null)
            {
                // The conversation identifier is written by the item id writer, but under the
                // element name ConversationId.
                itemIdSerializer=ItemIdXmlWriter.GetWriter( "ConversationId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdSerializer.Write(writer, value.ConversationId);
            }
            if (value.ContextFolderId != null)
            {
                // TargetFolderIdWriter is called through WriteObject here rather than Write. The
                // element name passed to GetWriter is what tells this output apart from
                // DestinationFolderId.
                folderIdSerializer=TargetFolderIdWriter.GetWriter( "ContextFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                folderIdSerializer.WriteObject(writer, value.ContextFolderId);
            }
            // The sync time and ProcessRightAway come between the two folder identifiers in the
            // output, because of where these statements sit.
            if (value.ConversationLastSyncTimeSpecified)
            {
                ValueWriter.Write(writer, value.ConversationLastSyncTime, "ConversationLastSyncTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.ProcessRightAwaySpecified)
            {
                ValueWriter.Write(writer, value.ProcessRightAway, "ProcessRightAway", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.DestinationFolderId != null)
            {
                // A fresh lookup under "DestinationFolderId"; if the ContextFolderId writer were
                // reused, this value would go out under the wrong element name.
                folderIdSerializer=TargetFolderIdWriter.GetWriter( "DestinationFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                folderIdSerializer.WriteObject(writer, value.DestinationFolderId);
            }
            // A non-null Categories list opens a Categories element with the literal "t" prefix
            // and writes one String child for each entry, in list order. For example, three
            // categories give three String children, and an empty list gives an empty Categories
            // element.
            if (value.Categories != null)
            {
                writer.WriteStartElement("t", "Categories", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string category in value.Categories)
                {
                    ValueWriter.Write(writer, category, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            // EnableAlwaysDelete, IsRead, DeleteType and RetentionPolicyType each appear only when
            // their own Specified flag is set.
            if (value.EnableAlwaysDeleteSpecified)
            {
                ValueWriter.Write(writer, value.EnableAlwaysDelete, "EnableAlwaysDelete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsReadSpecified)
            {
                ValueWriter.Write(writer, value.IsRead, "IsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.DeleteTypeSpecified)
            {
                ValueWriter.Write(writer, value.DeleteType, "DeleteType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.RetentionPolicyTypeSpecified)
            {
                ValueWriter.Write(writer, value.RetentionPolicyType, "RetentionPolicyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // RetentionPolicyTagId has no flag or null check of its own, so it is always passed to
            // ValueWriter.
            ValueWriter.Write(writer, value.RetentionPolicyTagId, "RetentionPolicyTagId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null Flag leaves out the Flag element. Otherwise the flag writer is fetched under
            // the name "Flag" and writes it.
            if (value.Flag != null)
            {
                flagSerializer=FlagXmlWriter.GetWriter( "Flag", "http://schemas.microsoft.com/exchange/services/2006/types");
                flagSerializer.Write(writer, value.Flag);
            }
            // SuppressReadReceipts is the last child written before the wrapper closes.
            if (value.SuppressReadReceiptsSpecified)
            {
                ValueWriter.Write(writer, value.SuppressReadReceipts, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a folder response shape in the same form as the item one: the BaseShape element and
    /// an optional AdditionalProperties list of path entries.
    /// </summary>
    internal class FolderResponseShapeSerializer : XmlObjectWriter<FolderResponseShapeType>
    {
        /// <summary>
        /// Same purpose as in the item shape writer: each field is refreshed from the writer cache
        /// when an entry of its type is met.
        /// </summary>
        private PathToUnindexedFieldWriter fieldUriSerializer;
        private PathToExtendedFieldWriter extendedFieldUriSerializer;
        private PathToIndexedFieldWriter indexedFieldUriSerializer;
        private BasePathToElementWriter pathSerializer;
        public FolderResponseShapeSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static FolderResponseShapeSerializer GetInstance(string elementName, string xmlNamespace)
        {
            FolderResponseShapeSerializer serializer = XmlWriterCache.Find<FolderResponseShapeSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new FolderResponseShapeSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  FolderResponseShapeType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // BaseShape is always the first child.
            ValueWriter.Write(writer, value.BaseShape, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null list leaves out AdditionalProperties; an empty list writes it with no
            // children.
            if (value.AdditionalProperties != null)
            {
                writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
                // The checks come in a different order than in the item shape writer. At most one
                // can match each entry, so the same list gives the same XML.
                foreach (BasePathToElement path in value.AdditionalProperties)
                {
                    if (path.GetType() == typeof(PathToUnindexedField))
                    {
                        fieldUriSerializer=PathToUnindexedFieldWriter.GetWriter( "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                        fieldUriSerializer.Write(writer, (PathToUnindexedField)path);
                    }
                    if (path.GetType() == typeof(PathToExtendedField))
                    {
                        extendedFieldUriSerializer=PathToExtendedFieldWriter.GetWriter( "ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                        extendedFieldUriSerializer.Write(writer, (PathToExtendedField)path);
                    }
                    if (path.GetType() == typeof(PathToIndexedField))
                    {
                        indexedFieldUriSerializer=PathToIndexedFieldWriter.GetWriter( "IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                        indexedFieldUriSerializer.Write(writer, (PathToIndexedField)path);
                    }
                    // A plain BasePathToElement becomes a Path element. Derived types other than
                    // the three above produce nothing.
                    if (path.GetType() == typeof(BasePathToElement))
                    {
                        pathSerializer=BasePathToElementWriter.GetWriter( "Path", "http://schemas.microsoft.com/exchange/services/2006/types");
                        pathSerializer.Write(writer, path);
                    }
                }
                // Closes AdditionalProperties, which was opened with the literal "t" prefix.
                writer.WriteEndElement();
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a QueryString as an element whose optional flags are attributes in the messages
    /// namespace and whose text content is the query value.
    /// </summary>
    internal class SearchOptionsSerializer : XmlObjectWriter<QueryString>
    {
        public SearchOptionsSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static SearchOptionsSerializer GetInstance(string elementName, string xmlNamespace)
        {
            SearchOptionsSerializer serializer = XmlWriterCache.Find<SearchOptionsSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new SearchOptionsSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// The order matters: XmlWriter accepts attributes only while the start tag is still open,
        /// so all attribute writes must come before WriteContent, or the attribute writes throw.
        /// </summary>
        public override void Write( System.Xml.XmlWriter writer,  QueryString value)
        {
            // With a null ElementName no element is opened, and the attributes and text go onto
            // the element the caller has just opened.
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Each attribute is emitted only when its Specified flag is true. With all three false
            // the element carries only the query text.
            if (value.ResetCacheSpecified)
            {
                // These attributes are placed in the messages namespace, unlike the types
                // namespace used by the other writers here.
                ValueWriter.Write(writer, value.ResetCache, "ResetCache", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.ReturnHighlightTermsSpecified)
            {
                ValueWriter.Write(writer, value.ReturnHighlightTerms, "ReturnHighlightTerms", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (value.ReturnDeletedItemsSpecified)
            {
                ValueWriter.Write(writer, value.ReturnDeletedItems, "ReturnDeletedItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // The query text is written as the element's content, after every attribute.
            ValueWriter.WriteContent(writer, value.Value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one sort entry: an Order attribute on the wrapper, then a single path child chosen by
    /// exact type.
    /// </summary>
    internal class FieldOrderSerializer : XmlObjectWriter<FieldOrderType>
    {
        /// <summary>
        /// Path writers fetched again on each Write for the branch that matches.
        /// </summary>
        private PathToExtendedFieldWriter extendedFieldUriSerializer;
        private PathToUnindexedFieldWriter fieldUriSerializer;
        private PathToIndexedFieldWriter indexedFieldUriSerializer;
        public FieldOrderSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static FieldOrderSerializer GetInstance(string elementName, string xmlNamespace)
        {
            FieldOrderSerializer serializer = XmlWriterCache.Find<FieldOrderSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new FieldOrderSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  FieldOrderType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Order is an attribute, so it is written first, while the wrapper's start tag can
            // still take attributes.
            ValueWriter.Write(writer, value.Order, "Order", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            // Only FieldURI, ExtendedFieldURI and IndexedFieldURI are produced here. A plain
            // BasePathToElement or any other path type writes no child, and a null Path leaves
            // only the Order attribute.
            if (value.Path != null)
            {
                if (value.Path.GetType() == typeof(PathToExtendedField))
                {
                    extendedFieldUriSerializer=PathToExtendedFieldWriter.GetWriter( "ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    extendedFieldUriSerializer.Write(writer, (PathToExtendedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToUnindexedField))
                {
                    fieldUriSerializer=PathToUnindexedFieldWriter.GetWriter( "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    fieldUriSerializer.Write(writer, (PathToUnindexedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToIndexedField))
                {
                    indexedFieldUriSerializer=PathToIndexedFieldWriter.GetWriter( "IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    indexedFieldUriSerializer.Write(writer, (PathToIndexedField)value.Path);
                }
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the aggregate used by a group-by: an Aggregate attribute and one path child, using
    /// the same three exact-type branches as the sort writer.
    /// </summary>
    internal class AggregateOnSerializer : XmlObjectWriter<AggregateOn>
    {
        private PathToExtendedFieldWriter extendedFieldUriSerializer;
        private PathToIndexedFieldWriter indexedFieldUriSerializer;
        private PathToUnindexedFieldWriter fieldUriSerializer;
        public AggregateOnSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static AggregateOnSerializer GetInstance(string elementName, string xmlNamespace)
        {
            AggregateOnSerializer serializer = XmlWriterCache.Find<AggregateOnSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new AggregateOnSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// The attribute comes before the path child, because attributes can no longer be added
        /// once child content has started.
        /// </summary>
        public override void Write( System.Xml.XmlWriter writer,  AggregateOn value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.Aggregate, "Aggregate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            // A null Path, or a path of a type not listed below, leaves the element with only its
            // Aggregate attribute.
            if (value.Path != null)
            {
                if (value.Path.GetType() == typeof(PathToExtendedField))
                {
                    extendedFieldUriSerializer=PathToExtendedFieldWriter.GetWriter( "ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    extendedFieldUriSerializer.Write(writer, (PathToExtendedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToIndexedField))
                {
                    indexedFieldUriSerializer=PathToIndexedFieldWriter.GetWriter( "IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    indexedFieldUriSerializer.Write(writer, (PathToIndexedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToUnindexedField))
                {
                    fieldUriSerializer=PathToUnindexedFieldWriter.GetWriter( "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    fieldUriSerializer.Write(writer, (PathToUnindexedField)value.Path);
                }
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes only the Order attribute shared by the group-by types. It derives from the
    /// non-generic XmlObjectWriter and offers WriteContent instead of overriding Write.
    /// </summary>
    internal class BaseGroupBySerializer : XmlObjectWriter
    {
        public BaseGroupBySerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        /// <summary>
        /// The group-by writers ask for the nameless instance, keyed by their namespace plus "/".
        /// </summary>
        public static BaseGroupBySerializer GetInstance(string elementName, string xmlNamespace)
        {
            BaseGroupBySerializer serializer = XmlWriterCache.Find<BaseGroupBySerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new BaseGroupBySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// Callers use a nameless instance, so no element is opened and Order becomes an attribute
        /// of the element the caller has just opened. It must therefore run before the caller
        /// writes any child content.
        /// </summary>
        public void WriteContent( System.Xml.XmlWriter writer,  BaseGroupBy value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, value.Order, "Order", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a distinguished group-by: the shared Order attribute from the base writer, then a
    /// StandardGroupBy child.
    /// </summary>
    internal class DistinguishedGroupBySerializer : XmlObjectWriter<DistinguishedGroupByType>
    {
        /// <summary>
        /// Nameless base writer that adds the Order attribute to this writer's element.
        /// </summary>
        private BaseGroupBySerializer baseSerializer;
        public DistinguishedGroupBySerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // Fetched once, when the instance is built; later Write calls reuse it.
            baseSerializer=BaseGroupBySerializer.GetInstance( null, xmlNamespace);
        }
        public static DistinguishedGroupBySerializer GetInstance(string elementName, string xmlNamespace)
        {
            DistinguishedGroupBySerializer serializer = XmlWriterCache.Find<DistinguishedGroupBySerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new DistinguishedGroupBySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  DistinguishedGroupByType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The base must run first. Order is an attribute and has to be written before the
            // StandardGroupBy child, while the wrapper's start tag is still open.
            baseSerializer.WriteContent(writer, value);
            ValueWriter.Write(writer, value.StandardGroupBy, "StandardGroupBy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a field-based group-by: the Order attribute, a path child chosen by exact type, then
    /// an optional AggregateOn element.
    /// </summary>
    internal class GroupBySerializer : XmlObjectWriter<GroupBy>
    {
        private BaseGroupBySerializer baseSerializer;
        private PathToUnindexedFieldWriter fieldUriSerializer;
        private PathToExtendedFieldWriter extendedFieldUriSerializer;
        private PathToIndexedFieldWriter indexedFieldUriSerializer;
        private AggregateOnSerializer aggregateOnSerializer;
        public GroupBySerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // Nameless base writer shared with the distinguished group-by writer when the
            // namespace is the same.
            baseSerializer=BaseGroupBySerializer.GetInstance( null, xmlNamespace);
        }
        public static GroupBySerializer GetInstance(string elementName, string xmlNamespace)
        {
            GroupBySerializer serializer = XmlWriterCache.Find<GroupBySerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new GroupBySerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  GroupBy value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base content first, for the same reason as in the distinguished writer: it adds an
            // attribute.
            baseSerializer.WriteContent(writer, value);
            // There is no branch for a plain BasePathToElement here, so such a path, or a null
            // Path, produces no grouping child.
            if (value.Path != null)
            {
                if (value.Path.GetType() == typeof(PathToUnindexedField))
                {
                    fieldUriSerializer=PathToUnindexedFieldWriter.GetWriter( "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    fieldUriSerializer.Write(writer, (PathToUnindexedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToExtendedField))
                {
                    extendedFieldUriSerializer=PathToExtendedFieldWriter.GetWriter( "ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    extendedFieldUriSerializer.Write(writer, (PathToExtendedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToIndexedField))
                {
                    indexedFieldUriSerializer=PathToIndexedFieldWriter.GetWriter( "IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    indexedFieldUriSerializer.Write(writer, (PathToIndexedField)value.Path);
                }
            }
            // AggregateOn always follows the grouping path and is written by the cached writer for
            // the element name AggregateOn.
            if (value.AggregateOn != null)
            {
                aggregateOnSerializer=AggregateOnSerializer.GetInstance( "AggregateOn", "http://schemas.microsoft.com/exchange/services/2006/types");
                aggregateOnSerializer.Write(writer, value.AggregateOn);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one item change: an item identifier chosen by exact type, then an Updates list of
    /// set, append and delete operations.
    /// </summary>
    internal class ItemChangeSerializer : XmlObjectWriter<ItemChangeType>
    {
        /// <summary>
        /// Writers for each possible identifier and change type, fetched again in Write whenever a
        /// value of that type appears.
        /// </summary>
        private ItemIdXmlWriter itemIdSerializer;
        private RecurringMasterItemIdXmlWriter recurringMasterItemIdSerializer;
        private OccurrenceItemIdXmlWriter occurrenceItemIdSerializer;
        private SetItemFieldSerializer setItemFieldSerializer;
        private AppendToItemFieldSerializer appendToItemFieldSerializer;
        private DeleteItemFieldSerializer deleteItemFieldSerializer;
        public ItemChangeSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        public static ItemChangeSerializer GetInstance(string elementName, string xmlNamespace)
        {
            ItemChangeSerializer serializer = XmlWriterCache.Find<ItemChangeSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new ItemChangeSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  ItemChangeType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // ItemId may be a plain ItemId, a RecurringMasterItemId or an OccurrenceItemId, and
            // each is written under its own element name. Any other runtime type, or a null
            // ItemId, writes no identifier.
            if (value.ItemId != null)
            {
                if (value.ItemId.GetType() == typeof(ItemId))
                {
                    itemIdSerializer=ItemIdXmlWriter.GetWriter( "ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                    itemIdSerializer.Write(writer, (ItemId)value.ItemId);
                }
                if (value.ItemId.GetType() == typeof(RecurringMasterItemId))
                {
                    recurringMasterItemIdSerializer=RecurringMasterItemIdXmlWriter.GetWriter( "RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                    recurringMasterItemIdSerializer.Write(writer, (RecurringMasterItemId)value.ItemId);
                }
                if (value.ItemId.GetType() == typeof(OccurrenceItemId))
                {
                    occurrenceItemIdSerializer=OccurrenceItemIdXmlWriter.GetWriter( "OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                    occurrenceItemIdSerializer.Write(writer, (OccurrenceItemId)value.ItemId);
                }
            }
            // A null Updates list leaves out the element. A non-null empty list writes an empty
            // Updates element with the literal "t" prefix.
            if (value.Updates != null)
            {
                writer.WriteStartElement("t", "Updates", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (ItemChangeDescriptionType change in value.Updates)
                {
                    // Each change is matched by exact type. An entry of any other type, including
                    // a plain ItemChangeDescriptionType, is skipped with no output.
                    if (change.GetType() == typeof(SetItemFieldType))
                    {
                        setItemFieldSerializer=SetItemFieldSerializer.GetWriter( "SetItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        setItemFieldSerializer.Write(writer, (SetItemFieldType)change);
                    }
                    if (change.GetType() == typeof(AppendToItemFieldType))
                    {
                        // The append serializer is fetched through GetInstance, not GetWriter, because it
                        // is defined in this file.
                        appendToItemFieldSerializer=AppendToItemFieldSerializer.GetInstance( "AppendToItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        appendToItemFieldSerializer.Write(writer, (AppendToItemFieldType)change);
                    }
                    if (change.GetType() == typeof(DeleteItemFieldType))
                    {
                        // Delete operations use the writer looked up under DeleteItemField, in the
                        // same way as set operations.
                        deleteItemFieldSerializer=DeleteItemFieldSerializer.GetWriter( "DeleteItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        deleteItemFieldSerializer.Write(writer, (DeleteItemFieldType)change);
                    }
                }
                // Closes Updates before the item change wrapper, keeping the nesting balanced.
                writer.WriteEndElement();
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the field path carried by every change description as one of three path child
    /// elements. The item and folder change description writers use a nameless instance of it.
    /// </summary>
    internal class ChangeDescriptionCoreSerializer : XmlObjectWriter
    {
        private PathToIndexedFieldWriter indexedFieldUriSerializer;
        private PathToExtendedFieldWriter extendedFieldUriSerializer;
        private PathToUnindexedFieldWriter fieldUriSerializer;
        public ChangeDescriptionCoreSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            
        }
        /// <summary>
        /// Both change description writers request the nameless instance for their namespace, so
        /// they share one cached core writer when their namespaces match.
        /// </summary>
        public static ChangeDescriptionCoreSerializer GetInstance(string elementName, string xmlNamespace)
        {
            ChangeDescriptionCoreSerializer serializer = XmlWriterCache.Find<ChangeDescriptionCoreSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new ChangeDescriptionCoreSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// In a nameless instance the path element goes straight into the caller's open element. A
        /// null Path, or a path of any other exact type, writes nothing.
        /// </summary>
        public void WriteContent( System.Xml.XmlWriter writer,  ChangeDescriptionType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            if (value.Path != null)
            {
                if (value.Path.GetType() == typeof(PathToIndexedField))
                {
                    indexedFieldUriSerializer=PathToIndexedFieldWriter.GetWriter( "IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    indexedFieldUriSerializer.Write(writer, (PathToIndexedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToExtendedField))
                {
                    extendedFieldUriSerializer=PathToExtendedFieldWriter.GetWriter( "ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    extendedFieldUriSerializer.Write(writer, (PathToExtendedField)value.Path);
                }
                if (value.Path.GetType() == typeof(PathToUnindexedField))
                {
                    fieldUriSerializer=PathToUnindexedFieldWriter.GetWriter( "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    fieldUriSerializer.Write(writer, (PathToUnindexedField)value.Path);
                }
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Wraps the core path content in an optional element for item change descriptions; the path is
    /// its only content.
    /// </summary>
    internal class ItemChangeDescriptionSerializer : XmlObjectWriter<ItemChangeDescriptionType>
    {
        private ChangeDescriptionCoreSerializer baseSerializer;
        public ItemChangeDescriptionSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // A nameless core writer, so the path is written without an extra element.
            baseSerializer=ChangeDescriptionCoreSerializer.GetInstance( null, xmlNamespace);
        }
        public static ItemChangeDescriptionSerializer GetInstance(string elementName, string xmlNamespace)
        {
            ItemChangeDescriptionSerializer serializer = XmlWriterCache.Find<ItemChangeDescriptionSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new ItemChangeDescriptionSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  ItemChangeDescriptionType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseSerializer.WriteContent(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an append operation: the target field's path through the item change description
    /// chain, then the item holding the data to append, chosen from eleven exact item types.
    /// </summary>
    internal class AppendToItemFieldSerializer : XmlObjectWriter<AppendToItemFieldType>
    {
        /// <summary>
        /// The base chain and the item writers. The item writer fields are refreshed from the cache
        /// whenever an item of their type is written.
        /// </summary>
        private ItemChangeDescriptionSerializer baseSerializer;
        private TaskXmlWriter taskSerializer;
        private PostItemXmlWriter postItemSerializer;
        private ItemXmlWriter itemSerializer;
        private MeetingCancellationXmlWriter meetingCancellationSerializer;
        private MessageXmlWriter messageSerializer;
        private CalendarItemXmlWriter calendarItemSerializer;
        private ContactXmlWriter contactSerializer;
        private DistributionListXmlWriter distributionListSerializer;
        private MeetingMessageXmlWriter meetingMessageSerializer;
        private MeetingRequestXmlWriter meetingRequestSerializer;
        private MeetingResponseXmlWriter meetingResponseSerializer;
        public AppendToItemFieldSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // The nameless ItemChangeDescriptionSerializer delegates in turn to a nameless core
            // writer, so the chain adds no elements and contributes only the path child.
            baseSerializer=ItemChangeDescriptionSerializer.GetInstance( null, xmlNamespace);
        }
        public static AppendToItemFieldSerializer GetInstance(string elementName, string xmlNamespace)
        {
            AppendToItemFieldSerializer serializer = XmlWriterCache.Find<AppendToItemFieldSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new AppendToItemFieldSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  AppendToItemFieldType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Path first, then the item, both inside this writer's element. For example, a Message
            // value gives the AppendToItemField wrapper, a path element such as FieldURI, then a
            // Message element.
            baseSerializer.Write(writer, value);
            // Matching uses exact runtime type, so an item whose type is not one of the eleven
            // listed, including subclasses of them, writes no item element. A null Item leaves
            // only the path.
            if (value.Item != null)
            {
                if (value.Item.GetType() == typeof(TaskItem))
                {
                    taskSerializer=TaskXmlWriter.GetWriter( "Task", "http://schemas.microsoft.com/exchange/services/2006/types");
                    taskSerializer.Write(writer, (TaskItem)value.Item);
                }
                if (value.Item.GetType() == typeof(PostItem))
                {
                    postItemSerializer=PostItemXmlWriter.GetWriter( "PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    postItemSerializer.Write(writer, (PostItem)value.Item);
                }
                if (value.Item.GetType() == typeof(Item))
                {
                    itemSerializer=ItemXmlWriter.GetWriter( "Item", "http://schemas.microsoft.com/exchange/services/2006/types");
                    // A plain Item is written through WriteObject on ItemXmlWriter instead of
                    // Write.
                    itemSerializer.WriteObject(writer, value.Item);
                }
                if (value.Item.GetType() == typeof(MeetingCancellation))
                {
                    meetingCancellationSerializer=MeetingCancellationXmlWriter.GetWriter( "MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
                    meetingCancellationSerializer.Write(writer, (MeetingCancellation)value.Item);
                }
                if (value.Item.GetType() == typeof(Message))
                {
                    messageSerializer=MessageXmlWriter.GetWriter( "Message", "http://schemas.microsoft.com/exchange/services/2006/types");
                    messageSerializer.Write(writer, (Message)value.Item);
                }
                if (value.Item.GetType() == typeof(CalendarItem))
                {
                    // The calendar item writer is obtained through GetObjectXmlWriter, unlike the
                    // GetWriter calls used for the other item types.
                    calendarItemSerializer=CalendarItemXmlWriter.GetObjectXmlWriter( "CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
                    calendarItemSerializer.Write(writer, (CalendarItem)value.Item);
                }
                if (value.Item.GetType() == typeof(Contact))
                {
                    contactSerializer=ContactXmlWriter.GetWriter( "Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                    contactSerializer.Write(writer, (Contact)value.Item);
                }
                if (value.Item.GetType() == typeof(DistributionList))
                {
                    distributionListSerializer=DistributionListXmlWriter.GetWriter( "DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
                    distributionListSerializer.Write(writer, (DistributionList)value.Item);
                }
                if (value.Item.GetType() == typeof(MeetingMessage))
                {
                    meetingMessageSerializer=MeetingMessageXmlWriter.GetWriter( "MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
                    meetingMessageSerializer.Write(writer, (MeetingMessage)value.Item);
                }
                if (value.Item.GetType() == typeof(MeetingRequest))
                {
                    meetingRequestSerializer=MeetingRequestXmlWriter.GetWriter( "MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
                    meetingRequestSerializer.Write(writer, (MeetingRequest)value.Item);
                }
                if (value.Item.GetType() == typeof(MeetingResponse))
                {
                    meetingResponseSerializer=MeetingResponseXmlWriter.GetWriter( "MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
                    meetingResponseSerializer.Write(writer, (MeetingResponse)value.Item);
                }
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Wraps the core path content in an optional element for folder change descriptions, mirroring
    /// the item change description writer.
    /// </summary>
    internal class FolderChangeDescriptionSerializer : XmlObjectWriter<FolderChangeDescriptionType>
    {
        private ChangeDescriptionCoreSerializer baseSerializer;
        public FolderChangeDescriptionSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // Nameless core writer, the same cached instance the item change description writer
            // gets when the namespace matches.
            baseSerializer=ChangeDescriptionCoreSerializer.GetInstance( null, xmlNamespace);
        }
        public static FolderChangeDescriptionSerializer GetInstance(string elementName, string xmlNamespace)
        {
            FolderChangeDescriptionSerializer serializer = XmlWriterCache.Find<FolderChangeDescriptionSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new FolderChangeDescriptionSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  FolderChangeDescriptionType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // WriteContent adds only the path child, so with a null name this writer contributes
            // only that child.
            baseSerializer.WriteContent(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an AppendToFolderFieldType value: the field path through the folder change
    /// description chain, then one folder element chosen from five exact folder types.
    /// </summary>
    internal class SetFolderFieldSerializer : XmlObjectWriter<AppendToFolderFieldType>
    {
        private FolderChangeDescriptionSerializer baseSerializer;
        private TasksFolderXmlWriter tasksFolderSerializer;
        private FolderXmlWriter folderSerializer;
        private SearchFolderXmlWriter searchFolderSerializer;
        private CalendarFolderXmlWriter calendarFolderSerializer;
        private ContactsFolderXmlWriter contactsFolderSerializer;
        public SetFolderFieldSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // Nameless folder change description writer, so the path lands directly inside this
            // writer's element.
            baseSerializer=FolderChangeDescriptionSerializer.GetInstance( null, xmlNamespace);
        }
        public static SetFolderFieldSerializer GetInstance(string elementName, string xmlNamespace)
        {
            SetFolderFieldSerializer serializer = XmlWriterCache.Find<SetFolderFieldSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new SetFolderFieldSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  AppendToFolderFieldType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The path is always written before the folder element.
            baseSerializer.Write(writer, value);
            if (value.Folder != null)
            {
                // Exact type matching: a plain Folder becomes a Folder element, and a folder type
                // not among these five writes no folder element. A null Folder leaves only the
                // path.
                if (value.Folder.GetType() == typeof(TasksFolder))
                {
                    tasksFolderSerializer=TasksFolderXmlWriter.GetWriter( "TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    tasksFolderSerializer.Write(writer, (TasksFolder)value.Folder);
                }
                if (value.Folder.GetType() == typeof(Folder))
                {
                    folderSerializer=FolderXmlWriter.GetWriter( "Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    folderSerializer.Write(writer, (Folder)value.Folder);
                }
                if (value.Folder.GetType() == typeof(SearchFolder))
                {
                    searchFolderSerializer=SearchFolderXmlWriter.GetWriter( "SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    searchFolderSerializer.Write(writer, (SearchFolder)value.Folder);
                }
                if (value.Folder.GetType() == typeof(CalendarFolder))
                {
                    calendarFolderSerializer=CalendarFolderXmlWriter.GetWriter( "CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    calendarFolderSerializer.Write(writer, (CalendarFolder)value.Folder);
                }
                if (value.Folder.GetType() == typeof(ContactsFolder))
                {
                    contactsFolderSerializer=ContactsFolderXmlWriter.GetWriter( "ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    contactsFolderSerializer.Write(writer, (ContactsFolder)value.Folder);
                }
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a delete-folder-field operation, which carries only a field path. All of its content
    /// comes from the nameless base chain inside this writer's element.
    /// </summary>
    internal class DeleteFolderFieldSerializer : XmlObjectWriter<DeleteFolderFieldType>
    {
        private FolderChangeDescriptionSerializer baseSerializer;
        public DeleteFolderFieldSerializer(string elementName, string xmlNamespace):base(elementName, xmlNamespace)
        {
            // Same nameless folder change description writer as the set folder field writer uses
            // for the same namespace.
            baseSerializer=FolderChangeDescriptionSerializer.GetInstance( null, xmlNamespace);
        }
        public static DeleteFolderFieldSerializer GetInstance(string elementName, string xmlNamespace)
        {
            DeleteFolderFieldSerializer serializer = XmlWriterCache.Find<DeleteFolderFieldSerializer>(xmlNamespace+"/"+elementName);
            if (serializer == null)
            {
                serializer = new DeleteFolderFieldSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write( System.Xml.XmlWriter writer,  DeleteFolderFieldType value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // With a null Path, or a path type the core writer does not handle, the wrapper is
            // written empty.
            baseSerializer.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
