/*
 * Reads an NDY target from XML by parsing a FieldURI node's text with
 * UnindexedFieldURITypeTextParser and handing any other element or attribute to a base-path
 * reader, so both fill the same target.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class MV : XmlObjectReader<NDY>
	{
		private BasePathToElementReader baseDeserializer;

		public MV(string elementName) : base(elementName)
		{
			baseDeserializer = BasePathToElementReader.GetReader(null);
		}

		public static MV GetReader(string elementName)
		{
			MV instance;
			// Instances are cached per element name, so repeated calls with one name share a
			// reader.
			instance = XmlReaderCache.Find<MV>(elementName);
			if (instance == null)
			{
				instance = new MV(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, NDY target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "FieldURI")
					{
						string value = reader.ReadContentAsString();
						target.FieldURI = UnindexedFieldURITypeTextParser.Parse(value);
					}
					else
					{
						// The base reader gets the same target and reader position.
						baseDeserializer.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
