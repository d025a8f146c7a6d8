using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Defines no elements of its own: every element of this request is handled by the shared BaseRequestReader
	/// reader.
	/// </summary>
	internal class GetRoomListsRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetRoomListsType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		public GetRoomListsRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetRoomListsRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetRoomListsRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetRoomListsRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetRoomListsRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetRoomListsType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// localName is assigned but never consulted, since every element takes the
					// same path.
					string localName = reader.LocalName;
					this.baseSerializer.Read(reader, request);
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
