using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Parses ResponseClassType text (the ResponseClass attribute of a response message).
	/// </summary>
	internal static class JEC
	{
		public static ResponseClassType Parse(string value)
		{
			switch (value)
			{
				case "Success": return ResponseClassType.Success;
				case "Warning": return ResponseClassType.Warning;
				case "Error": return ResponseClassType.Error;
			}
			throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ResponseClassType'.", value));
		}
	}

	/// <summary>
	/// Reader of the request base (BaseRequestType): the schema gives it no content, so it only
	/// takes part in the node loop of the request readers.
	/// </summary>
	internal class BaseRequestReader : XmlObjectReader<BaseRequest>
	{
		public BaseRequestReader(string name) : base(name)
		{
		}

		public static BaseRequestReader GetReader(string name)
		{
			BaseRequestReader instance = XmlReaderCache.Find<BaseRequestReader>(name);
			if (instance == null)
			{
				instance = new BaseRequestReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, BaseRequest target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads a FolderId (FolderIdType): the Id and ChangeKey attributes.
	/// </summary>
	internal class FolderIdReader : XmlObjectReader<FolderId>
	{
		public FolderIdReader(string name) : base(name)
		{
		}

		public static FolderIdReader GetReader(string name)
		{
			FolderIdReader instance = XmlReaderCache.Find<FolderIdReader>(name);
			if (instance == null)
			{
				instance = new FolderIdReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, FolderId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Id":
							target.Id = reader.Value;
							break;
						case "ChangeKey":
							target.ChangeKey = reader.Value;
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads a DistinguishedFolderId (DistinguishedFolderIdType): the Id and ChangeKey
	/// attributes and an optional Mailbox.
	/// </summary>
	internal class DistinguishedFolderIdReader : XmlObjectReader<DistinguishedFolderId>
	{
		private EmailAddressTypeReader mailboxReader;

		public DistinguishedFolderIdReader(string name) : base(name)
		{
		}

		public static DistinguishedFolderIdReader GetReader(string name)
		{
			DistinguishedFolderIdReader instance = XmlReaderCache.Find<DistinguishedFolderIdReader>(name);
			if (instance == null)
			{
				instance = new DistinguishedFolderIdReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DistinguishedFolderId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Id":
							target.Id = (DistinguishedFolderIdNameType)Enum.Parse(typeof(DistinguishedFolderIdNameType), reader.Value);
							break;
						case "ChangeKey":
							target.ChangeKey = reader.Value;
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Mailbox")
				{
					mailboxReader = EmailAddressTypeReader.GetReader("Mailbox");
					target.Mailbox = mailboxReader.Read(reader.ReadSubtree());
					SkipToEndElement(reader, "Mailbox");
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads a mailbox (EmailAddressType): Name, EmailAddress, RoutingType, MailboxType, ItemId
	/// and OriginalDisplayName, the elements SBC writes.
	/// </summary>
	internal class EmailAddressTypeReader : XmlObjectReader<EwsEmailAddress>
	{
		private ItemIdReader itemIdReader;

		public EmailAddressTypeReader(string name) : base(name)
		{
		}

		public static EmailAddressTypeReader GetReader(string name)
		{
			EmailAddressTypeReader instance = XmlReaderCache.Find<EmailAddressTypeReader>(name);
			if (instance == null)
			{
				instance = new EmailAddressTypeReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, EwsEmailAddress target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.LocalName)
					{
						case "Name":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.Name = reader.Value;
							}
							break;
						case "EmailAddress":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.EmailAddress = reader.Value;
							}
							break;
						case "RoutingType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.RoutingType = reader.Value;
							}
							break;
						case "MailboxType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.MailboxType = (MailboxTypeType)Enum.Parse(typeof(MailboxTypeType), reader.Value);
								target.MailboxTypeSpecified = true;
							}
							break;
						case "ItemId":
							itemIdReader = ItemIdReader.GetReader("ItemId");
							target.ItemId = itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						case "OriginalDisplayName":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.OriginalDisplayName = reader.Value;
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Writes the response message part (ResponseMessageType) that ResponseMessageReader reads: the ResponseClass
	/// attribute, then MessageText, ResponseCode, DescriptiveLinkKey and MessageXml.
	/// </summary>
	internal class ResponseMessageXmlWriter : XmlObjectWriter<ResponseMessage>
	{
		public ResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static ResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			ResponseMessageXmlWriter instance = XmlWriterCache.Find<ResponseMessageXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ResponseMessageXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, ResponseMessage value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.ResponseClass, "ResponseClass", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.MessageText, "MessageText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.ResponseCodeSpecified)
			{
				ValueWriter.Write(writer, value.ResponseCode, "ResponseCode", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.DescriptiveLinkKeySpecified)
			{
				ValueWriter.Write(writer, value.DescriptiveLinkKey, "DescriptiveLinkKey", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.MessageXml != null && value.MessageXml.Elements != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix("http://schemas.microsoft.com/exchange/services/2006/messages"), "MessageXml", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XmlElement element in value.MessageXml.Elements)
				{
					element.WriteTo(writer);
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Reads a GetImItemListResponse: the response message part and the ImItemList element.
	/// </summary>
	internal class GetImItemListResponseReader : XmlObjectReader<GetImItemListResponse>
	{
		private ResponseMessageReader responseReader;
		private ImItemListReader childReader;

		public GetImItemListResponseReader(string name) : base(name)
		{
			responseReader = ResponseMessageReader.GetReader(null);
		}

		public static GetImItemListResponseReader GetReader(string name)
		{
			GetImItemListResponseReader instance = XmlReaderCache.Find<GetImItemListResponseReader>(name);
			if (instance == null)
			{
				instance = new GetImItemListResponseReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, GetImItemListResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "ImItemList")
					{
						childReader = ImItemListReader.GetReader("ImItemList");
						target.ImItemList = childReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ImItemList");
					}
					else
					{
						responseReader.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads an AddDistributionGroupToImListResponse: the ImGroup response body, read by AddImGroupResponseReader.
	/// </summary>
	internal class AddDistributionGroupToImListResponseReader : XmlObjectReader<AddDistributionGroupToImListResponse>
	{
		private AddImGroupResponseReader groupResponseReader;

		public AddDistributionGroupToImListResponseReader(string name) : base(name)
		{
			groupResponseReader = AddImGroupResponseReader.GetReader(null);
		}

		public static AddDistributionGroupToImListResponseReader GetReader(string name)
		{
			AddDistributionGroupToImListResponseReader instance = XmlReaderCache.Find<AddDistributionGroupToImListResponseReader>(name);
			if (instance == null)
			{
				instance = new AddDistributionGroupToImListResponseReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, AddDistributionGroupToImListResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					groupResponseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads a AddImGroupResponse: the response message part and the ImGroup element.
	/// </summary>
	internal class AddImGroupResponseReader : XmlObjectReader<AddImGroupResponse>
	{
		private ResponseMessageReader responseReader;
		private ImGroupReader childReader;

		public AddImGroupResponseReader(string name) : base(name)
		{
			responseReader = ResponseMessageReader.GetReader(null);
		}

		public static AddImGroupResponseReader GetReader(string name)
		{
			AddImGroupResponseReader instance = XmlReaderCache.Find<AddImGroupResponseReader>(name);
			if (instance == null)
			{
				instance = new AddImGroupResponseReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, AddImGroupResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "ImGroup")
					{
						childReader = ImGroupReader.GetReader("ImGroup");
						target.ImGroup = childReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ImGroup");
					}
					else
					{
						responseReader.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads a RemoveImContactFromGroupResponse: the response message part and nothing else.
	/// </summary>
	internal class RemoveImContactFromGroupResponseReader : XmlObjectReader<RemoveImContactFromGroupResponse>
	{
		private ResponseMessageReader responseReader;

		public RemoveImContactFromGroupResponseReader(string name) : base(name)
		{
			responseReader = ResponseMessageReader.GetReader(null);
		}

		public static RemoveImContactFromGroupResponseReader GetReader(string name)
		{
			RemoveImContactFromGroupResponseReader instance = XmlReaderCache.Find<RemoveImContactFromGroupResponseReader>(name);
			if (instance == null)
			{
				instance = new RemoveImContactFromGroupResponseReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, RemoveImContactFromGroupResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					responseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads an AddressListId (AddressListIdType): the Id attribute that AddressListIdXmlWriter writes.
	/// </summary>
	internal class AddressListIdReader : XmlObjectReader<AddressListId>
	{
		public AddressListIdReader(string name) : base(name)
		{
		}

		public static AddressListIdReader GetReader(string name)
		{
			AddressListIdReader instance = XmlReaderCache.Find<AddressListIdReader>(name);
			if (instance == null)
			{
				instance = new AddressListIdReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, AddressListId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Attribute && reader.LocalName == "Id")
				{
					target.Id = reader.Value;
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
