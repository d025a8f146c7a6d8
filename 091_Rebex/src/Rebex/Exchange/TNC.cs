using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item-change element into an IBY. Unrecognised elements go to the shared FQC reader.
	/// </summary>
	internal class TNC : BE<IBY>
	{
		// Fields
		private FQC baseReader;
		private XX targetFolderReader;
		private YQC itemChangeReader;

		public TNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static TNC UE(String elementName)
		{
			TNC instance = ZE.R<TNC>(elementName);
			if (instance == null)
			{
				instance = new TNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, IBY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "SavedItemFolderId":
						{
							targetFolderReader = XX.UE("SavedItemFolderId");
							target.DQ = targetFolderReader.WE(reader.ReadSubtree());
							TE(reader, "SavedItemFolderId");
							break;
						}

						case "ItemChanges":
						{
							XmlReader changesReader = reader.ReadSubtree();
							// Only ItemChange children are collected, in document order. With
							// none, EQ becomes an empty array.
							List<ZVY> changes = new List<ZVY>();
							while (JE(changesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(changesReader.LocalName)
									{
										case "ItemChange":
										{
											itemChangeReader = YQC.UE("ItemChange");
											changes.Add(itemChangeReader.WE(changesReader.ReadSubtree()));
											TE(reader, "ItemChange");
											break;
										}
									}
								}
								AE(changesReader);
							}
							target.EQ = changes.ToArray();
							break;
						}

						case "ConflictResolution":
						{
							target.SQ = ConflictResolutionTypeParser.Parse(reader.ReadContentAsString());
							break;
						}

						case "MessageDisposition":
						{
							target.VQ = MessageDispositionTypeParser.Parse(reader.ReadContentAsString());
							// ZQ marks VQ as read from the message. ConflictResolution has no such
							// flag, so SQ alone holds its value.
							target.ZQ = true;
							break;
						}

						case "SendMeetingInvitationsOrCancellations":
						{
							target.HQ = CalendarItemUpdateOperationTypeParser.Parse(reader.ReadContentAsString());
							target.PQ = true;
							break;
						}

						case "SuppressReadReceipts":
						{
							// ReadContentAsBoolean uses xs:boolean rules, so "1" and "0" are
							// accepted as well as "true" and "false".
							target.MW = reader.ReadContentAsBoolean();
							target.UQ = true;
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
	} // (class) TNC
} // (ns) Rebex.Exchange
