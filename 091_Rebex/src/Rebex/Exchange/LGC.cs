using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserIds list of users to add as delegates; other elements fall back to the
	/// Mailbox-aware reader.
	/// </summary>
	internal class LGC : BE<WIY>
	{
		private UGC baseSerializer;

		private VDC userIdSerializer;

		public LGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = UGC.UE(null);
		}

		public static LGC UE(string elementName)
		{
			LGC serializer = ZE.R<LGC>(elementName);
			if (serializer == null)
			{
				serializer = new LGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, WIY target)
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
					string localName = reader.LocalName;
					if (localName != null && localName == "UserIds")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<AQY> list = new List<AQY>();
						// Only UserId children are collected; GT is never set here, since this
						// request has no delegate user list.
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null)
								{
									if (childName == "UserId")
									{
										this.userIdSerializer = VDC.UE("UserId");
										list.Add(this.userIdSerializer.WE(xmlReader.ReadSubtree()));
										TE(xmlReader, "UserId");
									}
								}
							}
							AE(xmlReader);
						}
						target.ET = list.ToArray();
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
