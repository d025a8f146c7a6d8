using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a response wrapper into a BaseResponseMessage. Only the ResponseMessages child is taken. Any other
	/// child is passed over by the loop.
	/// </summary>
	internal class BaseResponseMessageReader : XmlObjectReader<BaseResponseMessage>
	{
		private ArrayOfResponseMessagesReader responseMessagesSerializer;

		public BaseResponseMessageReader(string elementName)
			: base(elementName)
		{
		}

		public static BaseResponseMessageReader GetReader(string elementName)
		{
			BaseResponseMessageReader serializer = XmlReaderCache.Find<BaseResponseMessageReader>(elementName);
			if (serializer == null)
			{
				serializer = new BaseResponseMessageReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, BaseResponseMessage target)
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
					string localName = reader.LocalName;
					string text = localName;
					// If ResponseMessages appears more than once, each occurrence replaces
					// target.ResponseMessages, so only the last one is kept.
					if (text != null && text == "ResponseMessages")
					{
						responseMessagesSerializer = ArrayOfResponseMessagesReader.GetReader("ResponseMessages");
						// This assigns the result of ArrayOfResponseMessagesReader's one-argument read to target.ResponseMessages,
						// replacing whatever target.ResponseMessages held before.
						target.ResponseMessages = responseMessagesSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ResponseMessages");
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}
}
