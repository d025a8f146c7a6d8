using System;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one item change: which item, picked by one of three id forms, and the ordered list of
	/// field updates.
	/// </summary>
	internal class YQC : BE<ZVY>
	{
		private JS itemIdReader;
		private RS recurringMasterItemIdReader;
		private QS occurrenceItemIdReader;
		private GQC setItemFieldReader;
		private TQC appendToItemFieldReader;
		private UQC deleteItemFieldReader;
		public YQC(string name) : base(name)
		{
		}
		public static YQC UE(string name)
		{
			YQC a = ZE.R<YQC>(name);
			if (a == null)
			{
				a = new YQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, ZVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// The three id kinds all write target.D; the last one present wins.
					if (name == "ItemId")
					{
						itemIdReader = JS.UE("ItemId");
						target.D = itemIdReader.WE(reader.ReadSubtree());
						TE(reader, "ItemId");
					}
					else if (name == "RecurringMasterItemId")
					{
						recurringMasterItemIdReader = RS.UE("RecurringMasterItemId");
						target.D = recurringMasterItemIdReader.WE(reader.ReadSubtree());
						TE(reader, "RecurringMasterItemId");
					}
					else if (name == "OccurrenceItemId")
					{
						occurrenceItemIdReader = QS.UE("OccurrenceItemId");
						target.D = occurrenceItemIdReader.WE(reader.ReadSubtree());
						TE(reader, "OccurrenceItemId");
					}
					else if (name == "Updates")
					{
						// Updates are read through their own subtree reader, so this inner loop
						// stops at the end of Updates.
						System.Xml.XmlReader updatesReader = reader.ReadSubtree();
						System.Collections.Generic.List<PVY> updates = new System.Collections.Generic.List<PVY>();
						while (JE(updatesReader))
						{
							// This tests updatesReader; a change here affects which updates are
							// collected.
							if (updatesReader.NodeType == System.Xml.XmlNodeType.Element)
							{
								string updateName = updatesReader.LocalName;
								if (updateName == "SetItemField")
								{
									setItemFieldReader = GQC.UE("SetItemField");
									updates.Add((PVY)setItemFieldReader.WE(updatesReader.ReadSubtree()));
									// TE is given updatesReader, the same reader the update came
									// from; keep this pairing if the advancing logic is changed.
									TE(updatesReader, "SetItemField");
								}
								else if (updateName == "AppendToItemField")
								{
									appendToItemFieldReader = TQC.UE("AppendToItemField");
									updates.Add((PVY)appendToItemFieldReader.WE(updatesReader.ReadSubtree()));
									TE(updatesReader, "AppendToItemField");
								}
								else if (updateName == "DeleteItemField")
								{
									deleteItemFieldReader = UQC.UE("DeleteItemField");
									updates.Add((PVY)deleteItemFieldReader.WE(updatesReader.ReadSubtree()));
									TE(updatesReader, "DeleteItemField");
								}
							}
							// Advances the subtree reader after each node so the JE loop moves
							// forward.
							AE(updatesReader);
						}
						// Updates keep their document order; an Updates element with no recognised
						// children gives an empty array, not null.
						target.C = updates.ToArray();
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
