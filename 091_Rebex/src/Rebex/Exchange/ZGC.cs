using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the Mailbox child into target.UT; all else goes to the fallback.
	/// </summary>
	internal class ZGC : BE<JIY>
	{
		private FQC baseSerializer;

		private JRC mailboxSerializer;

		public ZGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static ZGC UE(string elementName)
		{
			ZGC serializer = ZE.R<ZGC>(elementName);
			if (serializer == null)
			{
				serializer = new ZGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, JIY target)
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
					if ((localName = reader.LocalName) != null && localName == "Mailbox")
					{
						this.mailboxSerializer = JRC.UE("Mailbox");
						target.UT = this.mailboxSerializer.WE(reader.ReadSubtree());
						TE(reader, "Mailbox");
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
