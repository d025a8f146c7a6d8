using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Defines no elements of its own: every element of this request is handled by the shared FQC
	/// reader.
	/// </summary>
	internal class CGC : Rebex.Exchange.BE<Rebex.Exchange.SPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		public CGC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.CGC UE(string name)
		{
			Rebex.Exchange.CGC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.CGC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.CGC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.SPY request)
		{
			if (base.OE(reader))
			{
				base.AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// localName is assigned but never consulted, since every element takes the
					// same path.
					string localName = reader.LocalName;
					this.baseSerializer.WE(reader, request);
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
