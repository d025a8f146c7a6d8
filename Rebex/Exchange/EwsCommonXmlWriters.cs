/*
 * Serializes Exchange Web Services objects to XML through small writer classes, one per object
 * type, each derived from XmlObjectWriter or XmlObjectWriter<T>. Callers get a writer from its
 * static GetWriter, which looks it up in XmlWriterCache under the string namespace + "/" + element
 * name and builds and adds a new one on a miss. Write opens an element of its own only when
 * ElementName is non-null. A writer fetched with a null name puts its content straight into
 * whatever element the caller has open, and that is how base-type parts are inlined into derived
 * ones. Each Write emits its base part first, then simple fields through ValueWriter, then nested
 * objects through other writers fetched only when the nested value is non-null, so the XML order
 * follows the call order.
 */
using System;
using System.ComponentModel;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Rebex.Exchange
{
	#region TypedBaseRequestXmlWriter
	/// <summary>
	/// Writes an empty element for this type: Write adds no child elements, so it serves only as the
	/// shared base writer that other writers call for their inherited part.
	/// </summary>
	internal class TypedBaseRequestXmlWriter : XmlObjectWriter<BaseRequest>
	{
		/// <summary>
		/// Passes the name and namespace to the base class. A null elementName gives a writer that
		/// emits no element of its own and only inlines content into its caller's element.
		/// </summary>
		public TypedBaseRequestXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Returns a cached writer for this name and namespace, creating one on a miss. In C# a
		/// null string concatenates as nothing, so GetWriter(null, ns) looks up the key ns followed
		/// by "/", and GetWriter("Mailbox", ns) looks up ns followed by "/Mailbox".
		/// </summary>
		public static TypedBaseRequestXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<TypedBaseRequestXmlWriter>(xmlNamespace + "/" + elementName);
			// On a miss the new writer is handed to XmlWriterCache.Add, so a later call with the
			// same pair can find it instead of building another. Every GetWriter in this file
			// follows this same find-or-create shape.
			if (instance == null)
			{
				instance = new TypedBaseRequestXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// With a name, this writes an empty element. With a null name, as EmailAddressXmlWriter
		/// requests it, it writes nothing at all, so calling it adds no output to the caller's
		/// element.
		/// </summary>
		public override void Write(XmlWriter writer, BaseRequest value)
		{
			// The start here and the end below test the same ElementName, so they are always
			// written as a pair. Every Write in this file keeps this balance, and the two checks
			// must change together.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region SBC
	/// <summary>
	/// Writes an email address as Name, EmailAddress and RoutingType, then an optional MailboxType
	/// and an optional ItemId, then OriginalDisplayName. The same writer also produces the Mailbox
	/// child of a distinguished folder id and the Value child of an attributed email address, under
	/// those element names.
	/// </summary>
	internal class EmailAddressXmlWriter : XmlObjectWriter<EwsEmailAddress>
	{
		/// <summary>
		/// Base-part writer, fetched with a null name, so it adds no element of its own.
		/// </summary>
		private TypedBaseRequestXmlWriter baseWriter;
		/// <summary>
		/// Filled on demand inside Write, only when an address has an ItemId. It stays null until
		/// then and afterwards holds the writer from the most recent call.
		/// </summary>
		private ItemIdXmlWriter itemIdWriter;

		public EmailAddressXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// Fetched once per instance, keyed by this writer's own namespace. Because the name is
			// null, that namespace has no effect on the output of the base writer.
			this.baseWriter = TypedBaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}

		/// <summary>
		/// Different element names give different cache keys for this class. For example, "Mailbox"
		/// and "Value" in the types namespace are looked up separately.
		/// </summary>
		public static EmailAddressXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<EmailAddressXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EmailAddressXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The children come out in the order of these calls. Moving a call changes the order of
		/// the elements in the document.
		/// </summary>
		public override void Write(XmlWriter writer, EwsEmailAddress value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Writes the base part first. EwsEmailAddress is passed where a BaseRequest is
			// expected, and the null-named base writer adds nothing here.
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EmailAddress, "EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RoutingType, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// MailboxType is written only when MailboxTypeSpecified is true. For example, if the
			// flag is false and MailboxType holds a value, no MailboxType element appears.
			if (value.MailboxTypeSpecified)
				ValueWriter.Write(writer, value.MailboxType, "MailboxType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The nested ItemId is written only when present. It always uses the element name
			// ItemId in the types namespace, whatever name this writer itself was fetched under.
			if (value.ItemId != null)
			{
				this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.itemIdWriter.Write(writer, value.ItemId);
			}
			// OriginalDisplayName follows the optional ItemId, so it is written last among the
			// children.
			ValueWriter.Write(writer, value.OriginalDisplayName, "OriginalDisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region PersonaPhoneNumberXmlWriter
	/// <summary>
	/// Writes a phone number as a Number element followed by a Type element, both in the types
	/// namespace. Neither field is gated by a flag or a null check in this method.
	/// </summary>
	internal class PersonaPhoneNumberXmlWriter : XmlObjectWriter<PersonaPhoneNumber>
	{
		public PersonaPhoneNumberXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static PersonaPhoneNumberXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<PersonaPhoneNumberXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new PersonaPhoneNumberXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// With a null name, the two fields go straight into the caller's open element.
		/// PhoneNumberAttributedValueXmlWriter instead asks for the name "Value", so that they are
		/// wrapped.
		/// </summary>
		public override void Write(XmlWriter writer, PersonaPhoneNumber value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.Number, "Number", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region BaseFolderIdXmlWriter
	/// <summary>
	/// Empty base writer used by the id writers below. It derives from XmlObjectWriter rather than XmlObjectWriter<T>, and its
	/// Write is not an override, so callers reach it through a BaseFolderIdXmlWriter reference.
	/// </summary>
	internal class BaseFolderIdXmlWriter : XmlObjectWriter
	{
		/// <summary>
		/// Passes the name and namespace to the non-generic XmlObjectWriter base.
		/// </summary>
		public BaseFolderIdXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// FolderIdXmlWriter, AddressListIdXmlWriter and DistinguishedFolderIdXmlWriter each call
		/// this with a null name and their own namespace. Callers that share a namespace therefore
		/// share one key.
		/// </summary>
		public static BaseFolderIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<BaseFolderIdXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BaseFolderIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Accepts any BaseFolderId, so FolderId, AddressListId and DistinguishedFolderId values
		/// convert to it at the call sites. When fetched with a null name, as all three callers do,
		/// it writes nothing.
		/// </summary>
		public void Write(XmlWriter writer, BaseFolderId value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region FolderIdXmlWriter
	/// <summary>
	/// Writes a folder id: Id and ChangeKey, passed with XmlValueKind.Attribute where most other fields here use
	/// XmlValueKind.Element.
	/// </summary>
	internal class FolderIdXmlWriter : XmlObjectWriter<FolderId>
	{
		/// <summary>
		/// Base-part writer for the inherited folder-id part. Because it is fetched with a null
		/// name, it emits no element.
		/// </summary>
		private BaseFolderIdXmlWriter baseWriter;

		public FolderIdXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// Fetched in the constructor rather than in Write, so each FolderIdXmlWriter instance
			// looks it up once.
			this.baseWriter = BaseFolderIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static FolderIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<FolderIdXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FolderIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Writes Id and ChangeKey in the order shown. If this writer has a null name, they land on
		/// the element the caller has open.
		/// </summary>
		public override void Write(XmlWriter writer, FolderId value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base part comes first and writes nothing, so no child content exists yet when Id
			// and ChangeKey follow. The System.Xml XmlWriter accepts attributes on an open element
			// only before its content.
			this.baseWriter.Write(writer, value);
			// Id and then ChangeKey are passed as XmlValueKind.Attribute on the FolderId element.
			// Any child element added to this method must come after these two calls.
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AddressListIdXmlWriter
	/// <summary>
	/// Writes an address-list id: the same shape as FolderIdXmlWriter, but with only the Id value
	/// and no ChangeKey.
	/// </summary>
	internal class AddressListIdXmlWriter : XmlObjectWriter<AddressListId>
	{
		private BaseFolderIdXmlWriter baseWriter;

		public AddressListIdXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = BaseFolderIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AddressListIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AddressListIdXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AddressListIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The base part writes nothing, so the Id that follows is the first thing written inside
		/// the element.
		/// </summary>
		public override void Write(XmlWriter writer, AddressListId value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Id is passed as XmlValueKind.Attribute, in the types namespace.
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region DistinguishedFolderIdXmlWriter
	/// <summary>
	/// Writes a distinguished folder id as Id and ChangeKey, passed as attributes, followed by an
	/// optional Mailbox child element written by EmailAddressXmlWriter.
	/// </summary>
	internal class DistinguishedFolderIdXmlWriter : XmlObjectWriter<DistinguishedFolderId>
	{
		private BaseFolderIdXmlWriter baseWriter;
		/// <summary>
		/// Fetched on demand, only when a Mailbox is present. It holds the writer from the most
		/// recent call.
		/// </summary>
		private EmailAddressXmlWriter mailboxWriter;

		public DistinguishedFolderIdXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = BaseFolderIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static DistinguishedFolderIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<DistinguishedFolderIdXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DistinguishedFolderIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Order matters here. The two attribute values must be written before the Mailbox element,
		/// because once a child element is written the XmlWriter no longer accepts attributes on
		/// this element.
		/// </summary>
		public override void Write(XmlWriter writer, DistinguishedFolderId value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Id and ChangeKey are both passed as XmlValueKind.Attribute, right after the empty
			// base part.
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// When Mailbox is null, the element ends after its attributes. Otherwise a Mailbox
			// element in the types namespace holds Name, EmailAddress and the other address
			// fields.
			if (value.Mailbox != null)
			{
				this.mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.mailboxWriter.Write(writer, value.Mailbox);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AttributionXmlWriter
	/// <summary>
	/// Writes an attribution: Id, an optional SourceId, DisplayName, three optional flags and an
	/// optional FolderId. The nested ids go through WriteObject rather than Write.
	/// </summary>
	internal class AttributionXmlWriter : XmlObjectWriter<Attribution>
	{
		/// <summary>
		/// Cached on demand when SourceId is present.
		/// </summary>
		private ItemIdXmlWriter sourceIdWriter;
		/// <summary>
		/// Cached on demand when FolderId is present.
		/// </summary>
		private FolderIdXmlWriter folderIdWriter;

		public AttributionXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static AttributionXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AttributionXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AttributionXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The children follow the order of the calls below, and the nested ids are fetched only
		/// for non-null values.
		/// </summary>
		public override void Write(XmlWriter writer, Attribution value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// SourceId reuses ItemIdXmlWriter under the element name SourceId. Its cache key
			// differs from that of the ItemId writer used by EmailAddressXmlWriter.
			if (value.SourceId != null)
			{
				this.sourceIdWriter = ItemIdXmlWriter.GetWriter("SourceId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.sourceIdWriter.WriteObject(writer, value.SourceId);
			}
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Each of IsWritable, IsQuickContact and IsHidden is written only when its own
			// Specified flag is true. For example, IsWritableSpecified = false with IsWritable =
			// true writes no IsWritable element.
			if (value.IsWritableSpecified)
				ValueWriter.Write(writer, value.IsWritable, "IsWritable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsQuickContactSpecified)
				ValueWriter.Write(writer, value.IsQuickContact, "IsQuickContact", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsHiddenSpecified)
				ValueWriter.Write(writer, value.IsHidden, "IsHidden", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// FolderId is written by FolderIdXmlWriter under the name FolderId, so its Id and
			// ChangeKey end up as attribute values on that element.
			if (value.FolderId != null)
			{
				this.folderIdWriter = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.folderIdWriter.WriteObject(writer, value.FolderId);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region StringAttributedValueXmlWriter
	/// <summary>
	/// Writes an attributed string as a Value element followed by an Attributions list.
	/// </summary>
	internal class StringAttributedValueXmlWriter : XmlObjectWriter<StringAttributedValue>
	{
		public StringAttributedValueXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static StringAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<StringAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new StringAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Value is always passed to ValueWriter. Attributions is written only when the list is
		/// non-null.
		/// </summary>
		public override void Write(XmlWriter writer, StringAttributedValue value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A null list omits the wrapper entirely, while a non-null empty list writes an empty
			// Attributions element. For example, the list ["a", "b"] gives one Attributions
			// element with two Attribution children, in list order.
			if (value.Attributions != null)
			{
				// The "t" prefix is hard-coded here, while the outer element takes its prefix from
				// XmlNamespacePrefixes.GetPrefix, so the two can differ for the same namespace.
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				// Each string becomes its own Attribution element in the types namespace,
				// following the enumeration order of the collection.
				foreach (string attribution in value.Attributions)
					ValueWriter.Write(writer, attribution, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region PhoneNumberAttributedValueXmlWriter
	/// <summary>
	/// Like StringAttributedValueXmlWriter, but the value is a phone number written as a nested Value element by PersonaPhoneNumberXmlWriter.
	/// </summary>
	internal class PhoneNumberAttributedValueXmlWriter : XmlObjectWriter<PhoneNumberAttributedValue>
	{
		/// <summary>
		/// Cached on demand when the phone number value is present.
		/// </summary>
		private PersonaPhoneNumberXmlWriter valueWriter;

		public PhoneNumberAttributedValueXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static PhoneNumberAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<PhoneNumberAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new PhoneNumberAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Value comes before Attributions. Either part may be missing on its own, and with both
		/// null only the outer element, if any, is written.
		/// </summary>
		public override void Write(XmlWriter writer, PhoneNumberAttributedValue value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The phone number is written as a Value element that wraps its Number and Type
			// children. PersonaPhoneNumberXmlWriter is fetched under the name "Value" to produce
			// that wrapper.
			if (value.Value != null)
			{
				this.valueWriter = PersonaPhoneNumberXmlWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
			// This block has the same null and empty handling as StringAttributedValueXmlWriter:
			// null skips the wrapper, and an empty list writes an empty Attributions element.
			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.Attributions)
					ValueWriter.Write(writer, attribution, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region EmailAddressAttributedValueXmlWriter
	/// <summary>
	/// Writes an attributed email address: an optional Value element holding the address fields,
	/// then an optional Attributions list.
	/// </summary>
	internal class EmailAddressAttributedValueXmlWriter : XmlObjectWriter<EmailAddressAttributedValue>
	{
		/// <summary>
		/// Cached on demand when Value is present.
		/// </summary>
		private EmailAddressXmlWriter valueWriter;

		public EmailAddressAttributedValueXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static EmailAddressAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<EmailAddressAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EmailAddressAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Value comes before Attributions, and each is skipped independently when null.
		/// </summary>
		public override void Write(XmlWriter writer, EmailAddressAttributedValue value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// EmailAddressXmlWriter fetched as "Value" wraps Name, EmailAddress, RoutingType and
			// the rest in one Value element. That writer's key differs from the one used for
			// Mailbox.
			if (value.Value != null)
			{
				this.valueWriter = EmailAddressXmlWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
			// One Attribution element is written per string. A null list writes no wrapper at all.
			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.Attributions)
					ValueWriter.Write(writer, attribution, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region PostalAddressAttributedValueXmlWriter
	/// <summary>
	/// Attributed postal address: the Value child is written by PostalAddressXmlWriter.
	/// </summary>
	internal class PostalAddressAttributedValueXmlWriter : XmlObjectWriter<PostalAddressAttributedValue>
	{
		/// <summary>
		/// Cached on demand when the postal address value is present.
		/// </summary>
		private PostalAddressXmlWriter valueWriter;

		public PostalAddressAttributedValueXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static PostalAddressAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<PostalAddressAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new PostalAddressAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Value comes before Attributions, and each part is skipped independently when null.
		/// </summary>
		public override void Write(XmlWriter writer, PostalAddressAttributedValue value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The address fields are nested inside a Value element in the types namespace.
			if (value.Value != null)
			{
				this.valueWriter = PostalAddressXmlWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
			// Same Attributions handling as the other attributed writers above.
			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.Attributions)
					ValueWriter.Write(writer, attribution, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region PostalAddressXmlWriter
	/// <summary>
	/// Writes a postal address. The string fields are always passed to ValueWriter, while the
	/// numeric location fields and LocationSource are written only when their Specified flags are
	/// true.
	/// </summary>
	internal class PostalAddressXmlWriter : XmlObjectWriter<PersonaPostalAddress>
	{
		public PostalAddressXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static PostalAddressXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<PostalAddressXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new PostalAddressXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The element order is Street, City, State, Country, PostalCode, PostOfficeBox, Type, then
		/// the optional coordinates, FormattedAddress, LocationUri and LocationSource.
		/// </summary>
		public override void Write(XmlWriter writer, PersonaPostalAddress value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// These seven fields have no Specified check, so they reach ValueWriter on every call.
			ValueWriter.Write(writer, value.Street, "Street", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.City, "City", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.State, "State", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Country, "Country", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PostalCode, "PostalCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PostOfficeBox, "PostOfficeBox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Each coordinate is gated by its own flag. For example, LatitudeSpecified = false
			// with Latitude = 47.1 omits Latitude, while LongitudeSpecified = true still writes
			// Longitude.
			if (value.LatitudeSpecified)
				ValueWriter.Write(writer, value.Latitude, "Latitude", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.LongitudeSpecified)
				ValueWriter.Write(writer, value.Longitude, "Longitude", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.AccuracySpecified)
				ValueWriter.Write(writer, value.Accuracy, "Accuracy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.AltitudeSpecified)
				ValueWriter.Write(writer, value.Altitude, "Altitude", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.AltitudeAccuracySpecified)
				ValueWriter.Write(writer, value.AltitudeAccuracy, "AltitudeAccuracy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// FormattedAddress and LocationUri sit between the optional coordinates and
			// LocationSource and are not gated.
			ValueWriter.Write(writer, value.FormattedAddress, "FormattedAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.LocationUri, "LocationUri", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The cast to System.Enum makes overload resolution see LocationSource as an Enum
			// rather than as its declared type.
			if (value.LocationSourceSpecified)
				ValueWriter.Write(writer, (Enum)value.LocationSource, "LocationSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region StringArrayAttributedValueXmlWriter
	/// <summary>
	/// Writes an attributed string array: a Values list followed by an Attributions list.
	/// </summary>
	internal class StringArrayAttributedValueXmlWriter : XmlObjectWriter<StringArrayAttributedValue>
	{
		public StringArrayAttributedValueXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static StringArrayAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<StringArrayAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new StringArrayAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Values is written before Attributions. A list that is null is skipped along with its
		/// wrapper.
		/// </summary>
		public override void Write(XmlWriter writer, StringArrayAttributedValue value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Each item becomes a Value element inside one Values wrapper. For example, ["x", "y",
			// "z"] gives three Value children in enumeration order, and a non-null empty list
			// gives an empty Values element.
			if (value.Values != null)
			{
				writer.WriteStartElement("t", "Values", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string item in value.Values)
					ValueWriter.Write(writer, item, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			// The Attributions list follows Values and is handled in the same way.
			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.Attributions)
					ValueWriter.Write(writer, attribution, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region ExtendedPropertyAttributedValueXmlWriter
	/// <summary>
	/// Attributed value whose Value child is written by ExtendedPropertyWriter.
	/// </summary>
	internal class ExtendedPropertyAttributedValueXmlWriter : XmlObjectWriter<ExtendedPropertyAttributedValue>
	{
		/// <summary>
		/// Cached on demand when the extended-property value is present.
		/// </summary>
		private ExtendedPropertyWriter valueWriter;

		public ExtendedPropertyAttributedValueXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static ExtendedPropertyAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<ExtendedPropertyAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ExtendedPropertyAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Value comes before Attributions, and each is skipped independently when null.
		/// </summary>
		public override void Write(XmlWriter writer, ExtendedPropertyAttributedValue value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The extended property is written under the element name Value in the types
			// namespace.
			if (value.Value != null)
			{
				this.valueWriter = ExtendedPropertyWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
			// Same Attributions handling as the other attributed writers.
			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.Attributions)
					ValueWriter.Write(writer, attribution, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GetImItemListResponseXmlWriter
	/// <summary>
	/// Response writers from here on first write the common response part through ResponseMessageXmlWriter, with a null
	/// name so that part goes inline, and then add their own children in the messages namespace.
	/// </summary>
	internal class GetImItemListResponseXmlWriter : XmlObjectWriter<GetImItemListResponse>
	{
		/// <summary>
		/// Writes the shared response part. Fetched with a null name, it writes that part inline.
		/// </summary>
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Cached on demand when ImItemList is present.
		/// </summary>
		private ImItemListWriter itemListWriter;

		public GetImItemListResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base writer is looked up once per instance, keyed by this writer's namespace.
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetImItemListResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GetImItemListResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetImItemListResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GetImItemListResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The cast picks the ResponseMessage overload of ResponseMessageXmlWriter.Write; the base part has to come before the
			// response-specific children.
			this.baseWriter.Write(writer, value);
			// ImItemList is written in the messages namespace, after the base part. When it is
			// null, only the base part is written.
			if (value.ImItemList != null)
			{
				this.itemListWriter = ImItemListWriter.GetWriter("ImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.itemListWriter.Write(writer, value.ImItemList);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AddDistributionGroupToImListResponseXmlWriter
	/// <summary>
	/// Writes the base response part followed by an optional ImGroup element.
	/// </summary>
	internal class AddDistributionGroupToImListResponseXmlWriter : XmlObjectWriter<AddDistributionGroupToImListResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Cached on demand when ImGroup is present.
		/// </summary>
		private ImGroupWriter groupWriter;

		public AddDistributionGroupToImListResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AddDistributionGroupToImListResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AddDistributionGroupToImListResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AddDistributionGroupToImListResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The base part comes first, so the ImGroup element, if any, is the last child.
		/// </summary>
		public override void Write(XmlWriter writer, AddDistributionGroupToImListResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// ImGroup is written by ImGroupWriter in the messages namespace, and only when
			// non-null.
			if (value.ImGroup != null)
			{
				this.groupWriter = ImGroupWriter.GetWriter("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.groupWriter.Write(writer, value.ImGroup);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AddImGroupResponseXmlWriter
	/// <summary>
	/// Same layout as AddDistributionGroupToImListResponseXmlWriter, for a different response type.
	/// </summary>
	internal class AddImGroupResponseXmlWriter : XmlObjectWriter<AddImGroupResponse>
	{
		/// <summary>
		/// Base-part writer fetched with a null name in the constructor.
		/// </summary>
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Cached on demand when ImGroup is present.
		/// </summary>
		private ImGroupWriter groupWriter;

		public AddImGroupResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AddImGroupResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AddImGroupResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AddImGroupResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, AddImGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// ImGroup is written in the messages namespace, after the base part, and only when
			// non-null.
			if (value.ImGroup != null)
			{
				this.groupWriter = ImGroupWriter.GetWriter("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.groupWriter.Write(writer, value.ImGroup);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region RemoveImContactFromGroupResponseXmlWriter
	/// <summary>
	/// Writes only the base response part. This type adds no children of its own.
	/// </summary>
	internal class RemoveImContactFromGroupResponseXmlWriter : XmlObjectWriter<RemoveImContactFromGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public RemoveImContactFromGroupResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RemoveImContactFromGroupResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<RemoveImContactFromGroupResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RemoveImContactFromGroupResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// With a name, the output is one element that holds only the base part. With a null name,
		/// only the base part is written.
		/// </summary>
		public override void Write(XmlWriter writer, RemoveImContactFromGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region RFC
	/// <summary>
	/// Writes only the base response part, like RemoveImContactFromGroupResponseXmlWriter.
	/// </summary>
	internal class AddImContactToGroupResponseXmlWriter : XmlObjectWriter<AddImContactToGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public AddImContactToGroupResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AddImContactToGroupResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AddImContactToGroupResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AddImContactToGroupResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Nothing beyond the base part is added for this response type.
		/// </summary>
		public override void Write(XmlWriter writer, AddImContactToGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AddNewTelUriContactToGroupResponseXmlWriter
	/// <summary>
	/// Writes the response base followed by an optional Persona, which is written by PersonaXmlWriter.
	/// </summary>
	internal class AddNewTelUriContactToGroupResponseXmlWriter : XmlObjectWriter<AddNewTelUriContactToGroupResponse>
	{
		/// <summary>
		/// Base-part writer, fetched with a null name.
		/// </summary>
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Cached on demand when Persona is present.
		/// </summary>
		private PersonaXmlWriter personaWriter;

		public AddNewTelUriContactToGroupResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AddNewTelUriContactToGroupResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AddNewTelUriContactToGroupResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AddNewTelUriContactToGroupResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The base part comes first, followed by the optional Persona.
		/// </summary>
		public override void Write(XmlWriter writer, AddNewTelUriContactToGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Persona is written by PersonaXmlWriter in the messages namespace, and only when
			// non-null.
			if (value.Persona != null)
			{
				this.personaWriter = PersonaXmlWriter.GetWriter("Persona", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.personaWriter.Write(writer, value.Persona);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AddNewImContactToGroupResponseXmlWriter
	/// <summary>
	/// Same layout as AddNewTelUriContactToGroupResponseXmlWriter, for a different response type.
	/// </summary>
	internal class AddNewImContactToGroupResponseXmlWriter : XmlObjectWriter<AddNewImContactToGroupResponse>
	{
		/// <summary>
		/// Base-part writer, fetched with a null name.
		/// </summary>
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Cached on demand when Persona is present.
		/// </summary>
		private PersonaXmlWriter personaWriter;

		public AddNewImContactToGroupResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AddNewImContactToGroupResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AddNewImContactToGroupResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AddNewImContactToGroupResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, AddNewImContactToGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Persona is written in the messages namespace, after the base part, and only when
			// non-null.
			if (value.Persona != null)
			{
				this.personaWriter = PersonaXmlWriter.GetWriter("Persona", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.personaWriter.Write(writer, value.Persona);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region DisableAppResponseXmlWriter
	/// <summary>
	/// Writes only the base response part for this response type.
	/// </summary>
	internal class DisableAppResponseXmlWriter : XmlObjectWriter<DisableAppResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public DisableAppResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static DisableAppResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<DisableAppResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DisableAppResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, DisableAppResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base part is the whole content, and it is written inline inside this writer's
			// element, if it has one.
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region UninstallAppResponseXmlWriter
	/// <summary>
	/// Writes only the base response part for this response type.
	/// </summary>
	internal class UninstallAppResponseXmlWriter : XmlObjectWriter<UninstallAppResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public UninstallAppResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static UninstallAppResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<UninstallAppResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UninstallAppResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, UninstallAppResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Only the base part is written; there are no other children.
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region InstallAppResponseXmlWriter
	/// <summary>
	/// Writes only the base response part for this response type.
	/// </summary>
	internal class InstallAppResponseXmlWriter : XmlObjectWriter<InstallAppResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public InstallAppResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static InstallAppResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<InstallAppResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new InstallAppResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, InstallAppResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Only the base part is written; there are no other children.
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region MarkAsJunkResponseMessageXmlWriter
	/// <summary>
	/// Writes the base response part followed by an optional MovedItemId element.
	/// </summary>
	internal class MarkAsJunkResponseMessageXmlWriter : XmlObjectWriter<MarkAsJunkResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Cached on demand when MovedItemId is present.
		/// </summary>
		private ItemIdXmlWriter movedItemIdWriter;

		public MarkAsJunkResponseMessageXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static MarkAsJunkResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<MarkAsJunkResponseMessageXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MarkAsJunkResponseMessageXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The base part comes first, followed by MovedItemId when present.
		/// </summary>
		public override void Write(XmlWriter writer, MarkAsJunkResponseMessage value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// The same ItemIdXmlWriter class is used here, but under the name MovedItemId in the
			// messages namespace. That is a different key from the ItemId writer in the types
			// namespace used by EmailAddressXmlWriter.
			if (value.MovedItemId != null)
			{
				this.movedItemIdWriter = ItemIdXmlWriter.GetWriter("MovedItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.movedItemIdWriter.Write(writer, value.MovedItemId);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GetAppMarketplaceUrlResponseXmlWriter
	/// <summary>
	/// Writes the base response part followed by an AppMarketplaceUrl element.
	/// </summary>
	internal class GetAppMarketplaceUrlResponseXmlWriter : XmlObjectWriter<GetAppMarketplaceUrlResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public GetAppMarketplaceUrlResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetAppMarketplaceUrlResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GetAppMarketplaceUrlResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetAppMarketplaceUrlResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GetAppMarketplaceUrlResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// AppMarketplaceUrl goes in the messages namespace. It is passed to ValueWriter
			// without a null check.
			ValueWriter.Write(writer, value.AppMarketplaceUrl, "AppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GetAppManifestsResponseXmlWriter
	/// <summary>
	/// Writes the base response part followed by an optional Manifests list of binary values.
	/// </summary>
	internal class GetAppManifestsResponseXmlWriter : XmlObjectWriter<GetAppManifestsResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public GetAppManifestsResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetAppManifestsResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GetAppManifestsResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetAppManifestsResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GetAppManifestsResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// The wrapper uses the hard-coded prefix "m" for the messages namespace. A null list
			// skips it, and an empty list writes an empty Manifests element.
			if (value.Manifests != null)
			{
				writer.WriteStartElement("m", "Manifests", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each byte array becomes one Manifest element, in enumeration order. How the
				// bytes are rendered as text is decided by ValueWriter.
				foreach (byte[] manifest in value.Manifests)
					ValueWriter.Write(writer, manifest, "Manifest", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region VFC
	/// <summary>
	/// Writes only the base response part for an FCY value. It adds no children of its own.
	/// </summary>
	internal class VFC : XmlObjectWriter<FCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public VFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static VFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<VFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new VFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The whole output is the inlined base part, wrapped in this writer's element when it has
		/// a name.
		/// </summary>
		public override void Write(XmlWriter writer, FCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GetEncryptionConfigurationResponseXmlWriter
	/// <summary>
	/// Writes the base response part followed by four elements in the messages namespace.
	/// </summary>
	internal class GetEncryptionConfigurationResponseXmlWriter : XmlObjectWriter<GetEncryptionConfigurationResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public GetEncryptionConfigurationResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetEncryptionConfigurationResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GetEncryptionConfigurationResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetEncryptionConfigurationResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GetEncryptionConfigurationResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// ImageBase64, EmailText, PortalText and DisclaimerText are passed to ValueWriter in
			// this fixed order, after the base part and without null checks.
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.ImageBase64, "ImageBase64", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EmailText, "EmailText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PortalText, "PortalText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisclaimerText, "DisclaimerText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GetClientExtensionResponseXmlWriter
	/// <summary>
	/// Writes the base response part, then an optional ClientExtensions list, then
	/// RawMasterTableXml.
	/// </summary>
	internal class GetClientExtensionResponseXmlWriter : XmlObjectWriter<GetClientExtensionResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		/// <summary>
		/// Holds the writer fetched inside the loop below.
		/// </summary>
		private ClientExtensionXmlWriter extensionWriter;

		public GetClientExtensionResponseXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetClientExtensionResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GetClientExtensionResponseXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetClientExtensionResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// The base part comes first, then the extension list, then RawMasterTableXml last.
		/// </summary>
		public override void Write(XmlWriter writer, GetClientExtensionResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			// The ClientExtensions wrapper is in the messages namespace, while each
			// ClientExtension inside it is in the types namespace. A null list omits the wrapper,
			// and an empty list writes an empty one.
			if (value.ClientExtensions != null)
			{
				writer.WriteStartElement("m", "ClientExtensions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (ClientExtension extension in value.ClientExtensions)
				{
					// GetWriter runs on every iteration with the same arguments. The field keeps
					// the instance returned by the last call.
					this.extensionWriter = ClientExtensionXmlWriter.GetWriter("ClientExtension", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extensionWriter.Write(writer, extension);
				}
				writer.WriteEndElement();
			}
			// RawMasterTableXml is passed to ValueWriter even when ClientExtensions is null, so it
			// follows the base part directly in that case.
			ValueWriter.Write(writer, value.RawMasterTableXml, "RawMasterTableXml", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion
}
