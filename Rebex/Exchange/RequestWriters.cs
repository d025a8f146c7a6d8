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

		public static void Addresses(XmlWriter writer, string wrapper, EwsEmailAddress[] addresses)
		{
			if (addresses == null)
				return;
			writer.WriteStartElement("t", wrapper, "http://schemas.microsoft.com/exchange/services/2006/types");
			foreach (EwsEmailAddress address in addresses)
				EmailAddressXmlWriter.GetWriter("Address", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, address);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes a MailboxData entry: Email, AttendeeType, ExcludeConflicts (the elements MailboxDataReader reads).
	/// </summary>
	internal class MailboxDataWriter : XmlObjectWriter<MailboxDataType>
	{
		public MailboxDataWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static MailboxDataWriter GetWriter(string elementName, string xmlNamespace)
		{
			MailboxDataWriter instance = XmlWriterCache.Find<MailboxDataWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MailboxDataWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, MailboxDataType value)
		{
			string name = string.IsNullOrEmpty(ElementName) ? "MailboxData" : ElementName;
			writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), name, XmlNamespace);
			if (value.Email != null)
			{
				writer.WriteStartElement("t", "Email", "http://schemas.microsoft.com/exchange/services/2006/types");
				ValueWriter.Write(writer, value.Email.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				ValueWriter.Write(writer, value.Email.Address, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				ValueWriter.Write(writer, value.Email.RoutingType, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
	internal class CreateRuleOperationWriter : XmlObjectWriter<CreateRuleOperationType>
	{
		public CreateRuleOperationWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static CreateRuleOperationWriter GetWriter(string elementName, string xmlNamespace)
		{
			CreateRuleOperationWriter instance = XmlWriterCache.Find<CreateRuleOperationWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CreateRuleOperationWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, CreateRuleOperationType value)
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
	/// Writes a TrackingPropertyType: Name and Value (the elements TrackingPropertyReader reads).
	/// </summary>
	internal class TrackingPropertyWriter : XmlObjectWriter<TrackingProperty>
	{
		public TrackingPropertyWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TrackingPropertyWriter GetWriter(string elementName, string xmlNamespace)
		{
			TrackingPropertyWriter instance = XmlWriterCache.Find<TrackingPropertyWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TrackingPropertyWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, TrackingProperty value)
		{
			string name = string.IsNullOrEmpty(ElementName) ? "TrackingPropertyType" : ElementName;
			writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), name, XmlNamespace);
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes ConfigurationRequestDetails: the XML content ConfigurationRequestDetailsReader keeps.
	/// </summary>
	internal class ConfigurationRequestDetailsWriter : XmlObjectWriter<ConfigurationRequestDetailsType>
	{
		public ConfigurationRequestDetailsWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static ConfigurationRequestDetailsWriter GetWriter(string elementName, string xmlNamespace)
		{
			ConfigurationRequestDetailsWriter instance = XmlWriterCache.Find<ConfigurationRequestDetailsWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ConfigurationRequestDetailsWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ConfigurationRequestDetailsType value)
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
	/// Writes a FailedMailbox: Mailbox, ErrorCode, ErrorMessage, IsArchive (the elements FailedMailboxReader reads).
	/// </summary>
	internal class FailedMailboxWriter : XmlObjectWriter<FailedMailbox>
	{
		public FailedMailboxWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static FailedMailboxWriter GetWriter(string elementName, string xmlNamespace)
		{
			FailedMailboxWriter instance = XmlWriterCache.Find<FailedMailboxWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FailedMailboxWriter(elementName, xmlNamespace);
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
	internal class RulePredicatesWriter : XmlObjectWriter<RulePredicates>
	{
		public RulePredicatesWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RulePredicatesWriter GetWriter(string elementName, string xmlNamespace)
		{
			RulePredicatesWriter instance = XmlWriterCache.Find<RulePredicatesWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RulePredicatesWriter(elementName, xmlNamespace);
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
			if (value.WithinDateRange != null)
			{
				writer.WriteStartElement("t", "WithinDateRange", "http://schemas.microsoft.com/exchange/services/2006/types");
				if (value.WithinDateRange.StartDateTimeSpecified)
					ValueWriter.Write(writer, value.WithinDateRange.StartDateTime, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				if (value.WithinDateRange.EndDateTimeSpecified)
					ValueWriter.Write(writer, value.WithinDateRange.EndDateTime, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (value.WithinSizeRange != null)
			{
				writer.WriteStartElement("t", "WithinSizeRange", "http://schemas.microsoft.com/exchange/services/2006/types");
				if (value.WithinSizeRange.MinimumSizeSpecified)
					ValueWriter.Write(writer, value.WithinSizeRange.MinimumSize, "MinimumSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				if (value.WithinSizeRange.MaximumSizeSpecified)
					ValueWriter.Write(writer, value.WithinSizeRange.MaximumSize, "MaximumSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (ElementName != null)
				writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Writes rule actions in schema order, the elements RuleActionsReader reads.
	/// </summary>
	internal class RuleActionsWriter : XmlObjectWriter<RuleActions>
	{
		public RuleActionsWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RuleActionsWriter GetWriter(string elementName, string xmlNamespace)
		{
			RuleActionsWriter instance = XmlWriterCache.Find<RuleActionsWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RuleActionsWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RuleActions value)
		{
			if (ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			RequestWriterParts.Strings(writer, "AssignCategories", value.AssignCategories);
			if (value.CopyToFolder != null)
				TargetFolderIdWriter.GetWriter("CopyToFolder", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.CopyToFolder);
			if (value.DeleteSpecified)
				ValueWriter.Write(writer, value.Delete, "Delete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			RequestWriterParts.Addresses(writer, "ForwardAsAttachmentToRecipients", value.ForwardAsAttachmentToRecipients);
			RequestWriterParts.Addresses(writer, "ForwardToRecipients", value.ForwardToRecipients);
			if (value.MarkImportanceSpecified)
				ValueWriter.Write(writer, value.MarkImportance, "MarkImportance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.MarkAsReadSpecified)
				ValueWriter.Write(writer, value.MarkAsRead, "MarkAsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.MoveToFolder != null)
				TargetFolderIdWriter.GetWriter("MoveToFolder", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, value.MoveToFolder);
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
