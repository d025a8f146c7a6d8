using System;
using System.Collections.Generic; 
using System.Xml; 

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills a folder-list result: the folders of all five kinds plus the paging values, each
	/// paging value with its own presence flag.
	/// </summary>
	internal class VOC : XmlObjectReader<TLY>
	{
		private TasksFolderReader tasksFolderDeserializer = null;
		private KCC calendarFolderDeserializer = null;
		private ContactsFolderReader contactsFolderDeserializer = null;
		private FolderReader folderDeserializer = null;
		private SearchFolderReader searchFolderDeserializer = null;
		
		public VOC(string namespaceUri) : base(namespaceUri) {}
		
		/// <summary>
		/// Looks up an existing instance for this namespace first; only when the lookup returns
		/// null is a new one built and passed to XmlReaderCache.Add, so later calls with the same namespace get
		/// that instance.
		/// </summary>
		public static VOC GetReader(string namespaceUri) {
			VOC deserializer = XmlReaderCache.Find<VOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new VOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, TLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Folders": { 
							 
							// ReadSubtree limits the inner loop to the Folders element, so the
							// loop cannot run past its end tag into sibling paging elements.
							XmlReader folderReader = reader.ReadSubtree(); 
							// The list starts empty, so a Folders element with no children still
							// yields an empty array rather than null.
							List<XQY> folders = new List<XQY>(); 
							while (HasSubtreeNodes(folderReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 // Child names not matched below are passed over without
									 // adding an entry, and folders keep the order in which they
									 // appear in the document.
									 switch (folderReader.LocalName) { 
										 case "TasksFolder": { 
											 
											// The same field is overwritten by the lookup on every
											// matching child; the stored instance is only the most
											// recent one.
											tasksFolderDeserializer = TasksFolderReader.GetReader("TasksFolder"); 
											folders.Add(tasksFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "TasksFolder"); 
											break;
										 } 
										 case "CalendarFolder": { 
											 
											calendarFolderDeserializer = KCC.GetReader("CalendarFolder"); 
											folders.Add(calendarFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "CalendarFolder"); 
											break;
										 } 
										 case "ContactsFolder": { 
											 
											contactsFolderDeserializer = ContactsFolderReader.GetReader("ContactsFolder"); 
											folders.Add(contactsFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "ContactsFolder"); 
											break;
										 } 
										 case "Folder": { 
											 
											folderDeserializer = FolderReader.GetReader("Folder"); 
											folders.Add(folderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "Folder"); 
											break;
										 } 
										 case "SearchFolder": { 
											 
											searchFolderDeserializer = SearchFolderReader.GetReader("SearchFolder"); 
											folders.Add(searchFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "SearchFolder"); 
											break;
										 } 
									} 
								} 
								Advance(folderReader); 
							} 
							result.Folders = folders.ToArray(); 
							break;
						 } 
						 case "IndexedPagingOffset": { 
							 
							// ReadContentAsInt throws when the text is not an integer or is
							// outside the Int32 range, so a malformed paging value stops the whole
							// response.
							result.IndexedPagingOffset = reader.ReadContentAsInt(); 
							// Each paging value is paired with a flag set to true, so callers can
							// tell a value that was sent as zero from one that was never sent;
							// keep the pair together when adding fields.
							result.IndexedPagingOffsetSpecified = true; 
							break;
						 } 
						 case "NumeratorOffset": { 
							 
							result.NumeratorOffset = reader.ReadContentAsInt(); 
							result.NumeratorOffsetSpecified = true; 
							break;
						 } 
						 case "AbsoluteDenominator": { 
							 
							result.AbsoluteDenominator = reader.ReadContentAsInt(); 
							result.AbsoluteDenominatorSpecified = true; 
							break;
						 } 
						 case "IncludesLastItemInRange": { 
							 
							// Only the XML Schema boolean forms "true", "false", "1" and "0" are
							// accepted here; other text throws.
							result.IncludesLastItemInRange = reader.ReadContentAsBoolean(); 
							result.IncludesLastItemInRangeSpecified = true; 
							break;
						 } 
						 case "TotalItemsInView": { 
							 
							result.TotalItemsInView = reader.ReadContentAsInt(); 
							result.TotalItemsInViewSpecified = true; 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads a folder list holding the five folder kinds; every other element is handed to the
	/// shared base deserializer so the common response fields are filled on the same result.
	/// </summary>
	internal class ZOC : XmlObjectReader<JLY>
	{
		private ResponseMessageReader baseDeserializer;
		private FolderReader folderDeserializer = null;
		private SearchFolderReader searchFolderDeserializer = null;
		private TasksFolderReader tasksFolderDeserializer = null;
		private ContactsFolderReader contactsFolderDeserializer = null;
		private KCC calendarFolderDeserializer = null;
		
		public ZOC(string namespaceUri) : base(namespaceUri) {
			// The base deserializer is fetched with a null namespace, so it is shared regardless
			// of the namespace this instance was created for.
			baseDeserializer = ResponseMessageReader.GetReader(null);
		}
		
		public static ZOC GetReader(string namespaceUri) {
			ZOC deserializer = XmlReaderCache.Find<ZOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new ZOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, JLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Folders": { 
							 
							XmlReader folderReader = reader.ReadSubtree(); 
							List<XQY> folders = new List<XQY>(); 
							while (HasSubtreeNodes(folderReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (folderReader.LocalName) { 
										 case "Folder": { 
											 
											folderDeserializer = FolderReader.GetReader("Folder"); 
											folders.Add(folderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "Folder"); 
											break;
										 } 
										 case "SearchFolder": { 
											 
											searchFolderDeserializer = SearchFolderReader.GetReader("SearchFolder"); 
											folders.Add(searchFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "SearchFolder"); 
											break;
										 } 
										 case "TasksFolder": { 
											 
											tasksFolderDeserializer = TasksFolderReader.GetReader("TasksFolder"); 
											folders.Add(tasksFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "TasksFolder"); 
											break;
										 } 
										 case "ContactsFolder": { 
											 
											contactsFolderDeserializer = ContactsFolderReader.GetReader("ContactsFolder"); 
											folders.Add(contactsFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "ContactsFolder"); 
											break;
										 } 
										 case "CalendarFolder": { 
											 
											calendarFolderDeserializer = KCC.GetReader("CalendarFolder"); 
											folders.Add(calendarFolderDeserializer.Read(folderReader.ReadSubtree())); 
											SkipToEndElement(reader, "CalendarFolder"); 
											break;
										 } 
									} 
								} 
								Advance(folderReader); 
							} 
							// Replaces any previous folder array; a second Folders element in one
							// reply keeps only the last one.
							result.Folders = folders.ToArray(); 
							break;
						 } 
						 default: { 
							 
							// The cast to ResponseMessage compiles only because JLY derives from it, so the
							// base deserializer writes into this same object.
							baseDeserializer.Read(reader, result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads an attachment: the item id, the raw bytes from Base64, and everything else through the
	/// base deserializer.
	/// </summary>
	internal class HOC : XmlObjectReader<RLY>
	{
		private ResponseMessageReader baseDeserializer;
		private ItemIdReader itemIdDeserializer = null;
		
		public HOC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = ResponseMessageReader.GetReader(null);
		}
		
		public static HOC GetReader(string namespaceUri) {
			HOC deserializer = XmlReaderCache.Find<HOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new HOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, RLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ItemId": { 
							 
							itemIdDeserializer = ItemIdReader.GetReader("ItemId"); 
							result.ItemId = itemIdDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "ItemId"); 
							break;
						 } 
						 case "Data": { 
							 
							// An empty Data element has no text node, so calling Read here would
							// land on the next sibling or end tag; the check leaves the attachment
							// bytes unset instead.
							if (reader.IsEmptyElement) break; 
							// After Read the reader sits on the text node, so Value holds the
							// element's text and not its name.
							reader.Read(); 
							string value = reader.Value; 
							// Base64 text grows by 4 characters for every 3 bytes, so a
							// 12-character value gives 9 bytes; text that is not valid Base64
							// makes FromBase64String throw a FormatException, which ends the whole
							// parse rather than leaving this field empty.
							result.Data = System.Convert.FromBase64String(value); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.Read(reader, result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Same as the attachment reader above but without a Data element; any bytes sent are left to
	/// the base deserializer.
	/// </summary>
	internal class POC : XmlObjectReader<QLY>
	{
		private ResponseMessageReader baseDeserializer;
		private ItemIdReader itemIdDeserializer = null;
		
		public POC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = ResponseMessageReader.GetReader(null);
		}
		
		public static POC GetReader(string namespaceUri) {
			POC deserializer = XmlReaderCache.Find<POC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new POC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, QLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ItemId": { 
							 
							itemIdDeserializer = ItemIdReader.GetReader("ItemId"); 
							result.ItemId = itemIdDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "ItemId"); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.Read(reader, result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads an out-of-office reply: the response message, the settings block and the
	/// external-allow value.
	/// </summary>
	internal class GetUserOofSettingsResponseReader : XmlObjectReader<GetUserOofSettingsResponse>
	{
		private ResponseMessageReader responseMessageDeserializer;
		private BOC oofSettingsDeserializer = null;
		
		public GetUserOofSettingsResponseReader(string namespaceUri) : base(namespaceUri) {}
		
		public static GetUserOofSettingsResponseReader GetReader(string namespaceUri) {
			GetUserOofSettingsResponseReader deserializer = XmlReaderCache.Find<GetUserOofSettingsResponseReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new GetUserOofSettingsResponseReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, GetUserOofSettingsResponse result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ResponseMessage": { 
							 
							responseMessageDeserializer = ResponseMessageReader.GetReader("ResponseMessage"); 
							result.ResponseMessage = responseMessageDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "ResponseMessage"); 
							break;
						 } 
						 case "OofSettings": { 
							 
							oofSettingsDeserializer = BOC.GetReader("OofSettings"); 
							result.C = oofSettingsDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "OofSettings"); 
							break;
						 } 
						 case "AllowExternalOof": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.AllowExternalOof = UZC.Parse(value); 
							// Flag A marks that AllowExternalOof was present; an empty element
							// leaves both the value and the flag untouched.
							result.AllowExternalOofSpecified = true; 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads the out-of-office settings block; the state and audience texts are mapped through
	/// KZC.D and UZC.D.
	/// </summary>
	internal class BOC : XmlObjectReader<ULY>
	{
		private DurationReader durationDeserializer = null;
		private ReplyBodyReader replyDeserializer = null;
		
		public BOC(string namespaceUri) : base(namespaceUri) {}
		
		public static BOC GetReader(string namespaceUri) {
			BOC deserializer = XmlReaderCache.Find<BOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new BOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, ULY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "OofState": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.OofState = KZC.Parse(value); 
							break;
						 } 
						 case "ExternalAudience": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.ExternalAudience = UZC.Parse(value); 
							break;
						 } 
						 case "Duration": { 
							 
							durationDeserializer = DurationReader.GetReader("Duration"); 
							result.Duration = durationDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "Duration"); 
							break;
						 } 
						 case "InternalReply": { 
							 
							// One reply deserializer field serves both InternalReply and
							// ExternalReply; the element name passed in decides which instance is
							// returned, and the result goes to A or T respectively.
							replyDeserializer = ReplyBodyReader.GetReader("InternalReply"); 
							result.InternalReply = replyDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "InternalReply"); 
							break;
						 } 
						 case "ExternalReply": { 
							 
							replyDeserializer = ReplyBodyReader.GetReader("ExternalReply"); 
							result.ExternalReply = replyDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "ExternalReply"); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Has no element cases, so it walks past every element it is given without storing anything;
	/// the conflict readers use it as their fallback.
	/// </summary>
	internal class FOC : XmlObjectReader
	{	
		public FOC(string namespaceUri) : base(namespaceUri) {}
		
		public static FOC GetReader(string namespaceUri) {
			FOC deserializer = XmlReaderCache.Find<FOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new FOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public void Read(XmlReader reader, GLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do { 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads group conflict counts; any element not named here falls through to the no-op base and
	/// is ignored.
	/// </summary>
	internal class XOC : XmlObjectReader<LLY>
	{
		private FOC baseDeserializer;
		
		public XOC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.GetReader(null);
		}
		
		public static XOC GetReader(string namespaceUri) {
			XOC deserializer = XmlReaderCache.Find<XOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new XOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, LLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "NumberOfMembers": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							// Convert.ToInt32 throws a FormatException for non-numeric text and an
							// OverflowException beyond the Int32 range.
							result.NumberOfMembers = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "NumberOfMembersAvailable": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.NumberOfMembersAvailable = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "NumberOfMembersWithConflict": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.NumberOfMembersWithConflict = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "NumberOfMembersWithNoData": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.NumberOfMembersWithNoData = System.Convert.ToInt32(value); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.Read(reader,result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads an individual attendee conflict, of which only the busy type is stored.
	/// </summary>
	internal class MOC : XmlObjectReader<NLY>
	{
		private FOC baseDeserializer;
		
		public MOC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.GetReader(null);
		}
		
		public static MOC GetReader(string namespaceUri) {
			MOC deserializer = XmlReaderCache.Find<MOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new MOC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, NLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "BusyType": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.BusyType = DSC.Parse(value); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.Read(reader,result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Has only a default arm, so a too-big group conflict carries no data beyond its type.
	/// </summary>
	internal class DAC : XmlObjectReader<ELY>
	{
		private FOC baseDeserializer;
		
		public DAC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.GetReader(null);
		}
		
		public static DAC GetReader(string namespaceUri) {
			DAC deserializer = XmlReaderCache.Find<DAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new DAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, ELY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) { 
						 default: { 
							 
							baseDeserializer.Read(reader,result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Likewise an unknown attendee conflict stores nothing but its type.
	/// </summary>
	internal class CAC : XmlObjectReader<SLY>
	{
		private FOC baseDeserializer;
		
		public CAC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.GetReader(null);
		}
		
		public static CAC GetReader(string namespaceUri) {
			CAC deserializer = XmlReaderCache.Find<CAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new CAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, SLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) { 
						 default: { 
							 
							baseDeserializer.Read(reader,result); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads one meeting suggestion: its time, whether it is work time, its quality and the
	/// attendee conflicts.
	/// </summary>
	internal class WAC : XmlObjectReader<VLY>
	{
		private XOC groupConflictDeserializer = null;
		private DAC tooBigGroupConflictDeserializer = null;
		private CAC unknownConflictDeserializer = null;
		private MOC individualConflictDeserializer = null;
		
		public WAC(string namespaceUri) : base(namespaceUri) {}
		
		public static WAC GetReader(string namespaceUri) {
			WAC deserializer = XmlReaderCache.Find<WAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new WAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, VLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "MeetingTime": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							// Convert.ToDateTime parses with the current culture, so the result
							// can vary with the machine's regional settings.
							result.MeetingTime = System.Convert.ToDateTime(value); 
							break;
						 } 
						 case "IsWorkTime": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							// Convert.ToBoolean accepts only "true" or "false" in any letter case;
							// "1" or "0" throws a FormatException.
							result.IsWorkTime = System.Convert.ToBoolean(value); 
							break;
						 } 
						 case "SuggestionQuality": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.SuggestionQuality = GZC.Parse(value); 
							break;
						 } 
						 case "AttendeeConflictDataArray": { 
							 
							XmlReader conflictReader = reader.ReadSubtree(); 
							List<GLY> conflicts = new List<GLY>(); 
							while (HasSubtreeNodes(conflictReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (conflictReader.LocalName) { 
										 // Each conflict kind is read by its own deserializer, and
										 // all of them are stored through the common GLY type in
										 // document order.
										 case "GroupAttendeeConflictData": { 
											 
											groupConflictDeserializer = XOC.GetReader("GroupAttendeeConflictData"); 
											conflicts.Add(groupConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "GroupAttendeeConflictData"); 
											break;
										 } 
										 case "TooBigGroupAttendeeConflictData": { 
											 
											tooBigGroupConflictDeserializer = DAC.GetReader("TooBigGroupAttendeeConflictData"); 
											conflicts.Add(tooBigGroupConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "TooBigGroupAttendeeConflictData"); 
											break;
										 } 
										 case "UnknownAttendeeConflictData": { 
											 
											unknownConflictDeserializer = CAC.GetReader("UnknownAttendeeConflictData"); 
											conflicts.Add(unknownConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "UnknownAttendeeConflictData"); 
											break;
										 } 
										 case "IndividualAttendeeConflictData": { 
											 
											individualConflictDeserializer = MOC.GetReader("IndividualAttendeeConflictData"); 
											conflicts.Add(individualConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "IndividualAttendeeConflictData"); 
											break;
										 } 
									} 
								} 
								Advance(conflictReader); 
							} 
							result.AttendeeConflictDataArray = conflicts.ToArray(); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads one day of suggestions: date, day quality and the list of suggestions.
	/// </summary>
	internal class YAC : XmlObjectReader<ZLY>
	{
		private WAC suggestionDeserializer = null;
		
		public YAC(string namespaceUri) : base(namespaceUri) {}
		
		public static YAC GetReader(string namespaceUri) {
			YAC deserializer = XmlReaderCache.Find<YAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new YAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, ZLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Date": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.Date = System.Convert.ToDateTime(value); 
							break;
						 } 
						 case "DayQuality": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.DayQuality = GZC.Parse(value); 
							break;
						 } 
						 case "SuggestionArray": { 
							 
							XmlReader suggestionReader = reader.ReadSubtree(); 
							List<VLY> suggestions = new List<VLY>(); 
							while (HasSubtreeNodes(suggestionReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (suggestionReader.LocalName) { 
										 case "Suggestion": { 
											 
											suggestionDeserializer = WAC.GetReader("Suggestion"); 
											suggestions.Add(suggestionDeserializer.Read(suggestionReader.ReadSubtree())); 
											SkipToEndElement(reader, "Suggestion"); 
											break;
										 } 
									} 
								} 
								Advance(suggestionReader); 
							} 
							result.SuggestionArray = suggestions.ToArray(); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads the suggestions reply: the response message and one entry per suggested day.
	/// </summary>
	internal class OAC : XmlObjectReader<HLY>
	{
		private ResponseMessageReader responseMessageDeserializer;
		private YAC suggestionDayResultDeserializer = null;
		
		public OAC(string namespaceUri) : base(namespaceUri) {}
		
		public static OAC GetReader(string namespaceUri) {
			OAC deserializer = XmlReaderCache.Find<OAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new OAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, HLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ResponseMessage": { 
							 
							responseMessageDeserializer = ResponseMessageReader.GetReader("ResponseMessage"); 
							result.ResponseMessage = responseMessageDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "ResponseMessage"); 
							break;
						 } 
						 case "SuggestionDayResultArray": { 
							 
							XmlReader dayResultReader = reader.ReadSubtree(); 
							List<ZLY> dayResults = new List<ZLY>(); 
							while (HasSubtreeNodes(dayResultReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (dayResultReader.LocalName) { 
										 case "SuggestionDayResult": { 
											 
											suggestionDayResultDeserializer = YAC.GetReader("SuggestionDayResult"); 
											dayResults.Add(suggestionDayResultDeserializer.Read(dayResultReader.ReadSubtree())); 
											SkipToEndElement(reader, "SuggestionDayResult"); 
											break;
										 } 
									} 
								} 
								Advance(dayResultReader); 
							} 
							result.SuggestionDayResultArray = dayResults.ToArray(); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads one working period; the day of week stays as raw text.
	/// </summary>
	internal class AAC : XmlObjectReader<PLY>
	{
		
		public AAC(string namespaceUri) : base(namespaceUri) {}
		
		public static AAC GetReader(string namespaceUri) {
			AAC deserializer = XmlReaderCache.Find<AAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new AAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, PLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "DayOfWeek": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.DayOfWeek = value; 
							break;
						 } 
						 case "StartTimeInMinutes": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							// Times are counted in minutes, so a start of 480 means 8 hours after
							// the start of the day and an end of 1020 means 17 hours.
							result.StartTimeInMinutes = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "EndTimeInMinutes": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.EndTimeInMinutes = System.Convert.ToInt32(value); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads working hours: the time zone and the list of working periods.
	/// </summary>
	internal class TAC : XmlObjectReader<ILY>
	{
		private JAC timeZoneDeserializer = null;
		private AAC workingPeriodDeserializer = null;
		
		public TAC(string namespaceUri) : base(namespaceUri) {}
		
		public static TAC GetReader(string namespaceUri) {
			TAC deserializer = XmlReaderCache.Find<TAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new TAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, ILY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "TimeZone": { 
							 
							timeZoneDeserializer = JAC.GetReader("TimeZone"); 
							result.TimeZone = timeZoneDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "TimeZone"); 
							break;
						 } 
						 case "WorkingPeriodArray": { 
							 
							XmlReader periodReader = reader.ReadSubtree(); 
							List<PLY> periods = new List<PLY>(); 
							while (HasSubtreeNodes(periodReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (periodReader.LocalName) { 
										 case "WorkingPeriod": { 
											 
											workingPeriodDeserializer = AAC.GetReader("WorkingPeriod"); 
											periods.Add(workingPeriodDeserializer.Read(periodReader.ReadSubtree())); 
											SkipToEndElement(reader, "WorkingPeriod"); 
											break;
										 } 
									} 
								} 
								Advance(periodReader); 
							} 
							result.WorkingPeriodArray = periods.ToArray(); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads a time zone: its bias and the standard and daylight transitions.
	/// </summary>
	internal class JAC : XmlObjectReader<BLY>
	{
		private RAC transitionDeserializer = null;
		
		public JAC(string namespaceUri) : base(namespaceUri) {}
		
		public static JAC GetReader(string namespaceUri) {
			JAC deserializer = XmlReaderCache.Find<JAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new JAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, BLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Bias": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.Bias = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "StandardTime": { 
							 
							// One transition field serves both StandardTime and DaylightTime; the
							// results go to C and O respectively.
							transitionDeserializer = RAC.GetReader("StandardTime"); 
							result.StandardTime = transitionDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "StandardTime"); 
							break;
						 } 
						 case "DaylightTime": { 
							 
							transitionDeserializer = RAC.GetReader("DaylightTime"); 
							result.DaylightTime = transitionDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "DaylightTime"); 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads one time zone transition; Time, DayOfWeek and Year are kept as raw text, while
	/// DayOrder and Month are parsed.
	/// </summary>
	internal class RAC : XmlObjectReader<FLY>
	{
		
		public RAC(string namespaceUri) : base(namespaceUri) {}
		
		public static RAC GetReader(string namespaceUri) {
			RAC deserializer = XmlReaderCache.Find<RAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new RAC(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, FLY result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Bias": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.Bias = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "Time": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.Time = value; 
							break;
						 } 
						 case "DayOrder": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							// Convert.ToInt16 accepts only -32768 to 32767 and throws an
							// OverflowException outside that range.
							result.DayOrder = System.Convert.ToInt16(value); 
							break;
						 } 
						 case "Month": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.Month = System.Convert.ToInt16(value); 
							break;
						 } 
						 case "DayOfWeek": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.DayOfWeek = value; 
							break;
						 } 
						 case "Year": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.Year = value; 
							break;
						 } 
					} 
				} 
				if (NeedsAdvance) Advance(reader); 
			} while(HasMoreNodes(reader));
		}
	}
}
