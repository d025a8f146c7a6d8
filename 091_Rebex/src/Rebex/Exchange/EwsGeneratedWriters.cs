using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes UHY (AddImContactToGroup) with the attributes and elements ImContactMembershipReader reads, in its order.
	/// </summary>
	internal class AEW : TPC<UHY>
	{
		private EBC baseWriter;

		public AEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static AEW YE(string elementName, string xmlNamespace)
		{
			AEW instance = VE.T<AEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, UHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (value.SC != null)
			{
				ZPC.YE("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.SC);
			}
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes UYY (WeeklyRegeneration) with the attributes and elements FP reads, in its order.
	/// </summary>
	internal class AMC : TPC<UYY>
	{
		private CYYWriter baseWriter;

		public AMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static AMC YE(string elementName, string xmlNamespace)
		{
			AMC instance = VE.T<AMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, UYY value)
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
	/// Writes WHY (SetImGroup) with the attributes and elements ImGroupRenameReader reads, in its order.
	/// </summary>
	internal class BNW : TPC<WHY>
	{
		private EBC baseWriter;

		public BNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static BNW YE(string elementName, string xmlNamespace)
		{
			BNW instance = VE.T<BNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, WHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
			}
			ValueWriter.Write(writer, value.EC, "NewDisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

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
	/// Writes WYY (AbsoluteMonthlyRecurrence) with the attributes and elements AbsoluteMonthlyRecurrenceReader reads, in its order.
	/// </summary>
	internal class BXC : TPC<WYY>
	{
		private CYYWriter baseWriter;

		public BXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static BXC YE(string elementName, string xmlNamespace)
		{
			BXC instance = VE.T<BXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, WYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.C, "DayOfMonth", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes JYY (RelativeMonthlyRecurrence) with the attributes and elements RelativeMonthlyRecurrenceReader reads, in its order.
	/// </summary>
	internal class CMC : TPC<JYY>
	{
		private CYYWriter baseWriter;

		public CMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static CMC YE(string elementName, string xmlNamespace)
		{
			CMC instance = VE.T<CMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, JYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.A, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.T, "DayOfWeekIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes TYY (WeeklyRecurrence) with the attributes and elements WeeklyRecurrenceReader reads, in its order.
	/// </summary>
	internal class DMC : TPC<TYY>
	{
		private CYYWriter baseWriter;

		public DMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static DMC YE(string elementName, string xmlNamespace)
		{
			DMC instance = VE.T<DMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, TYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.A, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.J, "FirstDayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes PVY (AppendToItemField) with the attributes and elements AQC reads, in its order.
	/// </summary>
	internal class ELW : TPC<PVY>
	{
		private HVYWriter baseWriter;

		public ELW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = HVYWriter.YE(null, xmlNamespace);
		}

		public static ELW YE(string elementName, string xmlNamespace)
		{
			ELW instance = VE.T<ELW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ELW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, PVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			baseWriter.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes YHY (RemoveImGroup) with the attributes and elements ImGroupIdReader reads, in its order.
	/// </summary>
	internal class FNW : TPC<YHY>
	{
		private EBC baseWriter;

		public FNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static FNW YE(string elementName, string xmlNamespace)
		{
			FNW instance = VE.T<FNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, YHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes YYY (AbsoluteYearlyRecurrence) with the attributes and elements AbsoluteYearlyRecurrenceReader reads, in its order.
	/// </summary>
	internal class FXC : TPC<YYY>
	{
		private DYYWriter baseWriter;

		public FXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = DYYWriter.YE(null, xmlNamespace);
		}

		public static FXC YE(string elementName, string xmlNamespace)
		{
			FXC instance = VE.T<FXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, YYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.C, "DayOfMonth", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes ZAY (Phone) with the attributes and elements OF reads, in its order.
	/// </summary>
	internal class GCW : TPC<ZAY>
	{
		private RCW baseWriter;

		public GCW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = RCW.YE(null, xmlNamespace);
		}

		public static GCW YE(string elementName, string xmlNamespace)
		{
			GCW instance = VE.T<GCW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GCW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, ZAY value)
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
	/// Writes ZHY (GetAppMarketplaceUrl) with the attributes and elements YUC reads, in its order.
	/// </summary>
	internal class GEW : TPC<ZHY>
	{
		private EBC baseWriter;

		public GEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static GEW YE(string elementName, string xmlNamespace)
		{
			GEW instance = VE.T<GEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, ZHY value)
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
	/// Writes ZYY (DeletedOccurrence) with the attributes and elements OI reads, in its order.
	/// </summary>
	internal class GMC : TPC<ZYY>
	{
		public GMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static GMC YE(string elementName, string xmlNamespace)
		{
			GMC instance = VE.T<GMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, ZYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes ZWY (Body, NewBodyContent, NormalizedBody) with the attributes and elements OP reads, in its order.
	/// </summary>
	internal class GXC : TPC<ZWY>
	{
		public GXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static GXC YE(string elementName, string xmlNamespace)
		{
			GXC instance = VE.T<GXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, ZWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.O)
			{
				ValueWriter.Write(writer, value.C, "IsTruncated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes MAY (RightsManagementLicenseData) with the attributes and elements UF reads, in its order.
	/// </summary>
	internal class HCW : TPC<MAY>
	{
		public HCW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static HCW YE(string elementName, string xmlNamespace)
		{
			HCW instance = VE.T<HCW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HCW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, MAY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.UC, "ContentExpiryDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes MZY (GetUserPhoto) with the attributes and elements MailboxSizeReader reads, in its order.
	/// </summary>
	internal class HNW : TPC<MZY>
	{
		private EBC baseWriter;

		public HNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static HNW YE(string elementName, string xmlNamespace)
		{
			HNW instance = VE.T<HNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, MZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.UC, "Email", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GC, "SizeRequested", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes CHY (SetImListMigrationCompleted) with the attributes and elements ImListMigrationReader reads, in its order.
	/// </summary>
	internal class INW : TPC<CHY>
	{
		private EBC baseWriter;

		public INW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static INW YE(string elementName, string xmlNamespace)
		{
			INW instance = VE.T<INW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new INW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, CHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.LC, "ImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes LHY (AddNewImContactToGroup) with the attributes and elements ImContactReader reads, in its order.
	/// </summary>
	internal class JEW : TPC<LHY>
	{
		private EBC baseWriter;

		public JEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static JEW YE(string elementName, string xmlNamespace)
		{
			JEW instance = VE.T<JEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, LHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.MC, "ImAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IC, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes LVY (FieldOrder, SortBy) with the attributes and elements XRC reads, in its order.
	/// </summary>
	internal class JLW : TPC<LVY>
	{
		public JLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static JLW YE(string elementName, string xmlNamespace)
		{
			JLW instance = VE.T<JLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JLW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, LVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.C, "Order", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.D != null)
			{
				JBC.YE("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				KBC.YE("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				QBC.YE("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes LWY (ApprovalRequestData) with the attributes and elements MH reads, in its order.
	/// </summary>
	internal class JXC : TPC<LWY>
	{
		public JXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static JXC YE(string elementName, string xmlNamespace)
		{
			JXC instance = VE.T<JXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, LWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.C)
			{
				ValueWriter.Write(writer, value.D, "IsUndecidedApprovalRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.A)
			{
				ValueWriter.Write(writer, value.O, "ApprovalDecision", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			ValueWriter.Write(writer, value.T, "ApprovalDecisionMaker", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.R)
			{
				ValueWriter.Write(writer, value.J, "ApprovalDecisionTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes SHY (InstallApp) with the attributes and elements AppManifestReader reads, in its order.
	/// </summary>
	internal class KEW : TPC<SHY>
	{
		private EBC baseWriter;

		public KEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static KEW YE(string elementName, string xmlNamespace)
		{
			KEW instance = VE.T<KEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, SHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.WW, "Manifest", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes SVY (DistinguishedGroupBy) with the attributes and elements CQC reads, in its order.
	/// </summary>
	internal class KLW : TPC<SVY>
	{
		private EVYWriter baseWriter;

		public KLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EVYWriter.YE(null, xmlNamespace);
		}

		public static KLW YE(string elementName, string xmlNamespace)
		{
			KLW instance = VE.T<KLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KLW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, SVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.C, "StandardGroupBy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes SYY (NoEndRecurrence) with the attributes and elements WI reads, in its order.
	/// </summary>
	internal class KMC : TPC<SYY>
	{
		private LYYWriter baseWriter;

		public KMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = LYYWriter.YE(null, xmlNamespace);
		}

		public static KMC YE(string elementName, string xmlNamespace)
		{
			KMC instance = VE.T<KMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, SYY value)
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
	/// Writes SWY (ReminderMessageData) with the attributes and elements WP reads, in its order.
	/// </summary>
	internal class KXC : TPC<SWY>
	{
		public KXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static KXC YE(string elementName, string xmlNamespace)
		{
			KXC instance = VE.T<KXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, SWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "ReminderText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.A)
			{
				ValueWriter.Write(writer, value.O, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.J)
			{
				ValueWriter.Write(writer, value.T, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes HHY (GetAppManifests) with the attributes and elements OUC reads, in its order.
	/// </summary>
	internal class LEW : TPC<HHY>
	{
		private EBC baseWriter;

		public LEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static LEW YE(string elementName, string xmlNamespace)
		{
			LEW instance = VE.T<LEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, HHY value)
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
	/// Writes AHY (RemoveContactFromImList) with the attributes and elements ImContactIdReader reads, in its order.
	/// </summary>
	internal class MNW : TPC<AHY>
	{
		private EBC baseWriter;

		public MNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static MNW YE(string elementName, string xmlNamespace)
		{
			MNW instance = VE.T<MNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, AHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (value.SC != null)
			{
				ZPC.YE("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.SC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes AYY (DailyRecurrence) with the attributes and elements DailyRecurrenceReader reads, in its order.
	/// </summary>
	internal class MXC : TPC<AYY>
	{
		private CYYWriter baseWriter;

		public MXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static MXC YE(string elementName, string xmlNamespace)
		{
			MXC instance = VE.T<MXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, AYY value)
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
	/// Writes HWY (FileAttachment) with the attributes and elements AP reads, in its order.
	/// </summary>
	internal class NXC : TPC<HWY>
	{
		public NXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static NXC YE(string elementName, string xmlNamespace)
		{
			NXC instance = VE.T<NXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new NXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, HWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				FPC.YE("AttachmentId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			ValueWriter.Write(writer, value.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "ContentType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.A, "ContentId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.T, "ContentLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.R)
			{
				ValueWriter.Write(writer, value.J, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.U)
			{
				ValueWriter.Write(writer, value.Q, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.N)
			{
				ValueWriter.Write(writer, value.L, "IsInline", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes KHY (RemoveImContactFromGroup) with the attributes and elements ImContactGroupReader reads, in its order.
	/// </summary>
	internal class OEW : TPC<KHY>
	{
		private EBC baseWriter;

		public OEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static OEW YE(string elementName, string xmlNamespace)
		{
			OEW instance = VE.T<OEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new OEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, KHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (value.SC != null)
			{
				ZPC.YE("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.SC);
			}
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
			}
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
	/// Writes KYY (MonthlyRegeneration) with the attributes and elements BP reads, in its order.
	/// </summary>
	internal class OMC : TPC<KYY>
	{
		private CYYWriter baseWriter;

		public OMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static OMC YE(string elementName, string xmlNamespace)
		{
			OMC instance = VE.T<OMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new OMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, KYY value)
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
	/// Writes DHY (GetUserRetentionPolicyTags) with the attributes and elements DefaultResponseReader reads, in its order.
	/// </summary>
	internal class PNW : TPC<DHY>
	{
		private EBC baseWriter;

		public PNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static PNW YE(string elementName, string xmlNamespace)
		{
			PNW instance = VE.T<PNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new PNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, DHY value)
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
	/// Writes EHY (UninstallApp) with the attributes and elements AppIdReader reads, in its order.
	/// </summary>
	internal class QEW : TPC<EHY>
	{
		private EBC baseWriter;

		public QEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static QEW YE(string elementName, string xmlNamespace)
		{
			QEW instance = VE.T<QEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new QEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, EHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.DW, "ID", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes EYY (NumberedRecurrence) with the attributes and elements CI reads, in its order.
	/// </summary>
	internal class QMC : TPC<EYY>
	{
		private LYYWriter baseWriter;

		public QMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = LYYWriter.YE(null, xmlNamespace);
		}

		public static QMC YE(string elementName, string xmlNamespace)
		{
			QMC instance = VE.T<QMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new QMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, EYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.O, "NumberOfOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes NHY (DisableApp) with the attributes and elements DisabledAppReader reads, in its order.
	/// </summary>
	internal class REW : TPC<NHY>
	{
		private EBC baseWriter;

		public REW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static REW YE(string elementName, string xmlNamespace)
		{
			REW instance = VE.T<REW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new REW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, NHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.DW, "ID", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CW, "DisableReason", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes NYY (EndDateRecurrence) with the attributes and elements DI reads, in its order.
	/// </summary>
	internal class RMC : TPC<NYY>
	{
		private LYYWriter baseWriter;

		public RMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = LYYWriter.YE(null, xmlNamespace);
		}

		public static RMC YE(string elementName, string xmlNamespace)
		{
			RMC instance = VE.T<RMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, NYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.C, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes BAY (UrlEntity) with the attributes and elements RF reads, in its order.
	/// </summary>
	internal class SCW : TPC<BAY>
	{
		private RCW baseWriter;

		public SCW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = RCW.YE(null, xmlNamespace);
		}

		public static SCW YE(string elementName, string xmlNamespace)
		{
			SCW instance = VE.T<SCW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SCW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, BAY value)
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
	/// Writes HWY (ItemAttachment) with the attributes and elements AP reads, in its order.
	/// </summary>
	internal class SXC : TPC<HWY>
	{
		public SXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static SXC YE(string elementName, string xmlNamespace)
		{
			SXC instance = VE.T<SXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, HWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				FPC.YE("AttachmentId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			ValueWriter.Write(writer, value.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "ContentType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.A, "ContentId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.T, "ContentLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.R)
			{
				ValueWriter.Write(writer, value.J, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.U)
			{
				ValueWriter.Write(writer, value.Q, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.N)
			{
				ValueWriter.Write(writer, value.L, "IsInline", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes GHY (AddNewTelUriContactToGroup) with the attributes and elements TelUriContactReader reads, in its order.
	/// </summary>
	internal class TEW : TPC<GHY>
	{
		private EBC baseWriter;

		public TEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static TEW YE(string elementName, string xmlNamespace)
		{
			TEW instance = VE.T<TEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, GHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.BC, "TelUriAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FC, "ImContactSipUriAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.XC, "ImTelephoneNumber", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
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
	/// Writes GVY (QueryString) with the attributes and elements FRC reads, in its order.
	/// </summary>
	internal class TLW : TPC<GVY>
	{
		public TLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TLW YE(string elementName, string xmlNamespace)
		{
			TLW instance = VE.T<TLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TLW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, GVY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.C)
			{
				ValueWriter.Write(writer, value.D, "ResetCache", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			if (value.A)
			{
				ValueWriter.Write(writer, value.O, "ReturnHighlightTerms", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			if (value.J)
			{
				ValueWriter.Write(writer, value.T, "ReturnDeletedItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes GYY (DailyRegeneration) with the attributes and elements XP reads, in its order.
	/// </summary>
	internal class TMC : TPC<GYY>
	{
		private CYYWriter baseWriter;

		public TMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = CYYWriter.YE(null, xmlNamespace);
		}

		public static TMC YE(string elementName, string xmlNamespace)
		{
			TMC instance = VE.T<TMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, GYY value)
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
	/// Writes GWY (From, ManagerMailbox, Organizer) with the attributes and elements XH reads, in its order.
	/// </summary>
	internal class TXC : TPC<GWY>
	{
		public TXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TXC YE(string elementName, string xmlNamespace)
		{
			TXC instance = VE.T<TXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, GWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				SBC.YE("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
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
			if (value.D != null)
			{
				IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				PBC.YE("AddressListId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes VYY (FirstOccurrence, LastOccurrence, Occurrence) with the attributes and elements YI reads, in its order.
	/// </summary>
	internal class UMC : TPC<VYY>
	{
		public UMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UMC YE(string elementName, string xmlNamespace)
		{
			UMC instance = VE.T<UMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, VYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			ValueWriter.Write(writer, value.C, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.A, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes VWY (MimeContent) with the attributes and elements YP reads, in its order.
	/// </summary>
	internal class UXC : TPC<VWY>
	{
		public UXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UXC YE(string elementName, string xmlNamespace)
		{
			UXC instance = VE.T<UXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, VWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "CharacterSet", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes FAY (EmailAddressEntity) with the attributes and elements QF reads, in its order.
	/// </summary>
	internal class VCW : TPC<FAY>
	{
		private RCW baseWriter;

		public VCW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = RCW.YE(null, xmlNamespace);
		}

		public static VCW YE(string elementName, string xmlNamespace)
		{
			VCW instance = VE.T<VCW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new VCW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, FAY value)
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
	/// Writes RHY (AddDistributionGroupToImList) with the attributes and elements DistributionGroupReader reads, in its order.
	/// </summary>
	internal class WEW : TPC<RHY>
	{
		private EBC baseWriter;

		public WEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static WEW YE(string elementName, string xmlNamespace)
		{
			WEW instance = VE.T<WEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new WEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, RHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.PC, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IC, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes OOY (EnhancedLocation) with the attributes and elements SI reads, in its order.
	/// </summary>
	internal class XMC : TPC<OOY>
	{
		public XMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static XMC YE(string elementName, string xmlNamespace)
		{
			XMC instance = VE.T<XMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new XMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, OOY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "Annotation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.O != null)
			{
				CFC.YE("PostalAddress", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.O);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes OHY (RemoveDistributionGroupFromImList) with the attributes and elements ImGroupResponseReader reads, in its order.
	/// </summary>
	internal class XNW : TPC<OHY>
	{
		private EBC baseWriter;

		public XNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static XNW YE(string elementName, string xmlNamespace)
		{
			XNW instance = VE.T<XNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new XNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, OHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			if (value.NC != null)
			{
				ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages").WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes OYY (RelativeYearlyRecurrence) with the attributes and elements RelativeYearlyRecurrenceReader reads, in its order.
	/// </summary>
	internal class XXC : TPC<OYY>
	{
		private DYYWriter baseWriter;

		public XXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = DYYWriter.YE(null, xmlNamespace);
		}

		public static XXC YE(string elementName, string xmlNamespace)
		{
			XXC instance = VE.T<XXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new XXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, OYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.A, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.T, "DayOfWeekIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes QHY (AddImGroup) with the attributes and elements DisplayNameReader reads, in its order.
	/// </summary>
	internal class YEW : TPC<QHY>
	{
		private EBC baseWriter;

		public YEW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = EBC.YE(null, xmlNamespace);
		}

		public static YEW YE(string elementName, string xmlNamespace)
		{
			YEW instance = VE.T<YEW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new YEW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, QHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.IC, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes QYY (YearlyRegeneration) with the attributes and elements IntervalPatternReader reads, in its order.
	/// </summary>
	internal class YMC : TPC<QYY>
	{
		private RYYWriter baseWriter;

		public YMC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = RYYWriter.YE(null, xmlNamespace);
		}

		public static YMC YE(string elementName, string xmlNamespace)
		{
			YMC instance = VE.T<YMC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new YMC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, QYY value)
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
	/// Writes XAY (ArchiveTag, PolicyTag) with the attributes and elements KF reads, in its order.
	/// </summary>
	internal class ZCW : TPC<XAY>
	{
		public ZCW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static ZCW YE(string elementName, string xmlNamespace)
		{
			ZCW instance = VE.T<ZCW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ZCW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, XAY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "IsExplicit", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes BVY (DeleteFolderField) with the attributes and elements JQC reads, in its order.
	/// </summary>
	internal class ZLW : TPC<BVY>
	{
		private HVYWriter baseWriter;

		public ZLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = HVYWriter.YE(null, xmlNamespace);
		}

		public static ZLW YE(string elementName, string xmlNamespace)
		{
			ZLW instance = VE.T<ZLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ZLW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, BVY value)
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
	/// Writes XWY (Attendee) with the attributes and elements AttendeeReader reads, in its order.
	/// </summary>
	internal class ZXC : TPC<XWY>
	{
		public ZXC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static ZXC YE(string elementName, string xmlNamespace)
		{
			ZXC instance = VE.T<ZXC>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ZXC(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, XWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.D != null)
			{
				SBC.YE("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.U)
			{
				ValueWriter.Write(writer, value.Q, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
	/// Writes GJY ((base part)) with the attributes and elements XX reads, in its order.
	/// </summary>
	internal class GJYWriter : TPC<GJY>
	{
		public GJYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static GJYWriter YE(string elementName, string xmlNamespace)
		{
			GJYWriter instance = VE.T<GJYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GJYWriter(elementName, xmlNamespace);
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
			if (value.D != null)
			{
				IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				PBC.YE("AddressListId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
			if (value.D != null)
			{
				HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types").WE(writer, value.D);
			}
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
	/// Writes EWY ((base part)) with the attributes and elements CP reads, in its order.
	/// </summary>
	internal class EWYWriter : TPC<EWY>
	{
		public EWYWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static EWYWriter YE(string elementName, string xmlNamespace)
		{
			EWYWriter instance = VE.T<EWYWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new EWYWriter(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}

		public override void WE(XmlWriter writer, EWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.D, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.O)
			{
				ValueWriter.Write(writer, value.C, "SendPrompt", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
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
}
