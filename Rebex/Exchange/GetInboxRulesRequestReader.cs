using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request for inbox rules; MailboxSmtpAddress is its only element of its own.
	/// </summary>
	internal class GetInboxRulesRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetInboxRulesType> // GetInboxRulesRequest
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		public GetInboxRulesRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetInboxRulesRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetInboxRulesRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetInboxRulesRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetInboxRulesRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetInboxRulesType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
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
							request.MailboxSmtpAddress = value;
						}
					}
					else
					{
						// All other elements, including ones shared by every request, are handled
						// by BaseRequestReader.
						this.baseSerializer.Read(reader, request);
					}
				}
				if (NeedsAdvance)
				{
					base.Advance(reader);
				}
				if (!base.HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
}
