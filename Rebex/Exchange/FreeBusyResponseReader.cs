using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills one free/busy response: the response message and the view that goes with it.
	/// </summary>
	internal class FreeBusyResponseReader : XmlObjectReader<FreeBusyResponse>
	{
		private ResponseMessageReader responseMessageParser;
		private FreeBusyViewReader freeBusyViewParser;

		public FreeBusyResponseReader(string name)
			: base(name)
		{
		}

		public static FreeBusyResponseReader GetReader(string name)
		{
			FreeBusyResponseReader parser = XmlReaderCache.Find<FreeBusyResponseReader>(name);
			if (parser == null)
			{
				parser = new FreeBusyResponseReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, FreeBusyResponse response)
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
					if (localName != null)
					{
						if (localName == "ResponseMessage")
						{
							this.responseMessageParser = ResponseMessageReader.GetReader("ResponseMessage");
							// Both children are parsed through subtree readers. SkipToEndElement is then called
							// with the same name to continue after that element.
							response.ResponseMessage = this.responseMessageParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ResponseMessage");
						}
						else if (localName == "FreeBusyView")
						{
							// If FreeBusyView appears more than once, the last one wins, because
							// each parse overwrites the field.
							this.freeBusyViewParser = FreeBusyViewReader.GetReader("FreeBusyView");
							response.FreeBusyView = this.freeBusyViewParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "FreeBusyView");
						}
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
