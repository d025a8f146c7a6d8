using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads only SubscriptionId; every other element goes to the fallback.
	/// </summary>
	internal class UnsubscribeRequestReader : XmlObjectReader<UnsubscribeType>
	{
		private BaseRequestReader baseSerializer;

		public UnsubscribeRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static UnsubscribeRequestReader GetReader(string elementName)
		{
			UnsubscribeRequestReader serializer = XmlReaderCache.Find<UnsubscribeRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new UnsubscribeRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, UnsubscribeType target)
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
					string localName;
					if ((localName = reader.LocalName) != null && localName == "SubscriptionId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The value is stored as the text node reached after a single Read,
							// with no trimming or parsing.
							target.SubscriptionId = reader.Value;
						}
					}
					else
					{
						this.baseSerializer.Read(reader, target);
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
