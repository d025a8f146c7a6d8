using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills the top-level availability result: one entry per free/busy response, plus the
	/// suggestions response.
	/// </summary>
	internal class LAC : BE<WNY>
	{
		private GAC freeBusyResponseParser;
		private OAC suggestionsResponseParser;

		public LAC(string name)
			: base(name)
		{
		}

		public static LAC UE(string name)
		{
			LAC parser = ZE.R<LAC>(name);
			if (parser == null)
			{
				parser = new LAC(name);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, WNY availability)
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
					if (localName != null)
					{
						if (localName == "FreeBusyResponseArray")
						{
							// Responses are collected in the order the server sent them. Each
							// response's position therefore matches its position in the request.
							XmlReader xmlReader = reader.ReadSubtree();
							List<CNY> list = new List<CNY>();
							while (JE(xmlReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2 = xmlReader.LocalName;
									if (localName2 != null)
									{
										if (localName2 == "FreeBusyResponse")
										{
											this.freeBusyResponseParser = GAC.UE("FreeBusyResponse");
											list.Add(this.freeBusyResponseParser.WE(xmlReader.ReadSubtree()));
											TE(reader, "FreeBusyResponse");
										}
									}
								}
								AE(xmlReader);
							}
							// An empty FreeBusyResponseArray yields a zero-length array rather
							// than leaving the field unset.
							availability.D = list.ToArray();
						}
						else if (localName == "SuggestionsResponse")
						{
							// Suggestions are read from their own subtree, so an unrecognised
							// child there cannot disturb the outer loop.
							this.suggestionsResponseParser = OAC.UE("SuggestionsResponse");
							availability.C = this.suggestionsResponseParser.WE(reader.ReadSubtree());
							TE(reader, "SuggestionsResponse");
						}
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
