/*
 * Fills a DeleteAttachmentType. The AttachmentIds element is walked through a subtree reader, and
 * each AttachmentId child is parsed by a cached RequestAttachmentIdReader. All other elements and
 * attributes go to a BaseRequestReader fetched once per instance. The outer loop is a do-while, so
 * the node reached after the optional initial Advance is dispatched before HasMoreNodes is
 * consulted.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class DeleteAttachmentRequestReader : XmlObjectReader<DeleteAttachmentType> {
		BaseRequestReader fallbackReader;
		/// <summary>
		/// Reassigned from the cache before each AttachmentId is read; it keeps no state between
		/// reads.
		/// </summary>
		RequestAttachmentIdReader attachmentIdReader;
		
		public DeleteAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static DeleteAttachmentRequestReader GetReader(string elementName) {
			DeleteAttachmentRequestReader instance = XmlReaderCache.Find<DeleteAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteAttachmentRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, DeleteAttachmentType request)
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
							// The list keeps document order, and children not named AttachmentId
							// are passed over. An AttachmentIds element without any such child
							// yields an empty array.
							XmlReader subtree = reader.ReadSubtree();
							List<RequestAttachmentId> attachmentIds = new List<RequestAttachmentId>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "AttachmentId":
											this.attachmentIdReader = RequestAttachmentIdReader.GetReader("AttachmentId");
											attachmentIds.Add(this.attachmentIdReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "AttachmentId");
											break;
									}
								}
								
								Advance(subtree);
							}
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
			} while (HasMoreNodes(reader));
		}
	}
}
