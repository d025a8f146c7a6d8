using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills the calendar entry details from an availability reply. A field stays unchanged when
	/// its element is empty or absent.
	/// </summary>
	internal class QAC : BE<XLY>
	{
		public QAC(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Reuses the parser ZE.R returns for this name. Only when it returns null is a new one
		/// built and handed to ZE.Q.
		/// </summary>
		public static QAC UE(string name)
		{
			QAC parser = ZE.R<QAC>(name);
			if (parser == null)
			{
				parser = new QAC(name);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, XLY details)
		{
			if (OE(reader))
			{
				AE(reader);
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
							details.D = reader.Value;
						}
						break;

					case "Subject":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.C = reader.Value;
						}
						break;

					case "Location":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.O = reader.Value;
						}
						break;

					case "IsMeeting":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Convert.ToBoolean accepts only "True" or "False", ignoring case and
							// surrounding spaces. Any other text, such as "1", throws
							// FormatException.
							details.A = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsRecurring":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.T = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsException":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.J = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsReminderSet":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.R = Convert.ToBoolean(reader.Value);
						}
						break;

					case "IsPrivate":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							details.Q = Convert.ToBoolean(reader.Value);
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
}
