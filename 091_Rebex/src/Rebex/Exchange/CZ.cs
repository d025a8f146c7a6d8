using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class CZ : BE<PathToUnindexedField>
	{
		private FV baseDeserializer;

		public CZ(string D) : base(D)
		{
			baseDeserializer = FV.UE(null);
		}

		public static CZ UE(string D)
		{
			CZ instance;
			instance = ZE.R<CZ>(D);
			if (instance == null)
			{
				instance = new CZ(D);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, PathToUnindexedField target)
		{
			if (OE(reader))
			{
				AE(reader);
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
						target.FieldURI = SEC.D(value);
					}
					else
					{
						// The fallback reader fills in whatever this reader does not know.
						baseDeserializer.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				hasNext = RE(reader);
			}
			while (hasNext);
		}
	}
}
