using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserConfigurationName child into target.YT; every other element goes to the shared
	/// fallback reader.
	/// </summary>
	internal class TGC : BE<IPY>
	{
		private FQC baseSerializer;

		private MX configurationNameSerializer;

		public TGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		/// <summary>
		/// Returns the instance cached by ZE for this element name, or builds one and registers it
		/// there, so repeated calls share a single instance.
		/// </summary>
		public static TGC UE(string elementName)
		{
			TGC serializer = ZE.R<TGC>(elementName);
			if (serializer == null)
			{
				serializer = new TGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, IPY target)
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
					// The name is matched on its local part only, so a namespace prefix does not
					// change which branch is taken.
					if ((localName = reader.LocalName) != null && localName == "UserConfigurationName")
					{
						this.configurationNameSerializer = MX.UE("UserConfigurationName");
						// ReadSubtree confines the child reader to this element, so it cannot read
						// past its end; TE then moves the outer reader on from the element.
						target.YT = this.configurationNameSerializer.WE(reader.ReadSubtree());
						TE(reader, "UserConfigurationName");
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
