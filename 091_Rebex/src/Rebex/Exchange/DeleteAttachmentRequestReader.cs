using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a DeleteAttachmentRequest with the ids of the attachments to remove.
	/// </summary>
	internal class DeleteAttachmentRequestReader : Reader<DeleteAttachmentRequest> {
		FaultMessageReader fallbackReader;
		AttachmentIdReader attachmentIdReader;
		
		public DeleteAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FaultMessageReader.GetInstance(null);
		}
		
		public static DeleteAttachmentRequestReader GetInstance(string elementName) {
			DeleteAttachmentRequestReader instance = ReaderCache.Get<DeleteAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteAttachmentRequestReader(elementName);
				ReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, DeleteAttachmentRequest request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							List<AttachmentId> attachmentIds = new List<AttachmentId>();
							while (ReadNextNode(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "AttachmentId":
											this.attachmentIdReader = AttachmentIdReader.GetInstance("AttachmentId");
											// Each AttachmentId child gets its own nested subtree
											// and is added in document order.
											attachmentIds.Add(this.attachmentIdReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "AttachmentId");
											break;
									}
								}
								
								Advance(subtree);
							}
							// With no AttachmentId children the request gets an empty array, not
							// null.
							request.AttachmentIds = attachmentIds.ToArray();
							break;
						}
						default:
							this.fallbackReader.Read(reader, request);
							break;
					}
				}
				
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (MoveNext(reader));
		}
	}
}
