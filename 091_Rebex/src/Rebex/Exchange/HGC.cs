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
	internal class HGC : BE<RIY>
	{
		private FQC baseSerializer;

		private JAC timeZoneSerializer;

		private RRC mailboxDataSerializer;

		private TRC freeBusyOptionsSerializer;

		private ARC suggestionsOptionsSerializer;

		public HGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static HGC UE(string elementName)
		{
			HGC serializer = ZE.R<HGC>(elementName);
			if (serializer == null)
			{
				serializer = new HGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, RIY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "TimeZone":
						this.timeZoneSerializer = JAC.UE("TimeZone");
						target.RC = this.timeZoneSerializer.WE(reader.ReadSubtree());
						TE(reader, "TimeZone");
						break;
					case "MailboxDataArray":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<FSY> list = new List<FSY>();
						// Each MailboxData child becomes one FSY entry in document order; other
						// children are skipped.
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null && childName == "MailboxData")
								{
									this.mailboxDataSerializer = RRC.UE("MailboxData");
									list.Add(this.mailboxDataSerializer.WE(xmlReader.ReadSubtree()));
									TE(reader, "MailboxData");
								}
							}
							AE(xmlReader);
						}
						target.PT = list.ToArray();
						break;
					}
					case "FreeBusyViewOptions":
						this.freeBusyOptionsSerializer = TRC.UE("FreeBusyViewOptions");
						target.IT = this.freeBusyOptionsSerializer.WE(reader.ReadSubtree());
						TE(reader, "FreeBusyViewOptions");
						break;
					case "SuggestionsViewOptions":
						this.suggestionsOptionsSerializer = ARC.UE("SuggestionsViewOptions");
						target.BT = this.suggestionsOptionsSerializer.WE(reader.ReadSubtree());
						TE(reader, "SuggestionsViewOptions");
						break;
					default:
						this.baseSerializer.WE(reader, target);
						break;
					}
				}
				if (base.YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}
}
