using System;
using System.Collections.Generic; 
using System.Xml; 

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills a folder-list result: the folders of all five kinds plus the paging values, each
	/// paging value with its own presence flag.
	/// </summary>
	internal class RootFolderReader : XmlObjectReader<FindFolderParent>
	{
		private TasksFolderReader tasksFolderDeserializer = null;
		private CalendarFolderReader calendarFolderDeserializer = null;
		private ContactsFolderReader contactsFolderDeserializer = null;
		private FolderReader folderDeserializer = null;
		private SearchFolderReader searchFolderDeserializer = null;
		
		public RootFolderReader(string namespaceUri) : base(namespaceUri) {}
		
		/// <summary>
		/// Looks up an existing instance for this namespace first; only when the lookup returns
		/// null is a new one built and passed to XmlReaderCache.Add, so later calls with the same namespace get
		/// that instance.
		/// </summary>
		public static RootFolderReader GetReader(string namespaceUri) {
			RootFolderReader deserializer = XmlReaderCache.Find<RootFolderReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new RootFolderReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, FindFolderParent result) {
			 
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
							List<BaseFolder> folders = new List<BaseFolder>(); 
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
											 
											calendarFolderDeserializer = CalendarFolderReader.GetReader("CalendarFolder"); 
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
	internal class FolderInfoResponseMessageReader : XmlObjectReader<FolderInfoResponseMessage>
	{
		private ResponseMessageReader baseDeserializer;
		private FolderReader folderDeserializer = null;
		private SearchFolderReader searchFolderDeserializer = null;
		private TasksFolderReader tasksFolderDeserializer = null;
		private ContactsFolderReader contactsFolderDeserializer = null;
		private CalendarFolderReader calendarFolderDeserializer = null;
		
		public FolderInfoResponseMessageReader(string namespaceUri) : base(namespaceUri) {
			// The base deserializer is fetched with a null namespace, so it is shared regardless
			// of the namespace this instance was created for.
			baseDeserializer = ResponseMessageReader.GetReader(null);
		}
		
		public static FolderInfoResponseMessageReader GetReader(string namespaceUri) {
			FolderInfoResponseMessageReader deserializer = XmlReaderCache.Find<FolderInfoResponseMessageReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new FolderInfoResponseMessageReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, FolderInfoResponseMessage result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Folders": { 
							 
							XmlReader folderReader = reader.ReadSubtree(); 
							List<BaseFolder> folders = new List<BaseFolder>(); 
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
											 
											calendarFolderDeserializer = CalendarFolderReader.GetReader("CalendarFolder"); 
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
							 
							// The cast to ResponseMessage compiles only because FolderInfoResponseMessage derives from it, so the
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
	internal class ExportItemsResponseMessageReader : XmlObjectReader<ExportItemsResponseMessage>
	{
		private ResponseMessageReader baseDeserializer;
		private ItemIdReader itemIdDeserializer = null;
		
		public ExportItemsResponseMessageReader(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = ResponseMessageReader.GetReader(null);
		}
		
		public static ExportItemsResponseMessageReader GetReader(string namespaceUri) {
			ExportItemsResponseMessageReader deserializer = XmlReaderCache.Find<ExportItemsResponseMessageReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new ExportItemsResponseMessageReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, ExportItemsResponseMessage result) {
			 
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
	internal class UploadItemsResponseMessageReader : XmlObjectReader<UploadItemsResponseMessage>
	{
		private ResponseMessageReader baseDeserializer;
		private ItemIdReader itemIdDeserializer = null;
		
		public UploadItemsResponseMessageReader(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = ResponseMessageReader.GetReader(null);
		}
		
		public static UploadItemsResponseMessageReader GetReader(string namespaceUri) {
			UploadItemsResponseMessageReader deserializer = XmlReaderCache.Find<UploadItemsResponseMessageReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new UploadItemsResponseMessageReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, UploadItemsResponseMessage result) {
			 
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
		private UserOofSettingsReader oofSettingsDeserializer = null;
		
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
							 
							oofSettingsDeserializer = UserOofSettingsReader.GetReader("OofSettings"); 
							result.OofSettings = oofSettingsDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "OofSettings"); 
							break;
						 } 
						 case "AllowExternalOof": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.AllowExternalOof = ExternalAudienceTextParser.Parse(value); 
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
	/// OofStateTextParser.Parse and ExternalAudienceTextParser.Parse.
	/// </summary>
	internal class UserOofSettingsReader : XmlObjectReader<UserOofSettings>
	{
		private DurationReader durationDeserializer = null;
		private ReplyBodyReader replyDeserializer = null;
		
		public UserOofSettingsReader(string namespaceUri) : base(namespaceUri) {}
		
		public static UserOofSettingsReader GetReader(string namespaceUri) {
			UserOofSettingsReader deserializer = XmlReaderCache.Find<UserOofSettingsReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new UserOofSettingsReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, UserOofSettings result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "OofState": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.OofState = OofStateTextParser.Parse(value); 
							break;
						 } 
						 case "ExternalAudience": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.ExternalAudience = ExternalAudienceTextParser.Parse(value); 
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
	internal class AttendeeConflictDataReader : XmlObjectReader
	{	
		public AttendeeConflictDataReader(string namespaceUri) : base(namespaceUri) {}
		
		public static AttendeeConflictDataReader GetReader(string namespaceUri) {
			AttendeeConflictDataReader deserializer = XmlReaderCache.Find<AttendeeConflictDataReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new AttendeeConflictDataReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public void Read(XmlReader reader, AttendeeConflictData result) {
			 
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
	internal class GroupAttendeeConflictDataReader : XmlObjectReader<GroupAttendeeConflictData>
	{
		private AttendeeConflictDataReader baseDeserializer;
		
		public GroupAttendeeConflictDataReader(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = AttendeeConflictDataReader.GetReader(null);
		}
		
		public static GroupAttendeeConflictDataReader GetReader(string namespaceUri) {
			GroupAttendeeConflictDataReader deserializer = XmlReaderCache.Find<GroupAttendeeConflictDataReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new GroupAttendeeConflictDataReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, GroupAttendeeConflictData result) {
			 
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
	internal class IndividualAttendeeConflictDataReader : XmlObjectReader<IndividualAttendeeConflictData>
	{
		private AttendeeConflictDataReader baseDeserializer;
		
		public IndividualAttendeeConflictDataReader(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = AttendeeConflictDataReader.GetReader(null);
		}
		
		public static IndividualAttendeeConflictDataReader GetReader(string namespaceUri) {
			IndividualAttendeeConflictDataReader deserializer = XmlReaderCache.Find<IndividualAttendeeConflictDataReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new IndividualAttendeeConflictDataReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, IndividualAttendeeConflictData result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "BusyType": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.BusyType = LegacyFreeBusyTypeTextParser.Parse(value); 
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
	internal class TooBigGroupAttendeeConflictDataReader : XmlObjectReader<TooBigGroupAttendeeConflictData>
	{
		private AttendeeConflictDataReader baseDeserializer;
		
		public TooBigGroupAttendeeConflictDataReader(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = AttendeeConflictDataReader.GetReader(null);
		}
		
		public static TooBigGroupAttendeeConflictDataReader GetReader(string namespaceUri) {
			TooBigGroupAttendeeConflictDataReader deserializer = XmlReaderCache.Find<TooBigGroupAttendeeConflictDataReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new TooBigGroupAttendeeConflictDataReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, TooBigGroupAttendeeConflictData result) {
			 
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
	internal class UnknownAttendeeConflictDataReader : XmlObjectReader<UnknownAttendeeConflictData>
	{
		private AttendeeConflictDataReader baseDeserializer;
		
		public UnknownAttendeeConflictDataReader(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = AttendeeConflictDataReader.GetReader(null);
		}
		
		public static UnknownAttendeeConflictDataReader GetReader(string namespaceUri) {
			UnknownAttendeeConflictDataReader deserializer = XmlReaderCache.Find<UnknownAttendeeConflictDataReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new UnknownAttendeeConflictDataReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, UnknownAttendeeConflictData result) {
			 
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
	internal class SuggestionReader : XmlObjectReader<Suggestion>
	{
		private GroupAttendeeConflictDataReader groupConflictDeserializer = null;
		private TooBigGroupAttendeeConflictDataReader tooBigGroupConflictDeserializer = null;
		private UnknownAttendeeConflictDataReader unknownConflictDeserializer = null;
		private IndividualAttendeeConflictDataReader individualConflictDeserializer = null;
		
		public SuggestionReader(string namespaceUri) : base(namespaceUri) {}
		
		public static SuggestionReader GetReader(string namespaceUri) {
			SuggestionReader deserializer = XmlReaderCache.Find<SuggestionReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new SuggestionReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, Suggestion result) {
			 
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
							result.SuggestionQuality = SuggestionQualityTextParser.Parse(value); 
							break;
						 } 
						 case "AttendeeConflictDataArray": { 
							 
							XmlReader conflictReader = reader.ReadSubtree(); 
							List<AttendeeConflictData> conflicts = new List<AttendeeConflictData>(); 
							while (HasSubtreeNodes(conflictReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (conflictReader.LocalName) { 
										 // Each conflict kind is read by its own deserializer, and
										 // all of them are stored through the common AttendeeConflictData type in
										 // document order.
										 case "GroupAttendeeConflictData": { 
											 
											groupConflictDeserializer = GroupAttendeeConflictDataReader.GetReader("GroupAttendeeConflictData"); 
											conflicts.Add(groupConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "GroupAttendeeConflictData"); 
											break;
										 } 
										 case "TooBigGroupAttendeeConflictData": { 
											 
											tooBigGroupConflictDeserializer = TooBigGroupAttendeeConflictDataReader.GetReader("TooBigGroupAttendeeConflictData"); 
											conflicts.Add(tooBigGroupConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "TooBigGroupAttendeeConflictData"); 
											break;
										 } 
										 case "UnknownAttendeeConflictData": { 
											 
											unknownConflictDeserializer = UnknownAttendeeConflictDataReader.GetReader("UnknownAttendeeConflictData"); 
											conflicts.Add(unknownConflictDeserializer.Read(conflictReader.ReadSubtree())); 
											SkipToEndElement(reader, "UnknownAttendeeConflictData"); 
											break;
										 } 
										 case "IndividualAttendeeConflictData": { 
											 
											individualConflictDeserializer = IndividualAttendeeConflictDataReader.GetReader("IndividualAttendeeConflictData"); 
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
	internal class SuggestionDayResultReader : XmlObjectReader<SuggestionDayResult>
	{
		private SuggestionReader suggestionDeserializer = null;
		
		public SuggestionDayResultReader(string namespaceUri) : base(namespaceUri) {}
		
		public static SuggestionDayResultReader GetReader(string namespaceUri) {
			SuggestionDayResultReader deserializer = XmlReaderCache.Find<SuggestionDayResultReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new SuggestionDayResultReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, SuggestionDayResult result) {
			 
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
							result.DayQuality = SuggestionQualityTextParser.Parse(value); 
							break;
						 } 
						 case "SuggestionArray": { 
							 
							XmlReader suggestionReader = reader.ReadSubtree(); 
							List<Suggestion> suggestions = new List<Suggestion>(); 
							while (HasSubtreeNodes(suggestionReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (suggestionReader.LocalName) { 
										 case "Suggestion": { 
											 
											suggestionDeserializer = SuggestionReader.GetReader("Suggestion"); 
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
	internal class SuggestionsResponseReader : XmlObjectReader<SuggestionsResponse>
	{
		private ResponseMessageReader responseMessageDeserializer;
		private SuggestionDayResultReader suggestionDayResultDeserializer = null;
		
		public SuggestionsResponseReader(string namespaceUri) : base(namespaceUri) {}
		
		public static SuggestionsResponseReader GetReader(string namespaceUri) {
			SuggestionsResponseReader deserializer = XmlReaderCache.Find<SuggestionsResponseReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new SuggestionsResponseReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, SuggestionsResponse result) {
			 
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
							List<SuggestionDayResult> dayResults = new List<SuggestionDayResult>(); 
							while (HasSubtreeNodes(dayResultReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (dayResultReader.LocalName) { 
										 case "SuggestionDayResult": { 
											 
											suggestionDayResultDeserializer = SuggestionDayResultReader.GetReader("SuggestionDayResult"); 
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
	internal class WorkingPeriodReader : XmlObjectReader<WorkingPeriod>
	{
		
		public WorkingPeriodReader(string namespaceUri) : base(namespaceUri) {}
		
		public static WorkingPeriodReader GetReader(string namespaceUri) {
			WorkingPeriodReader deserializer = XmlReaderCache.Find<WorkingPeriodReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new WorkingPeriodReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, WorkingPeriod result) {
			 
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
	internal class WorkingHoursReader : XmlObjectReader<WorkingHours>
	{
		private SerializableTimeZoneReader timeZoneDeserializer = null;
		private WorkingPeriodReader workingPeriodDeserializer = null;
		
		public WorkingHoursReader(string namespaceUri) : base(namespaceUri) {}
		
		public static WorkingHoursReader GetReader(string namespaceUri) {
			WorkingHoursReader deserializer = XmlReaderCache.Find<WorkingHoursReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new WorkingHoursReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, WorkingHours result) {
			 
			if (IsAtStart(reader)) Advance(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "TimeZone": { 
							 
							timeZoneDeserializer = SerializableTimeZoneReader.GetReader("TimeZone"); 
							result.TimeZone = timeZoneDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "TimeZone"); 
							break;
						 } 
						 case "WorkingPeriodArray": { 
							 
							XmlReader periodReader = reader.ReadSubtree(); 
							List<WorkingPeriod> periods = new List<WorkingPeriod>(); 
							while (HasSubtreeNodes(periodReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (periodReader.LocalName) { 
										 case "WorkingPeriod": { 
											 
											workingPeriodDeserializer = WorkingPeriodReader.GetReader("WorkingPeriod"); 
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
	internal class SerializableTimeZoneReader : XmlObjectReader<SerializableTimeZone>
	{
		private SerializableTimeZoneTimeReader transitionDeserializer = null;
		
		public SerializableTimeZoneReader(string namespaceUri) : base(namespaceUri) {}
		
		public static SerializableTimeZoneReader GetReader(string namespaceUri) {
			SerializableTimeZoneReader deserializer = XmlReaderCache.Find<SerializableTimeZoneReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new SerializableTimeZoneReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, SerializableTimeZone result) {
			 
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
							transitionDeserializer = SerializableTimeZoneTimeReader.GetReader("StandardTime"); 
							result.StandardTime = transitionDeserializer.Read(reader.ReadSubtree()); 
							SkipToEndElement(reader, "StandardTime"); 
							break;
						 } 
						 case "DaylightTime": { 
							 
							transitionDeserializer = SerializableTimeZoneTimeReader.GetReader("DaylightTime"); 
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
	internal class SerializableTimeZoneTimeReader : XmlObjectReader<SerializableTimeZoneTime>
	{
		
		public SerializableTimeZoneTimeReader(string namespaceUri) : base(namespaceUri) {}
		
		public static SerializableTimeZoneTimeReader GetReader(string namespaceUri) {
			SerializableTimeZoneTimeReader deserializer = XmlReaderCache.Find<SerializableTimeZoneTimeReader>(namespaceUri);
			if (deserializer == null) {
				deserializer = new SerializableTimeZoneTimeReader(namespaceUri);
				XmlReaderCache.Add(deserializer);
			}
			return deserializer;
		}
		public override void Read(XmlReader reader, SerializableTimeZoneTime result) {
			 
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
