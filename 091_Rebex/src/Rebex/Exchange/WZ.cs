using System;
using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	internal class WZ : BE<VDY>
	{
		public WZ(string D) : base(D)
		{
		}

		public static WZ UE(string D)
		{
			WZ instance;
			instance = ZE.R<WZ>(D);
			if (instance == null)
			{
				instance = new WZ(D);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, VDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			// The list starts from any array already in D, so new values are appended to it and
			// earlier ones are kept.
			List<string> list;
			if (target.D == null)
			{
				list = new List<string>();
			}
			else
			{
				list = new List<string>(target.D);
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
				if (YE)
				{
					AE(reader);
				}
				hasNext = RE(reader);
			}
			while (hasNext);
			// D is replaced by a new array; with no Value elements it keeps the earlier entries or
			// becomes empty.
			target.D = list.ToArray();
		}
	}
}
