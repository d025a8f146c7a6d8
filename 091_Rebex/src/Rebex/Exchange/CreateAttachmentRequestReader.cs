using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a CreateAttachmentRequest with the parent item and the attachments to add.
	/// </summary>
	internal class CreateAttachmentRequestReader : BE<ABY> {
		FQC fallbackReader;
		JS itemIdReader;
		TP fileAttachmentReader;
		RP itemAttachmentReader;
		
		public CreateAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static CreateAttachmentRequestReader UE(string elementName) {
			CreateAttachmentRequestReader instance = ZE.R<CreateAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateAttachmentRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, ABY request)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ParentItemId":
							// The ItemId reader is cached under "ParentItemId", so it is a
							// separate instance from the one keyed "ItemId".
							this.itemIdReader = JS.UE("ParentItemId");
							request.TR = this.itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ParentItemId");
							break;
						case "Attachments":
						{
							XmlReader subtree = reader.ReadSubtree();
							// File and item attachments share one list as AttachmentType and keep
							// their document order.
							List<HWY> attachments = new List<HWY>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "FileAttachment":
											this.fileAttachmentReader = TP.UE("FileAttachment");
											// Each attachment kind has its own reader. The result
											// is cast to the common base type.
											attachments.Add((HWY)this.fileAttachmentReader.WE(subtree.ReadSubtree()));
											TE(reader, "FileAttachment");
											break;
										case "ItemAttachment":
											this.itemAttachmentReader = RP.UE("ItemAttachment");
											attachments.Add((HWY)this.itemAttachmentReader.WE(subtree.ReadSubtree()));
											TE(reader, "ItemAttachment");
											break;
									}
								}
								
								AE(subtree);
							}
							// An empty Attachments element yields an empty array.
							request.JR = attachments.ToArray();
							break;
						}
						default:
							this.fallbackReader.WE(reader, request);
							break;
					}
				}
				
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
