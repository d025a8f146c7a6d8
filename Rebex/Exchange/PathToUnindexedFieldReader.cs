using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class PathToUnindexedFieldReader : XmlObjectReader<PathToUnindexedField>
	{
		private BasePathToElementReader baseDeserializer;

		public PathToUnindexedFieldReader(string elementName) : base(elementName)
		{
			baseDeserializer = BasePathToElementReader.GetReader(null);
		}

		public static PathToUnindexedFieldReader GetReader(string elementName)
		{
			PathToUnindexedFieldReader instance;
			instance = XmlReaderCache.Find<PathToUnindexedFieldReader>(elementName);
			if (instance == null)
			{
				instance = new PathToUnindexedFieldReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PathToUnindexedField target)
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
					// FieldURI text goes through SEC.D, not the converter the other field-URI
					// reader uses.
					if ((localName = reader.LocalName) != null && localName == "FieldURI")
					{
						string value = reader.ReadContentAsString();
						target.FieldURI = SEC.Parse(value);
					}
					else
					{
						// The fallback reader fills in whatever this reader does not know.
						baseDeserializer.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				hasNext = HasMoreNodes(reader);
			}
			while (hasNext);
		}
	}
}
