/*
 * Turns delegate-management replies from an XmlReader into object graphs. Each reader walks its
 * current level in a do/while loop, sends element and attribute nodes to a switch on the local
 * name, and hands nested elements to another cached reader through ReadSubtree. The Update, Remove
 * and Add readers pass every element to one BaseDelegateResponseReader. The Get reader first
 * handles DeliverMeetingRequests itself and passes the rest on. That base reader collects
 * DelegateUserResponseMessageType entries and passes any other element to ResponseMessageReader,
 * while DelegateUserReader fills user identity and folder permissions below it. Readers come from
 * XmlReaderCache, so an instance and any parser it keeps in a field are reused across calls.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Not an XmlObjectReader subclass and not an override; UpdateDelegateResponseReader, RemoveDelegateResponseReader, AddDelegateResponseReader and GetDelegateResponseReader all forward their elements to
	/// this shared delegate-response parser.
	/// </summary>
	class BaseDelegateResponseReader : XmlObjectReader
	{
		/// <summary>
		/// Fetched once in the constructor and kept. It receives every element that the switch in
		/// Read does not name.
		/// </summary>
		ResponseMessageReader baseParser;
		/// <summary>
		/// Refetched from the cache for each DelegateUserResponseMessageType child, so it holds
		/// only the reader fetched last.
		/// </summary>
		DelegateUserResponseMessageReader responseParser;
	
		
		public BaseDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			// Requests the ResponseMessageReader registered under a null element name rather than
			// one tied to a specific tag.
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static BaseDelegateResponseReader GetReader(string elementName)
		{
			// Find is asked for this reader type and elementName. On a miss a new reader is built
			// and added, so a later call with the same name returns that first instance, together
			// with whatever its fields hold.
			BaseDelegateResponseReader parser = XmlReaderCache.Find<BaseDelegateResponseReader>(elementName);
			if (parser == null) {
				parser = new BaseDelegateResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		/// <summary>
		/// Every delegate-related result type reaches this method, so each must convert to BaseDelegateResponseMessage and
		/// to ResponseMessage for the base parser.
		/// </summary>
		public void Read(XmlReader reader, BaseDelegateResponseMessage target)
		{
			// Steps once only when IsAtStart reports the start position. The loop then handles one
			// node per pass until HasMoreNodes is false.
			if (IsAtStart(reader)) Advance(reader);
			do {
				// Only element and attribute nodes reach the switch. Text, whitespace and end tags
				// go straight to the advance step.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "ResponseMessages":
							// The subtree reader confines the child loop to the ResponseMessages
							// element, so the loop does not walk into its siblings.
							XmlReader subtree = reader.ReadSubtree();
							// A new list is made for each ResponseMessages element. With no
							// matching children the result is an empty array, not null.
							List<DelegateUserResponseMessage> responses = new List<DelegateUserResponseMessage>();
							while (HasSubtreeNodes(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    // Children with any other name hit this empty default and are
                                    // passed over.
                                    default:
                                        break;
                                    case "DelegateUserResponseMessageType":
                                        {
                                            responseParser = DelegateUserResponseMessageReader.GetReader ("DelegateUserResponseMessageType");
                                            // Each child is parsed from its own nested subtree and
                                            // appended in document order. For example, three
                                            // DelegateUserResponseMessageType children give an
                                            // array of three in the same order.
                                            responses.Add(responseParser.Read(subtree.ReadSubtree()));
                                            // Called with the same element name as the case label,
                                            // after the nested read has finished.
                                            SkipToEndElement(reader, "DelegateUserResponseMessageType");
                                        }
                                        break;
									}
								}
								// Runs after every child, parsed or not, so unmatched children are
								// stepped over as well.
								Advance(subtree);
							}
							// Assigned once after the loop, which replaces any array already on
							// target instead of appending to it.
							target.ResponseMessages = responses.ToArray();
							
							break;
						default:
							
                            // Every element other than ResponseMessages is read here with the same
                            // reader and target, so fields common to all responses are filled by
                            // ResponseMessageReader.
                            this.baseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Reads one DelegateUserResponseMessageType entry. The DelegateUser child goes to
	/// DelegateUserReader, and any other element goes to the shared ResponseMessageReader.
	/// </summary>
	class DelegateUserResponseMessageReader : XmlObjectReader<DelegateUserResponseMessage>
	{
		ResponseMessageReader baseParser;
		DelegateUserReader delegateUserParser;
	
		
		public DelegateUserResponseMessageReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static DelegateUserResponseMessageReader GetReader(string elementName)
		{
			DelegateUserResponseMessageReader parser = XmlReaderCache.Find<DelegateUserResponseMessageReader>(elementName);
			if (parser == null) {
				parser = new DelegateUserResponseMessageReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, DelegateUserResponseMessage target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DelegateUser":
							// Fetched from the cache each time a DelegateUser element appears, and
							// left in the field afterwards.
							delegateUserParser = DelegateUserReader.GetReader ("DelegateUser");
							// The nested reader sees only the DelegateUser subtree. A second
							// DelegateUser in the same message would overwrite the first.
							target.DelegateUser = delegateUserParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DelegateUser");
							break;
						default:
							// Every other element of the message goes to ResponseMessageReader,
							// with this message as the target.
							this.baseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Fills a DelegateUser from UserId, DelegatePermissions and two boolean flags. The switch has
	/// no default, so elements with other names are ignored.
	/// </summary>
	class DelegateUserReader : XmlObjectReader<DelegateUser>
	{
		UserIdReader userIdParser;
		DelegatePermissionsReader permissionsParser;
	
		
		public DelegateUserReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static DelegateUserReader GetReader(string elementName)
		{
			DelegateUserReader parser = XmlReaderCache.Find<DelegateUserReader>(elementName);
			if (parser == null) {
				parser = new DelegateUserReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, DelegateUser target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserId":
							userIdParser = UserIdReader.GetReader ("UserId");
							// UserId and DelegatePermissions are each parsed from their own
							// subtree by a cached nested reader, so their inner element names
							// never reach this switch.
							target.UserId = userIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "UserId");
							break;
						case "DelegatePermissions":
							this.permissionsParser = DelegatePermissionsReader.GetReader ("DelegatePermissions");
							target.DelegatePermissions = this.permissionsParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DelegatePermissions");
							break;
						case "ReceiveCopiesOfMeetingMessages":
							// A self-closing element leaves both the value and its Specified flag
							// as they were.
							if (reader.IsEmptyElement) {
								break;
							}
							// Read moves from the start tag onto its content, and Value then holds
							// the text. If the element is written as an open and close tag with
							// nothing between, Read lands on the end tag, whose Value is empty.
							reader.Read();
							string receiveCopies = reader.Value;
							// Convert.ToBoolean accepts "true" or "false" in any letter case and
							// ignores surrounding whitespace, so " True " gives true. Any other
							// text, such as "1" or an empty string, throws FormatException.
							target.ReceiveCopiesOfMeetingMessages = Convert.ToBoolean(receiveCopies);
							// Set only after the conversion returns, so a failed conversion does
							// not raise the flag.
							target.ReceiveCopiesOfMeetingMessagesSpecified = true;
							break;
						case "ViewPrivateItems":
							// Same handling as ReceiveCopiesOfMeetingMessages, written with the
							// empty-element test inverted.
							if (!reader.IsEmptyElement) {
								reader.Read();
								string viewPrivateItems = reader.Value;
								target.ViewPrivateItems = Convert.ToBoolean(viewPrivateItems);
								target.ViewPrivateItemsSpecified = true;
							}
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Reads the parts of a user identifier. Four of them are stored as raw text, and
	/// DistinguishedUser is converted and flagged.
	/// </summary>
	class UserIdReader : XmlObjectReader<UserId>
	{
	
		
		public UserIdReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static UserIdReader GetReader(string elementName)
		{
			UserIdReader parser = XmlReaderCache.Find<UserIdReader>(elementName);
			if (parser == null) {
				parser = new UserIdReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, UserId target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SID":
							// Skipped when self-closing, so SID keeps whatever value it had
							// before.
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string sid = reader.Value;
							// The text is stored as read, with no trimming or checking.
							target.SID = sid;
							break;
						case "PrimarySmtpAddress":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string smtpAddress = reader.Value;
							target.PrimarySmtpAddress = smtpAddress;
							break;
						case "DisplayName":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string displayName = reader.Value;
							target.DisplayName = displayName;
							break;
						case "DistinguishedUser":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string distinguishedUser = reader.Value;
							// DistinguishedUserTypeParser turns the text into the typed value.
							// DistinguishedUserSpecified is set only after that call returns.
							target.DistinguishedUser = DistinguishedUserTypeParser.Parse(distinguishedUser);
							target.DistinguishedUserSpecified = true;
							break;
						case "ExternalUserIdentity":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string externalIdentity = reader.Value;
								// Stored as plain text with no Specified flag, the same as SID and
								// the two other string fields.
								target.ExternalUserIdentity = externalIdentity;
							}
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Reads the six folder permission levels; each is converted by DelegateFolderPermissionLevelTypeParser and paired with its own
	/// flag so an unset level can be recognised.
	/// </summary>
	class DelegatePermissionsReader : XmlObjectReader<DelegatePermissions>
	{
	
		
		public DelegatePermissionsReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static DelegatePermissionsReader GetReader(string elementName)
		{
			DelegatePermissionsReader parser = XmlReaderCache.Find<DelegatePermissionsReader>(elementName);
			if (parser == null) {
				parser = new DelegatePermissionsReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, DelegatePermissions target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "CalendarFolderPermissionLevel":
							// All six permission cases have the same shape: skip a self-closing
							// element, otherwise read the text, convert it, then raise the
							// matching flag.
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string calendarLevel = reader.Value;
							// The conversion runs before the flag is set, so if the parser throws,
							// this element leaves CalendarFolderPermissionLevelSpecified
							// unchanged.
							target.CalendarFolderPermissionLevel = DelegateFolderPermissionLevelTypeParser.Parse(calendarLevel);
							target.CalendarFolderPermissionLevelSpecified = true;
							break;
						case "TasksFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string tasksLevel = reader.Value;
							target.TasksFolderPermissionLevel = DelegateFolderPermissionLevelTypeParser.Parse(tasksLevel);
							target.TasksFolderPermissionLevelSpecified = true;
							break;
						case "InboxFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string inboxLevel = reader.Value;
							target.InboxFolderPermissionLevel = DelegateFolderPermissionLevelTypeParser.Parse(inboxLevel);
							target.InboxFolderPermissionLevelSpecified = true;
							break;
						case "ContactsFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string contactsLevel = reader.Value;
							target.ContactsFolderPermissionLevel = DelegateFolderPermissionLevelTypeParser.Parse(contactsLevel);
							target.ContactsFolderPermissionLevelSpecified = true;
							break;
						case "NotesFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string notesLevel = reader.Value;
							target.NotesFolderPermissionLevel = DelegateFolderPermissionLevelTypeParser.Parse(notesLevel);
							target.NotesFolderPermissionLevelSpecified = true;
							break;
						case "JournalFolderPermissionLevel":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string journalLevel = reader.Value;
								target.JournalFolderPermissionLevel = DelegateFolderPermissionLevelTypeParser.Parse(journalLevel);
								target.JournalFolderPermissionLevelSpecified = true;
							}
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// These thin wrappers let the shared BaseDelegateResponseReader parser fill result types of different kinds.
	/// </summary>
	class UpdateDelegateResponseReader : XmlObjectReader<UpdateDelegateResponse>
	{
		BaseDelegateResponseReader responseParser;
	
		
		public UpdateDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			// The Update, Remove, Add and Get readers all request BaseDelegateResponseReader under
			// a null element name from the same cache.
			responseParser = BaseDelegateResponseReader.GetReader(null);
		}
	
		
		public static UpdateDelegateResponseReader GetReader(string elementName)
		{
			UpdateDelegateResponseReader parser = XmlReaderCache.Find<UpdateDelegateResponseReader>(elementName);
			if (parser == null) {
				parser = new UpdateDelegateResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, UpdateDelegateResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Every element is forwarded, so this reader has no cases of its own.
					// UpdateDelegateResponse must be accepted as a BaseDelegateResponseMessage.
					this.responseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class RemoveDelegateResponseReader : XmlObjectReader<RemoveDelegateResponse>
	{
		BaseDelegateResponseReader responseParser;
	
		
		public RemoveDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = BaseDelegateResponseReader.GetReader(null);
		}
	
		
		public static RemoveDelegateResponseReader GetReader(string elementName)
		{
			RemoveDelegateResponseReader parser = XmlReaderCache.Find<RemoveDelegateResponseReader>(elementName);
			if (parser == null) {
				parser = new RemoveDelegateResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, RemoveDelegateResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Same forwarding as UpdateDelegateResponseReader, with a
					// RemoveDelegateResponse as the target.
					this.responseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class AddDelegateResponseReader : XmlObjectReader<AddDelegateResponse>
	{
		BaseDelegateResponseReader responseParser;
	
		
		public AddDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = BaseDelegateResponseReader.GetReader(null);
		}
	
		
		public static AddDelegateResponseReader GetReader(string elementName)
		{
			AddDelegateResponseReader parser = XmlReaderCache.Find<AddDelegateResponseReader>(elementName);
			if (parser == null) {
				parser = new AddDelegateResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, AddDelegateResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Same forwarding again, for AddDelegateResponse.
					this.responseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Handles DeliverMeetingRequests itself, setting DY through DeliverMeetingRequestsTypeParser and the CY flag, before any
	/// other element is forwarded to the shared BaseDelegateResponseReader parser.
	/// </summary>
	class GetDelegateResponseReader : XmlObjectReader<GetDelegateResponse>
	{
		BaseDelegateResponseReader responseParser;
	
		
		public GetDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = BaseDelegateResponseReader.GetReader(null);
		}
	
		
		public static GetDelegateResponseReader GetReader(string elementName)
		{
			GetDelegateResponseReader parser = XmlReaderCache.Find<GetDelegateResponseReader>(elementName);
			if (parser == null) {
				parser = new GetDelegateResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, GetDelegateResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DeliverMeetingRequests":
							// A self-closing DeliverMeetingRequests is skipped, so
							// DeliverMeetingRequestsSpecified stays as it was.
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string deliverMeetingRequests = reader.Value;
							target.DeliverMeetingRequests = DeliverMeetingRequestsTypeParser.Parse(deliverMeetingRequests);
							// The flag is raised only after DeliverMeetingRequestsTypeParser
							// returns a value.
							target.DeliverMeetingRequestsSpecified = true;
							break;
						default:
							// Every other element, ResponseMessages included, passes to
							// BaseDelegateResponseReader. From there any element it does not name
							// goes on to ResponseMessageReader, forming a chain of three readers.
							this.responseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
