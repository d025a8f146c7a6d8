using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserConfiguration child into target.WT; all other elements go to the fallback
	/// reader.
	/// </summary>
	internal class JGC : BE<BPY>
	{
		private FQC baseSerializer;

		private TDC userConfigurationSerializer;

		public JGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		/// <summary>
		/// Returns the serializer cached by ZE for this name, creating and registering one the
		/// first time.
		/// </summary>
		public static JGC UE(string elementName)
		{
			JGC serializer = ZE.R<JGC>(elementName);
			if (serializer == null)
			{
				serializer = new JGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, BPY target)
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
					if ((localName = reader.LocalName) != null && localName == "UserConfiguration")
					{
						this.userConfigurationSerializer = TDC.UE("UserConfiguration");
						// The nested reader gets a subtree view, so a malformed child cannot
						// consume the siblings that follow it.
						target.WT = this.userConfigurationSerializer.WE(reader.ReadSubtree());
						TE(reader, "UserConfiguration");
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
