using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a site-mailbox request: an email address, a site URL kept as raw text, and a state.
	/// </summary>
	internal class YGC : Rebex.Exchange.BE<Rebex.Exchange.ZPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.JZ emailAddressSerializer;

		public YGC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.YGC UE(string name)
		{
			Rebex.Exchange.YGC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.YGC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.YGC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.ZPY request)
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
					if (localName == "EmailAddress")
					{
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("EmailAddress");
						request.MA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "EmailAddress");
					}
					else if (localName == "SharePointSiteUrl")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The URL is stored exactly as read, with no parsing or validation.
							request.DT = value;
						}
					}
					else if (localName == "State")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The state text is converted to its enum by TeamMailboxLifecycleStateTypeParser.Parse.
							request.CT = TeamMailboxLifecycleStateTypeParser.Parse(value);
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
