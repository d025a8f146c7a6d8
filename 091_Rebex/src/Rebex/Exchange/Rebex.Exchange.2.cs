using System;
using System.Collections.Generic; 
using System.Xml; 

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills a folder-list result: the folders of all five kinds plus the paging values, each
	/// paging value with its own presence flag.
	/// </summary>
	internal class VOC : BE<TLY>
	{
		private HCC tasksFolderDeserializer = null;
		private KCC calendarFolderDeserializer = null;
		private SCC contactsFolderDeserializer = null;
		private ZCC folderDeserializer = null;
		private PCC searchFolderDeserializer = null;
		
		public VOC(string namespaceUri) : base(namespaceUri) {}
		
		/// <summary>
		/// Looks up an existing instance for this namespace first; only when the lookup returns
		/// null is a new one built and passed to ZE.Q, so later calls with the same namespace get
		/// that instance.
		/// </summary>
		public static VOC UE(string namespaceUri) {
			VOC deserializer = ZE.R<VOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new VOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, TLY result) {
			 
			if (OE(reader)) AE(reader); 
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
							while (JE(folderReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 // Child names not matched below are passed over without
									 // adding an entry, and folders keep the order in which they
									 // appear in the document.
									 switch (folderReader.LocalName) { 
										 case "TasksFolder": { 
											 
											// The same field is overwritten by the lookup on every
											// matching child; the stored instance is only the most
											// recent one.
											tasksFolderDeserializer = HCC.UE("TasksFolder"); 
											folders.Add((XQY)tasksFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "TasksFolder"); 
											break;
										 } 
										 case "CalendarFolder": { 
											 
											calendarFolderDeserializer = KCC.UE("CalendarFolder"); 
											folders.Add((XQY)calendarFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "CalendarFolder"); 
											break;
										 } 
										 case "ContactsFolder": { 
											 
											contactsFolderDeserializer = SCC.UE("ContactsFolder"); 
											folders.Add((XQY)contactsFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "ContactsFolder"); 
											break;
										 } 
										 case "Folder": { 
											 
											folderDeserializer = ZCC.UE("Folder"); 
											folders.Add((XQY)folderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "Folder"); 
											break;
										 } 
										 case "SearchFolder": { 
											 
											searchFolderDeserializer = PCC.UE("SearchFolder"); 
											folders.Add((XQY)searchFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "SearchFolder"); 
											break;
										 } 
									} 
								} 
								AE(folderReader); 
							} 
							result.D = folders.ToArray(); 
							break;
						 } 
						 case "IndexedPagingOffset": { 
							 
							// ReadContentAsInt throws when the text is not an integer or is
							// outside the Int32 range, so a malformed paging value stops the whole
							// response.
							result.C = reader.ReadContentAsInt(); 
							// Each paging value is paired with a flag set to true, so callers can
							// tell a value that was sent as zero from one that was never sent;
							// keep the pair together when adding fields.
							result.O = true; 
							break;
						 } 
						 case "NumeratorOffset": { 
							 
							result.A = reader.ReadContentAsInt(); 
							result.T = true; 
							break;
						 } 
						 case "AbsoluteDenominator": { 
							 
							result.J = reader.ReadContentAsInt(); 
							result.R = true; 
							break;
						 } 
						 case "IncludesLastItemInRange": { 
							 
							// Only the XML Schema boolean forms "true", "false", "1" and "0" are
							// accepted here; other text throws.
							result.Q = reader.ReadContentAsBoolean(); 
							result.U = true; 
							break;
						 } 
						 case "TotalItemsInView": { 
							 
							result.L = reader.ReadContentAsInt(); 
							result.N = true; 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads a folder list holding the five folder kinds; every other element is handed to the
	/// shared base deserializer so the common response fields are filled on the same result.
	/// </summary>
	internal class ZOC : BE<JLY>
	{
		private CS baseDeserializer;
		private ZCC folderDeserializer = null;
		private PCC searchFolderDeserializer = null;
		private HCC tasksFolderDeserializer = null;
		private SCC contactsFolderDeserializer = null;
		private KCC calendarFolderDeserializer = null;
		
		public ZOC(string namespaceUri) : base(namespaceUri) {
			// The base deserializer is fetched with a null namespace, so it is shared regardless
			// of the namespace this instance was created for.
			baseDeserializer = CS.UE(null);
		}
		
		public static ZOC UE(string namespaceUri) {
			ZOC deserializer = ZE.R<ZOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new ZOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, JLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Folders": { 
							 
							XmlReader folderReader = reader.ReadSubtree(); 
							List<XQY> folders = new List<XQY>(); 
							while (JE(folderReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (folderReader.LocalName) { 
										 case "Folder": { 
											 
											folderDeserializer = ZCC.UE("Folder"); 
											folders.Add((XQY)folderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "Folder"); 
											break;
										 } 
										 case "SearchFolder": { 
											 
											searchFolderDeserializer = PCC.UE("SearchFolder"); 
											folders.Add((XQY)searchFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "SearchFolder"); 
											break;
										 } 
										 case "TasksFolder": { 
											 
											tasksFolderDeserializer = HCC.UE("TasksFolder"); 
											folders.Add((XQY)tasksFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "TasksFolder"); 
											break;
										 } 
										 case "ContactsFolder": { 
											 
											contactsFolderDeserializer = SCC.UE("ContactsFolder"); 
											folders.Add((XQY)contactsFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "ContactsFolder"); 
											break;
										 } 
										 case "CalendarFolder": { 
											 
											calendarFolderDeserializer = KCC.UE("CalendarFolder"); 
											folders.Add((XQY)calendarFolderDeserializer.WE(folderReader.ReadSubtree())); 
											TE(reader, "CalendarFolder"); 
											break;
										 } 
									} 
								} 
								AE(folderReader); 
							} 
							// Replaces any previous folder array; a second Folders element in one
							// reply keeps only the last one.
							result.YA = folders.ToArray(); 
							break;
						 } 
						 default: { 
							 
							// The cast to HXW compiles only because JLY derives from it, so the
							// base deserializer writes into this same object.
							baseDeserializer.WE(reader,(HXW) result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads an attachment: the item id, the raw bytes from Base64, and everything else through the
	/// base deserializer.
	/// </summary>
	internal class HOC : BE<RLY>
	{
		private CS baseDeserializer;
		private JS itemIdDeserializer = null;
		
		public HOC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = CS.UE(null);
		}
		
		public static HOC UE(string namespaceUri) {
			HOC deserializer = ZE.R<HOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new HOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, RLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ItemId": { 
							 
							itemIdDeserializer = JS.UE("ItemId"); 
							result.OA = itemIdDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "ItemId"); 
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
							result.AA = System.Convert.FromBase64String(value); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.WE(reader,(HXW) result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Same as the attachment reader above but without a Data element; any bytes sent are left to
	/// the base deserializer.
	/// </summary>
	internal class POC : BE<QLY>
	{
		private CS baseDeserializer;
		private JS itemIdDeserializer = null;
		
		public POC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = CS.UE(null);
		}
		
		public static POC UE(string namespaceUri) {
			POC deserializer = ZE.R<POC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new POC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, QLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ItemId": { 
							 
							itemIdDeserializer = JS.UE("ItemId"); 
							result.OA = itemIdDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "ItemId"); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.WE(reader,(HXW) result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads an out-of-office reply: the response message, the settings block and the
	/// external-allow value.
	/// </summary>
	internal class IOC : BE<KLY>
	{
		private CS responseMessageDeserializer;
		private BOC oofSettingsDeserializer = null;
		
		public IOC(string namespaceUri) : base(namespaceUri) {}
		
		public static IOC UE(string namespaceUri) {
			IOC deserializer = ZE.R<IOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new IOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, KLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ResponseMessage": { 
							 
							responseMessageDeserializer = CS.UE("ResponseMessage"); 
							result.D = responseMessageDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "ResponseMessage"); 
							break;
						 } 
						 case "OofSettings": { 
							 
							oofSettingsDeserializer = BOC.UE("OofSettings"); 
							result.C = oofSettingsDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "OofSettings"); 
							break;
						 } 
						 case "AllowExternalOof": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.O = UZC.D(value); 
							// Flag A marks that AllowExternalOof was present; an empty element
							// leaves both the value and the flag untouched.
							result.A = true; 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads the out-of-office settings block; the state and audience texts are mapped through
	/// KZC.D and UZC.D.
	/// </summary>
	internal class BOC : BE<ULY>
	{
		private SYC durationDeserializer = null;
		private EYC replyDeserializer = null;
		
		public BOC(string namespaceUri) : base(namespaceUri) {}
		
		public static BOC UE(string namespaceUri) {
			BOC deserializer = ZE.R<BOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new BOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, ULY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "OofState": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.D = KZC.D(value); 
							break;
						 } 
						 case "ExternalAudience": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.C = UZC.D(value); 
							break;
						 } 
						 case "Duration": { 
							 
							durationDeserializer = SYC.UE("Duration"); 
							result.O = durationDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "Duration"); 
							break;
						 } 
						 case "InternalReply": { 
							 
							// One reply deserializer field serves both InternalReply and
							// ExternalReply; the element name passed in decides which instance is
							// returned, and the result goes to A or T respectively.
							replyDeserializer = EYC.UE("InternalReply"); 
							result.A = replyDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "InternalReply"); 
							break;
						 } 
						 case "ExternalReply": { 
							 
							replyDeserializer = EYC.UE("ExternalReply"); 
							result.T = replyDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "ExternalReply"); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Has no element cases, so it walks past every element it is given without storing anything;
	/// the conflict readers use it as their fallback.
	/// </summary>
	internal class FOC : HE
	{	
		public FOC(string namespaceUri) : base(namespaceUri) {}
		
		public static FOC UE(string namespaceUri) {
			FOC deserializer = ZE.R<FOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new FOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public void WE(XmlReader reader, GLY result) {
			 
			if (OE(reader)) AE(reader); 
			do { 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads group conflict counts; any element not named here falls through to the no-op base and
	/// is ignored.
	/// </summary>
	internal class XOC : BE<LLY>
	{
		private FOC baseDeserializer;
		
		public XOC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.UE(null);
		}
		
		public static XOC UE(string namespaceUri) {
			XOC deserializer = ZE.R<XOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new XOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, LLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "NumberOfMembers": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							// Convert.ToInt32 throws a FormatException for non-numeric text and an
							// OverflowException beyond the Int32 range.
							result.D = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "NumberOfMembersAvailable": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.C = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "NumberOfMembersWithConflict": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.O = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "NumberOfMembersWithNoData": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.A = System.Convert.ToInt32(value); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.WE(reader,result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads an individual attendee conflict, of which only the busy type is stored.
	/// </summary>
	internal class MOC : BE<NLY>
	{
		private FOC baseDeserializer;
		
		public MOC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.UE(null);
		}
		
		public static MOC UE(string namespaceUri) {
			MOC deserializer = ZE.R<MOC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new MOC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, NLY result) {
			 
			if (OE(reader)) AE(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "BusyType": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.T = DSC.D(value); 
							break;
						 } 
						 default: { 
							 
							baseDeserializer.WE(reader,result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Has only a default arm, so a too-big group conflict carries no data beyond its type.
	/// </summary>
	internal class DAC : BE<ELY>
	{
		private FOC baseDeserializer;
		
		public DAC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.UE(null);
		}
		
		public static DAC UE(string namespaceUri) {
			DAC deserializer = ZE.R<DAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new DAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, ELY result) {
			 
			if (OE(reader)) AE(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) { 
						 default: { 
							 
							baseDeserializer.WE(reader,result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Likewise an unknown attendee conflict stores nothing but its type.
	/// </summary>
	internal class CAC : BE<SLY>
	{
		private FOC baseDeserializer;
		
		public CAC(string namespaceUri) : base(namespaceUri) {
			baseDeserializer = FOC.UE(null);
		}
		
		public static CAC UE(string namespaceUri) {
			CAC deserializer = ZE.R<CAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new CAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, SLY result) {
			 
			if (OE(reader)) AE(reader); 
			do { 
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) { 
						 default: { 
							 
							baseDeserializer.WE(reader,result); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads one meeting suggestion: its time, whether it is work time, its quality and the
	/// attendee conflicts.
	/// </summary>
	internal class WAC : BE<VLY>
	{
		private XOC groupConflictDeserializer = null;
		private DAC tooBigGroupConflictDeserializer = null;
		private CAC unknownConflictDeserializer = null;
		private MOC individualConflictDeserializer = null;
		
		public WAC(string namespaceUri) : base(namespaceUri) {}
		
		public static WAC UE(string namespaceUri) {
			WAC deserializer = ZE.R<WAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new WAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, VLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "MeetingTime": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							// Convert.ToDateTime parses with the current culture, so the result
							// can vary with the machine's regional settings.
							result.D = System.Convert.ToDateTime(value); 
							break;
						 } 
						 case "IsWorkTime": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							// Convert.ToBoolean accepts only "true" or "false" in any letter case;
							// "1" or "0" throws a FormatException.
							result.C = System.Convert.ToBoolean(value); 
							break;
						 } 
						 case "SuggestionQuality": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.O = GZC.D(value); 
							break;
						 } 
						 case "AttendeeConflictDataArray": { 
							 
							XmlReader conflictReader = reader.ReadSubtree(); 
							List<GLY> conflicts = new List<GLY>(); 
							while (JE(conflictReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (conflictReader.LocalName) { 
										 // Each conflict kind is read by its own deserializer, and
										 // all of them are stored through the common GLY type in
										 // document order.
										 case "GroupAttendeeConflictData": { 
											 
											groupConflictDeserializer = XOC.UE("GroupAttendeeConflictData"); 
											conflicts.Add((GLY)groupConflictDeserializer.WE(conflictReader.ReadSubtree())); 
											TE(reader, "GroupAttendeeConflictData"); 
											break;
										 } 
										 case "TooBigGroupAttendeeConflictData": { 
											 
											tooBigGroupConflictDeserializer = DAC.UE("TooBigGroupAttendeeConflictData"); 
											conflicts.Add((GLY)tooBigGroupConflictDeserializer.WE(conflictReader.ReadSubtree())); 
											TE(reader, "TooBigGroupAttendeeConflictData"); 
											break;
										 } 
										 case "UnknownAttendeeConflictData": { 
											 
											unknownConflictDeserializer = CAC.UE("UnknownAttendeeConflictData"); 
											conflicts.Add((GLY)unknownConflictDeserializer.WE(conflictReader.ReadSubtree())); 
											TE(reader, "UnknownAttendeeConflictData"); 
											break;
										 } 
										 case "IndividualAttendeeConflictData": { 
											 
											individualConflictDeserializer = MOC.UE("IndividualAttendeeConflictData"); 
											conflicts.Add((GLY)individualConflictDeserializer.WE(conflictReader.ReadSubtree())); 
											TE(reader, "IndividualAttendeeConflictData"); 
											break;
										 } 
									} 
								} 
								AE(conflictReader); 
							} 
							result.A = conflicts.ToArray(); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads one day of suggestions: date, day quality and the list of suggestions.
	/// </summary>
	internal class YAC : BE<ZLY>
	{
		private WAC suggestionDeserializer = null;
		
		public YAC(string namespaceUri) : base(namespaceUri) {}
		
		public static YAC UE(string namespaceUri) {
			YAC deserializer = ZE.R<YAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new YAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, ZLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Date": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.D = System.Convert.ToDateTime(value); 
							break;
						 } 
						 case "DayQuality": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.C = GZC.D(value); 
							break;
						 } 
						 case "SuggestionArray": { 
							 
							XmlReader suggestionReader = reader.ReadSubtree(); 
							List<VLY> suggestions = new List<VLY>(); 
							while (JE(suggestionReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (suggestionReader.LocalName) { 
										 case "Suggestion": { 
											 
											suggestionDeserializer = WAC.UE("Suggestion"); 
											suggestions.Add(suggestionDeserializer.WE(suggestionReader.ReadSubtree())); 
											TE(reader, "Suggestion"); 
											break;
										 } 
									} 
								} 
								AE(suggestionReader); 
							} 
							result.O = suggestions.ToArray(); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads the suggestions reply: the response message and one entry per suggested day.
	/// </summary>
	internal class OAC : BE<HLY>
	{
		private CS responseMessageDeserializer;
		private YAC suggestionDayResultDeserializer = null;
		
		public OAC(string namespaceUri) : base(namespaceUri) {}
		
		public static OAC UE(string namespaceUri) {
			OAC deserializer = ZE.R<OAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new OAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, HLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "ResponseMessage": { 
							 
							responseMessageDeserializer = CS.UE("ResponseMessage"); 
							result.D = responseMessageDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "ResponseMessage"); 
							break;
						 } 
						 case "SuggestionDayResultArray": { 
							 
							XmlReader dayResultReader = reader.ReadSubtree(); 
							List<ZLY> dayResults = new List<ZLY>(); 
							while (JE(dayResultReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (dayResultReader.LocalName) { 
										 case "SuggestionDayResult": { 
											 
											suggestionDayResultDeserializer = YAC.UE("SuggestionDayResult"); 
											dayResults.Add(suggestionDayResultDeserializer.WE(dayResultReader.ReadSubtree())); 
											TE(reader, "SuggestionDayResult"); 
											break;
										 } 
									} 
								} 
								AE(dayResultReader); 
							} 
							result.C = dayResults.ToArray(); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads one working period; the day of week stays as raw text.
	/// </summary>
	internal class AAC : BE<PLY>
	{
		
		public AAC(string namespaceUri) : base(namespaceUri) {}
		
		public static AAC UE(string namespaceUri) {
			AAC deserializer = ZE.R<AAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new AAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, PLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "DayOfWeek": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.D = value; 
							break;
						 } 
						 case "StartTimeInMinutes": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							// Times are counted in minutes, so a start of 480 means 8 hours after
							// the start of the day and an end of 1020 means 17 hours.
							result.C = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "EndTimeInMinutes": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.O = System.Convert.ToInt32(value); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads working hours: the time zone and the list of working periods.
	/// </summary>
	internal class TAC : BE<ILY>
	{
		private JAC timeZoneDeserializer = null;
		private AAC workingPeriodDeserializer = null;
		
		public TAC(string namespaceUri) : base(namespaceUri) {}
		
		public static TAC UE(string namespaceUri) {
			TAC deserializer = ZE.R<TAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new TAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, ILY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "TimeZone": { 
							 
							timeZoneDeserializer = JAC.UE("TimeZone"); 
							result.D = timeZoneDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "TimeZone"); 
							break;
						 } 
						 case "WorkingPeriodArray": { 
							 
							XmlReader periodReader = reader.ReadSubtree(); 
							List<PLY> periods = new List<PLY>(); 
							while (JE(periodReader)) { 
								if (reader.NodeType == XmlNodeType.Element) { 
									 switch (periodReader.LocalName) { 
										 case "WorkingPeriod": { 
											 
											workingPeriodDeserializer = AAC.UE("WorkingPeriod"); 
											periods.Add(workingPeriodDeserializer.WE(periodReader.ReadSubtree())); 
											TE(reader, "WorkingPeriod"); 
											break;
										 } 
									} 
								} 
								AE(periodReader); 
							} 
							result.C = periods.ToArray(); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads a time zone: its bias and the standard and daylight transitions.
	/// </summary>
	internal class JAC : BE<BLY>
	{
		private RAC transitionDeserializer = null;
		
		public JAC(string namespaceUri) : base(namespaceUri) {}
		
		public static JAC UE(string namespaceUri) {
			JAC deserializer = ZE.R<JAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new JAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, BLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Bias": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.D = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "StandardTime": { 
							 
							// One transition field serves both StandardTime and DaylightTime; the
							// results go to C and O respectively.
							transitionDeserializer = RAC.UE("StandardTime"); 
							result.C = transitionDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "StandardTime"); 
							break;
						 } 
						 case "DaylightTime": { 
							 
							transitionDeserializer = RAC.UE("DaylightTime"); 
							result.O = transitionDeserializer.WE(reader.ReadSubtree()); 
							TE(reader, "DaylightTime"); 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
	/// <summary>
	/// Reads one time zone transition; Time, DayOfWeek and Year are kept as raw text, while
	/// DayOrder and Month are parsed.
	/// </summary>
	internal class RAC : BE<FLY>
	{
		
		public RAC(string namespaceUri) : base(namespaceUri) {}
		
		public static RAC UE(string namespaceUri) {
			RAC deserializer = ZE.R<RAC>(namespaceUri);
			if (deserializer == null) {
				deserializer = new RAC(namespaceUri);
				ZE.Q(deserializer);
			}
			return deserializer;
		}
		public override void WE(XmlReader reader, FLY result) {
			 
			if (OE(reader)) AE(reader); 
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					 switch (reader.LocalName) {
						 case "Bias": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.D = System.Convert.ToInt32(value); 
							break;
						 } 
						 case "Time": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.C = value; 
							break;
						 } 
						 case "DayOrder": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							// Convert.ToInt16 accepts only -32768 to 32767 and throws an
							// OverflowException outside that range.
							result.O = System.Convert.ToInt16(value); 
							break;
						 } 
						 case "Month": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value; 
							result.A = System.Convert.ToInt16(value); 
							break;
						 } 
						 case "DayOfWeek": { 
							 
							if (reader.IsEmptyElement) break; 
							reader.Read(); 
							string value = reader.Value; 
							result.T = value; 
							break;
						 } 
						 case "Year": { 
							 
							if (reader.IsEmptyElement) break; 
							bool incre=reader.Read(); 
							string value = reader.Value;
							result.J = value; 
							break;
						 } 
					} 
				} 
				if (YE) AE(reader); 
			} while(RE(reader));
		}
	}
}
