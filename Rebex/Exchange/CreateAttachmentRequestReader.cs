/*
 * Fills a CreateAttachmentType from the nodes of one XML element in a single do-while loop.
 * ParentItemId is handed to a cached ItemIdReader. The Attachments element is walked child by
 * child, and each FileAttachment or ItemAttachment is parsed by its own cached reader. Every other
 * element or attribute is passed to a BaseRequestReader. GetReader looks instances up in
 * XmlReaderCache by element name and creates and adds one only when Find returns null, so the
 * child-reader fields are reassigned before each use.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class CreateAttachmentRequestReader : XmlObjectReader<CreateAttachmentType> {
		/// <summary>
		/// Handles every node that no case in Read matches; it is fetched once in the constructor
		/// with a null element name.
		/// </summary>
		BaseRequestReader fallbackReader;
		ItemIdReader itemIdReader;
		FileAttachmentReader fileAttachmentReader;
		ItemAttachmentReader itemAttachmentReader;
		
		public CreateAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		/// <summary>
		/// Returns the cached reader for elementName, building and registering a new one only on
		/// the first miss.
		/// </summary>
		public static CreateAttachmentRequestReader GetReader(string elementName) {
			CreateAttachmentRequestReader instance = XmlReaderCache.Find<CreateAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateAttachmentRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, CreateAttachmentType request)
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
						case "ParentItemId":
							this.itemIdReader = ItemIdReader.GetReader("ParentItemId");
							request.ParentItemId = this.itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ParentItemId");
							break;
						case "Attachments":
						{
							// FileAttachment and ItemAttachment entries land in one list in
							// document order, and other child names are passed over. An
							// Attachments element with no recognised child still assigns an empty
							// array, not null.
							XmlReader subtree = reader.ReadSubtree();
							List<EwsAttachment> attachments = new List<EwsAttachment>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "FileAttachment":
											this.fileAttachmentReader = FileAttachmentReader.GetReader("FileAttachment");
											attachments.Add(this.fileAttachmentReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "FileAttachment");
											break;
										case "ItemAttachment":
											this.itemAttachmentReader = ItemAttachmentReader.GetReader("ItemAttachment");
											attachments.Add(this.itemAttachmentReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "ItemAttachment");
											break;
									}
								}
								
								Advance(subtree);
							}
							request.Attachments = attachments.ToArray();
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
