using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes UserMailbox with the attributes and elements UserMailboxReader reads, in its order.
	/// </summary>
	internal class UserMailboxWriter : XmlObjectWriter<UserMailbox>
	{
		public UserMailboxWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UserMailboxWriter GetWriter(string elementName, string xmlNamespace)
		{
			UserMailboxWriter instance = XmlWriterCache.Find<UserMailboxWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UserMailboxWriter(elementName, xmlNamespace);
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
	/// Writes TargetFolderId (ArchiveSourceFolderId, ContextFolderId, DestinationFolderId) with the attributes and elements TargetFolderIdReader reads, in its order.
	/// </summary>
	internal class TargetFolderIdWriter : XmlObjectWriter<TargetFolderId>
	{
		public TargetFolderIdWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static TargetFolderIdWriter GetWriter(string elementName, string xmlNamespace)
		{
			TargetFolderIdWriter instance = XmlWriterCache.Find<TargetFolderIdWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TargetFolderIdWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, TargetFolderId value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The folder id is a choice: the element is picked by the exact runtime type.
			if (value.Item != null && value.Item.GetType() == typeof(DistinguishedFolderId))
			{
				DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, (DistinguishedFolderId)value.Item);
			}
			if (value.Item != null && value.Item.GetType() == typeof(AddressListId))
			{
				AddressListIdXmlWriter.GetWriter("AddressListId", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, (AddressListId)value.Item);
			}
			if (value.Item != null && value.Item.GetType() == typeof(FolderId))
			{
				FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types").Write(writer, (FolderId)value.Item);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes IntervalRecurrencePatternBase ((base part)) with the attributes and elements IntervalRecurrencePatternReader reads, in its order.
	/// </summary>
	internal class IntervalRecurrencePatternBaseWriter : XmlObjectWriter<IntervalRecurrencePatternBase>
	{
		private RecurrencePatternBaseWriter baseWriter;

		public IntervalRecurrencePatternBaseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = RecurrencePatternBaseWriter.GetWriter(null, xmlNamespace);
		}

		public static IntervalRecurrencePatternBaseWriter GetWriter(string elementName, string xmlNamespace)
		{
			IntervalRecurrencePatternBaseWriter instance = XmlWriterCache.Find<IntervalRecurrencePatternBaseWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new IntervalRecurrencePatternBaseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, IntervalRecurrencePatternBase value)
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
	/// Writes ChangeDescriptionType ((base part)) with the attributes and elements ChangeDescriptionReader reads, in its order.
	/// </summary>
	internal class ChangeDescriptionWriter : XmlObjectWriter<ChangeDescriptionType>
	{
		public ChangeDescriptionWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static ChangeDescriptionWriter GetWriter(string elementName, string xmlNamespace)
		{
			ChangeDescriptionWriter instance = XmlWriterCache.Find<ChangeDescriptionWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ChangeDescriptionWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ChangeDescriptionType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.Path != null)
			{
				PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WriteObject(writer, value.Path);
			}
			if (value.Path != null)
			{
				PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WriteObject(writer, value.Path);
			}
			if (value.Path != null)
			{
				PathToUnindexedFieldWriter.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types").WriteObject(writer, value.Path);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes RecurrencePatternBase ((base part)) with the attributes and elements RecurrencePatternBaseReader reads, in its order.
	/// </summary>
	internal class RecurrencePatternBaseWriter : XmlObjectWriter<RecurrencePatternBase>
	{
		public RecurrencePatternBaseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RecurrencePatternBaseWriter GetWriter(string elementName, string xmlNamespace)
		{
			RecurrencePatternBaseWriter instance = XmlWriterCache.Find<RecurrencePatternBaseWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RecurrencePatternBaseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RecurrencePatternBase value)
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
	/// Writes BaseGroupBy ((base part)) with the attributes and elements BaseGroupByReader reads, in its order.
	/// </summary>
	internal class BaseGroupByWriter : XmlObjectWriter<BaseGroupBy>
	{
		public BaseGroupByWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static BaseGroupByWriter GetWriter(string elementName, string xmlNamespace)
		{
			BaseGroupByWriter instance = XmlWriterCache.Find<BaseGroupByWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BaseGroupByWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, BaseGroupBy value)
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
	/// Writes RecurrenceRangeBase ((base part)) with the attributes and elements RecurrenceRangeReader reads, in its order.
	/// </summary>
	internal class RecurrenceRangeBaseWriter : XmlObjectWriter<RecurrenceRangeBase>
	{
		public RecurrenceRangeBaseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RecurrenceRangeBaseWriter GetWriter(string elementName, string xmlNamespace)
		{
			RecurrenceRangeBaseWriter instance = XmlWriterCache.Find<RecurrenceRangeBaseWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RecurrenceRangeBaseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RecurrenceRangeBase value)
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
	/// Writes RegeneratingPatternBase ((base part)) with the attributes and elements IntervalPatternBaseReader reads, in its order.
	/// </summary>
	internal class RegeneratingPatternBaseWriter : XmlObjectWriter<RegeneratingPatternBase>
	{
		private IntervalRecurrencePatternBaseWriter baseWriter;

		public RegeneratingPatternBaseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = IntervalRecurrencePatternBaseWriter.GetWriter(null, xmlNamespace);
		}

		public static RegeneratingPatternBaseWriter GetWriter(string elementName, string xmlNamespace)
		{
			RegeneratingPatternBaseWriter instance = XmlWriterCache.Find<RegeneratingPatternBaseWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RegeneratingPatternBaseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, RegeneratingPatternBase value)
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
	/// Writes UserConfigurationName (UserConfigurationName): the Name attribute, then the folder id written by TargetFolderIdWriter.
	/// </summary>
	internal class UserConfigurationNameWriter : XmlObjectWriter<UserConfigurationName>
	{
		private TargetFolderIdWriter folderWriter;

		public UserConfigurationNameWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			folderWriter = TargetFolderIdWriter.GetWriter(null, xmlNamespace);
		}

		public static UserConfigurationNameWriter GetWriter(string elementName, string xmlNamespace)
		{
			UserConfigurationNameWriter instance = XmlWriterCache.Find<UserConfigurationNameWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UserConfigurationNameWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, UserConfigurationName value)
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
	internal class ServiceConfigurationResponseMessageWriter : XmlObjectWriter<ServiceConfigurationResponseMessage>
	{
		private const string MessagesNamespace = "http://schemas.microsoft.com/exchange/services/2006/messages";

		private ResponseMessageXmlWriter responseWriter;

		public ServiceConfigurationResponseMessageWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			responseWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static ServiceConfigurationResponseMessageWriter GetWriter(string elementName, string xmlNamespace)
		{
			ServiceConfigurationResponseMessageWriter instance = XmlWriterCache.Find<ServiceConfigurationResponseMessageWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ServiceConfigurationResponseMessageWriter(elementName, xmlNamespace);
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
				MailTipsConfigurationXmlWriter.GetWriter("MailTipsConfiguration", MessagesNamespace).Write(writer, value.MailTipsConfiguration);
			}
			if (value.UnifiedMessagingConfiguration != null)
			{
				UnifiedMessagingConfigurationXmlWriter.GetWriter("UnifiedMessagingConfiguration", MessagesNamespace).Write(writer, value.UnifiedMessagingConfiguration);
			}
			if (value.ProtectionRulesConfiguration != null)
			{
				ProtectionRulesConfigurationXmlWriter.GetWriter("ProtectionRulesConfiguration", MessagesNamespace).Write(writer, value.ProtectionRulesConfiguration);
			}
			if (value.PolicyNudgeRulesConfiguration != null)
			{
				PolicyNudgeRulesConfigurationXmlWriter.GetWriter("PolicyNudgeRulesConfiguration", MessagesNamespace).Write(writer, value.PolicyNudgeRulesConfiguration);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
