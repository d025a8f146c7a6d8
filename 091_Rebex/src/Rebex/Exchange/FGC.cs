using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads SubscriptionId and Watermark as raw strings.
	/// </summary>
	internal class FGC : BE<GIY>
	{
		private FQC baseSerializer;

		public FGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static FGC UE(string elementName)
		{
			FGC serializer = ZE.R<FGC>(elementName);
			if (serializer == null)
			{
				serializer = new FGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, GIY target)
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
					switch (reader.LocalName)
					{
					default:
						this.baseSerializer.WE(reader, target);
						break;
					case "SubscriptionId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Only a non-empty element sets TJ, so an absent or empty element
							// leaves it as it was.
							target.TJ = reader.Value;
						}
						break;
					case "Watermark":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.JJ = reader.Value;
						}
						break;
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
