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

		public static VGW GetWriter(string elementName, string xmlNamespace)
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
				ValueWriter.Write(writer, value.D.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				ValueWriter.Write(writer, value.D.Address, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				ValueWriter.Write(writer, value.D.RoutingType, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			ValueWriter.Write(writer, (Enum)value.AttendeeType, "AttendeeType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.ExcludeConflictsSpecified)
				ValueWriter.Write(writer, value.ExcludeConflicts, "ExcludeConflicts", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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

		public static UGW GetWriter(string elementName, string xmlNamespace)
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
			if (value.Rule != null)
				RuleSerializer.GetInstance("Rule", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.Rule);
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

		public static UYW GetWriter(string elementName, string xmlNamespace)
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
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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

		public static GGW GetWriter(string elementName, string xmlNamespace)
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

		public static MCW GetWriter(string elementName, string xmlNamespace)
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
	/// Writes rule predicates (Conditions or Exceptions) in schema order, the elements RulePredicatesReader reads; a flag-guarded value is written only when its flag is set.
	/// </summary>
	internal class WYW : XmlObjectWriter<RulePredicates>
	{
		public WYW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static WYW GetWriter(string elementName, string xmlNamespace)
		{
			WYW instance = XmlWriterCache.Find<WYW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new WYW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RulePredicates value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			RequestWriterParts.Strings(writer, "Categories", value.Categories);
			RequestWriterParts.Strings(writer, "ContainsBodyStrings", value.ContainsBodyStrings);
			RequestWriterParts.Strings(writer, "ContainsHeaderStrings", value.ContainsHeaderStrings);
			RequestWriterParts.Strings(writer, "ContainsRecipientStrings", value.ContainsRecipientStrings);
			RequestWriterParts.Strings(writer, "ContainsSenderStrings", value.ContainsSenderStrings);
			RequestWriterParts.Strings(writer, "ContainsSubjectOrBodyStrings", value.ContainsSubjectOrBodyStrings);
			RequestWriterParts.Strings(writer, "ContainsSubjectStrings", value.ContainsSubjectStrings);
			if (value.FlaggedForActionSpecified)
				ValueWriter.Write(writer, value.FlaggedForAction, "FlaggedForAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "FromAddresses", value.FromAddresses);
			RequestWriterParts.Strings(writer, "FromConnectedAccounts", value.FromConnectedAccounts);
			if (value.HasAttachmentsSpecified)
				ValueWriter.Write(writer, value.HasAttachments, "HasAttachments", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.ImportanceSpecified)
				ValueWriter.Write(writer, value.Importance, "Importance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsApprovalRequestSpecified)
				ValueWriter.Write(writer, value.IsApprovalRequest, "IsApprovalRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsAutomaticForwardSpecified)
				ValueWriter.Write(writer, value.IsAutomaticForward, "IsAutomaticForward", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsAutomaticReplySpecified)
				ValueWriter.Write(writer, value.IsAutomaticReply, "IsAutomaticReply", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsEncryptedSpecified)
				ValueWriter.Write(writer, value.IsEncrypted, "IsEncrypted", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsMeetingRequestSpecified)
				ValueWriter.Write(writer, value.IsMeetingRequest, "IsMeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsMeetingResponseSpecified)
				ValueWriter.Write(writer, value.IsMeetingResponse, "IsMeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsNDRSpecified)
				ValueWriter.Write(writer, value.IsNDR, "IsNDR", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsPermissionControlledSpecified)
				ValueWriter.Write(writer, value.IsPermissionControlled, "IsPermissionControlled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsReadReceiptSpecified)
				ValueWriter.Write(writer, value.IsReadReceipt, "IsReadReceipt", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsSignedSpecified)
				ValueWriter.Write(writer, value.IsSigned, "IsSigned", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.IsVoicemailSpecified)
				ValueWriter.Write(writer, value.IsVoicemail, "IsVoicemail", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Strings(writer, "ItemClasses", value.ItemClasses);
			RequestWriterParts.Strings(writer, "MessageClassifications", value.MessageClassifications);
			if (value.NotSentToMeSpecified)
				ValueWriter.Write(writer, value.NotSentToMe, "NotSentToMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.SentCcMeSpecified)
				ValueWriter.Write(writer, value.SentCcMe, "SentCcMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.SentOnlyToMeSpecified)
				ValueWriter.Write(writer, value.SentOnlyToMe, "SentOnlyToMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "SentToAddresses", value.SentToAddresses);
			if (value.SentToMeSpecified)
				ValueWriter.Write(writer, value.SentToMe, "SentToMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.SentToOrCcMeSpecified)
				ValueWriter.Write(writer, value.SentToOrCcMe, "SentToOrCcMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.SensitivitySpecified)
				ValueWriter.Write(writer, value.Sensitivity, "Sensitivity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.UW != null)
			{
				writer.WriteStartElement("t", "WithinDateRange", "http://schemas.microsoft.com/exchange/services/2006/types");
				if (value.UW.StartDateTimeSpecified)
					ValueWriter.Write(writer, value.UW.StartDateTime, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				if (value.UW.EndDateTimeSpecified)
					ValueWriter.Write(writer, value.UW.EndDateTime, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (value.GW != null)
			{
				writer.WriteStartElement("t", "WithinSizeRange", "http://schemas.microsoft.com/exchange/services/2006/types");
				if (value.GW.MinimumSizeSpecified)
					ValueWriter.Write(writer, value.GW.MinimumSize, "MinimumSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				if (value.GW.MaximumSizeSpecified)
					ValueWriter.Write(writer, value.GW.MaximumSize, "MaximumSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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

		public static AYW GetWriter(string elementName, string xmlNamespace)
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
			RequestWriterParts.Strings(writer, "AssignCategories", value.AssignCategories);
			if (value.CopyToFolder != null)
				TYW.GetWriter("CopyToFolder", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.CopyToFolder);
			if (value.DeleteSpecified)
				ValueWriter.Write(writer, value.Delete, "Delete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "ForwardAsAttachmentToRecipients", value.ForwardAsAttachmentToRecipients);
			RequestWriterParts.Addresses(writer, "ForwardToRecipients", value.ForwardToRecipients);
			if (value.MarkImportanceSpecified)
				ValueWriter.Write(writer, value.MarkImportance, "MarkImportance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.MarkAsReadSpecified)
				ValueWriter.Write(writer, value.MarkAsRead, "MarkAsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.MoveToFolder != null)
				TYW.GetWriter("MoveToFolder", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.MoveToFolder);
			if (value.PermanentDeleteSpecified)
				ValueWriter.Write(writer, value.PermanentDelete, "PermanentDelete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "RedirectToRecipients", value.RedirectToRecipients);
			RequestWriterParts.Addresses(writer, "SendSMSAlertToRecipients", value.SendSMSAlertToRecipients);
			if (value.ServerReplyWithMessage != null)
				ItemIdXmlWriter.GetWriter("ServerReplyWithMessage", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.ServerReplyWithMessage);
			if (value.StopProcessingRulesSpecified)
				ValueWriter.Write(writer, value.StopProcessingRules, "StopProcessingRules", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}
}
