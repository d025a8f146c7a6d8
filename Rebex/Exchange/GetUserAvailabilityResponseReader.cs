using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills the top-level availability result: one entry per free/busy response, plus the
	/// suggestions response.
	/// </summary>
	internal class GetUserAvailabilityResponseReader : XmlObjectReader<GetUserAvailabilityResponse>
	{
		private FreeBusyResponseReader freeBusyResponseParser;
		private SuggestionsResponseReader suggestionsResponseParser;

		public GetUserAvailabilityResponseReader(string name)
			: base(name)
		{
		}

		public static GetUserAvailabilityResponseReader GetReader(string name)
		{
			GetUserAvailabilityResponseReader parser = XmlReaderCache.Find<GetUserAvailabilityResponseReader>(name);
			if (parser == null)
			{
				parser = new GetUserAvailabilityResponseReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, GetUserAvailabilityResponse availability)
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
						if (localName == "FreeBusyResponseArray")
						{
							// Responses are collected in the order the server sent them. Each
							// response's position therefore matches its position in the request.
							XmlReader xmlReader = reader.ReadSubtree();
							List<FreeBusyResponse> list = new List<FreeBusyResponse>();
							while (HasSubtreeNodes(xmlReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2 = xmlReader.LocalName;
									if (localName2 != null)
									{
										if (localName2 == "FreeBusyResponse")
										{
											this.freeBusyResponseParser = FreeBusyResponseReader.GetReader("FreeBusyResponse");
											list.Add(this.freeBusyResponseParser.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(reader, "FreeBusyResponse");
										}
									}
								}
								Advance(xmlReader);
							}
							// An empty FreeBusyResponseArray yields a zero-length array rather
							// than leaving the field unset.
							availability.FreeBusyResponseArray = list.ToArray();
						}
						else if (localName == "SuggestionsResponse")
						{
							// Suggestions are read from their own subtree, so an unrecognised
							// child there cannot disturb the outer loop.
							this.suggestionsResponseParser = SuggestionsResponseReader.GetReader("SuggestionsResponse");
							availability.SuggestionsResponse = this.suggestionsResponseParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SuggestionsResponse");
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
