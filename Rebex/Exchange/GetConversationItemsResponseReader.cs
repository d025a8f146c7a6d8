using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a GetConversationItemsResponse through the shared BaseResponseMessageReader, which accepts it as a BaseResponseMessage. Nothing beyond
	/// ResponseMessages is read.
	/// </summary>
	internal class GetConversationItemsResponseReader : XmlObjectReader<GetConversationItemsResponse>
	{
		private BaseResponseMessageReader responseSerializer;

		public GetConversationItemsResponseReader(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks XmlReaderCache.Find for the same BaseResponseMessageReader as the other outer
			// readers.
			responseSerializer = BaseResponseMessageReader.GetReader(null);
		}

		public static GetConversationItemsResponseReader GetReader(string elementName)
		{
			GetConversationItemsResponseReader serializer = XmlReaderCache.Find<GetConversationItemsResponseReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetConversationItemsResponseReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetConversationItemsResponse target)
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
					_ = reader.LocalName;
					// The same reader is passed without ReadSubtree, so BaseResponseMessageReader moves it forward
					// before HasMoreNodes is checked here.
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
