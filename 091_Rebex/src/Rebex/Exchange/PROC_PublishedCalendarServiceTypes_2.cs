namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Not a BE subclass and not an override; HDC, PDC, IDC and BDC all forward their elements to
	/// this shared delegate-response parser.
	/// </summary>
	class NDC : HE
	{
		CS baseParser;
		EDC responseParser;
	
		
		public NDC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static NDC UE(string elementName)
		{
			NDC parser = ZE.R<NDC>(elementName);
			if (parser == null) {
				parser = new NDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		/// <summary>
		/// Every delegate-related result type reaches this method, so each must convert to WQY and
		/// to HXW for the base parser.
		/// </summary>
		public void WE(XmlReader reader, WQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "ResponseMessages":
							XmlReader subtree = reader.ReadSubtree();
							List<YQY> responses = new List<YQY>();
							while (JE(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "DelegateUserResponseMessageType":
                                        {
                                            responseParser = EDC.UE ("DelegateUserResponseMessageType");
                                            responses.Add(responseParser.WE(subtree.ReadSubtree()));
                                            TE(reader, "DelegateUserResponseMessageType");
                                        }
                                        break;
									}
								}
								AE(subtree);
							}
							// SW holds one entry per DelegateUserResponseMessageType, in document
							// order; other children of ResponseMessages are skipped.
							target.SW = responses.ToArray();
							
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
	/// Parses one delegate response message, putting its DelegateUser into MW and sending all other
	/// elements to the base parser.
	/// </summary>
	class EDC : BE<YQY>
	{
		CS baseParser;
		SDC delegateUserParser;
	
		
		public EDC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static EDC UE(string elementName)
		{
			EDC parser = ZE.R<EDC>(elementName);
			if (parser == null) {
				parser = new EDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, YQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DelegateUser":
							delegateUserParser = SDC.UE ("DelegateUser");
							target.MW = delegateUserParser.WE(reader.ReadSubtree());
							TE(reader, "DelegateUser");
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
	/// Reads one delegate: identity, folder permissions, and two optional boolean options each
	/// paired with a presence flag.
	/// </summary>
	class SDC : BE<OQY>
	{
		VDC userIdParser;
		ZDC permissionsParser;
	
		
		public SDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static SDC UE(string elementName)
		{
			SDC parser = ZE.R<SDC>(elementName);
			if (parser == null) {
				parser = new SDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, OQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserId":
							userIdParser = VDC.UE ("UserId");
							target.D = userIdParser.WE(reader.ReadSubtree());
							TE(reader, "UserId");
							break;
						case "DelegatePermissions":
							this.permissionsParser = ZDC.UE ("DelegatePermissions");
							target.C = this.permissionsParser.WE(reader.ReadSubtree());
							TE(reader, "DelegatePermissions");
							break;
						case "ReceiveCopiesOfMeetingMessages":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string receiveCopies = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False" with any casing and
							// throws FormatException on anything else, such as "1".
							target.O = Convert.ToBoolean(receiveCopies);
							// A presence flag marks the option as sent, so an explicit false can
							// be told apart from an absent element.
							target.A = true;
							break;
						case "ViewPrivateItems":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string viewPrivateItems = reader.Value;
								target.T = Convert.ToBoolean(viewPrivateItems);
								target.J = true;
							}
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Reads a user identity; only DistinguishedUser sets a presence flag, T, because the other
	/// fields are reference types and stay null when absent.
	/// </summary>
	class VDC : BE<AQY>
	{
	
		
		public VDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static VDC UE(string elementName)
		{
			VDC parser = ZE.R<VDC>(elementName);
			if (parser == null) {
				parser = new VDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, AQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "SID":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string sid = reader.Value;
							target.D = sid;
							break;
						case "PrimarySmtpAddress":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string smtpAddress = reader.Value;
							target.C = smtpAddress;
							break;
						case "DisplayName":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string displayName = reader.Value;
							target.O = displayName;
							break;
						case "DistinguishedUser":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string distinguishedUser = reader.Value;
							target.A = EVC.D(distinguishedUser);
							target.T = true;
							break;
						case "ExternalUserIdentity":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string externalIdentity = reader.Value;
								target.J = externalIdentity;
							}
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Reads the six folder permission levels; each is converted by SVC and paired with its own
	/// flag so an unset level can be recognised.
	/// </summary>
	class ZDC : BE<TQY>
	{
	
		
		public ZDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static ZDC UE(string elementName)
		{
			ZDC parser = ZE.R<ZDC>(elementName);
			if (parser == null) {
				parser = new ZDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, TQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "CalendarFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string calendarLevel = reader.Value;
							target.D = SVC.D(calendarLevel);
							target.C = true;
							break;
						case "TasksFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string tasksLevel = reader.Value;
							target.O = SVC.D(tasksLevel);
							target.A = true;
							break;
						case "InboxFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string inboxLevel = reader.Value;
							target.T = SVC.D(inboxLevel);
							target.J = true;
							break;
						case "ContactsFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string contactsLevel = reader.Value;
							target.R = SVC.D(contactsLevel);
							target.Q = true;
							break;
						case "NotesFolderPermissionLevel":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string notesLevel = reader.Value;
							target.U = SVC.D(notesLevel);
							target.L = true;
							break;
						case "JournalFolderPermissionLevel":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string journalLevel = reader.Value;
								target.N = SVC.D(journalLevel);
								target.V = true;
							}
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// These thin wrappers let the shared NDC parser fill result types of different kinds.
	/// </summary>
	class HDC : BE<JQY>
	{
		NDC responseParser;
	
		
		public HDC(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.UE(null);
		}
	
		
		public static HDC UE(string elementName)
		{
			HDC parser = ZE.R<HDC>(elementName);
			if (parser == null) {
				parser = new HDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, JQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					this.responseParser.WE(reader, target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	class PDC : BE<RQY>
	{
		NDC responseParser;
	
		
		public PDC(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.UE(null);
		}
	
		
		public static PDC UE(string elementName)
		{
			PDC parser = ZE.R<PDC>(elementName);
			if (parser == null) {
				parser = new PDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, RQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					this.responseParser.WE(reader, target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	class IDC : BE<QQY>
	{
		NDC responseParser;
	
		
		public IDC(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.UE(null);
		}
	
		
		public static IDC UE(string elementName)
		{
			IDC parser = ZE.R<IDC>(elementName);
			if (parser == null) {
				parser = new IDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, QQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					this.responseParser.WE(reader, target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Handles DeliverMeetingRequests itself, setting DY through VVC and the CY flag, before any
	/// other element is forwarded to the shared NDC parser.
	/// </summary>
	class BDC : BE<KQY>
	{
		NDC responseParser;
	
		
		public BDC(string elementName) : 
				base(elementName)
		{
			responseParser = NDC.UE(null);
		}
	
		
		public static BDC UE(string elementName)
		{
			BDC parser = ZE.R<BDC>(elementName);
			if (parser == null) {
				parser = new BDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, KQY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DeliverMeetingRequests":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string deliverMeetingRequests = reader.Value;
							target.DY = VVC.D(deliverMeetingRequests);
							target.CY = true;
							break;
						default:
							this.responseParser.WE(reader, target);
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
