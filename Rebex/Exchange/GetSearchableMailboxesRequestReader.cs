using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request element whose own children are SearchFilter and ExpandGroupMembership; every
	/// other element goes to the shared BaseRequestReader reader.
	/// </summary>
	internal class GetSearchableMailboxesRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetSearchableMailboxesType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		public GetSearchableMailboxesRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Returns the reader cached under this name in XmlReaderCache, creating and registering one the first
		/// time the name is seen.
		/// </summary>
		public static Rebex.Exchange.GetSearchableMailboxesRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetSearchableMailboxesRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetSearchableMailboxesRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetSearchableMailboxesRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetSearchableMailboxesType request)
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
					if (localName == "SearchFilter")
					{
						// An empty element leaves the field unset, since there is no text node to
						// read.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.SearchFilter = value;
						}
					}
					else if (localName == "ExpandGroupMembership")
					{
						// The paired flag is set only when the value was actually present, so a
						// parsed false can be told apart from an absent element.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToBoolean accepts "true" or "false" in any letter case; "1",
							// "0" or an empty string throw FormatException.
							request.ExpandGroupMembership = Convert.ToBoolean(value);
							request.ExpandGroupMembershipSpecified = true;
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
