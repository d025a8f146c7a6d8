using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserIds list and the IncludePermissions flag.
	/// </summary>
	internal class EGC : BE<OIY>
	{
		private UGC baseSerializer;

		private VDC userIdSerializer;

		public EGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = UGC.UE(null);
		}

		public static EGC UE(string elementName)
		{
			EGC serializer = ZE.R<EGC>(elementName);
			if (serializer == null)
			{
				serializer = new EGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, OIY target)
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
					case "UserIds":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<AQY> list = new List<AQY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text != null && text == "UserId")
								{
									this.userIdSerializer = VDC.UE("UserId");
									list.Add(this.userIdSerializer.WE(xmlReader.ReadSubtree()));
									TE(reader, "UserId");
								}
							}
							AE(xmlReader);
						}
						target.ET = list.ToArray();
						break;
					}
					case "IncludePermissions":
						// ReadContentAsBoolean accepts only xsd boolean forms ("true", "false",
						// "1", "0") and throws on anything else.
						target.ST = reader.ReadContentAsBoolean();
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
