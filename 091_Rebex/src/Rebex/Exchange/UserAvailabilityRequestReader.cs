using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the time zone, the mailbox list and both view option blocks of an availability
	/// request.
	/// </summary>
	internal class HGC : XmlObjectReader<RIY>
	{
		private BaseRequestReader baseSerializer;

		private JAC timeZoneSerializer;

		private RRC mailboxDataSerializer;

		private TRC freeBusyOptionsSerializer;

		private ARC suggestionsOptionsSerializer;

		public HGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static HGC GetReader(string elementName)
		{
			HGC serializer = XmlReaderCache.Find<HGC>(elementName);
			if (serializer == null)
			{
				serializer = new HGC(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, RIY target)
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
					case "TimeZone":
						this.timeZoneSerializer = JAC.GetReader("TimeZone");
						target.RC = this.timeZoneSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "TimeZone");
						break;
					case "MailboxDataArray":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<FSY> list = new List<FSY>();
						// Each MailboxData child becomes one FSY entry in document order; other
						// children are skipped.
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null && childName == "MailboxData")
								{
									this.mailboxDataSerializer = RRC.GetReader("MailboxData");
									list.Add(this.mailboxDataSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "MailboxData");
								}
							}
							Advance(xmlReader);
						}
						target.MailboxDataArray = list.ToArray();
						break;
					}
					case "FreeBusyViewOptions":
						this.freeBusyOptionsSerializer = TRC.GetReader("FreeBusyViewOptions");
						target.IT = this.freeBusyOptionsSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FreeBusyViewOptions");
						break;
					case "SuggestionsViewOptions":
						this.suggestionsOptionsSerializer = ARC.GetReader("SuggestionsViewOptions");
						target.BT = this.suggestionsOptionsSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SuggestionsViewOptions");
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
