using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request whose own element is RoomList; everything else goes to the base reader.
	/// </summary>
	internal class GetRoomsRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetRoomsType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.EmailAddressTypeReader emailAddressSerializer;

		public GetRoomsRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetRoomsRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetRoomsRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetRoomsRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetRoomsRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetRoomsType request)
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
					if ((localName = reader.LocalName) != null && localName == "RoomList")
					{
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("RoomList");
						// RoomList is parsed as an email address from its own subtree, so
						// attributes and children are handled by EmailAddressTypeReader.
						request.RoomList = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "RoomList");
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
