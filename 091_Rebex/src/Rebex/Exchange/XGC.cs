using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads only SubscriptionId; every other element goes to the fallback.
	/// </summary>
	internal class XGC : BE<LIY>
	{
		private FQC baseSerializer;

		public XGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static XGC UE(string elementName)
		{
			XGC serializer = ZE.R<XGC>(elementName);
			if (serializer == null)
			{
				serializer = new XGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, LIY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "SubscriptionId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The value is stored as the text node reached after a single Read,
							// with no trimming or parsing.
							target.TJ = reader.Value;
						}
					}
					else
					{
						this.baseSerializer.WE(reader, target);
					}
				}
				if (base.YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}
}
