using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the Mailbox child into target.Mailbox; all else goes to the fallback.
	/// </summary>
	internal class GetUserOofSettingsRequestReader : XmlObjectReader<GetUserOofSettingsRequestType>
	{
		private BaseRequestReader baseSerializer;

		private MailboxEmailAddressReader mailboxSerializer;

		public GetUserOofSettingsRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static GetUserOofSettingsRequestReader GetReader(string elementName)
		{
			GetUserOofSettingsRequestReader serializer = XmlReaderCache.Find<GetUserOofSettingsRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetUserOofSettingsRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetUserOofSettingsRequestType target)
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
						this.mailboxSerializer = MailboxEmailAddressReader.GetReader("Mailbox");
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
