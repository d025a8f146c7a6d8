using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a MarkAsJunkResponse through the shared BaseResponseMessageReader, which accepts it as a BaseResponseMessage. Only the
	/// ResponseMessages part is filled.
	/// </summary>
	internal class MarkAsJunkResponseReader : XmlObjectReader<MarkAsJunkResponse>
	{
		private BaseResponseMessageReader responseSerializer;

		public MarkAsJunkResponseReader(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks XmlReaderCache.Find for the same BaseResponseMessageReader as the other outer
			// readers.
			responseSerializer = BaseResponseMessageReader.GetReader(null);
		}

		public static MarkAsJunkResponseReader GetReader(string elementName)
		{
			MarkAsJunkResponseReader serializer = XmlReaderCache.Find<MarkAsJunkResponseReader>(elementName);
			if (serializer == null)
			{
				serializer = new MarkAsJunkResponseReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, MarkAsJunkResponse target)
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
					// The same reader is passed on without ReadSubtree, so BaseResponseMessageReader's reading moves it
					// forward before this loop checks HasMoreNodes.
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
