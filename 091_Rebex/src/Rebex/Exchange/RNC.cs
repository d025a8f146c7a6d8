using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item lookup into a BBY-like FBY: the shape plus a mixed list of item identifiers.
	/// </summary>
	internal class RNC : BE<FBY>
	{
		// Fields
		private FQC baseReader;
		private LQC itemShapeReader;
		private QS occurrenceItemIdReader;
		private RS recurringMasterItemIdReader;
		private LS recurringMasterRangesReader;
		private JS itemIdReader;

		public RNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static RNC UE(String elementName)
		{
			RNC instance = ZE.R<RNC>(elementName);
			if (instance == null)
			{
				instance = new RNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, FBY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ItemShape":
						{
							itemShapeReader = LQC.UE("ItemShape");
							target.EW = itemShapeReader.WE(reader.ReadSubtree());
							TE(reader, "ItemShape");
							break;
						}

						case "ItemIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// All four id kinds are cast to XXW and kept in one array in document
							// order. A consumer has to check each entry's runtime type.
							List<XXW> ids = new List<XXW>();
							while (JE(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Unknown id elements inside ItemIds are skipped without
									// adding an entry.
									switch(idsReader.LocalName)
									{
										case "OccurrenceItemId":
										{
											occurrenceItemIdReader = QS.UE("OccurrenceItemId");
											ids.Add((XXW)occurrenceItemIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "OccurrenceItemId");
											break;
										}

										case "RecurringMasterItemId":
										{
											recurringMasterItemIdReader = RS.UE("RecurringMasterItemId");
											ids.Add((XXW)recurringMasterItemIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "RecurringMasterItemId");
											break;
										}

										case "RecurringMasterItemIdRanges":
										{
											recurringMasterRangesReader = LS.UE("RecurringMasterItemIdRanges");
											ids.Add((XXW)recurringMasterRangesReader.WE(idsReader.ReadSubtree()));
											TE(reader, "RecurringMasterItemIdRanges");
											break;
										}

										case "ItemId":
										{
											itemIdReader = JS.UE("ItemId");
											ids.Add((XXW)itemIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "ItemId");
											break;
										}
									}
								}
								AE(idsReader);
							}
							// An empty ItemIds yields an empty array. If the element is absent, YW
							// keeps its earlier value.
							target.YW = ids.ToArray();
							break;
						}

						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				if (YE)
					AE(reader);
			} while (RE(reader));
		}
	} // (class) RNC
} // (ns) Rebex.Exchange
