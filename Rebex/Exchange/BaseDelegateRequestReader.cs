using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Base reader for the delegate requests: takes the Mailbox child into Mailbox and passes everything
	/// else to the shared fallback.
	/// </summary>
	internal class BaseDelegateRequestReader : XmlObjectReader
	{
		private BaseRequestReader baseSerializer;

		private EmailAddressTypeReader mailboxSerializer;

		public BaseDelegateRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static BaseDelegateRequestReader GetReader(string elementName)
		{
			BaseDelegateRequestReader serializer = XmlReaderCache.Find<BaseDelegateRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new BaseDelegateRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public void Read(XmlReader reader, BaseDelegateType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "Mailbox")
					{
						this.mailboxSerializer = EmailAddressTypeReader.GetReader("Mailbox");
						// The mailbox reader sees only this element's subtree.
						target.Mailbox = this.mailboxSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Mailbox");
					}
					else
					{
						this.baseSerializer.Read(reader, target);
					}
				}
				if (base.NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}
}
