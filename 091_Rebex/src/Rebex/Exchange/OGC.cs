using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request that carries one UserConfiguration element.
	/// </summary>
	internal class OGC : Rebex.Exchange.BE<Rebex.Exchange.HPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.TDC userConfigurationSerializer;

		public OGC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.OGC UE(string name)
		{
			Rebex.Exchange.OGC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.OGC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.OGC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.HPY request)
		{
			if (base.OE(reader))
			{
				base.AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null && localName == "UserConfiguration")
					{
						this.userConfigurationSerializer = Rebex.Exchange.TDC.UE("UserConfiguration");
						// The whole UserConfiguration subtree is read by TDC, which is registered
						// under that name.
						request.WT = this.userConfigurationSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "UserConfiguration");
					}
					else
					{
						// Elements with any other name are left to the shared base reader.
						this.baseSerializer.WE(reader, request);
					}
				}
				if (YE)
				{
					base.AE(reader);
				}
				if (!base.RE(reader))
				{
					break;
				}
			}
		}
	}
}
