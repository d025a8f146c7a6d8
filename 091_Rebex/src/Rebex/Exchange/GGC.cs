using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the delegate users and the meeting-request delivery setting; other elements go to the
	/// Mailbox-aware base reader.
	/// </summary>
	internal class GGC : BE<CIY>
	{
		private UGC baseSerializer;

		private SDC delegateUserSerializer;

		public GGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = UGC.UE(null);
		}

		public static GGC UE(string elementName)
		{
			GGC serializer = ZE.R<GGC>(elementName);
			if (serializer == null)
			{
				serializer = new GGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, CIY target)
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
					case "DelegateUsers":
					{
						// Collects DelegateUser children in order and ignores other child names;
						// an empty list becomes a zero-length array.
						XmlReader xmlReader = reader.ReadSubtree();
						List<OQY> list = new List<OQY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text != null && text == "DelegateUser")
								{
									this.delegateUserSerializer = SDC.UE("DelegateUser");
									list.Add(this.delegateUserSerializer.WE(xmlReader.ReadSubtree()));
									TE(reader, "DelegateUser");
								}
							}
							AE(xmlReader);
						}
						target.GT = list.ToArray();
						break;
					}
					case "DeliverMeetingRequests":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text2 = reader.Value;
							target.LT = VVC.D(text2);
							// NT records that DeliverMeetingRequests was present, so a default
							// enum value is not mistaken for an absent element.
							target.NT = true;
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
