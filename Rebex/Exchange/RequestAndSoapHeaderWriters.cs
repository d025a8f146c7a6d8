/*
 * Turns Exchange request bodies and SOAP header objects into XML through a set of writer classes
 * that all follow one pattern. Each writer is obtained through a static GetInstance method, which
 * looks it up in XmlWriterCache under the key namespace + "/" + element name and, on a miss,
 * builds a new one and adds it. Write optionally opens a wrapper element, emits attributes, text
 * or child elements, and then closes the wrapper. The request writers hand the shared request
 * content to a BaseRequestXmlWriter before adding their own lists. The header writers nest:
 * ImpersonationWriter calls ConnectingSidWriter, which picks one of four single-value writers.
 * Child writers are fetched again on every Write call and stored in instance fields of the shared
 * cached writer.
 */
using System;

namespace Rebex.Exchange {
    /// <summary>
    /// Writes an ExportItemsType: the base request content first, then an optional m:ItemIds list
    /// holding one ItemId element per id.
    /// </summary>
    internal class ItemIdsRequestWriter : XmlObjectWriter<ExportItemsType> {
        /// <summary>
        /// Fetched once in the constructor and reused by every Write call on this instance.
        /// </summary>
        private BaseRequestXmlWriter baseRequestWriter;
        /// <summary>
        /// Reassigned on every loop pass in Write, so it only ever holds the writer fetched most
        /// recently.
        /// </summary>
        private ItemIdXmlWriter itemIdWriter;
        
        public ItemIdsRequestWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // The base request writer gets a null element name and this writer's namespace, so
            // both writers share the same namespace.
            baseRequestWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        /// <summary>
        /// Key example: xmlNamespace "ns" with elementName "Export" gives "ns/Export". A null
        /// elementName gives "ns/", because concatenating null in C# adds nothing. A hit returns
        /// the shared cached writer, and a miss creates one and caches it for later calls.
        /// </summary>
        public static ItemIdsRequestWriter GetInstance(string elementName, string xmlNamespace) {
            ItemIdsRequestWriter instance = XmlWriterCache.Find<ItemIdsRequestWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new ItemIdsRequestWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Output order is fixed: wrapper start, base request content, ItemIds, wrapper end. When
        /// ElementName is null, no wrapper is written, and everything goes into whatever element
        /// the caller has open.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, ExportItemsType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseRequestWriter.Write(writer, value);
            // A null ItemIds leaves out the list element entirely, but an empty list still
            // produces an empty m:ItemIds element.
            if ((value.ItemIds != null)) {
                // The list element takes the fixed prefix "m" in the messages namespace, while
                // each ItemId inside it goes to the types namespace.
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ItemId itemId in value.ItemIds) {
                    // The same element name and namespace are passed on every pass, so each id is
                    // written as an ItemId element in the types namespace.
                    itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                    itemIdWriter.Write(writer, itemId);
                }
                // Closes m:ItemIds. It has to come before the wrapper's end element, or the
                // wrapper would close the wrong element.
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an UploadItemsType: the base request content followed by an optional m:Items list,
    /// with each entry written as an Item element in the types namespace.
    /// </summary>
    internal class ItemsRequestWriter : XmlObjectWriter<UploadItemsType> {
        private BaseRequestXmlWriter baseRequestWriter;
        /// <summary>
        /// Overwritten on every loop pass in Write, like the other per-item writer fields in this
        /// file.
        /// </summary>
        private UploadItemXmlWriter itemWriter;
        
        public ItemsRequestWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
            baseRequestWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static ItemsRequestWriter GetInstance(string elementName, string xmlNamespace) {
            // Cache key example: "ns" and "UploadItems" give "ns/UploadItems". The cache is shared
            // with every writer class here, so the generic type argument picks the matching class.
            ItemsRequestWriter instance = XmlWriterCache.Find<ItemsRequestWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new ItemsRequestWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Follows the same sequence as ItemIdsRequestWriter.Write, with Items in place of ItemIds.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, UploadItemsType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseRequestWriter.Write(writer, value);
            // A null Items adds no list element, while an empty collection produces an empty
            // m:Items element.
            if ((value.Items != null)) {
                writer.WriteStartElement("m", "Items", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (UploadItemType item in value.Items) {
                    // Each UploadItemType is written by UploadItemXmlWriter under the element name
                    // "Item".
                    itemWriter = UploadItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
                    itemWriter.Write(writer, item);
                }
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a GetFolderType: base request content, then an optional FolderShape, then an optional
    /// m:FolderIds list of folder id elements.
    /// </summary>
    internal class FolderRequestWriter : XmlObjectWriter<GetFolderType> {
        private BaseRequestXmlWriter baseRequestWriter;
        /// <summary>
        /// These three fields are only assigned inside Write, when the matching data is present, so
        /// they stay null until that happens.
        /// </summary>
        private ResponseShapeXmlWriter folderShapeWriter;
        private DistinguishedFolderIdXmlWriter distinguishedFolderIdWriter;
        private FolderIdXmlWriter folderIdWriter;
        
        public FolderRequestWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
            // As in the other request writers, the shared request content is written first, before
            // FolderShape or FolderIds.
            baseRequestWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }
        
        public static FolderRequestWriter GetInstance(string elementName, string xmlNamespace) {
            // Cache key example: "ns" and "GetFolder" give "ns/GetFolder".
            FolderRequestWriter instance = XmlWriterCache.Find<FolderRequestWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new FolderRequestWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// With every optional part null, the output is just the wrapper (if there is one) plus
        /// whatever the base request writer emits.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, GetFolderType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseRequestWriter.Write(writer, value);
            // FolderShape goes in the messages namespace, unlike the folder ids, which use the
            // types namespace.
            if ((value.FolderShape != null)) {
                folderShapeWriter = ResponseShapeXmlWriter.GetWriter("FolderShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
                folderShapeWriter.Write(writer, value.FolderShape);
            }
            if ((value.FolderIds != null)) {
                // An empty FolderIds collection still writes an empty m:FolderIds element, and so
                // does a collection whose entries are all of unmatched types.
                writer.WriteStartElement("m", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (BaseFolderId folderId in value.FolderIds) {
                    // Matching is by exact runtime type, so a subclass of DistinguishedFolderId or FolderId matches
                    // neither check. Any other BaseFolderId type is skipped silently and adds no child. The
                    // two checks cannot both match, so each id writes at most one element.
                    if ((folderId.GetType() == typeof(DistinguishedFolderId))) {
                        // A DistinguishedFolderId is written under the element name
                        // "DistinguishedFolderId" in the types namespace.
                        distinguishedFolderIdWriter = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        distinguishedFolderIdWriter.Write(writer, ((DistinguishedFolderId)(folderId)));
                    }
                    if ((folderId.GetType() == typeof(FolderId))) {
                        // A plain FolderId is written as a "FolderId" element, using the same
                        // types namespace.
                        folderIdWriter = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        folderIdWriter.Write(writer, ((FolderId)(folderId)));
                    }
                }
                // Closes m:FolderIds before the optional wrapper is closed.
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an SmtpAddress as the text content of its element, with no attributes or child
    /// elements.
    /// </summary>
    internal class SmtpAddressWriter : XmlObjectWriter<SmtpAddress> {
        
        public SmtpAddressWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// ConnectingSidWriter requests this writer with "SmtpAddress" and the types namespace,
        /// which gives the cache key namespace + "/SmtpAddress".
        /// </summary>
        public static SmtpAddressWriter GetInstance(string elementName, string xmlNamespace) {
            SmtpAddressWriter instance = XmlWriterCache.Find<SmtpAddressWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new SmtpAddressWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Writes value.Value as content through ValueWriter.WriteContent. With a null ElementName,
        /// the text lands inside whatever element the caller has open.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, SmtpAddress value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.WriteContent(writer, value.Value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a PrimarySmtpAddress as text content in the same way SmtpAddressWriter does; only the
    /// value type differs.
    /// </summary>
    internal class PrimarySmtpAddressWriter : XmlObjectWriter<PrimarySmtpAddress> {
        
        public PrimarySmtpAddressWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// ConnectingSidWriter fetches this writer under the element name "PrimarySmtpAddress".
        /// </summary>
        public static PrimarySmtpAddressWriter GetInstance(string elementName, string xmlNamespace) {
            PrimarySmtpAddressWriter instance = XmlWriterCache.Find<PrimarySmtpAddressWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new PrimarySmtpAddressWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Text-only output: the wrapper holds nothing but value.Value.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, PrimarySmtpAddress value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.WriteContent(writer, value.Value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a Sid value as the text content of its element.
    /// </summary>
    internal class SidWriter : XmlObjectWriter<Sid> {
        
        public SidWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// ConnectingSidWriter asks for this writer with the element name "SID" in upper case, so
        /// the cache key ends in "/SID".
        /// </summary>
        public static SidWriter GetInstance(string elementName, string xmlNamespace) {
            SidWriter instance = XmlWriterCache.Find<SidWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new SidWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Same text-only shape as the other identity writers in this file.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, Sid value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.WriteContent(writer, value.Value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a PrincipalName as the text content of its element.
    /// </summary>
    internal class PrincipalNameWriter : XmlObjectWriter<PrincipalName> {
        
        public PrincipalNameWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// Fetched by ConnectingSidWriter under the element name "PrincipalName" in the types
        /// namespace.
        /// </summary>
        public static PrincipalNameWriter GetInstance(string elementName, string xmlNamespace) {
            PrincipalNameWriter instance = XmlWriterCache.Find<PrincipalNameWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new PrincipalNameWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Writes only value.Value, with no attributes.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, PrincipalName value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.WriteContent(writer, value.Value);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes one of four identity forms chosen by the runtime type of value.Identity: PrincipalName, SID,
    /// PrimarySmtpAddress or SmtpAddress.
    /// </summary>
    internal class ConnectingSidWriter : XmlObjectWriter<ConnectingSID> {
        /// <summary>
        /// Each of these four fields is set only when its identity type is the one being written,
        /// so some may stay null.
        /// </summary>
        private PrincipalNameWriter principalNameWriter;
        private SidWriter sidWriter;
        private PrimarySmtpAddressWriter primarySmtpAddressWriter;
        private SmtpAddressWriter smtpAddressWriter;
        
        public ConnectingSidWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        /// <summary>
        /// ImpersonationWriter requests this writer with "ConnectingSID" in the types namespace.
        /// </summary>
        public static ConnectingSidWriter GetInstance(string elementName, string xmlNamespace) {
            ConnectingSidWriter instance = XmlWriterCache.Find<ConnectingSidWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new ConnectingSidWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        public override void Write(System.Xml.XmlWriter writer, ConnectingSID value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null Identity leaves the element empty. So does an Identity whose exact type is none of the four
            // listed, including subclasses of them.
            if ((value.Identity != null)) {
                // The four checks are separate if statements, but because each compares exact
                // types, at most one of them can match any given Identity.
                if ((value.Identity.GetType() == typeof(PrincipalName))) {
                    // Example: an Identity of exact type PrincipalName produces a child element
                    // "PrincipalName" in the types namespace, containing the value as text.
                    principalNameWriter = PrincipalNameWriter.GetInstance("PrincipalName", "http://schemas.microsoft.com/exchange/services/2006/types");
                    principalNameWriter.Write(writer, ((PrincipalName)(value.Identity)));
                }
                if ((value.Identity.GetType() == typeof(Sid))) {
                    // The Sid type is written under the element name "SID", not "Sid".
                    sidWriter = SidWriter.GetInstance("SID", "http://schemas.microsoft.com/exchange/services/2006/types");
                    sidWriter.Write(writer, ((Sid)(value.Identity)));
                }
                if ((value.Identity.GetType() == typeof(PrimarySmtpAddress))) {
                    // PrimarySmtpAddress and SmtpAddress are separate types here, so each needs
                    // its own check and its own element name.
                    primarySmtpAddressWriter = PrimarySmtpAddressWriter.GetInstance("PrimarySmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
                    primarySmtpAddressWriter.Write(writer, ((PrimarySmtpAddress)(value.Identity)));
                }
                if ((value.Identity.GetType() == typeof(SmtpAddress))) {
                    smtpAddressWriter = SmtpAddressWriter.GetInstance("SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
                    smtpAddressWriter.Write(writer, ((SmtpAddress)(value.Identity)));
                }
            }
            // The wrapper is closed whether or not an identity child was written.
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a ServerVersionInfo as up to five attributes and no child content.
    /// </summary>
    internal class ServerVersionInfoWriter : XmlObjectWriter<ServerVersionInfo> {
        
        public ServerVersionInfoWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static ServerVersionInfoWriter GetInstance(string elementName, string xmlNamespace) {
            ServerVersionInfoWriter instance = XmlWriterCache.Find<ServerVersionInfoWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new ServerVersionInfoWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// The four numeric attributes are written in a fixed order, each only when its Specified
        /// flag is true. Version is always passed to ValueWriter.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, ServerVersionInfo value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Example: with only MajorVersionSpecified set, the output holds the MajorVersion
            // attribute plus Version, and the other three numbers are left out even if they hold
            // values.
            if (value.MajorVersionSpecified) {
                ValueWriter.Write(writer, value.MajorVersion, "MajorVersion", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.MinorVersionSpecified) {
                ValueWriter.Write(writer, value.MinorVersion, "MinorVersion", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.MajorBuildNumberSpecified) {
                ValueWriter.Write(writer, value.MajorBuildNumber, "MajorBuildNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            if (value.MinorBuildNumberSpecified) {
                ValueWriter.Write(writer, value.MinorBuildNumber, "MinorBuildNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // Version has no Specified flag, so it is handed to ValueWriter on every call.
            ValueWriter.Write(writer, value.Version, "Version", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a TimeZoneContextType that holds an optional TimeZoneDefinition child.
    /// </summary>
    internal class TimeZoneContextWriter : XmlObjectWriter<TimeZoneContextType> {
        /// <summary>
        /// Assigned only when a definition is present; it is fetched through GetInstance and
        /// written with WriteObject, unlike the GetWriter and Write calls used elsewhere in this
        /// file.
        /// </summary>
        private TimeZoneDefinitionSerializer timeZoneDefinitionWriter;
        
        public TimeZoneContextWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static TimeZoneContextWriter GetInstance(string elementName, string xmlNamespace) {
            TimeZoneContextWriter instance = XmlWriterCache.Find<TimeZoneContextWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new TimeZoneContextWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        public override void Write(System.Xml.XmlWriter writer, TimeZoneContextType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null TimeZoneDefinition leaves the wrapper empty.
            if ((value.TimeZoneDefinition != null)) {
                // The child element name "TimeZoneDefinition" and the types namespace are passed
                // on every call.
                timeZoneDefinitionWriter = TimeZoneDefinitionSerializer.GetInstance("TimeZoneDefinition", "http://schemas.microsoft.com/exchange/services/2006/types");
                timeZoneDefinitionWriter.WriteObject(writer, value.TimeZoneDefinition);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes an ExchangeImpersonationType, whose only content is an optional ConnectingSID
    /// element.
    /// </summary>
    internal class ImpersonationWriter : XmlObjectWriter<ExchangeImpersonationType> {
        private ConnectingSidWriter connectingSidWriter;
        
        public ImpersonationWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static ImpersonationWriter GetInstance(string elementName, string xmlNamespace) {
            ImpersonationWriter instance = XmlWriterCache.Find<ImpersonationWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new ImpersonationWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Forms the outer layer of the chain Impersonation -&gt; ConnectingSID -&gt; one identity
        /// element.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, ExchangeImpersonationType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null ConnectingSID gives an empty wrapper, or no output at all when ElementName is
            // also null.
            if ((value.ConnectingSID != null)) {
                connectingSidWriter = ConnectingSidWriter.GetInstance("ConnectingSID", "http://schemas.microsoft.com/exchange/services/2006/types");
                connectingSidWriter.Write(writer, value.ConnectingSID);
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a RequestServerVersion as a single Version attribute.
    /// </summary>
    internal class RequestServerVersionWriter : XmlObjectWriter<RequestServerVersion> {
        
        public RequestServerVersionWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static RequestServerVersionWriter GetInstance(string elementName, string xmlNamespace) {
            RequestServerVersionWriter instance = XmlWriterCache.Find<RequestServerVersionWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new RequestServerVersionWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        public override void Write(System.Xml.XmlWriter writer, RequestServerVersion value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Version is written with no condition attached, as an attribute in the types
            // namespace.
            ValueWriter.Write(writer, value.Version, "Version", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes a ManagementRoleType as two optional lists: UserRoles, then ApplicationRoles.
    /// </summary>
    internal class ManagementRoleWriter : XmlObjectWriter<ManagementRoleType> {
        
        public ManagementRoleWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static ManagementRoleWriter GetInstance(string elementName, string xmlNamespace) {
            ManagementRoleWriter instance = XmlWriterCache.Find<ManagementRoleWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new ManagementRoleWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        public override void Write(System.Xml.XmlWriter writer, ManagementRoleType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null list leaves out its t:UserRoles element, while an empty list writes an empty
            // one.
            if ((value.UserRoles != null)) {
                writer.WriteStartElement("t", "UserRoles", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string userRole in value.UserRoles) {
                    // Each string becomes a "Role" element. Both lists use the same child name,
                    // and only the parent element tells them apart.
                    ValueWriter.Write(writer, userRole, "Role", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((value.ApplicationRoles != null)) {
                // ApplicationRoles always comes after UserRoles in the output, whatever values are
                // set.
                writer.WriteStartElement("t", "ApplicationRoles", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string applicationRole in value.ApplicationRoles) {
                    ValueWriter.Write(writer, applicationRole, "Role", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes the strings in value.M as a sequence of "String" elements directly inside this
    /// writer's own element.
    /// </summary>
    internal class StringArrayWriter : XmlObjectWriter<DateTimePrecisionType> {
        
        public StringArrayWriter(string elementName, string xmlNamespace) : 
                base(elementName, xmlNamespace) {
        }
        
        public static StringArrayWriter GetInstance(string elementName, string xmlNamespace) {
            StringArrayWriter instance = XmlWriterCache.Find<StringArrayWriter>((xmlNamespace + ("/" + elementName)));
            if ((instance == null)) {
                instance = new StringArrayWriter(elementName, xmlNamespace);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// No list wrapper is added around the strings, so they become direct children of the
        /// optional wrapper element.
        /// </summary>
        public override void Write(System.Xml.XmlWriter writer, DateTimePrecisionType value) {
            if ((ElementName != null)) {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null M writes no children; an empty M gives the same output.
            if ((value.M != null)) {
                foreach (string text in value.M) {
                    // Example: M holding "a" and "b" produces two String elements in the types
                    // namespace, in array order.
                    ValueWriter.Write(writer, text, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
            }
            if ((ElementName != null)) {
                writer.WriteEndElement();
            }
        }
    }
}
