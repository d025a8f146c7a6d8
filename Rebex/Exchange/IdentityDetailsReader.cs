using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads only ExternalDirectoryObjectId and ignores every other element.
	/// </summary>
	internal class IdentityDetailsReader : XmlObjectReader<IdentityDetails>
	{
		public IdentityDetailsReader(string name)
			: base(name)
		{
		}

		public static IdentityDetailsReader GetReader(string name)
		{
			IdentityDetailsReader parser = XmlReaderCache.Find<IdentityDetailsReader>(name);
			if (parser == null)
			{
				parser = new IdentityDetailsReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, IdentityDetails target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null && localName == "ExternalDirectoryObjectId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Kept as the text the server sent, with no format check. An empty
							// element leaves the previous value unchanged.
							target.ExternalDirectoryObjectId = reader.Value;
						}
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
