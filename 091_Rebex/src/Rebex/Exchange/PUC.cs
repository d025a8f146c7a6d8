using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request for inbox rules; MailboxSmtpAddress is its only element of its own.
	/// </summary>
	internal class PUC : Rebex.Exchange.BE<Rebex.Exchange.QPY> // GetInboxRulesRequest
	{
		private Rebex.Exchange.FQC baseSerializer;

		public PUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.PUC UE(string name)
		{
			Rebex.Exchange.PUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.PUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.PUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.QPY request)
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
					if (localName != null && localName == "MailboxSmtpAddress")
					{
						// If MailboxSmtpAddress is empty, VO keeps whatever value it already had.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.VO = value;
						}
					}
					else
					{
						// All other elements, including ones shared by every request, are handled
						// by FQC.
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
