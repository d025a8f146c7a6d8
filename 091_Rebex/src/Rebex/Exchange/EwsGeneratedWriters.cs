using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes WJY (UserMailbox) with the attributes and elements NX reads, in its order.
	/// </summary>
	internal class BWW : TPC<WJY>
	{
		public BWW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static BWW YE(string elementName, string xmlNamespace)
		{
			BWW instance = VE.T<BWW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BWW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, WJY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.C, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes HSY (ReminderItemAction) with the attributes and elements ORC reads, in its order.
	/// </summary>
	internal class LGW : TPC<HSY>
	{
		public LGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static LGW YE(string elementName, string xmlNamespace)
		{
			LGW instance = VE.T<LGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LGW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, HSY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "ActionType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.C != null)
			{
				ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.C);
			}
			ValueWriter.Write(writer, value.O, "NewReminderTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes KSY (Action) with the attributes and elements IJC reads, in its order.
	/// </summary>
	internal class OGW : TPC<KSY>
	{
		public OGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static OGW YE(string elementName, string xmlNamespace)
		{
			OGW instance = VE.T<OGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new OGW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, KSY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.C, "ActionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.O, "ExtensionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.D != null)
			{
				PFC.YE("ClientExtension", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes GSY (Conversation) with the attributes and elements FJC reads, in its order.
	/// </summary>
	internal class TGW : TPC<GSY>
	{
		public TGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TGW YE(string elementName, string xmlNamespace)
		{
			TGW instance = VE.T<TGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TGW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, GSY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				ZPC.YE("ConversationId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			ValueWriter.Write(writer, value.C, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes GJY (ArchiveSourceFolderId, ContextFolderId, DestinationFolderId) with the attributes and elements XX reads, in its order.
	/// </summary>
	internal class TYW : TPC<GJY>
	{
		public TYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TYW YE(string elementName, string xmlNamespace)
		{
			TYW instance = VE.T<TYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TYW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, GJY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			// The folder id is a choice: the element is picked by the exact runtime type.
			if (value.D != null && value.D.GetType() == typeof(CCY))
			{
				IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, (CCY)value.D);
			}
			if (value.D != null && value.D.GetType() == typeof(DCY))
			{
				PBC.YE("AddressListId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, (DCY)value.D);
			}
			if (value.D != null && value.D.GetType() == typeof(MDY))
			{
				HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, (MDY)value.D);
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
	internal class CYYWriter : TPC<CYY>
	{
		private DYYWriter baseWriter;

		public CYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = DYYWriter.YE(null, xmlNamespace);
		}

		public static CYYWriter YE(string elementName, string xmlNamespace)
		{
			CYYWriter instance = VE.T<CYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CYYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, CYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.D, "Interval", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes HVY ((base part)) with the attributes and elements OQC reads, in its order.
	/// </summary>
	internal class HVYWriter : TPC<HVY>
	{
		public HVYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static HVYWriter YE(string elementName, string xmlNamespace)
		{
			HVYWriter instance = VE.T<HVYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HVYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, HVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				QBC.YE("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				JBC.YE("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				KBC.YE("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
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
	internal class DYYWriter : TPC<DYY>
	{
		public DYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static DYYWriter YE(string elementName, string xmlNamespace)
		{
			DYYWriter instance = VE.T<DYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DYYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, DYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes EVY ((base part)) with the attributes and elements DQC reads, in its order.
	/// </summary>
	internal class EVYWriter : TPC<EVY>
	{
		public EVYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static EVYWriter YE(string elementName, string xmlNamespace)
		{
			EVYWriter instance = VE.T<EVYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EVYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, EVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "Order", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes LYY ((base part)) with the attributes and elements MP reads, in its order.
	/// </summary>
	internal class LYYWriter : TPC<LYY>
	{
		public LYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static LYYWriter YE(string elementName, string xmlNamespace)
		{
			LYYWriter instance = VE.T<LYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LYYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, LYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes RYY ((base part)) with the attributes and elements IntervalPatternBaseReader reads, in its order.
	/// </summary>
	internal class RYYWriter : TPC<RYY>
	{
		private CYYWriter baseWriter;

		public RYYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static RYYWriter YE(string elementName, string xmlNamespace)
		{
			RYYWriter instance = VE.T<RYYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RYYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, RYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes USY (GetClientExtensionUserParametersType): the UserId and EnabledOnly attributes, then
	/// the enabled and disabled extension id lists, as BJC reads them.
	/// </summary>
	internal class AGW : TPC<USY>
	{
		public AGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static AGW YE(string elementName, string xmlNamespace)
		{
			AGW instance = VE.T<AGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AGW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, USY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.O, "UserId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.T)
			{
				ValueWriter.Write(writer, value.A, "EnabledOnly", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			WriteStrings(writer, "UserEnabledExtensions", value.D);
			WriteStrings(writer, "UserDisabledExtensions", value.C);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}

		private static void WriteStrings(XmlWriter writer, string listName, string[] items)
		{
			if (items == null)
			{
				return;
			}
			writer.WriteStartElement("t", listName, "http://schemas.microsoft.com/exchange/services/2006/types");
			foreach (string item in items)
			{
				ValueWriter.Write(writer, item, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes LJY (UserConfigurationName): the Name attribute, then the folder id written by TYW.
	/// </summary>
	internal class JYW : TPC<LJY>
	{
		private TYW folderWriter;

		public JYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			folderWriter = TYW.YE(null, xmlNamespace);
		}

		public static JYW YE(string elementName, string xmlNamespace)
		{
			JYW instance = VE.T<JYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JYW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, LJY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			folderWriter.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes IJY (ServiceConfigurationResponseMessageType): the response message part, then the
	/// configuration parts JM reads, each only when set.
	/// </summary>
	internal class EYW : TPC<IJY>
	{
		private const string MessagesNamespace = "http://schemas.microsoft.com/exchange/services/2006/messages";

		private GPC responseWriter;

		public EYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			responseWriter = GPC.YE(null, xmlNamespace);
		}

		public static EYW YE(string elementName, string xmlNamespace)
		{
			EYW instance = VE.T<EYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EYW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, IJY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			responseWriter.WE(writer, value);
			if (value.GW != null)
			{
				VYW.YE("MailTipsConfiguration", MessagesNamespace).WE(writer, value.GW);
			}
			if (value.LW != null)
			{
				COW.YE("UnifiedMessagingConfiguration", MessagesNamespace).WE(writer, value.LW);
			}
			if (value.NW != null)
			{
				HYW.YE("ProtectionRulesConfiguration", MessagesNamespace).WE(writer, value.NW);
			}
			if (value.EW != null)
			{
				WOW.YE("PolicyNudgeRulesConfiguration", MessagesNamespace).WE(writer, value.EW);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
