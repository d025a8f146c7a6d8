using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills a GetUserAvailabilityRequestType from XML by sending each known child element to its
	/// own cached reader and passing any other element or attribute to the base request reader.
	/// </summary>
	internal class UserAvailabilityRequestReader : XmlObjectReader<GetUserAvailabilityRequestType>
	{
		/// <summary>
		/// Fallback reader for names not matched below, obtained once in the constructor with a
		/// null element name.
		/// </summary>
		private BaseRequestReader baseSerializer;

		/// <summary>
		/// These reader fields are fetched from the cache each time their element appears, so each
		/// holds the last reader used.
		/// </summary>
		private SerializableTimeZoneReader timeZoneSerializer;

		private MailboxDataReader mailboxDataSerializer;

		private FreeBusyViewOptionsReader freeBusyOptionsSerializer;

		private SuggestionsViewOptionsReader suggestionsOptionsSerializer;

		public UserAvailabilityRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Repeated calls with the same element name return the one cached instance; a reader is
		/// created and cached only on the first call.
		/// </summary>
		public static UserAvailabilityRequestReader GetReader(string elementName)
		{
			UserAvailabilityRequestReader serializer = XmlReaderCache.Find<UserAvailabilityRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new UserAvailabilityRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetUserAvailabilityRequestType target)
		{
			// When positioned on the wrapper's start tag, step inside so the loop begins at its
			// first child.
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
						this.timeZoneSerializer = SerializableTimeZoneReader.GetReader("TimeZone");
						// The child reader gets only the subtree; SkipToEndElement then moves the
						// outer reader past the closing tag so the loop continues at the next
						// sibling.
						target.TimeZone = this.timeZoneSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "TimeZone");
						break;
					case "MailboxDataArray":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<MailboxDataType> list = new List<MailboxDataType>();
						// Each MailboxData child becomes one MailboxDataType entry in document order; other
						// children are skipped.
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null && childName == "MailboxData")
								{
									this.mailboxDataSerializer = MailboxDataReader.GetReader("MailboxData");
									list.Add(this.mailboxDataSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "MailboxData");
								}
							}
							Advance(xmlReader);
						}
						// An array with no MailboxData children is stored as a zero-length array,
						// not null.
						target.MailboxDataArray = list.ToArray();
						break;
					}
					case "FreeBusyViewOptions":
						this.freeBusyOptionsSerializer = FreeBusyViewOptionsReader.GetReader("FreeBusyViewOptions");
						target.FreeBusyViewOptions = this.freeBusyOptionsSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FreeBusyViewOptions");
						break;
					case "SuggestionsViewOptions":
						this.suggestionsOptionsSerializer = SuggestionsViewOptionsReader.GetReader("SuggestionsViewOptions");
						target.SuggestionsViewOptions = this.suggestionsOptionsSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SuggestionsViewOptions");
						break;
					default:
						// Names not matched above, including attributes, are handed to the base
						// request reader.
						this.baseSerializer.Read(reader, target);
						break;
					}
				}
				// Advancing depends on the base class's NeedsAdvance flag; the loop stops once
				// HasMoreNodes returns false.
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
