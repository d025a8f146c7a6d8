/*
 * Fills a GetAttachmentType from the nodes of one XML element. AttachmentShape is parsed by a
 * reader obtained from UserConfigurationPropertiesMode.GetReader. AttachmentIds is walked child by
 * child, with each AttachmentId parsed by a cached RequestAttachmentIdReader. Unmatched elements
 * or attributes fall through to a BaseRequestReader, and instances are shared per element name
 * through XmlReaderCache.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetAttachmentRequestReader : XmlObjectReader<GetAttachmentType> {
		BaseRequestReader fallbackReader;
		/// <summary>
		/// Typed as UserConfigurationPropertiesMode and filled from its static GetReader; the
		/// result of its Read is assigned to AttachmentShape.
		/// </summary>
		UserConfigurationPropertiesMode attachmentShapeReader;
		RequestAttachmentIdReader attachmentIdReader;
		
		public GetAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetAttachmentRequestReader GetReader(string elementName) {
			GetAttachmentRequestReader instance = XmlReaderCache.Find<GetAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetAttachmentRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetAttachmentType request)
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
							this.attachmentShapeReader = UserConfigurationPropertiesMode.GetReader("AttachmentShape");
							request.AttachmentShape = this.attachmentShapeReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "AttachmentShape");
							break;
						case "AttachmentIds":
						{
							// Collects AttachmentId entries in document order, advancing the
							// subtree reader after each node. Other child names are ignored, and
							// when nothing matches the result is still an empty array.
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
