using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request whose single own element is EmailAddress.
	/// </summary>
	internal class UnpinTeamMailboxRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.UnpinTeamMailboxType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.EmailAddressTypeReader emailAddressSerializer;

		public UnpinTeamMailboxRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.UnpinTeamMailboxRequestReader GetReader(string name)
		{
			Rebex.Exchange.UnpinTeamMailboxRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.UnpinTeamMailboxRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.UnpinTeamMailboxRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.UnpinTeamMailboxType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "EmailAddress")
					{
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("EmailAddress");
						// EmailAddress is parsed from its own subtree by the EmailAddressTypeReader reader registered
						// under that name; any other element goes to BaseRequestReader.
						request.EmailAddress = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "EmailAddress");
					}
					else
					{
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
