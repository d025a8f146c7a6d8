using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a MarkAllItemsAsReadResponse through the shared BaseResponseMessageReader, which accepts it as a BaseResponseMessage. Only ResponseMessages
	/// is filled.
	/// </summary>
	internal class MarkAllItemsAsReadResponseReader : XmlObjectReader<MarkAllItemsAsReadResponse>
	{
		private BaseResponseMessageReader responseSerializer;

		public MarkAllItemsAsReadResponseReader(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks XmlReaderCache.Find for the same BaseResponseMessageReader as the other outer
			// readers.
			responseSerializer = BaseResponseMessageReader.GetReader(null);
		}

		public static MarkAllItemsAsReadResponseReader GetReader(string elementName)
		{
			MarkAllItemsAsReadResponseReader serializer = XmlReaderCache.Find<MarkAllItemsAsReadResponseReader>(elementName);
			if (serializer == null)
			{
				serializer = new MarkAllItemsAsReadResponseReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, MarkAllItemsAsReadResponse target)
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
					// The name read above is never used. The whole target goes to BaseResponseMessageReader on the same
					// reader, which BaseResponseMessageReader moves forward.
					responseSerializer.Read(reader, target);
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
