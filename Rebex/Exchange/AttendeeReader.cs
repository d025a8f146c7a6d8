/*
 * Fills an Attendee from its XML element. Mailbox is read by EmailAddressTypeReader over a subtree
 * of the reader. ResponseType goes through its text parser, and three timestamps are read with
 * Convert.ToDateTime. Each value-type property gets its Specified flag set once a value is stored.
 * Element names not in the switch are ignored and fall through to the advance step.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class AttendeeReader : XmlObjectReader<Attendee>
	{
		/// <summary>
		/// Holds only the instance last fetched from the cache, reassigned on every Mailbox
		/// element.
		/// </summary>
		private EmailAddressTypeReader mailboxReader;

		public AttendeeReader(string name)
			: base(name)
		{
		}

		public static AttendeeReader GetReader(string name)
		{
			AttendeeReader instance = XmlReaderCache.Find<AttendeeReader>(name);
			if (instance == null)
			{
				instance = new AttendeeReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Attendee attendee)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
						// The name passed to GetReader matches the element. The nested reader
						// works on a ReadSubtree view limited to this element, and the same name
						// must then be given to SkipToEndElement.
						mailboxReader = EmailAddressTypeReader.GetReader("Mailbox");
						attendee.Mailbox = mailboxReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Mailbox");
						break;
					case "ResponseType":
					{
						// An empty element leaves both ResponseType and its Specified flag
						// untouched.
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						text = reader.Value;
						attendee.ResponseType = ResponseTypeTypeTextParser.Parse(text);
						attendee.ResponseTypeSpecified = true;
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
						// Convert.ToDateTime parses with the current culture. Text that carries Z
						// or an offset is returned as local time. Unparsable text throws before
						// the Specified flag is set.
						attendee.LastResponseTime = System.Convert.ToDateTime(text);
						attendee.LastResponseTimeSpecified = true;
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
						attendee.ProposedStart = System.Convert.ToDateTime(text);
						attendee.ProposedStartSpecified = true;
						break;
					}
					case "ProposedEnd":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							text = reader.Value;
							attendee.ProposedEnd = System.Convert.ToDateTime(text);
							attendee.ProposedEndSpecified = true;
						}
						break;
					}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
