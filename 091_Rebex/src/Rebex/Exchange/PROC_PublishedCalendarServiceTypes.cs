namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Parses a sharing-folder reply: SharingFolderId goes into BW and the base parser takes the
	/// rest.
	/// </summary>
	class QDC : BE<FRY>
	{
		CS baseParser;
		KZ folderIdParser;
	
		
		public QDC(string elementName) : 
				base(elementName)
		{
			this.baseParser = CS.UE(null);
		}
	
		
		public static QDC UE(string elementName)
		{
			QDC parser = ZE.R<QDC>(elementName);
			if (parser == null) {
				parser = new QDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, FRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SharingFolderId":
							this.folderIdParser = KZ.UE("SharingFolderId");
							target.BW = this.folderIdParser.WE(reader.ReadSubtree());
							TE(reader, "SharingFolderId");
							break;
						default:
							this.baseParser.WE(reader, (HXW)target);
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	class KDC : BE<XRY>
	{
		CS baseParser;
	
		
		public KDC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static KDC UE(string elementName)
		{
			KDC parser = ZE.R<KDC>(elementName);
			if (parser == null) {
				parser = new KDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, XRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					this.baseParser.WE(reader, (HXW)target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Parses shared-folder data: the encrypted folder data collection fills FW, and rejected
	/// recipients fill XW.
	/// </summary>
	class UDC : BE<MRY>
	{
		CS baseParser;
		GDC folderDataParser;
		LDC recipientParser;
	
		
		public UDC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static UDC UE(string elementName)
		{
			UDC parser = ZE.R<UDC>(elementName);
			if (parser == null) {
				parser = new UDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, MRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "EncryptedSharedFolderDataCollection":
							XmlReader dataSubtree = reader.ReadSubtree();
							List<DQY> folderData = new List<DQY>();
							while (JE(dataSubtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (dataSubtree.LocalName) {
                                    default:
                                        break;
                                    case "EncryptedSharedFolderData":
                                        {
                                            folderDataParser = GDC.UE ("EncryptedSharedFolderData");
                                            folderData.Add(folderDataParser.WE(dataSubtree.ReadSubtree()));
                                            TE(reader, "EncryptedSharedFolderData");
                                        }
                                        break;
									}
								}
								AE(dataSubtree);
							}
							target.FW = folderData.ToArray();
							
							break;
						case "InvalidRecipients":
							// A separate subtree keeps this loop inside InvalidRecipients,
							// independent of the earlier data collection.
							XmlReader recipientSubtree = reader.ReadSubtree();
							List<CQY> recipients = new List<CQY>();
							while (JE(recipientSubtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (recipientSubtree.LocalName) {
                                    default:
                                        break;
                                    case "InvalidRecipient":
                                        {
                                            recipientParser = LDC.UE ("InvalidRecipient");
                                            recipients.Add(recipientParser.WE(recipientSubtree.ReadSubtree()));
                                            TE(reader, "InvalidRecipient");
                                        }
                                        break;
									}
								}
								AE(recipientSubtree);
							}
							target.XW = recipients.ToArray();
							
							break;
						default:
							
                            this.baseParser.WE(reader, (HXW)target);
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Hands the whole element, with no node-type check, to the XE parser and stores what it
	/// returns in C.
	/// </summary>
	class GDC : BE<DQY>
	{
		XE xmlParser;
	
		
		public GDC(string elementName) : 
				base(elementName)
		{
			this.xmlParser = XE.UE (null);
		}
	
		
		public static GDC UE(string elementName)
		{
			GDC parser = ZE.R<GDC>(elementName);
			if (parser == null) {
				parser = new GDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, DQY target)
		{
			if (OE(reader)) AE(reader);
			do {
                // Runs on every loop pass, so only the last result from the XE parser remains in
                // C.
                target.C = this.xmlParser.WE(reader);
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Reads one rejected recipient: its SMTP address, a response code converted by NVC, and an
	/// optional message text.
	/// </summary>
	class LDC : BE<CQY>
	{
	
		
		public LDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static LDC UE(string elementName)
		{
			LDC parser = ZE.R<LDC>(elementName);
			if (parser == null) {
				parser = new LDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, CQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SmtpAddress":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string smtpAddress = reader.Value;
							target.D = smtpAddress;
							break;
						case "ResponseCode":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string responseCode = reader.Value;
							target.C = NVC.D(responseCode);
							break;
						case "MessageText":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string messageText = reader.Value;
								target.O = messageText;
							}
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
