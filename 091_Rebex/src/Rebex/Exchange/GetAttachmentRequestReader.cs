using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetAttachmentRequest with the response shape and the attachment ids.
	/// </summary>
	internal class GetAttachmentRequestReader : Reader<GetAttachmentRequest> {
		FaultMessageReader fallbackReader;
		AttachmentShapeReader attachmentShapeReader;
		AttachmentIdReader attachmentIdReader;
		
		public GetAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FaultMessageReader.GetInstance(null);
		}
		
		public static GetAttachmentRequestReader GetInstance(string elementName) {
			GetAttachmentRequestReader instance = ReaderCache.Get<GetAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetAttachmentRequestReader(elementName);
				ReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetAttachmentRequest request)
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
						case "AttachmentShape":
							this.attachmentShapeReader = AttachmentShapeReader.GetInstance("AttachmentShape");
							// The shape subtree is parsed by its reader, then the outer reader
							// moves past AttachmentShape so the next sibling is seen.
							request.AttachmentShape = this.attachmentShapeReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "AttachmentShape");
							break;
						case "AttachmentIds":
						{
							// Ids are gathered from a subtree reader bounded by AttachmentIds, in
							// document order.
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
											// Each AttachmentId is parsed from its own nested
											// subtree by the shared id reader.
											attachmentIds.Add(this.attachmentIdReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "AttachmentId");
											break;
									}
								}
								
								Advance(subtree);
							}
							// Empty AttachmentIds gives an empty array.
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
