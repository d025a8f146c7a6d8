/*
 * Parses sharing-folder and sharing-metadata replies from XML. GetSharingFolderResponseReader
 * reads SharingFolderId through FolderIdReader, and RefreshSharingFolderResponseReader names no
 * elements. GetSharingMetadataResponseReader builds two arrays, of EncryptedSharedFolderData and
 * of InvalidRecipient, from their collection elements. Any element these three do not name goes to
 * ResponseMessageReader, which each holds from its constructor. Child items are parsed by cached
 * readers through subtree readers, and each list becomes an array once its collection has been
 * walked.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	class GetSharingFolderResponseReader : XmlObjectReader<GetSharingFolderResponse>
	{
		/// <summary>
		/// Fetched once in the constructor. It receives every element other than SharingFolderId.
		/// </summary>
		ResponseMessageReader baseParser;
		/// <summary>
		/// Refetched from the cache each time SharingFolderId appears.
		/// </summary>
		FolderIdReader folderIdParser;
	
		
		public GetSharingFolderResponseReader(string elementName) : 
				base(elementName)
		{
			this.baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static GetSharingFolderResponseReader GetReader(string elementName)
		{
			GetSharingFolderResponseReader parser = XmlReaderCache.Find<GetSharingFolderResponseReader>(elementName);
			if (parser == null) {
				parser = new GetSharingFolderResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, GetSharingFolderResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SharingFolderId":
							this.folderIdParser = FolderIdReader.GetReader("SharingFolderId");
							// FolderIdReader sees only the SharingFolderId subtree. A repeated
							// SharingFolderId overwrites the earlier one.
							target.SharingFolderId = this.folderIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SharingFolderId");
							break;
						default:
							this.baseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class RefreshSharingFolderResponseReader : XmlObjectReader<RefreshSharingFolderResponse>
	{
		ResponseMessageReader baseParser;
	
		
		public RefreshSharingFolderResponseReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static RefreshSharingFolderResponseReader GetReader(string elementName)
		{
			RefreshSharingFolderResponseReader parser = XmlReaderCache.Find<RefreshSharingFolderResponseReader>(elementName);
			if (parser == null) {
				parser = new RefreshSharingFolderResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, RefreshSharingFolderResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Every element goes to ResponseMessageReader, so no field specific to this
					// reply is read here.
					this.baseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class GetSharingMetadataResponseReader : XmlObjectReader<GetSharingMetadataResponse>
	{
		ResponseMessageReader baseParser;
		EncryptedSharedFolderDataReader folderDataParser;
		InvalidRecipientReader recipientParser;
	
		
		public GetSharingMetadataResponseReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static GetSharingMetadataResponseReader GetReader(string elementName)
		{
			GetSharingMetadataResponseReader parser = XmlReaderCache.Find<GetSharingMetadataResponseReader>(elementName);
			if (parser == null) {
				parser = new GetSharingMetadataResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, GetSharingMetadataResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "EncryptedSharedFolderDataCollection":
							// Each collection gets its own subtree reader, list and array, so
							// children of one collection cannot end up in the other.
							XmlReader dataSubtree = reader.ReadSubtree();
							List<EncryptedSharedFolderData> folderData = new List<EncryptedSharedFolderData>();
							while (HasSubtreeNodes(dataSubtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (dataSubtree.LocalName) {
                                    default:
                                        break;
                                    case "EncryptedSharedFolderData":
                                        {
                                            folderDataParser = EncryptedSharedFolderDataReader.GetReader ("EncryptedSharedFolderData");
                                            // Each EncryptedSharedFolderData child is parsed from
                                            // its own subtree and appended in document order.
                                            folderData.Add(folderDataParser.Read(dataSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "EncryptedSharedFolderData");
                                        }
                                        break;
									}
								}
								Advance(dataSubtree);
							}
							// An empty collection gives a zero-length array. A missing one leaves
							// the property untouched.
							target.EncryptedSharedFolderDataCollection = folderData.ToArray();
							
							break;
						case "InvalidRecipients":
							XmlReader recipientSubtree = reader.ReadSubtree();
							List<InvalidRecipient> recipients = new List<InvalidRecipient>();
							while (HasSubtreeNodes(recipientSubtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (recipientSubtree.LocalName) {
                                    default:
                                        break;
                                    case "InvalidRecipient":
                                        {
                                            recipientParser = InvalidRecipientReader.GetReader ("InvalidRecipient");
                                            // Each InvalidRecipient is parsed by the cached
                                            // InvalidRecipientReader in its own subtree and
                                            // appended in order.
                                            recipients.Add(recipientParser.Read(recipientSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "InvalidRecipient");
                                        }
                                        break;
									}
								}
								Advance(recipientSubtree);
							}
							// Assigned after the loop, replacing any array set earlier.
							target.InvalidRecipients = recipients.ToArray();
							
							break;
						default:
							
                            // Elements named in neither case go to ResponseMessageReader.
                            this.baseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Hands the whole element, with no node-type check, to the XmlElementReader parser and stores what it
	/// returns in C.
	/// </summary>
	class EncryptedSharedFolderDataReader : XmlObjectReader<EncryptedSharedFolderData>
	{
		XmlElementReader xmlParser;
	
		
		public EncryptedSharedFolderDataReader(string elementName) : 
				base(elementName)
		{
			// The XmlElementReader comes from the cache under a null element name, once per
			// instance.
			this.xmlParser = XmlElementReader.GetReader (null);
		}
	
		
		public static EncryptedSharedFolderDataReader GetReader(string elementName)
		{
			EncryptedSharedFolderDataReader parser = XmlReaderCache.Find<EncryptedSharedFolderDataReader>(elementName);
			if (parser == null) {
				parser = new EncryptedSharedFolderDataReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, EncryptedSharedFolderData target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
                // Runs on every loop pass, so only the last result from the XmlElementReader parser remains in
                // C.
                target.C = this.xmlParser.Read(reader);
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Reads one rejected recipient: its SMTP address, a response code converted by InvalidRecipientResponseCodeTypeParser, and an
	/// optional message text.
	/// </summary>
	class InvalidRecipientReader : XmlObjectReader<InvalidRecipient>
	{
	
		
		public InvalidRecipientReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static InvalidRecipientReader GetReader(string elementName)
		{
			InvalidRecipientReader parser = XmlReaderCache.Find<InvalidRecipientReader>(elementName);
			if (parser == null) {
				parser = new InvalidRecipientReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, InvalidRecipient target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SmtpAddress":
							// Self-closing elements are skipped, so the property keeps its
							// previous value.
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string smtpAddress = reader.Value;
							// Stored as read, with no checking of the address text.
							target.SmtpAddress = smtpAddress;
							break;
						case "ResponseCode":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string responseCode = reader.Value;
							// ResponseCode receives the parsed value directly, with no Specified
							// flag beside it.
							target.ResponseCode = InvalidRecipientResponseCodeTypeParser.Parse(responseCode);
							break;
						case "MessageText":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string messageText = reader.Value;
								// An open and close tag with no text between stores an empty
								// string here.
								target.MessageText = messageText;
							}
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
