using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the Mailbox and UserOofSettings children; all others go to the fallback.
	/// </summary>
	internal class SetUserOofSettingsRequestReader : XmlObjectReader<TIY>
	{
		private BaseRequestReader baseSerializer;

		private JRC mailboxSerializer;

		private BOC oofSettingsSerializer;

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

		public override void Read(XmlReader reader, TIY target)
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
						this.mailboxSerializer = JRC.GetReader("Mailbox");
						target.UT = this.mailboxSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Mailbox");
						break;
					case "UserOofSettings":
						this.oofSettingsSerializer = BOC.GetReader("UserOofSettings");
						target.HT = this.oofSettingsSerializer.Read(reader.ReadSubtree());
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
