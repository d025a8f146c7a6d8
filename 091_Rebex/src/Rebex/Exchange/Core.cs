using System;
using System.ComponentModel;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Rebex.Exchange
{
	#region EBC
	/// <summary>
	/// Writes an empty element for this type: WE adds no child elements, so it serves only as the
	/// shared base writer that other writers call for their inherited part.
	/// </summary>
	internal class EBC : XmlObjectWriter<IDY>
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
		public static EBC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<EBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, IDY value)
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
			this.baseWriter = EBC.YE(null, xmlNamespace);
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
			this.baseWriter.Write(writer, (IDY)value);
			ValueWriter.Write(writer, value.D, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// MailboxType is written only when the T flag is set, so a default enum value is not
			// sent as if it had been chosen.
			if (value.T)
				ValueWriter.Write(writer, (Enum)value.A, "MailboxType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The ItemId child is skipped entirely when J is null. The writer is looked up from
			// the cache on each call and kept in the field; the lookup returns the same instance
			// each time.
			if (value.J != null)
			{
				this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.itemIdWriter.Write(writer, value.J);
			}
			ValueWriter.Write(writer, value.R, "OriginalDisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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

		public static VBC YE(string elementName, string xmlNamespace)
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
			ValueWriter.Write(writer, value.D, "Number", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region ZBC
	/// <summary>
	/// Empty base writer used by the id writers below. It derives from APC rather than XmlObjectWriter, and its
	/// WE is not an override, so callers reach it through a ZBC reference.
	/// </summary>
	internal class ZBC : APC
	{
		public ZBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static ZBC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<ZBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ZBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public void WE(XmlWriter writer, XDY value)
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
			this.baseWriter = ZBC.YE(null, xmlNamespace);
		}

		public static HBC YE(string elementName, string xmlNamespace)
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
			this.baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.C, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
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
			this.baseWriter = ZBC.YE(null, xmlNamespace);
		}

		public static PBC YE(string elementName, string xmlNamespace)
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
			this.baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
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
	internal class IBC : XmlObjectWriter<CCY>
	{
		private ZBC baseWriter;
		private EmailAddressXmlWriter mailboxWriter;

		public IBC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ZBC.YE(null, xmlNamespace);
		}

		public static IBC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<IBC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new IBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, CCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.WE(writer, value);
			ValueWriter.Write(writer, (Enum)value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.C, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.O != null)
			{
				this.mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.mailboxWriter.Write(writer, value.O);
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

		public static BBC YE(string elementName, string xmlNamespace)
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
			ValueWriter.Write(writer, value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.C != null)
			{
				this.sourceIdWriter = ItemIdXmlWriter.GetWriter("SourceId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.sourceIdWriter.WE(writer, value.C);
			}
			ValueWriter.Write(writer, value.O, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.T)
				ValueWriter.Write(writer, value.A, "IsWritable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.R)
				ValueWriter.Write(writer, value.J, "IsQuickContact", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.U)
				ValueWriter.Write(writer, value.Q, "IsHidden", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.L != null)
			{
				this.folderIdWriter = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.folderIdWriter.WE(writer, value.L);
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

		public static FBC YE(string elementName, string xmlNamespace)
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
			ValueWriter.Write(writer, value.D, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.C != null)
			{
				// The "t" prefix is hard-coded here, while the outer element takes its prefix from
				// XmlNamespacePrefixes.GetPrefix, so the two can differ for the same namespace.
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.C)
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

		public static XBC YE(string elementName, string xmlNamespace)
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
			if (value.D != null)
			{
				this.valueWriter = VBC.YE("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WE(writer, value.D);
			}
			if (value.C != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.C)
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

		public static MBC YE(string elementName, string xmlNamespace)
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
			if (value.D != null)
			{
				this.valueWriter = EmailAddressXmlWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WE(writer, value.D);
			}
			if (value.C != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.C)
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

		public static DFC YE(string elementName, string xmlNamespace)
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
			if (value.D != null)
			{
				this.valueWriter = CFC.YE("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WE(writer, value.D);
			}
			if (value.C != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.C)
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

		public static CFC YE(string elementName, string xmlNamespace)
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
			ValueWriter.Write(writer, value.D, "Street", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "City", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "State", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.A, "Country", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.T, "PostalCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.J, "PostOfficeBox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.R, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.U)
				ValueWriter.Write(writer, value.Q, "Latitude", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.N)
				ValueWriter.Write(writer, value.L, "Longitude", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.Z)
				ValueWriter.Write(writer, value.V, "Accuracy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.B)
				ValueWriter.Write(writer, value.I, "Altitude", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.DC)
				ValueWriter.Write(writer, value.M, "AltitudeAccuracy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.WC, "FormattedAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.YC, "LocationUri", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.AC)
				ValueWriter.Write(writer, (Enum)value.OC, "LocationSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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

		public static WFC YE(string elementName, string xmlNamespace)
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
			if (value.D != null)
			{
				writer.WriteStartElement("t", "Values", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string item in value.D)
					ValueWriter.Write(writer, item, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (value.C != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.C)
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

		public static YFC YE(string elementName, string xmlNamespace)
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
			if (value.D != null)
			{
				this.valueWriter = ABC.YE("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueWriter.WE(writer, value.D);
			}
			if (value.C != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (string attribution in value.C)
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
	/// Response writers from here on first write the common response part through GPC, with a null
	/// name so that part goes inline, and then add their own children in the messages namespace.
	/// </summary>
	internal class OFC : XmlObjectWriter<KCY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private WBC itemListWriter;

		public OFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static OFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<OFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new OFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, KCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The cast picks the HXW overload of GPC.WE; the base part has to come before the
			// response-specific children.
			this.baseWriter.Write(writer, (HXW)value);
			if (value.JC != null)
			{
				// ImItemList is written only when JC is not null.
				this.itemListWriter = WBC.YE("ImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.itemListWriter.Write(writer, value.JC);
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
	internal class AFC : XmlObjectWriter<UCY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private YBC groupWriter;

		public AFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<AFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, UCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (value.RC != null)
			{
				this.groupWriter = YBC.YE("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.groupWriter.Write(writer, value.RC);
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
	internal class TFC : XmlObjectWriter<GCY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private YBC groupWriter;

		public TFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static TFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<TFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (value.RC != null)
			{
				this.groupWriter = YBC.YE("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.groupWriter.Write(writer, value.RC);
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
	internal class JFC : XmlObjectWriter<LCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public JFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static JFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<JFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, LCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region RFC
	internal class RFC : XmlObjectWriter<NCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public RFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<RFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, NCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region QFC
	/// <summary>
	/// Writes the response base followed by an optional Persona, which is written by GBC.
	/// </summary>
	internal class QFC : XmlObjectWriter<ECY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private GBC personaWriter;

		public QFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static QFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<QFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new QFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ECY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (value.QC != null)
			{
				this.personaWriter = GBC.YE("Persona", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.personaWriter.Write(writer, value.QC);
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
	internal class KFC : XmlObjectWriter<SCY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private GBC personaWriter;

		public KFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static KFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<KFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, SCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (value.QC != null)
			{
				this.personaWriter = GBC.YE("Persona", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.personaWriter.Write(writer, value.QC);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region UFC
	internal class UFC : XmlObjectWriter<VCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public UFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static UFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<UFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, VCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region GFC
	internal class GFC : XmlObjectWriter<ZCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public GFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<GFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ZCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion

	#region LFC
	internal class LFC : XmlObjectWriter<HCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public LFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static LFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<LFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, HCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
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
	internal class NFC : XmlObjectWriter<PCY>
	{
		private ResponseMessageXmlWriter baseWriter;
		private ItemIdXmlWriter movedItemIdWriter;

		public NFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static NFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<NFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new NFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, PCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (value.KC != null)
			{
				this.movedItemIdWriter = ItemIdXmlWriter.GetWriter("MovedItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.movedItemIdWriter.Write(writer, value.KC);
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
	internal class EFC : XmlObjectWriter<ICY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public EFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static EFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<EFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ICY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			ValueWriter.Write(writer, value.UC, "AppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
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
	internal class SFC : XmlObjectWriter<BCY>
	{
		private ResponseMessageXmlWriter baseWriter;

		public SFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static SFC YE(string elementName, string xmlNamespace)
		{
			var instance = XmlWriterCache.Find<SFC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SFC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, BCY value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			this.baseWriter.Write(writer, (HXW)value);
			if (value.GC != null)
			{
				writer.WriteStartElement("m", "Manifests", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (byte[] manifest in value.GC)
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

		public static VFC YE(string elementName, string xmlNamespace)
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
			this.baseWriter.Write(writer, (HXW)value);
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

		public static ZFC YE(string elementName, string xmlNamespace)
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
			this.baseWriter.Write(writer, (HXW)value);
			ValueWriter.Write(writer, value.LC, "ImageBase64", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.NC, "EmailText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EC, "PortalText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.SC, "DisclaimerText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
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
		private PFC extensionWriter;

		public HFC(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static HFC YE(string elementName, string xmlNamespace)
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
			this.baseWriter.Write(writer, (HXW)value);
			if (value.VC != null)
			{
				writer.WriteStartElement("m", "ClientExtensions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (DWY extension in value.VC)
				{
					// The lookup runs once for each item but returns the same cached writer each
					// time, because the name and namespace never change.
					this.extensionWriter = PFC.YE("ClientExtension", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extensionWriter.Write(writer, extension);
				}
				writer.WriteEndElement();
			}
			ValueWriter.Write(writer, value.ZC, "RawMasterTableXml", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
	#endregion
}
