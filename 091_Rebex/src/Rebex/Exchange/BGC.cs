using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the subscription id list and the connection timeout.
	/// </summary>
	internal class BGC : BE<UIY>
	{
		private FQC baseSerializer;

		public BGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static BGC UE(string elementName)
		{
			BGC serializer = ZE.R<BGC>(elementName);
			if (serializer == null)
			{
				serializer = new BGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, UIY target)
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
					case "SubscriptionIds":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text;
								if ((text = xmlReader.LocalName) != null && text == "SubscriptionId")
								{
									// Read moves onto the text node; for an empty SubscriptionId
									// element it lands on the next node, so that node's value is
									// added instead.
									xmlReader.Read();
									string text2 = xmlReader.Value;
									list.Add(text2);
								}
							}
							AE(xmlReader);
						}
						target.OJ = list.ToArray();
						break;
					}
					case "ConnectionTimeout":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Throws on text that is not a number or is outside the int range; an
							// empty element leaves AJ unchanged.
							target.AJ = Convert.ToInt32(value);
						}
						break;
					default:
						this.baseSerializer.WE(reader, target);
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
