using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetAttachmentRequest with the response shape and the attachment ids.
	/// </summary>
	internal class GetAttachmentRequestReader : BE<YBY> {
		FQC fallbackReader;
		UserConfigurationPropertiesMode attachmentShapeReader;
		US attachmentIdReader;
		
		public GetAttachmentRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetAttachmentRequestReader UE(string elementName) {
			GetAttachmentRequestReader instance = ZE.R<GetAttachmentRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetAttachmentRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, YBY request)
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
						case "AttachmentShape":
							this.attachmentShapeReader = UserConfigurationPropertiesMode.UE("AttachmentShape");
							// The shape subtree is parsed by its reader, then the outer reader
							// moves past AttachmentShape so the next sibling is seen.
							request.OR = this.attachmentShapeReader.WE(reader.ReadSubtree());
							TE(reader, "AttachmentShape");
							break;
						case "AttachmentIds":
						{
							// Ids are gathered from a subtree reader bounded by AttachmentIds, in
							// document order.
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
											// Each AttachmentId is parsed from its own nested
											// subtree by the shared id reader.
											attachmentIds.Add(this.attachmentIdReader.WE(subtree.ReadSubtree()));
											TE(reader, "AttachmentId");
											break;
									}
								}
								
								AE(subtree);
							}
							// Empty AttachmentIds gives an empty array.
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
