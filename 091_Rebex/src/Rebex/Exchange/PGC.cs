using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the sync id, the item shape, the sync state, the ignore list, the change limit and the
	/// scope.
	/// </summary>
	internal class PGC : BE<QIY>
	{
		private FQC baseSerializer;

		private LQC itemShapeSerializer;

		private XX syncFolderIdSerializer;

		private JS itemIdSerializer;

		public PGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static PGC UE(string elementName)
		{
			PGC serializer = ZE.R<PGC>(elementName);
			if (serializer == null)
			{
				serializer = new PGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, QIY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					// The default arm comes first but still only handles names that no other case
					// matches.
					switch (reader.LocalName)
					{
					default:
						this.baseSerializer.WE(reader, target);
						break;
					case "SyncFolderId":
						this.syncFolderIdSerializer = XX.UE("SyncFolderId");
						target.FT = this.syncFolderIdSerializer.WE(reader.ReadSubtree());
						TE(reader, "SyncFolderId");
						break;
					case "ItemShape":
						this.itemShapeSerializer = LQC.UE("ItemShape");
						target.EW = this.itemShapeSerializer.WE(reader.ReadSubtree());
						TE(reader, "ItemShape");
						break;
					case "SyncState":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.XT = reader.Value;
						}
						break;
					case "Ignore":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<MXW> list = new List<MXW>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && (text = xmlReader.LocalName) != null && text == "ItemId")
							{
								this.itemIdSerializer = JS.UE("ItemId");
								list.Add(this.itemIdSerializer.WE(xmlReader.ReadSubtree()));
								TE(reader, "ItemId");
							}
							AE(xmlReader);
						}
						target.MT = list.ToArray();
						break;
					}
					case "MaxChangesReturned":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToInt32 throws FormatException on text that is not a number
							// and OverflowException on values outside the int range, for example
							// "3000000000".
							target.DJ = Convert.ToInt32(value);
						}
						break;
					case "SyncScope":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text2 = reader.Value;
							target.CJ = SyncFolderItemsScopeTypeParser.Parse(text2);
							// WJ records that SyncScope was present, apart from its parsed value.
							target.WJ = true;
						}
						break;
					}
				}
				if (base.YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}
}
