using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Base reader for the delegate requests: takes the Mailbox child into UT and passes everything
	/// else to the shared fallback.
	/// </summary>
	internal class UGC : HE
	{
		private FQC baseSerializer;

		private JZ mailboxSerializer;

		public UGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static UGC UE(string elementName)
		{
			UGC serializer = ZE.R<UGC>(elementName);
			if (serializer == null)
			{
				serializer = new UGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public void WE(XmlReader reader, DIY target)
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
						this.mailboxSerializer = JZ.UE("Mailbox");
						// The mailbox reader sees only this element's subtree.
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
