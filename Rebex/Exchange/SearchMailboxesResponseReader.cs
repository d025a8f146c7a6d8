using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a SearchMailboxesResponse through the shared BaseResponseMessageReader, which accepts it as a BaseResponseMessage. Only ResponseMessages
	/// is read into it.
	/// </summary>
	internal class SearchMailboxesResponseReader : XmlObjectReader<SearchMailboxesResponse>
	{
		private BaseResponseMessageReader responseSerializer;

		public SearchMailboxesResponseReader(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks XmlReaderCache.Find for the same BaseResponseMessageReader as the other outer
			// readers.
			responseSerializer = BaseResponseMessageReader.GetReader(null);
		}

		public static SearchMailboxesResponseReader GetReader(string elementName)
		{
			SearchMailboxesResponseReader serializer = XmlReaderCache.Find<SearchMailboxesResponseReader>(elementName);
			if (serializer == null)
			{
				serializer = new SearchMailboxesResponseReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, SearchMailboxesResponse target)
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
					// The reader is passed directly, not as a subtree, so BaseResponseMessageReader's loop moves it
					// forward before this loop continues.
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
