using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a user configuration request by its name and the set of properties it asks for.
	/// </summary>
	internal class AGC : Rebex.Exchange.BE<Rebex.Exchange.PPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.MX configurationNameSerializer;

		public AGC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.AGC UE(string name)
		{
			Rebex.Exchange.AGC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.AGC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.AGC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.PPY request)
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
					if (localName == "UserConfigurationName")
					{
						this.configurationNameSerializer = Rebex.Exchange.MX.UE("UserConfigurationName");
						// The name element has structure of its own, so it is read from a subtree
						// by MX rather than as text.
						request.YT = this.configurationNameSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "UserConfigurationName");
					}
					else if (localName == "UserConfigurationProperties")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The properties text is converted by UserConfigurationPropertyTypeParser.Parse. If the element is empty,
							// OT is left at its previous value.
							request.OT = UserConfigurationPropertyTypeParser.Parse(value);
						}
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
