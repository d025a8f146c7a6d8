using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item-update element into a PBY. Child elements it does not name are passed to the
	/// shared FQC reader.
	/// </summary>
	internal class ANC : BE<PBY>
	{
		// Fields
		private FQC baseReader;
		private JS itemIdReader;
		private TQC appendFieldReader;
		private UQC deleteFieldReader;
		private GQC setFieldReader;
		private RP itemAttachmentReader;
		private TP fileAttachmentReader;

		public ANC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		/// <summary>
		/// Reuses the instance ZE.R returns for this element name, and only builds and registers a
		/// new one when none is returned.
		/// </summary>
		public new static ANC UE(String elementName)
		{
			ANC instance = ZE.R<ANC>(elementName);
			if (instance == null)
			{
				instance = new ANC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, PBY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ItemId":
						{
							itemIdReader = JS.UE("ItemId");
							// ReadSubtree gives a reader scoped to this element, so the nested
							// reader cannot consume siblings that follow it.
							target.ZJ = itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						}

						case "Updates":
						{
							XmlReader updatesReader = reader.ReadSubtree();
							// Entries are kept in document order. An empty Updates element yields
							// an empty array, not null.
							List<PVY> updates = new List<PVY>();
							while (JE(updatesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Child elements other than the three field-update kinds add
									// nothing to the list.
									switch(updatesReader.LocalName)
									{
										case "AppendToItemField":
										{
											appendFieldReader = TQC.UE("AppendToItemField");
											updates.Add((PVY)appendFieldReader.WE(updatesReader.ReadSubtree()));
											TE(reader, "AppendToItemField");
											break;
										}

										case "DeleteItemField":
										{
											deleteFieldReader = UQC.UE("DeleteItemField");
											updates.Add((PVY)deleteFieldReader.WE(updatesReader.ReadSubtree()));
											TE(reader, "DeleteItemField");
											break;
										}

										case "SetItemField":
										{
											setFieldReader = GQC.UE("SetItemField");
											updates.Add((PVY)setFieldReader.WE(updatesReader.ReadSubtree()));
											TE(reader, "SetItemField");
											break;
										}
									}
								}
								AE(updatesReader);
							}
							target.GQ = updates.ToArray();
							break;
						}

						case "Attachments":
						{
							XmlReader attachmentsReader = reader.ReadSubtree();
							// Item and file attachments share one array in document order,
							// whatever their mix.
							List<HWY> attachments = new List<HWY>();
							while (JE(attachmentsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(attachmentsReader.LocalName)
									{
										case "ItemAttachment":
										{
											itemAttachmentReader = RP.UE("ItemAttachment");
											attachments.Add((HWY)itemAttachmentReader.WE(attachmentsReader.ReadSubtree()));
											TE(reader, "ItemAttachment");
											break;
										}

										case "FileAttachment":
										{
											fileAttachmentReader = TP.UE("FileAttachment");
											attachments.Add((HWY)fileAttachmentReader.WE(attachmentsReader.ReadSubtree()));
											TE(reader, "FileAttachment");
											break;
										}
									}
								}
								AE(attachmentsReader);
							}
							target.JR = attachments.ToArray();
							break;
						}

						case "MakeItemImmutable":
						{
							// An empty MakeItemImmutable leaves LQ and NQ unset, so it reads the
							// same as the element being absent.
							if (reader.IsEmptyElement)
								break;
							reader.Read();
							// Convert.ToBoolean accepts only "True" or "False", ignoring case. "1"
							// or "0" throws a FormatException here.
							target.LQ = Convert.ToBoolean(reader.Value);
							// NQ records that LQ came from the message, so a false value can be
							// told apart from an unset one.
							target.NQ = true;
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
	} // (class) ANC
} // (ns) Rebex.Exchange
