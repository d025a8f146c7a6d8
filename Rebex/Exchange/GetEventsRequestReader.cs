using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads SubscriptionId and Watermark as raw strings.
	/// </summary>
	internal class GetEventsRequestReader : XmlObjectReader<GetEventsType>
	{
		private BaseRequestReader baseSerializer;

		public GetEventsRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static GetEventsRequestReader GetReader(string elementName)
		{
			GetEventsRequestReader serializer = XmlReaderCache.Find<GetEventsRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetEventsRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetEventsType target)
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
					default:
						this.baseSerializer.Read(reader, target);
						break;
					case "SubscriptionId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Only a non-empty element sets SubscriptionId, so an absent or empty element
							// leaves it as it was.
							target.SubscriptionId = reader.Value;
						}
						break;
					case "Watermark":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.Watermark = reader.Value;
						}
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
