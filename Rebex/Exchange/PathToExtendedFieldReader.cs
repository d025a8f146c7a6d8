using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Maps extended-property path elements onto a PathToExtendedField; anything it does not recognise goes to the
	/// shared BasePathToElementReader.
	/// </summary>
	internal class PathToExtendedFieldReader : XmlObjectReader<PathToExtendedField>
	{
		private BasePathToElementReader baseDeserializer;

		public PathToExtendedFieldReader(string elementName) : base(elementName)
		{
			baseDeserializer = BasePathToElementReader.GetReader(null);
		}

		public static PathToExtendedFieldReader GetReader(string elementName)
		{
			PathToExtendedFieldReader instance;
			instance = XmlReaderCache.Find<PathToExtendedFieldReader>(elementName);
			if (instance == null)
			{
				instance = new PathToExtendedFieldReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PathToExtendedField target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					bool handled = false;
					string localName;
					if ((localName = reader.LocalName) != null)
					{
						// The name-to-case table is built once, on first use, and kept in StringSwitchTables.PathToExtendedFieldElements
						// for every later call.
						if (StringSwitchTables.PathToExtendedFieldElements == null)
						{
							Dictionary<string, int> dictionary = new Dictionary<string, int>(6);
							dictionary.Add("DistinguishedPropertySetId", 0);
							dictionary.Add("PropertySetId", 1);
							dictionary.Add("PropertyTag", 2);
							dictionary.Add("PropertyName", 3);
							dictionary.Add("PropertyId", 4);
							dictionary.Add("PropertyType", 5);
							StringSwitchTables.PathToExtendedFieldElements = dictionary;
						}
						int index;
						if (StringSwitchTables.PathToExtendedFieldElements.TryGetValue(localName, out index))
						{
							switch (index)
							{
							// DistinguishedPropertySetIdSpecified is set only for this element, so it shows that DistinguishedPropertySetId was read from the
							// XML rather than left at its default.
							case 0:
							{
								string value = reader.ReadContentAsString();
								target.DistinguishedPropertySetId = EnumText.Parse<DistinguishedPropertySetType>(value);
								target.DistinguishedPropertySetIdSpecified = true;
								handled = true;
								break;
							}
							case 1:
								target.PropertySetId = reader.ReadContentAsString();
								handled = true;
								break;
							case 2:
								target.PropertyTag = reader.ReadContentAsString();
								handled = true;
								break;
							case 3:
								target.PropertyName = reader.ReadContentAsString();
								handled = true;
								break;
							case 4:
								// ReadContentAsInt throws if the content is not an integer; PropertyIdSpecified is
								// set only once PropertyId holds a parsed value.
								target.PropertyId = reader.ReadContentAsInt();
								target.PropertyIdSpecified = true;
								handled = true;
								break;
							case 5:
							{
								string value2 = reader.ReadContentAsString();
								target.PropertyType = MapiPropertyTypeTypeTextParser.Parse(value2);
								handled = true;
								break;
							}
							}
						}
					}
					// Unknown names, and a null LocalName, fall through to the fallback reader.
					if (!handled)
					{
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
