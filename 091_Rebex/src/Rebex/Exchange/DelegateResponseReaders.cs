namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Not an XmlObjectReader subclass and not an override; UpdateDelegateResponseReader, RemoveDelegateResponseReader, AddDelegateResponseReader and GetDelegateResponseReader all forward their elements to
	/// this shared delegate-response parser.
	/// </summary>
	class NDC : XmlObjectReader
	{
		ResponseMessageReader baseParser;
		EDC responseParser;
	
		
		public NDC(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static NDC GetReader(string elementName)
		{
			NDC parser = XmlReaderCache.Find<NDC>(elementName);
			if (parser == null) {
				parser = new NDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		/// <summary>
		/// Every delegate-related result type reaches this method, so each must convert to WQY and
		/// to ResponseMessage for the base parser.
		/// </summary>
		public void Read(XmlReader reader, WQY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "ResponseMessages":
							XmlReader subtree = reader.ReadSubtree();
							List<YQY> responses = new List<YQY>();
							while (HasSubtreeNodes(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "DelegateUserResponseMessageType":
                                        {
                                            responseParser = EDC.GetReader ("DelegateUserResponseMessageType");
                                            responses.Add(responseParser.Read(subtree.ReadSubtree()));
                                            SkipToEndElement(reader, "DelegateUserResponseMessageType");
                                        }
                                        break;
									}
								}
								Advance(subtree);
							}
							// SW holds one entry per DelegateUserResponseMessageType, in document
							// order; other children of ResponseMessages are skipped.
							target.ResponseMessages = responses.ToArray();
							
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
	
	/// <summary>
	/// Parses one delegate response message, putting its DelegateUser into MW and sending all other
	/// elements to the base parser.
	/// </summary>
	class EDC : XmlObjectReader<YQY>
	{
		ResponseMessageReader baseParser;
		SDC delegateUserParser;
	
		
		public EDC(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static EDC GetReader(string elementName)
		{
			EDC parser = XmlReaderCache.Find<EDC>(elementName);
			if (parser == null) {
				parser = new EDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, YQY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DelegateUser":
							delegateUserParser = SDC.GetReader ("DelegateUser");
							target.DelegateUser = delegateUserParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DelegateUser");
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
	
	/// <summary>
	/// Reads one delegate: identity, folder permissions, and two optional boolean options each
	/// paired with a presence flag.
	/// </summary>
	class SDC : XmlObjectReader<OQY>
	{
		VDC userIdParser;
		ZDC permissionsParser;
	
		
		public SDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static SDC GetReader(string elementName)
		{
			SDC parser = XmlReaderCache.Find<SDC>(elementName);
			if (parser == null) {
				parser = new SDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, OQY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserId":
							userIdParser = VDC.GetReader ("UserId");
							target.UserId = userIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "UserId");
							break;
						case "DelegatePermissions":
							this.permissionsParser = ZDC.GetReader ("DelegatePermissions");
							target.DelegatePermissions = this.permissionsParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DelegatePermissions");
							break;
						case "ReceiveCopiesOfMeetingMessages":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string receiveCopies = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False" with any casing and
							// throws FormatException on anything else, such as "1".
							target.ReceiveCopiesOfMeetingMessages = Convert.ToBoolean(receiveCopies);
							// A presence flag marks the option as sent, so an explicit false can
							// be told apart from an absent element.
							target.ReceiveCopiesOfMeetingMessagesSpecified = true;
							break;
						case "ViewPrivateItems":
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
	/// Reads a user identity; only DistinguishedUser sets a presence flag, T, because the other
	/// fields are reference types and stay null when absent.
	/// </summary>
	class VDC : XmlObjectReader<AQY>
	{
	
		
		public VDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static VDC GetReader(string elementName)
		{
			VDC parser = XmlReaderCache.Find<VDC>(elementName);
			if (parser == null) {
				parser = new VDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, AQY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SID":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string sid = reader.Value;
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
							target.DistinguishedUser = DistinguishedUserTypeParser.Parse(distinguishedUser);
							target.DistinguishedUserSpecified = true;
							break;
						case "ExternalUserIdentity":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string externalIdentity = reader.Value;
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
	class ZDC : XmlObjectReader<TQY>
	{
	
		
		public ZDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static ZDC GetReader(string elementName)
		{
			ZDC parser = XmlReaderCache.Find<ZDC>(elementName);
			if (parser == null) {
				parser = new ZDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, TQY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "CalendarFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string calendarLevel = reader.Value;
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
	/// These thin wrappers let the shared NDC parser fill result types of different kinds.
	/// </summary>
	class UpdateDelegateResponseReader : XmlObjectReader<UpdateDelegateResponse>
	{
		NDC responseParser;
	
		
		public UpdateDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.GetReader(null);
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
					this.responseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class RemoveDelegateResponseReader : XmlObjectReader<RemoveDelegateResponse>
	{
		NDC responseParser;
	
		
		public RemoveDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.GetReader(null);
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
					this.responseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class AddDelegateResponseReader : XmlObjectReader<AddDelegateResponse>
	{
		NDC responseParser;
	
		
		public AddDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.GetReader(null);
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
					this.responseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Handles DeliverMeetingRequests itself, setting DY through DeliverMeetingRequestsTypeParser and the CY flag, before any
	/// other element is forwarded to the shared NDC parser.
	/// </summary>
	class GetDelegateResponseReader : XmlObjectReader<GetDelegateResponse>
	{
		NDC responseParser;
	
		
		public GetDelegateResponseReader(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.GetReader(null);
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
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string deliverMeetingRequests = reader.Value;
							target.DeliverMeetingRequests = DeliverMeetingRequestsTypeParser.Parse(deliverMeetingRequests);
							target.DeliverMeetingRequestsSpecified = true;
							break;
						default:
							this.responseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
