using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a site-mailbox request: an email address, a site URL kept as raw text, and a state.
	/// </summary>
	internal class SetTeamMailboxRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.SetTeamMailboxType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.EmailAddressTypeReader emailAddressSerializer;

		public SetTeamMailboxRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.SetTeamMailboxRequestReader GetReader(string name)
		{
			Rebex.Exchange.SetTeamMailboxRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.SetTeamMailboxRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.SetTeamMailboxRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.SetTeamMailboxType request)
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
					if (localName == "EmailAddress")
					{
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("EmailAddress");
						request.EmailAddress = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "EmailAddress");
					}
					else if (localName == "SharePointSiteUrl")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The URL is stored exactly as read, with no parsing or validation.
							request.SharePointSiteUrl = value;
						}
					}
					else if (localName == "State")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The state text is converted to its enum by TeamMailboxLifecycleStateTypeParser.Parse.
							request.State = TeamMailboxLifecycleStateTypeParser.Parse(value);
						}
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
