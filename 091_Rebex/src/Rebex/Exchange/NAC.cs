using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads only ExternalDirectoryObjectId and ignores every other element.
	/// </summary>
	internal class NAC : BE<YNY>
	{
		public NAC(string name)
			: base(name)
		{
		}

		public static NAC UE(string name)
		{
			NAC parser = ZE.R<NAC>(name);
			if (parser == null)
			{
				parser = new NAC(name);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, YNY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = reader.Value;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
