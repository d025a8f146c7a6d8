using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills the calendar entry details from an availability reply. A field stays unchanged when
	/// its element is empty or absent.
	/// </summary>
	internal class CalendarEventDetailsReader : XmlObjectReader<CalendarEventDetails>
	{
		public CalendarEventDetailsReader(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Reuses the parser XmlReaderCache.Find returns for this name. Only when it returns null is a new one
		/// built and handed to XmlReaderCache.Add.
		/// </summary>
		public static CalendarEventDetailsReader GetReader(string name)
		{
			CalendarEventDetailsReader parser = XmlReaderCache.Find<CalendarEventDetailsReader>(name);
			if (parser == null)
			{
				parser = new CalendarEventDetailsReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, CalendarEventDetails details)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					switch (localName)
					{
					case "ID":
						// An empty element has no text node, so skipping Read here keeps the
						// reader from stepping into the next sibling.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.ID = reader.Value;
						}
						break;

					case "Subject":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.Subject = reader.Value;
						}
						break;

					case "Location":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.Location = reader.Value;
						}
						break;

					case "IsMeeting":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Convert.ToBoolean accepts only "True" or "False", ignoring case and
							// surrounding spaces. Any other text, such as "1", throws
							// FormatException.
							details.IsMeeting = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsRecurring":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.IsRecurring = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsException":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.IsException = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsReminderSet":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.IsReminderSet = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsPrivate":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.IsPrivate = Convert.ToBoolean(reader.Value);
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
}
