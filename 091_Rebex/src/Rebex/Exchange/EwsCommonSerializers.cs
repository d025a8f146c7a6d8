using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Parses ResponseClassType text (the ResponseClass attribute of a response message).
	/// </summary>
	internal static class JEC
	{
		public static ResponseClassType D(string value)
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
	internal class FQC : BE<IDY>
	{
		public FQC(string name) : base(name)
		{
		}

		public static FQC UE(string name)
		{
			FQC instance = ZE.R<FQC>(name);
			if (instance == null)
			{
				instance = new FQC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, IDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads a FolderId (FolderIdType): the Id and ChangeKey attributes.
	/// </summary>
	internal class KZ : BE<MDY>
	{
		public KZ(string name) : base(name)
		{
		}

		public static KZ UE(string name)
		{
			KZ instance = ZE.R<KZ>(name);
			if (instance == null)
			{
				instance = new KZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, MDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Id":
							target.D = reader.Value;
							break;
						case "ChangeKey":
							target.C = reader.Value;
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads a DistinguishedFolderId (DistinguishedFolderIdType): the Id and ChangeKey
	/// attributes and an optional Mailbox.
	/// </summary>
	internal class GZ : BE<CCY>
	{
		private JZ mailboxReader;

		public GZ(string name) : base(name)
		{
		}

		public static GZ UE(string name)
		{
			GZ instance = ZE.R<GZ>(name);
			if (instance == null)
			{
				instance = new GZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, CCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Id":
							target.D = (DistinguishedFolderIdNameType)Enum.Parse(typeof(DistinguishedFolderIdNameType), reader.Value);
							break;
						case "ChangeKey":
							target.C = reader.Value;
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Mailbox")
				{
					mailboxReader = JZ.UE("Mailbox");
					target.O = mailboxReader.WE(reader.ReadSubtree());
					TE(reader, "Mailbox");
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads a mailbox (EmailAddressType): Name, EmailAddress, RoutingType, MailboxType, ItemId
	/// and OriginalDisplayName, the elements SBC writes.
	/// </summary>
	internal class JZ : BE<BDY>
	{
		private JS itemIdReader;

		public JZ(string name) : base(name)
		{
		}

		public static JZ UE(string name)
		{
			JZ instance = ZE.R<JZ>(name);
			if (instance == null)
			{
				instance = new JZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, BDY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
								target.D = reader.Value;
							}
							break;
						case "EmailAddress":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.C = reader.Value;
							}
							break;
						case "RoutingType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.O = reader.Value;
							}
							break;
						case "MailboxType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.A = (MailboxTypeType)Enum.Parse(typeof(MailboxTypeType), reader.Value);
								target.T = true;
							}
							break;
						case "ItemId":
							itemIdReader = JS.UE("ItemId");
							target.J = itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						case "OriginalDisplayName":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								target.R = reader.Value;
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Writes the response message part (ResponseMessageType) that CS reads: the ResponseClass
	/// attribute, then MessageText, ResponseCode, DescriptiveLinkKey and MessageXml.
	/// </summary>
	internal class ResponseMessageXmlWriter : XmlObjectWriter<HXW>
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

		public override void Write(XmlWriter writer, HXW value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.R, "ResponseClass", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.D, "MessageText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.O)
			{
				ValueWriter.Write(writer, value.C, "ResponseCode", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.T)
			{
				ValueWriter.Write(writer, value.A, "DescriptiveLinkKey", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.J != null && value.J.D != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix("http://schemas.microsoft.com/exchange/services/2006/messages"), "MessageXml", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XmlElement element in value.J.D)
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
	internal class IZ : BE<KCY>
	{
		private CS responseReader;
		private ZV childReader;

		public IZ(string name) : base(name)
		{
			responseReader = CS.UE(null);
		}

		public static IZ UE(string name)
		{
			IZ instance = ZE.R<IZ>(name);
			if (instance == null)
			{
				instance = new IZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, KCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "ImItemList")
					{
						childReader = ZV.UE("ImItemList");
						target.JC = childReader.WE(reader.ReadSubtree());
						TE(reader, "ImItemList");
					}
					else
					{
						responseReader.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads an AddDistributionGroupToImListResponse: the ImGroup response body, read by FZ.
	/// </summary>
	internal class BZ : BE<UCY>
	{
		private FZ groupResponseReader;

		public BZ(string name) : base(name)
		{
			groupResponseReader = FZ.UE(null);
		}

		public static BZ UE(string name)
		{
			BZ instance = ZE.R<BZ>(name);
			if (instance == null)
			{
				instance = new BZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, UCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					groupResponseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads a AddImGroupResponse: the response message part and the ImGroup element.
	/// </summary>
	internal class FZ : BE<GCY>
	{
		private CS responseReader;
		private HV childReader;

		public FZ(string name) : base(name)
		{
			responseReader = CS.UE(null);
		}

		public static FZ UE(string name)
		{
			FZ instance = ZE.R<FZ>(name);
			if (instance == null)
			{
				instance = new FZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, GCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "ImGroup")
					{
						childReader = HV.UE("ImGroup");
						target.RC = childReader.WE(reader.ReadSubtree());
						TE(reader, "ImGroup");
					}
					else
					{
						responseReader.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads a RemoveImContactFromGroupResponse: the response message part and nothing else.
	/// </summary>
	internal class XZ : BE<LCY>
	{
		private CS responseReader;

		public XZ(string name) : base(name)
		{
			responseReader = CS.UE(null);
		}

		public static XZ UE(string name)
		{
			XZ instance = ZE.R<XZ>(name);
			if (instance == null)
			{
				instance = new XZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, LCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					responseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads an AddressListId (AddressListIdType): the Id attribute that PBC writes.
	/// </summary>
	internal class UZ : BE<DCY>
	{
		public UZ(string name) : base(name)
		{
		}

		public static UZ UE(string name)
		{
			UZ instance = ZE.R<UZ>(name);
			if (instance == null)
			{
				instance = new UZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, DCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Attribute && reader.LocalName == "Id")
				{
					target.D = reader.Value;
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
