using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request whose own element is RoomList; everything else goes to the base reader.
	/// </summary>
	internal class DGC : Rebex.Exchange.BE<Rebex.Exchange.EPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.JZ emailAddressSerializer;

		public DGC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.DGC UE(string name)
		{
			Rebex.Exchange.DGC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.DGC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.DGC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.EPY request)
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
					if ((localName = reader.LocalName) != null && localName == "RoomList")
					{
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("RoomList");
						// RoomList is parsed as an email address from its own subtree, so
						// attributes and children are handled by JZ.
						request.XA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "RoomList");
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
