using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a DeleteAttachmentRequest with the ids of the attachments to remove.
	/// </summary>
	internal class DeleteAttachmentRequestReader : BE<OBY> {
		FQC fallbackReader;
		US attachmentIdReader;
		
		public DeleteAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static DeleteAttachmentRequestReader UE(string elementName) {
			DeleteAttachmentRequestReader instance = ZE.R<DeleteAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteAttachmentRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, OBY request)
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
						case "AttachmentIds":
						{
							// Ids are read from a subtree limited to AttachmentIds, so the scan
							// ends at its closing tag.
							XmlReader subtree = reader.ReadSubtree();
							List<YMW> attachmentIds = new List<YMW>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "AttachmentId":
											this.attachmentIdReader = US.UE("AttachmentId");
											// Each AttachmentId child gets its own nested subtree
											// and is added in document order.
											attachmentIds.Add(this.attachmentIdReader.WE(subtree.ReadSubtree()));
											TE(reader, "AttachmentId");
											break;
									}
								}
								
								AE(subtree);
							}
							// With no AttachmentId children the request gets an empty array, not
							// null.
							request.AR = attachmentIds.ToArray();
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
