using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the Mailbox and UserOofSettings children; all others go to the fallback.
	/// </summary>
	internal class SetUserOofSettingsRequestReader : XmlObjectReader<SetUserOofSettingsRequestType>
	{
		private BaseRequestReader baseSerializer;

		private MailboxEmailAddressReader mailboxSerializer;

		private UserOofSettingsReader oofSettingsSerializer;

		public SetUserOofSettingsRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static SetUserOofSettingsRequestReader GetReader(string elementName)
		{
			SetUserOofSettingsRequestReader serializer = XmlReaderCache.Find<SetUserOofSettingsRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new SetUserOofSettingsRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, SetUserOofSettingsRequestType target)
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
					switch (reader.LocalName)
					{
					case "Mailbox":
						this.mailboxSerializer = MailboxEmailAddressReader.GetReader("Mailbox");
						target.Mailbox = this.mailboxSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Mailbox");
						break;
					case "UserOofSettings":
						this.oofSettingsSerializer = UserOofSettingsReader.GetReader("UserOofSettings");
						target.UserOofSettings = this.oofSettingsSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "UserOofSettings");
						break;
					default:
						this.baseSerializer.Read(reader, target);
						break;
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
