using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the Mailbox and UserOofSettings children; all others go to the fallback.
	/// </summary>
	internal class VGC : BE<TIY>
	{
		private FQC baseSerializer;

		private JRC mailboxSerializer;

		private BOC oofSettingsSerializer;

		public VGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static VGC UE(string elementName)
		{
			VGC serializer = ZE.R<VGC>(elementName);
			if (serializer == null)
			{
				serializer = new VGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, TIY target)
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
					case "Mailbox":
						this.mailboxSerializer = JRC.UE("Mailbox");
						target.UT = this.mailboxSerializer.WE(reader.ReadSubtree());
						TE(reader, "Mailbox");
						break;
					case "UserOofSettings":
						this.oofSettingsSerializer = BOC.UE("UserOofSettings");
						target.HT = this.oofSettingsSerializer.WE(reader.ReadSubtree());
						TE(reader, "UserOofSettings");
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
