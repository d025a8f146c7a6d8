using System;
using System.ComponentModel;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Rebex.Exchange
{
	#region EBC
	/// <summary>
	/// Writes an empty element for this type: Write adds no child elements, so it serves only as the
	/// shared base writer that other writers call for their inherited part.
	/// </summary>
	internal class EBC : XmlObjectWriter<BaseRequest>
	{
		public EBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Returns the writer cached under "namespace/elementName", creating and registering one on
		/// first use. With a null element name the key is just the namespace plus "/", so all base
		/// writers for one namespace share one instance.
		/// </summary>
		public static EBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<EBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, BaseRequest value)
		{
			// A null element name means the caller already opened the enclosing element, so no
			// wrapper is written; the start and end checks must stay matched or the XML nesting
			// breaks.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region SBC
	/// <summary>
	/// Writes a mailbox: the base part first, then Name, EmailAddress, RoutingType, MailboxType,
	/// ItemId and OriginalDisplayName in that fixed order, which the schema sequence expects.
	/// </summary>
	internal class EmailAddressXmlWriter : XmlObjectWriter<BDY>
	{
		private EBC baseWriter;
		private ItemIdXmlWriter itemIdWriter;

		public EmailAddressXmlWriter(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base writer is built with a null element name, so its output goes straight into
			// this element instead of a nested wrapper.
			this.baseWriter = EBC.GetWriter(null, xmlNamespace);
		}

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

		public override void Write(XmlWriter writer, BDY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EmailAddress, "EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RoutingType, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// MailboxType is written only when the T flag is set, so a default enum value is not
			// sent as if it had been chosen.
			if (value.MailboxTypeSpecified)
				ValueWriter.Write(writer, value.MailboxType, "MailboxType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The ItemId child is skipped entirely when J is null. The writer is looked up from
			// the cache on each call and kept in the field; the lookup returns the same instance
			// each time.
			if (value.ItemId != null)
			{
				this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.itemIdWriter.Write(writer, value.ItemId);
			}
			ValueWriter.Write(writer, value.OriginalDisplayName, "OriginalDisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region VBC
	/// <summary>
	/// Writes a phone number as Number followed by Type.
	/// </summary>
	internal class VBC : XmlObjectWriter<FDY>
	{
		public VBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static VBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<VBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new VBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, FDY value)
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

	#region ZBC
	/// <summary>
	/// Empty base writer used by the id writers below. It derives from XmlObjectWriter rather than XmlObjectWriter<T>, and its
	/// Write is not an override, so callers reach it through a ZBC reference.
	/// </summary>
	internal class ZBC : XmlObjectWriter
	{
		public ZBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static ZBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<ZBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ZBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public void Write(XmlWriter writer, XDY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region HBC
	/// <summary>
	/// Writes a folder id: Id and ChangeKey, passed with XmlValueKind.Attribute where most other fields here use
	/// XmlValueKind.Element.
	/// </summary>
	internal class HBC : XmlObjectWriter<MDY>
	{
		private ZBC baseWriter;

		public HBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ZBC.GetWriter(null, xmlNamespace);
		}

		public static HBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<HBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, MDY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region PBC
	/// <summary>
	/// Writes an id that carries only an Id value, with no ChangeKey.
	/// </summary>
	internal class PBC : XmlObjectWriter<DCY>
	{
		private ZBC baseWriter;

		public PBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ZBC.GetWriter(null, xmlNamespace);
		}

		public static PBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<PBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new PBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, DCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region IBC
	/// <summary>
	/// Writes a distinguished folder id. Id comes from an enum, then ChangeKey, then an optional
	/// Mailbox that is written only when O is not null.
	/// </summary>
	internal class IBC : XmlObjectWriter<DistinguishedFolderId>
	{
		private ZBC baseWriter;
		private EmailAddressXmlWriter mailboxWriter;

		public IBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ZBC.GetWriter(null, xmlNamespace);
		}

		public static IBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<IBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new IBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, DistinguishedFolderId value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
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

	#region BBC
	/// <summary>
	/// Writes a contact source entry. IsWritable, IsQuickContact and IsHidden are each guarded by
	/// their own flag (T, R, U), so a bool field is written only when its flag is set; that keeps
	/// "false" separate from "not specified".
	/// </summary>
	internal class BBC : XmlObjectWriter<WCY>
	{
		private ItemIdXmlWriter sourceIdWriter;
		private HBC folderIdWriter;

		public BBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static BBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<BBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Order matters: Id, SourceId, DisplayName, the three flags, then FolderId. Any change has
		/// to follow the schema sequence.
		/// </summary>
		public override void Write(XmlWriter writer, WCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.SourceId != null)
			{
				this.sourceIdWriter = ItemIdXmlWriter.GetWriter("SourceId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.sourceIdWriter.WriteObject(writer, value.SourceId);
			}
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsWritableSpecified)
				ValueWriter.Write(writer, value.IsWritable, "IsWritable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsQuickContactSpecified)
				ValueWriter.Write(writer, value.IsQuickContact, "IsQuickContact", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsHiddenSpecified)
				ValueWriter.Write(writer, value.IsHidden, "IsHidden", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.FolderId != null)
			{
				this.folderIdWriter = HBC.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.folderIdWriter.WriteObject(writer, value.FolderId);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region FBC
	/// <summary>
	/// Writes a string value with its attribution list. When C is null the Attributions wrapper is
	/// left out; when C is empty an empty Attributions element is still written.
	/// </summary>
	internal class FBC : XmlObjectWriter<YCY>
	{
		public FBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static FBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<FBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, YCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.Attributions != null)
			{
				// The "t" prefix is hard-coded here, while the outer element takes its prefix from
				// XmlNamespacePrefixes.GetPrefix, so the two can differ for the same namespace.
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

	#region XBC
	/// <summary>
	/// Like FBC, but the value is a phone number written as a nested Value element by VBC.
	/// </summary>
	internal class XBC : XmlObjectWriter<OCY>
	{
		private VBC valueWriter;

		public XBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<XBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new XBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, OCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.Value != null)
			{
				this.valueWriter = VBC.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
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

	#region MBC
	/// <summary>
	/// Attributed mailbox value: the Value child is written by the mailbox writer SBC and left out
	/// when D is null.
	/// </summary>
	internal class MBC : XmlObjectWriter<ACY>
	{
		private EmailAddressXmlWriter valueWriter;

		public MBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static MBC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<MBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ACY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.Value != null)
			{
				this.valueWriter = EmailAddressXmlWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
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

	#region DFC
	/// <summary>
	/// Attributed postal address: the Value child is written by CFC.
	/// </summary>
	internal class DFC : XmlObjectWriter<TCY>
	{
		private CFC valueWriter;

		public DFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static DFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<DFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, TCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.Value != null)
			{
				this.valueWriter = CFC.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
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

	#region CFC
	/// <summary>
	/// Writes a postal address. The text fields are always passed on. The coordinates (Latitude,
	/// Longitude, Accuracy, Altitude, AltitudeAccuracy) and LocationSource are written only when
	/// their flags U, N, Z, B, DC and AC are set, so a coordinate of 0 can still be sent on
	/// purpose.
	/// </summary>
	internal class CFC : XmlObjectWriter<JCY>
	{
		public CFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static CFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<CFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, JCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.Street, "Street", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.City, "City", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.State, "State", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Country, "Country", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PostalCode, "PostalCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PostOfficeBox, "PostOfficeBox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
			ValueWriter.Write(writer, value.FormattedAddress, "FormattedAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.LocationUri, "LocationUri", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.LocationSourceSpecified)
				ValueWriter.Write(writer, (Enum)value.LocationSource, "LocationSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region WFC
	/// <summary>
	/// Attributed multi-valued string. Values and Attributions each get their own wrapper, and each
	/// wrapper is left out only when its list is null, not when the list is empty.
	/// </summary>
	internal class WFC : XmlObjectWriter<RCY>
	{
		public WFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static WFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<WFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new WFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.Values != null)
			{
				writer.WriteStartElement("t", "Values", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string item in value.Values)
					ValueWriter.Write(writer, item, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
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

	#region YFC
	/// <summary>
	/// Attributed value whose Value child is written by ABC.
	/// </summary>
	internal class YFC : XmlObjectWriter<QCY>
	{
		private ABC valueWriter;

		public YFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static YFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<YFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new YFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, QCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.Value != null)
			{
				this.valueWriter = ABC.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WriteObject(writer, value.Value);
			}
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

	#region OFC
	/// <summary>
	/// Response writers from here on first write the common response part through ResponseMessageXmlWriter, with a null
	/// name so that part goes inline, and then add their own children in the messages namespace.
	/// </summary>
	internal class OFC : XmlObjectWriter<GetImItemListResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		private WBC itemListWriter;

		public OFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static OFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<OFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new OFC(elementName, xmlNamespace);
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
			if (value.ImItemList != null)
			{
				// ImItemList is written only when JC is not null.
				this.itemListWriter = WBC.GetWriter("ImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.itemListWriter.Write(writer, value.ImItemList);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region AFC
	/// <summary>
	/// Writes the response base followed by an optional ImGroup.
	/// </summary>
	internal class AFC : XmlObjectWriter<AddDistributionGroupToImListResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		private YBC groupWriter;

		public AFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, AddDistributionGroupToImListResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.ImGroup != null)
			{
				this.groupWriter = YBC.GetWriter("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.groupWriter.Write(writer, value.ImGroup);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region TFC
	/// <summary>
	/// Same layout as AFC, for a different response type.
	/// </summary>
	internal class TFC : XmlObjectWriter<AddImGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		private YBC groupWriter;

		public TFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static TFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<TFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, AddImGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.ImGroup != null)
			{
				this.groupWriter = YBC.GetWriter("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.groupWriter.Write(writer, value.ImGroup);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region JFC
	/// <summary>
	/// Response with no content of its own beyond the base part.
	/// </summary>
	internal class JFC : XmlObjectWriter<RemoveImContactFromGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public JFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static JFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<JFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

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
	internal class RFC : XmlObjectWriter<AddImContactToGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public RFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<RFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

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

	#region QFC
	/// <summary>
	/// Writes the response base followed by an optional Persona, which is written by PersonaXmlWriter.
	/// </summary>
	internal class QFC : XmlObjectWriter<AddNewTelUriContactToGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		private PersonaXmlWriter personaWriter;

		public QFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static QFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<QFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new QFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, AddNewTelUriContactToGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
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

	#region KFC
	/// <summary>
	/// Same layout as QFC, for a different response type.
	/// </summary>
	internal class KFC : XmlObjectWriter<AddNewImContactToGroupResponse>
	{
		private ResponseMessageXmlWriter baseWriter;
		private PersonaXmlWriter personaWriter;

		public KFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static KFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<KFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, AddNewImContactToGroupResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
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

	#region UFC
	internal class UFC : XmlObjectWriter<DisableAppResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public UFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static UFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<UFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, DisableAppResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GFC
	internal class GFC : XmlObjectWriter<UninstallAppResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public GFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, UninstallAppResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region LFC
	internal class LFC : XmlObjectWriter<InstallAppResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public LFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static LFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<LFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, InstallAppResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region NFC
	/// <summary>
	/// Writes the response base followed by an optional MovedItemId, which is written by the item
	/// id writer ZPC.
	/// </summary>
	internal class NFC : XmlObjectWriter<MarkAsJunkResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		private ItemIdXmlWriter movedItemIdWriter;

		public NFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static NFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<NFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new NFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, MarkAsJunkResponseMessage value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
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

	#region EFC
	/// <summary>
	/// Writes the response base followed by AppMarketplaceUrl.
	/// </summary>
	internal class EFC : XmlObjectWriter<GetAppMarketplaceUrlResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public EFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static EFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<EFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GetAppMarketplaceUrlResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.AppMarketplaceUrl, "AppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region SFC
	/// <summary>
	/// Each manifest is a byte array passed straight to ValueWriter.C. A null GC leaves out the
	/// Manifests wrapper, while an empty list still writes it.
	/// </summary>
	internal class SFC : XmlObjectWriter<GetAppManifestsResponse>
	{
		private ResponseMessageXmlWriter baseWriter;

		public SFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static SFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<SFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GetAppManifestsResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.Manifests != null)
			{
				writer.WriteStartElement("m", "Manifests", "http://schemas.microsoft.com/exchange/services/2006/messages");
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

	#region ZFC
	/// <summary>
	/// Writes the response base followed by the four text fields, in schema order.
	/// </summary>
	internal class ZFC : XmlObjectWriter<XCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public ZFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static ZFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<ZFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ZFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, XCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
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

	#region HFC
	/// <summary>
	/// Writes the response base, then the ClientExtensions list, then RawMasterTableXml. The list
	/// wrapper is in the messages namespace, while each ClientExtension is in the types namespace.
	/// </summary>
	internal class HFC : XmlObjectWriter<MCY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private ClientExtensionXmlWriter extensionWriter;

		public HFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static HFC GetWriter(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<HFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, MCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.ClientExtensions != null)
			{
				writer.WriteStartElement("m", "ClientExtensions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (ClientExtension extension in value.ClientExtensions)
				{
					// The lookup runs once for each item but returns the same cached writer each
					// time, because the name and namespace never change.
					this.extensionWriter = ClientExtensionXmlWriter.GetWriter("ClientExtension", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extensionWriter.Write(writer, extension);
				}
				writer.WriteEndElement();
			}
			ValueWriter.Write(writer, value.RawMasterTableXml, "RawMasterTableXml", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion
}
