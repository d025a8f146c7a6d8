using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the subscription id list and the connection timeout.
	/// </summary>
	internal class GetStreamingEventsRequestReader : XmlObjectReader<GetStreamingEventsType>
	{
		private BaseRequestReader baseSerializer;

		public GetStreamingEventsRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static GetStreamingEventsRequestReader GetReader(string elementName)
		{
			GetStreamingEventsRequestReader serializer = XmlReaderCache.Find<GetStreamingEventsRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetStreamingEventsRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetStreamingEventsType target)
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
					case "SubscriptionIds":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text;
								if ((text = xmlReader.LocalName) != null && text == "SubscriptionId")
								{
									// Read moves onto the text node; for an empty SubscriptionId
									// element it lands on the next node, so that node's value is
									// added instead.
									xmlReader.Read();
									string text2 = xmlReader.Value;
									list.Add(text2);
								}
							}
							Advance(xmlReader);
						}
						target.SubscriptionIds = list.ToArray();
						break;
					}
					case "ConnectionTimeout":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Throws on text that is not a number or is outside the int range; an
							// empty element leaves ConnectionTimeout unchanged.
							target.ConnectionTimeout = Convert.ToInt32(value);
						}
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
