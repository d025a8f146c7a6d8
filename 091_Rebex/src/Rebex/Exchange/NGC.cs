using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the same DelegateUsers and DeliverMeetingRequests fields as the update reader, with
	/// the Mailbox-aware base as fallback.
	/// </summary>
	internal class NGC : BE<YIY>
	{
		private UGC baseSerializer;

		private SDC delegateUserSerializer;

		public NGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = UGC.UE(null);
		}

		public static NGC UE(string elementName)
		{
			NGC serializer = ZE.R<NGC>(elementName);
			if (serializer == null)
			{
				serializer = new NGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, YIY target)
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
						XmlReader xmlReader = reader.ReadSubtree();
						List<OQY> list = new List<OQY>();
						string childName;
						while (JE(xmlReader))
						{
							// All three checks must pass before the subtree is read; any other
							// node is stepped over by AE.
							if (reader.NodeType == XmlNodeType.Element && (childName = xmlReader.LocalName) != null && childName == "DelegateUser")
							{
								this.delegateUserSerializer = SDC.UE("DelegateUser");
								list.Add(this.delegateUserSerializer.WE(xmlReader.ReadSubtree()));
								TE(reader, "DelegateUser");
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
							string text = reader.Value;
							target.LT = VVC.D(text);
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
