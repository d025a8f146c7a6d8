using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes UserMailbox with the attributes and elements NX reads, in its order.
	/// </summary>
	internal class BWW : XmlObjectWriter<UserMailbox>
	{
		public BWW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static BWW GetWriter(string elementName, string xmlNamespace)
		{
			BWW instance = XmlWriterCache.Find<BWW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BWW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, UserMailbox value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes GJY (ArchiveSourceFolderId, ContextFolderId, DestinationFolderId) with the attributes and elements XX reads, in its order.
	/// </summary>
	internal class TYW : XmlObjectWriter<GJY>
	{
		public TYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TYW GetWriter(string elementName, string xmlNamespace)
		{
			TYW instance = XmlWriterCache.Find<TYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, GJY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The folder id is a choice: the element is picked by the exact runtime type.
			if (value.D != null && value.D.GetType() == typeof(DistinguishedFolderId))
			{
				IBC.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, (DistinguishedFolderId)value.D);
			}
			if (value.D != null && value.D.GetType() == typeof(DCY))
			{
				PBC.GetWriter("AddressListId", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, (DCY)value.D);
			}
			if (value.D != null && value.D.GetType() == typeof(MDY))
			{
				HBC.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, (MDY)value.D);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes CYY ((base part)) with the attributes and elements IntervalRecurrencePatternReader reads, in its order.
	/// </summary>
	internal class CYYWriter : XmlObjectWriter<CYY>
	{
		private DYYWriter baseWriter;

		public CYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = DYYWriter.GetWriter(null, xmlNamespace);
		}

		public static CYYWriter GetWriter(string elementName, string xmlNamespace)
		{
			CYYWriter instance = XmlWriterCache.Find<CYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CYYWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, CYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.Interval, "Interval", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes HVY ((base part)) with the attributes and elements OQC reads, in its order.
	/// </summary>
	internal class HVYWriter : XmlObjectWriter<HVY>
	{
		public HVYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static HVYWriter GetWriter(string elementName, string xmlNamespace)
		{
			HVYWriter instance = XmlWriterCache.Find<HVYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HVYWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, HVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				QBC.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WriteObject(writer, value.D);
			}
			if (value.D != null)
			{
				JBC.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WriteObject(writer, value.D);
			}
			if (value.D != null)
			{
				KBC.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WriteObject(writer, value.D);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes DYY ((base part)) with the attributes and elements RecurrencePatternBaseReader reads, in its order.
	/// </summary>
	internal class DYYWriter : XmlObjectWriter<DYY>
	{
		public DYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static DYYWriter GetWriter(string elementName, string xmlNamespace)
		{
			DYYWriter instance = XmlWriterCache.Find<DYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DYYWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, DYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes EVY ((base part)) with the attributes and elements BaseGroupByReader reads, in its order.
	/// </summary>
	internal class EVYWriter : XmlObjectWriter<EVY>
	{
		public EVYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static EVYWriter GetWriter(string elementName, string xmlNamespace)
		{
			EVYWriter instance = XmlWriterCache.Find<EVYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EVYWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, EVY value)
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
	/// Writes LYY ((base part)) with the attributes and elements MP reads, in its order.
	/// </summary>
	internal class LYYWriter : XmlObjectWriter<LYY>
	{
		public LYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static LYYWriter GetWriter(string elementName, string xmlNamespace)
		{
			LYYWriter instance = XmlWriterCache.Find<LYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LYYWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, LYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes RYY ((base part)) with the attributes and elements IntervalPatternBaseReader reads, in its order.
	/// </summary>
	internal class RYYWriter : XmlObjectWriter<RYY>
	{
		private CYYWriter baseWriter;

		public RYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.GetWriter(null, xmlNamespace);
		}

		public static RYYWriter GetWriter(string elementName, string xmlNamespace)
		{
			RYYWriter instance = XmlWriterCache.Find<RYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RYYWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes LJY (UserConfigurationName): the Name attribute, then the folder id written by TYW.
	/// </summary>
	internal class JYW : XmlObjectWriter<LJY>
	{
		private TYW folderWriter;

		public JYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			folderWriter = TYW.GetWriter(null, xmlNamespace);
		}

		public static JYW GetWriter(string elementName, string xmlNamespace)
		{
			JYW instance = XmlWriterCache.Find<JYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, LJY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			folderWriter.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes ServiceConfigurationResponseMessage (ServiceConfigurationResponseMessageType): the response message part, then the
	/// configuration parts ServiceConfigurationResponseMessageReader reads, each only when set.
	/// </summary>
	internal class EYW : XmlObjectWriter<ServiceConfigurationResponseMessage>
	{
		private const string MessagesNamespace = "http://schemas.microsoft.com/exchange/services/2006/messages";

		private ResponseMessageXmlWriter responseWriter;

		public EYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			responseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static EYW GetWriter(string elementName, string xmlNamespace)
		{
			EYW instance = XmlWriterCache.Find<EYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ServiceConfigurationResponseMessage value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			responseWriter.Write(writer, value);
			if (value.MailTipsConfiguration != null)
			{
				VYW.GetWriter("MailTipsConfiguration", MessagesNamespace).Write(writer, value.MailTipsConfiguration);
			}
			if (value.UnifiedMessagingConfiguration != null)
			{
				COW.GetWriter("UnifiedMessagingConfiguration", MessagesNamespace).Write(writer, value.UnifiedMessagingConfiguration);
			}
			if (value.ProtectionRulesConfiguration != null)
			{
				HYW.GetWriter("ProtectionRulesConfiguration", MessagesNamespace).Write(writer, value.ProtectionRulesConfiguration);
			}
			if (value.PolicyNudgeRulesConfiguration != null)
			{
				WOW.GetWriter("PolicyNudgeRulesConfiguration", MessagesNamespace).Write(writer, value.PolicyNudgeRulesConfiguration);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
