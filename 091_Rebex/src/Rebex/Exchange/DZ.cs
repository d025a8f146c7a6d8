using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class DZ : BE<EDY>
	{
		private FV baseDeserializer;

		public DZ(string D) : base(D)
		{
			baseDeserializer = FV.UE(null);
		}

		public static DZ UE(string D)
		{
			DZ instance;
			instance = ZE.R<DZ>(D);
			if (instance == null)
			{
				instance = new DZ(D);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, EDY target)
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
					if ((localName = reader.LocalName) != null && localName == "FieldURI")
					{
						string value = reader.ReadContentAsString();
						target.U = EEC.D(value);
					}
					else if (localName == "FieldIndex")
					{
						target.L = reader.ReadContentAsString();
					}
					else
					{
						// Any name other than FieldURI or FieldIndex is left to the shared reader.
						baseDeserializer.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				// Reading stops once RE reports no further node for this element.
				hasNext = RE(reader);
			}
			while (hasNext);
		}
	}
}
