using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class MV : BE<NDY>
	{
		private FV baseDeserializer;

		public MV(string D) : base(D)
		{
			baseDeserializer = FV.UE(null);
		}

		public static MV UE(string D)
		{
			MV instance;
			instance = ZE.R<MV>(D);
			if (instance == null)
			{
				instance = new MV(D);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, NDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				// Attributes are matched as well as elements, so FieldURI may arrive in either
				// form.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					// Only FieldURI is read here; every other name goes to the fallback reader.
					if ((localName = reader.LocalName) != null && localName == "FieldURI")
					{
						string value = reader.ReadContentAsString();
						target.U = NEC.D(value);
					}
					else
					{
						baseDeserializer.WE(reader, target);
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
