using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request whose single own element is EmailAddress.
	/// </summary>
	internal class WGC : Rebex.Exchange.BE<Rebex.Exchange.VPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.JZ emailAddressSerializer;

		public WGC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.WGC UE(string name)
		{
			Rebex.Exchange.WGC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.WGC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.WGC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.VPY request)
		{
			if (base.OE(reader))
			{
				base.AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "EmailAddress")
					{
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("EmailAddress");
						// EmailAddress is parsed from its own subtree by the JZ reader registered
						// under that name; any other element goes to FQC.
						request.MA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "EmailAddress");
					}
					else
					{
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
