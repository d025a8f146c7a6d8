using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Parts several request writers share: string and address lists.
	/// </summary>
	internal static class RequestWriterParts
	{
		public static void Strings(XmlWriter writer, string wrapper, string[] values)
		{
			if (values == null)
				return;
			writer.WriteStartElement("t", wrapper, "http://schemas.microsoft.com/exchange/services/2006/types");
			foreach (string text in values)
				ValueWriter.Write(writer, text, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			writer.WriteEndElement();
		}

		public static void Addresses(XmlWriter writer, string wrapper, BDY[] addresses)
		{
			if (addresses == null)
				return;
			writer.WriteStartElement("t", wrapper, "http://schemas.microsoft.com/exchange/services/2006/types");
			foreach (BDY address in addresses)
				EmailAddressXmlWriter.GetWriter("Address", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, address);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes a MailboxData entry: Email, AttendeeType, ExcludeConflicts (the elements RRC reads).
	/// </summary>
	internal class VGW : XmlObjectWriter<FSY>
	{
		public VGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static VGW YE(string elementName, string xmlNamespace)
		{
			VGW instance = XmlWriterCache.Find<VGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new VGW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, FSY value)
		{
			string name = string.IsNullOrEmpty(ElementName) ? "MailboxData" : ElementName;
			writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), name, XmlNamespace);
			if (value.D != null)
			{
				writer.WriteStartElement("t", "Email", "http://schemas.microsoft.com/exchange/services/2006/types");
				ValueWriter.Write(writer, value.D.D, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				ValueWriter.Write(writer, value.D.C, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				ValueWriter.Write(writer, value.D.O, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			ValueWriter.Write(writer, (Enum)value.C, "AttendeeType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.A)
				ValueWriter.Write(writer, value.O, "ExcludeConflicts", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes a CreateRuleOperation: the Rule.
	/// </summary>
	internal class UGW : XmlObjectWriter<VSY>
	{
		public UGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UGW YE(string elementName, string xmlNamespace)
		{
			UGW instance = XmlWriterCache.Find<UGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UGW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, VSY value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			if (value.C != null)
				RuleSerializer.GetInstance("Rule", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.C);
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes a TrackingPropertyType: Name and Value (the elements YM reads).
	/// </summary>
	internal class UYW : XmlObjectWriter<VJY>
	{
		public UYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UYW YE(string elementName, string xmlNamespace)
		{
			UYW instance = XmlWriterCache.Find<UYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, VJY value)
		{
			string name = string.IsNullOrEmpty(ElementName) ? "TrackingPropertyType" : ElementName;
			writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), name, XmlNamespace);
			ValueWriter.Write(writer, value.D, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes ConfigurationRequestDetails: the XML content YRC keeps.
	/// </summary>
	internal class GGW : XmlObjectWriter<ZSY>
	{
		public GGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static GGW YE(string elementName, string xmlNamespace)
		{
			GGW instance = XmlWriterCache.Find<GGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GGW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ZSY value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			if (value.D != null)
				value.D.WriteContentTo(writer);
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes a FailedMailbox: Mailbox, ErrorCode, ErrorMessage, IsArchive (the elements VF reads).
	/// </summary>
	internal class MCW : XmlObjectWriter<FailedMailbox>
	{
		public MCW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static MCW YE(string elementName, string xmlNamespace)
		{
			MCW instance = XmlWriterCache.Find<MCW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MCW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, FailedMailbox value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ErrorCode, "ErrorCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ErrorMessage, "ErrorMessage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes rule predicates (Conditions or Exceptions) in schema order, the elements PX reads; a flag-guarded value is written only when its flag is set.
	/// </summary>
	internal class WYW : XmlObjectWriter<RJY>
	{
		public WYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static WYW YE(string elementName, string xmlNamespace)
		{
			WYW instance = XmlWriterCache.Find<WYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new WYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RJY value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			RequestWriterParts.Strings(writer, "Categories", value.D);
			RequestWriterParts.Strings(writer, "ContainsBodyStrings", value.C);
			RequestWriterParts.Strings(writer, "ContainsHeaderStrings", value.O);
			RequestWriterParts.Strings(writer, "ContainsRecipientStrings", value.A);
			RequestWriterParts.Strings(writer, "ContainsSenderStrings", value.T);
			RequestWriterParts.Strings(writer, "ContainsSubjectOrBodyStrings", value.J);
			RequestWriterParts.Strings(writer, "ContainsSubjectStrings", value.R);
			if (value.U)
				ValueWriter.Write(writer, (Enum)value.Q, "FlaggedForAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "FromAddresses", value.L);
			RequestWriterParts.Strings(writer, "FromConnectedAccounts", value.N);
			if (value.Z)
				ValueWriter.Write(writer, value.V, "HasAttachments", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.B)
				ValueWriter.Write(writer, (Enum)value.I, "Importance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.DC)
				ValueWriter.Write(writer, value.M, "IsApprovalRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.YC)
				ValueWriter.Write(writer, value.WC, "IsAutomaticForward", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.AC)
				ValueWriter.Write(writer, value.OC, "IsAutomaticReply", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.JC)
				ValueWriter.Write(writer, value.TC, "IsEncrypted", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.QC)
				ValueWriter.Write(writer, value.RC, "IsMeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.UC)
				ValueWriter.Write(writer, value.KC, "IsMeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.LC)
				ValueWriter.Write(writer, value.GC, "IsNDR", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.EC)
				ValueWriter.Write(writer, value.NC, "IsPermissionControlled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.VC)
				ValueWriter.Write(writer, value.SC, "IsReadReceipt", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.HC)
				ValueWriter.Write(writer, value.ZC, "IsSigned", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IC)
				ValueWriter.Write(writer, value.PC, "IsVoicemail", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Strings(writer, "ItemClasses", value.BC);
			RequestWriterParts.Strings(writer, "MessageClassifications", value.FC);
			if (value.MC)
				ValueWriter.Write(writer, value.XC, "NotSentToMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.CW)
				ValueWriter.Write(writer, value.DW, "SentCcMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.YW)
				ValueWriter.Write(writer, value.WW, "SentOnlyToMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "SentToAddresses", value.OW);
			if (value.TW)
				ValueWriter.Write(writer, value.AW, "SentToMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.RW)
				ValueWriter.Write(writer, value.JW, "SentToOrCcMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.KW)
				ValueWriter.Write(writer, (Enum)value.QW, "Sensitivity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.UW != null)
			{
				writer.WriteStartElement("t", "WithinDateRange", "http://schemas.microsoft.com/exchange/services/2006/types");
				if (value.UW.C)
					ValueWriter.Write(writer, value.UW.D, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				if (value.UW.A)
					ValueWriter.Write(writer, value.UW.O, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (value.GW != null)
			{
				writer.WriteStartElement("t", "WithinSizeRange", "http://schemas.microsoft.com/exchange/services/2006/types");
				if (value.GW.C)
					ValueWriter.Write(writer, value.GW.D, "MinimumSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				if (value.GW.A)
					ValueWriter.Write(writer, value.GW.O, "MaximumSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes rule actions in schema order, the elements FX reads.
	/// </summary>
	internal class AYW : XmlObjectWriter<UJY>
	{
		public AYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static AYW YE(string elementName, string xmlNamespace)
		{
			AYW instance = XmlWriterCache.Find<AYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new AYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, UJY value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			RequestWriterParts.Strings(writer, "AssignCategories", value.D);
			if (value.C != null)
				TYW.YE("CopyToFolder", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.C);
			if (value.A)
				ValueWriter.Write(writer, value.O, "Delete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "ForwardAsAttachmentToRecipients", value.T);
			RequestWriterParts.Addresses(writer, "ForwardToRecipients", value.J);
			if (value.Q)
				ValueWriter.Write(writer, (Enum)value.R, "MarkImportance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.L)
				ValueWriter.Write(writer, value.U, "MarkAsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.N != null)
				TYW.YE("MoveToFolder", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.N);
			if (value.Z)
				ValueWriter.Write(writer, value.V, "PermanentDelete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "RedirectToRecipients", value.I);
			RequestWriterParts.Addresses(writer, "SendSMSAlertToRecipients", value.B);
			if (value.M != null)
				ItemIdXmlWriter.GetWriter("ServerReplyWithMessage", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.M);
			if (value.WC)
				ValueWriter.Write(writer, value.DC, "StopProcessingRules", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}
}
