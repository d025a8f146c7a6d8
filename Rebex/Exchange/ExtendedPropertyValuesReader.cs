using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	internal class ExtendedPropertyValuesReader : XmlObjectReader<NonEmptyArrayOfPropertyValues>
	{
		public ExtendedPropertyValuesReader(string elementName) : base(elementName)
		{
		}

		public static ExtendedPropertyValuesReader GetReader(string elementName)
		{
			ExtendedPropertyValuesReader instance;
			instance = XmlReaderCache.Find<ExtendedPropertyValuesReader>(elementName);
			if (instance == null)
			{
				instance = new ExtendedPropertyValuesReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, NonEmptyArrayOfPropertyValues target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			// The list starts from any array already in Value, so new values are appended to it and
			// earlier ones are kept.
			List<string> list;
			if (target.Value == null)
			{
				list = new List<string>();
			}
			else
			{
				list = new List<string>(target.Value);
			}
			bool hasNext;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					// Other names are skipped with no fallback; only Value adds an entry.
					if ((localName = reader.LocalName) != null && localName == "Value")
					{
						// Moves to the child text node; an empty Value yields an empty string.
						string value;
						if (reader.IsEmptyElement)
						{
							value = string.Empty;
						}
						else
						{
							reader.Read();
							value = reader.Value;
						}
						list.Add(value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				hasNext = HasMoreNodes(reader);
			}
			while (hasNext);
			// Value is replaced by a new array; with no Value elements it keeps the earlier entries or
			// becomes empty.
			target.Value = list.ToArray();
		}
	}
}
