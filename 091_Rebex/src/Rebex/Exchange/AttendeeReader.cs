using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one attendee: mailbox, response and proposed new times. Unknown elements are ignored
	/// without error.
	/// </summary>
	internal class AttendeeReader : BE<XWY>
	{
		private JZ mailboxReader;

		public AttendeeReader(string name)
			: base(name)
		{
		}

		public static AttendeeReader UE(string name)
		{
			AttendeeReader instance = ZE.R<AttendeeReader>(name);
			if (instance == null)
			{
				instance = new AttendeeReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Fields come from the attendee's subtree only; each value type field has a flag set when
		/// its element was present.
		/// </summary>
		public override void WE(XmlReader reader, XWY attendee)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					string text;
					switch (localName)
					{
					case "Mailbox":
						mailboxReader = JZ.UE("Mailbox");
						// The mailbox is read from its own subtree, and the outer reader is then
						// moved to its end tag.
						attendee.D = mailboxReader.WE(reader.ReadSubtree());
						TE(reader, "Mailbox");
						break;
					case "ResponseType":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						attendee.C = WSC.D(text);
						attendee.O = true;
						break;
					}
					case "LastResponseTime":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						attendee.A = System.Convert.ToDateTime(text);
						attendee.T = true;
						break;
					}
					case "ProposedStart":
					{
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						attendee.J = System.Convert.ToDateTime(text);
						attendee.R = true;
						break;
					}
					case "ProposedEnd":
					{
						// With an empty element the proposed end, and its flag, stay unset.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							attendee.Q = System.Convert.ToDateTime(text);
							attendee.U = true;
						}
						break;
					}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				more = RE(reader);
			}
			while (more);
		}
	}
}
