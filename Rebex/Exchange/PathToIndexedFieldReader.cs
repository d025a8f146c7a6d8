using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class PathToIndexedFieldReader : XmlObjectReader<PathToIndexedField>
	{
		private BasePathToElementReader baseDeserializer;

		public PathToIndexedFieldReader(string elementName) : base(elementName)
		{
			baseDeserializer = BasePathToElementReader.GetReader(null);
		}

		public static PathToIndexedFieldReader GetReader(string elementName)
		{
			PathToIndexedFieldReader instance;
			instance = XmlReaderCache.Find<PathToIndexedFieldReader>(elementName);
			if (instance == null)
			{
				instance = new PathToIndexedFieldReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PathToIndexedField target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool hasNext;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "FieldURI")
					{
						string value = reader.ReadContentAsString();
						target.FieldURI = DictionaryURITypeTextParser.Parse(value);
					}
					else if (localName == "FieldIndex")
					{
						target.FieldIndex = reader.ReadContentAsString();
					}
					else
					{
						// Any name other than FieldURI or FieldIndex is left to the shared reader.
						baseDeserializer.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// Reading stops once HasMoreNodes reports no further node for this element.
				hasNext = HasMoreNodes(reader);
			}
			while (hasNext);
		}
	}
}
