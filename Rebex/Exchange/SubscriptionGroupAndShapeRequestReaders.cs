using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <remarks>Deserializes NewSubscriptionRequestType (the streaming subscription request, StreamingSubscriptionRequestType).</remarks>
	internal class StreamingSubscriptionRequestReader : XmlObjectReader<StreamingSubscriptionRequestType> {

		#region instance fields

		private DistinguishedFolderIdReader DistinguishedFolderId_;
		private FolderIdReader FolderId_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="StreamingSubscriptionRequestReader"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public StreamingSubscriptionRequestReader(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static StreamingSubscriptionRequestReader GetReader(System.String nsAlias)
		{
			StreamingSubscriptionRequestReader serializer = XmlReaderCache.Find<StreamingSubscriptionRequestReader>(nsAlias);

			if (serializer == null)
			{
				serializer = new StreamingSubscriptionRequestReader(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Reads the child elements of a NewSubscriptionRequest into result. Unrecognized names are
		/// skipped, and when an element repeats, the last occurrence overwrites the earlier value.
		/// </summary>
		public override void Read(XmlReader reader, StreamingSubscriptionRequestType result)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				// Attribute nodes are matched by local name just like elements, so an attribute
				// named FolderIds or EventTypes goes through the same branch.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "FolderIds":
						{
							// ReadSubtree bounds the inner loop to this element, so the outer
							// reader is not moved past FolderIds by the child parsing.
							var children = reader.ReadSubtree();
							// An empty FolderIds still yields an empty array rather than null. The
							// field stays null only when the element is absent.
							var items = new List<BaseFolderId>();

							while (HasSubtreeNodes(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "DistinguishedFolderId":
										{
											// The parser is looked up again for each occurrence,
											// and the field only holds the most recent one.
											// Entries keep document order, and duplicates are
											// kept.
											this.DistinguishedFolderId_ = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											items.Add(this.DistinguishedFolderId_.Read(children.ReadSubtree()));
											// Runs after the child subtree is consumed, so the
											// check sees the reader positioned at that child's
											// end.
											SkipToEndElement(reader, "DistinguishedFolderId");
											break;
										}
										case "FolderId":
										{
											this.FolderId_ = FolderIdReader.GetReader("FolderId");
											items.Add(this.FolderId_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "FolderId");
											break;
										}
									}
								}

								Advance(children);
							}

							result.FolderIds = items.ToArray();
							break;
						}
						case "EventTypes":
						{
							var children = reader.ReadSubtree();
							var items = new List<NotificationEventTypeType>();

							while (HasSubtreeNodes(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "EventType":
										{
											// Moves onto the text node of EventType, so Value is
											// the enumeration text rather than the element name.
											children.Read();
											var value = children.Value;

											items.Add(NotificationEventTypeTypeParser.Parse(value));
											break;
										}
									}
								}

								Advance(children);
							}

							result.EventTypes = items.ToArray();
							break;
						}
						case "SubscribeToAllFolders":
						{
							// The Specified flag separates an explicit false from an absent
							// element, since both leave the bool as false.
							result.SubscribeToAllFolders = reader.ReadContentAsBoolean();
							result.SubscribeToAllFoldersSpecified = true;
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	// Not built (EWS_PARSERS_UNCONVERTED is never defined): SubscriptionRequestMode reads Watermark into the common
	// subscription part, which SubscriptionRequestBase (RequestTypes.cs) does not hold, so Pull/Push stay on
	// PullSubscriptionRequestReader/PushSubscriptionRequestReader in SubscriptionRequestReaders.cs.
#if EWS_PARSERS_UNCONVERTED
	/// <remarks>Deserializes SubscriptionRequestType.</remarks>
	internal class SubscriptionRequestMode : XmlParser {

		#region instance fields

		private DistinguishedFolderId DistinguishedFolderId_;
		private FolderId FolderId_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SubscriptionRequestMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public SubscriptionRequestMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static SubscriptionRequestMode Instance(System.String nsAlias)
		{
			SubscriptionRequestMode serializer = Registry.Get<SubscriptionRequestMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new SubscriptionRequestMode(nsAlias);
				Registry.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Shared parser for the fields common to all subscription requests. Pull and push parsers
		/// hand every element they do not recognize to this method with their own result object.
		/// </summary>
		public void Deserialize(XmlReader reader, SubscriptionRequestType result)
		{
			if (ProcessBeginXmlElement(reader))
			{
				ReadXmlElement(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "FolderIds":
						{
							var children = reader.ReadSubtree();
							var items = new List<BaseFolderIdType>();

							while (ProcessIteration(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "DistinguishedFolderId":
										{
											this.DistinguishedFolderId_ = DistinguishedFolderId.Instance("DistinguishedFolderId");
											items.Add(this.DistinguishedFolderId_.Deserialize(children.ReadSubtree()));
											ValidateEndElement(reader, "DistinguishedFolderId");
											break;
										}
										case "FolderId":
										{
											this.FolderId_ = FolderId.Instance("FolderId");
											items.Add(this.FolderId_.Deserialize(children.ReadSubtree()));
											ValidateEndElement(reader, "FolderId");
											break;
										}
									}
								}

								ReadXmlElement(children);
							}

							result.FolderIds = items.ToArray();
							break;
						}
						case "EventTypes":
						{
							var children = reader.ReadSubtree();
							var items = new List<NotificationEventTypeType>();

							while (ProcessIteration(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "EventType":
										{
											children.Read();
											var value = children.Value;

											items.Add(NotificationEventTypeParser.ParseXml(value));
											break;
										}
									}
								}

								ReadXmlElement(children);
							}

							result.EventTypes = items.ToArray();
							break;
						}
						case "Watermark":
						{
							// An empty element has no text child, so reading would land on the
							// next node. Watermark is left unchanged in that case.
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								// Value is taken from the first child node only. Mixed content or
								// a comment before the text would not yield the full string.
								reader.Read();
								var value = reader.Value;

								result.Watermark = value;
								break;
							}
						}
						case "SubscribeToAllFolders":
						{
							result.SubscribeToAllFolders = reader.ReadContentAsBoolean();
							result.SubscribeToAllFoldersSpecified = true;
							break;
						}
					}
				}

				if (EndXmlElementPending)
				{
					ReadXmlElement(reader);
				}
			} while (ProcessNextXmlElement(reader));
		}

	}

	/// <remarks>Deserializes PullSubscriptionRequestType.</remarks>
	internal class PullSubscriptionRequestMode : XmlParser<PullSubscriptionRequestType>
	{
		#region instance fields

		private readonly SubscriptionRequestMode SubscriptionRequest_;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PullSubscriptionRequestMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public PullSubscriptionRequestMode(System.String nsAlias) : base(nsAlias)
		{
			// Every pull parser shares the one base parser registered under the null alias,
			// whatever alias this instance was created with.
			this.SubscriptionRequest_ = SubscriptionRequestMode.Instance(null);
		}
		#endregion

		#region singleton

		public static PullSubscriptionRequestMode Instance(System.String nsAlias)
		{
			PullSubscriptionRequestMode serializer = Registry.Get<PullSubscriptionRequestMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new PullSubscriptionRequestMode(nsAlias);
				Registry.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Timeout is handled here, and every other element is delegated to the shared base parser
		/// so FolderIds, EventTypes, Watermark and SubscribeToAllFolders are still filled in.
		/// </summary>
		public override void Deserialize(XmlReader reader, PullSubscriptionRequestType result)
		{
			if (ProcessBeginXmlElement(reader))
			{
				ReadXmlElement(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					var elem = reader.LocalName;

					switch (elem)
					{
						case "Timeout":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// Text such as "30" becomes 30. Non-numeric or empty text throws
								// FormatException, and a value outside the Int32 range throws
								// OverflowException.
								result.Timeout = Convert.ToInt32(value);
								break;
							}
						}
						default:
						{
							// Delegation happens per element. The base parser then runs its own
							// loop from the current position, so it owns advancing the reader from
							// here.
							SubscriptionRequest_.Deserialize(reader, result);
							break;
						}
					}
				}

				if (EndXmlElementPending)
				{
					ReadXmlElement(reader);
				}
			} while (ProcessNextXmlElement(reader));
		}

	}

	/// <remarks>Deserializes PushSubscriptionRequestType.</remarks>
	internal class PushSubscriptionRequestMode : XmlParser<PushSubscriptionRequestType>
	{
		#region instance fields

		private readonly SubscriptionRequestMode SubscriptionRequest_;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PushSubscriptionRequestMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public PushSubscriptionRequestMode(System.String nsAlias) : base(nsAlias)
		{
			// Shares the single null-alias base parser, the same one the pull parser uses.
			this.SubscriptionRequest_ = SubscriptionRequestMode.Instance(null);
		}
		#endregion

		#region singleton

		public static PushSubscriptionRequestMode Instance(System.String nsAlias)
		{
			PushSubscriptionRequestMode serializer = Registry.Get<PushSubscriptionRequestMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new PushSubscriptionRequestMode(nsAlias);
				Registry.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Push-specific fields are StatusFrequency, URL and CallerData. Anything else goes to the
		/// shared base parser.
		/// </summary>
		public override void Deserialize(XmlReader reader, PushSubscriptionRequestType result)
		{
			if (ProcessBeginXmlElement(reader))
			{
				ReadXmlElement(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					var elem = reader.LocalName;

					switch (elem)
					{
						case "StatusFrequency":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// Same conversion rules as Timeout: "1" gives 1, and non-numeric
								// text throws.
								result.StatusFrequency = Convert.ToInt32(value);
								break;
							}
						}
						// The element name is upper case here while the property is Url, and only
						// the exact name "URL" matches.
						case "URL":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Url = value;
								break;
							}
						}
						case "CallerData":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.CallerData = value;
								break;
							}
						}
						default:
						{
							SubscriptionRequest_.Deserialize(reader, result);
							break;
						}
					}
				}

				if (EndXmlElementPending)
				{
					ReadXmlElement(reader);
				}
			} while (ProcessNextXmlElement(reader));
		}

	}

#endif
	/// <remarks>Deserializes TokenRequestType (TokenRequestType).</remarks>
	internal class TokenRequestReader : XmlObjectReader<TokenRequestType>
	{

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TokenRequestReader"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public TokenRequestReader(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static TokenRequestReader GetReader(System.String nsAlias)
		{
			TokenRequestReader serializer = XmlReaderCache.Find<TokenRequestReader>(nsAlias);

			if (serializer == null)
			{
				serializer = new TokenRequestReader(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Reads Id, TokenType and Scope. An empty element leaves its property at its default.
		/// </summary>
		public override void Read(XmlReader reader, TokenRequestType result)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					var elem = reader.LocalName;

					switch (elem)
					{
						case "Id":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Id = value;
								break;
							}
						}
						case "TokenType":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// The text is mapped to the enumeration by the parser. An empty
								// TokenType element never reaches this call, so the enum keeps its
								// default value.
								result.TokenType = ClientAccessTokenTypeTypeParser.Parse(value);
								break;
							}
						}
						case "Scope":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Scope = value;
								break;
							}
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	// Readers of the modern-group, directory-entity, membership and shape types on the built reader base (XmlObjectReader) and the data
	// classes their writers (ExchangeDataContract5.0.cs) write: ContactMode reads ModernGroup (the modern group), PrimarySmtpMode DirectoryEntity
	// and UserMode/GroupMode its UserEntity/GroupEntity, MemberMode GroupMembership, ItemPropertiesMode ItemResponseShapeType (item response shape: BaseShape, additional
	// properties) and UserConfigurationPropertiesMode AttachmentShapeType (the attachment shape that GetAttachmentRequestReader reads through it).
	// Its field paths are read by PathToUnindexedFieldReader/PathToExtendedFieldReader/PathToIndexedFieldReader into BasePathToElement.
	/// <remarks>Deserializes ModernGroup.</remarks>
	internal class ContactMode : XmlObjectReader<ModernGroup>
	{
		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ContactMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public ContactMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static ContactMode GetReader(System.String nsAlias)
		{
			ContactMode serializer = XmlReaderCache.Find<ContactMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new ContactMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Fills a ModernGroup from group and contact details such as alias, SMTP address, URLs and
		/// domain controller. All fields are plain strings except GroupType.
		/// </summary>
		public override void Read(XmlReader reader, ModernGroup result)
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
						case "MailboxType":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.MailboxType = value;
								break;
							}
						}
						case "Alias":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Alias = value;
								break;
							}
						}
						case "DisplayName":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.DisplayName = value;
								break;
							}
						}
						case "SmtpAddress":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.SmtpAddress = value;
								break;
							}
						}
						case "GroupType":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.GroupType = ModernGroupTypeTypeParser.Parse(value);
								// GroupTypeSpecified is set only when a non-empty GroupType was
								// parsed, so the default enum value is never reported as present.
								result.GroupTypeSpecified = true;
								break;
							}
						}
						case "Description":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Description = value;
								break;
							}
						}
						case "Photo":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Photo = value;
								break;
							}
						}
						case "SharePointUrl":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.SharePointUrl = value;
								break;
							}
						}
						case "InboxUrl":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.InboxUrl = value;
								break;
							}
						}
						case "CalendarUrl":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.CalendarUrl = value;
								break;
							}
						}
						case "DomainController":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.DomainController = value;
								break;
							}
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	/// <remarks>Deserializes DirectoryEntity.</remarks>
	internal class PrimarySmtpMode : XmlObjectReader<DirectoryEntity>
	{
		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PrimarySmtpMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public PrimarySmtpMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static PrimarySmtpMode GetReader(System.String nsAlias)
		{
			PrimarySmtpMode serializer = XmlReaderCache.Find<PrimarySmtpMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new PrimarySmtpMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Only ExternalDirectoryObjectId and LegacyDn are recognized. User and group parsers route
		/// all of their elements through here.
		/// </summary>
		public override void Read(XmlReader reader, DirectoryEntity result)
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
						case "ExternalDirectoryObjectId":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.ExternalDirectoryObjectId = value;
								break;
							}
						}
						case "LegacyDn":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.LegacyDn = value;
								break;
							}
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	/// <remarks>Deserializes UserEntity.</remarks>
	internal class UserMode : XmlObjectReader<UserEntity>
	{

		#region instance fields

		private readonly PrimarySmtpMode PrimarySmtp_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UserMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public UserMode(System.String nsAlias) : base(nsAlias)
		{
			// The null-alias address parser is shared by the user and group parsers.
			this.PrimarySmtp_ = PrimarySmtpMode.GetReader(null);
		}
		#endregion

		#region singleton

		public static UserMode GetReader(System.String nsAlias)
		{
			UserMode serializer = XmlReaderCache.Find<UserMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new UserMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Contains no switch of its own, so a user address carries only the fields the address
		/// parser recognizes.
		/// </summary>
		public override void Read(XmlReader reader, UserEntity result)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Delegates per element node, and the address parser runs its own loop from
					// this position.
					PrimarySmtp_.Read(reader, result);
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	/// <remarks>Deserializes GroupEntity.</remarks>
	internal class GroupMode : XmlObjectReader<GroupEntity>
	{

		#region instance fields

		private readonly PrimarySmtpMode PrimarySmtp_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public GroupMode(System.String nsAlias) : base(nsAlias)
		{
			this.PrimarySmtp_ = PrimarySmtpMode.GetReader(null);
		}
		#endregion

		#region singleton

		public static GroupMode GetReader(System.String nsAlias)
		{
			GroupMode serializer = XmlReaderCache.Find<GroupMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new GroupMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		public override void Read(XmlReader reader, GroupEntity result)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Same delegation as the user parser, so a group address is parsed
					// identically.
					PrimarySmtp_.Read(reader, result);
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	/// <remarks>Deserializes AttachmentShapeType.</remarks>
	internal class UserConfigurationPropertiesMode : XmlObjectReader<AttachmentShapeType>
	{

		#region instance fields

		private PathToExtendedFieldReader ExtendedFieldUri_;
		private PathToIndexedFieldReader IndexedFieldUri_;
		private PathToUnindexedFieldReader FieldUri_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UserConfigurationPropertiesMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public UserConfigurationPropertiesMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static UserConfigurationPropertiesMode GetReader(System.String nsAlias)
		{
			UserConfigurationPropertiesMode serializer = XmlReaderCache.Find<UserConfigurationPropertiesMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new UserConfigurationPropertiesMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Reads content flags, body type and the extra property paths requested for a user
		/// configuration.
		/// </summary>
		public override void Read(XmlReader reader, AttachmentShapeType result)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					var elem = reader.LocalName;

					switch (elem)
					{
						case "IncludeMimeContent":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// Convert.ToBoolean accepts "true" or "false" in any case, with
								// surrounding spaces allowed. The XML forms "1" and "0" throw
								// FormatException here, unlike ReadContentAsBoolean.
								result.IncludeMimeContent = Convert.ToBoolean(value);
								// The Specified flag is set only after a successful conversion, so
								// a failed parse never marks the value as present.
								result.IncludeMimeContentSpecified = true;
								break;
							}
						}
						case "BodyType":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.BodyType = BodyTypeResponseTypeParser.Parse(value);
								result.BodyTypeSpecified = true;
								break;
							}
						}
						case "FilterHtmlContent":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.FilterHtmlContent = Convert.ToBoolean(value);
								result.FilterHtmlContentSpecified = true;
								break;
							}
						}
						// Three path kinds are collected into one array in document order:
						// FieldURI, ExtendedFieldURI and IndexedFieldURI. Other child names are
						// skipped.
						case "AdditionalProperties":
						{
							var children = reader.ReadSubtree();
							var items = new List<BasePathToElement>();

							while (HasSubtreeNodes(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "FieldURI":
										{
											// Each path kind has its own parser keyed by the
											// element name. The instance field is reassigned on
											// every occurrence.
											this.FieldUri_ = PathToUnindexedFieldReader.GetReader("FieldURI");
											items.Add(this.FieldUri_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "FieldURI");
											break;
										}
										case "ExtendedFieldURI":
										{
											ExtendedFieldUri_ = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
											items.Add(ExtendedFieldUri_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "ExtendedFieldURI");
											break;
										}
										case "IndexedFieldURI":
										{
											this.IndexedFieldUri_ = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
											items.Add(this.IndexedFieldUri_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "IndexedFieldURI");
											break;
										}
									}
								}

								Advance(children);
							}

							// The array replaces any earlier one, so a second AdditionalProperties
							// element discards the first.
							result.AdditionalProperties = items.ToArray();
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	/// <remarks>Deserializes GroupMembership.</remarks>
	internal class MemberMode : XmlObjectReader<GroupMembership>
	{

		#region instance fields

		private GroupMode Group_;
		private UserMode User_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public MemberMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static MemberMode GetReader(System.String nsAlias)
		{
			MemberMode serializer = XmlReaderCache.Find<MemberMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new MemberMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Member details consist of a nested Group or User address, flags, the join date and who
		/// joined.
		/// </summary>
		public override void Read(XmlReader reader, GroupMembership result)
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
						case "Group":
						{
							// The nested parser gets a subtree reader bounded to Group, and the
							// end-element check follows once that subtree is consumed.
							this.Group_ = GroupMode.GetReader("Group");
							result.Group = this.Group_.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Group");
							break;
						}
						case "User":
						{
							this.User_ = UserMode.GetReader("User");
							result.User = this.User_.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "User");
							break;
						}
						case "IsMember":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.IsMember = Convert.ToBoolean(value);
								result.IsMemberSpecified = true;
								break;
							}
						}
						case "JoinDate":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// Convert.ToDateTime parses using the current thread culture, and
								// unparseable text throws FormatException.
								result.JoinDate = Convert.ToDateTime(value);
								result.JoinDateSpecified = true;
								break;
							}
						}
						case "IsPin":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.IsPin = Convert.ToBoolean(value);
								result.IsPinSpecified = true;
								break;
							}
						}
						case "JoinedBy":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.JoinedBy = value;
								break;
							}
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	/// <remarks>Deserializes ItemResponseShapeType.</remarks>
	internal class ItemPropertiesMode : XmlObjectReader<ItemResponseShapeType>
	{

		#region instance fields

		private PathToExtendedFieldReader ExtendedFieldUri_;
		private PathToIndexedFieldReader IndexedFieldUri_;
		private PathToUnindexedFieldReader FieldUri_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemPropertiesMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public ItemPropertiesMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static ItemPropertiesMode GetReader(System.String nsAlias)
		{
			ItemPropertiesMode serializer = XmlReaderCache.Find<ItemPropertiesMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new ItemPropertiesMode(nsAlias);
				XmlReaderCache.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// BaseShape plus any additional property paths requested for items.
		/// </summary>
		public override void Read(XmlReader reader, ItemResponseShapeType result)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					var elem = reader.LocalName;

					switch (elem)
					{
						case "BaseShape":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// An empty BaseShape leaves the default enum value, and no
								// Specified flag exists to mark it absent.
								result.BaseShape = DefaultShapeNamesTypeParser.Parse(value);
								break;
							}
						}
						case "AdditionalProperties":
						{
							var children = reader.ReadSubtree();
							var items = new List<BasePathToElement>();

							while (HasSubtreeNodes(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "FieldURI":
										{
											this.FieldUri_ = PathToUnindexedFieldReader.GetReader("FieldURI");
											items.Add(this.FieldUri_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "FieldURI");
											break;
										}
										case "ExtendedFieldURI":
										{
											ExtendedFieldUri_ = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
											items.Add(ExtendedFieldUri_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "ExtendedFieldURI");
											break;
										}
										case "IndexedFieldURI":
										{
											this.IndexedFieldUri_ = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
											items.Add(this.IndexedFieldUri_.Read(children.ReadSubtree()));
											SkipToEndElement(reader, "IndexedFieldURI");
											break;
										}
									}
								}

								Advance(children);
							}

							result.AdditionalProperties = items.ToArray();
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}

	}

	// Not built: ConversationActionMode repeats ConversationActionReader (EwsAttributedValueReaders.cs, ConversationActionType) and FolderShapeMode repeats ResponseShapeReader
	// (Rebex.Exchange.ShapeAndPagingReaders.cs); nothing calls them.
#if EWS_PARSERS_UNCONVERTED
	/// <remarks>Deserializes ConversationActionType.</remarks>
	internal class ConversationActionMode : XmlParser<ConversationActionType>
	{

		#region instance fields

		private ItemId ConversationId_;
		private BaseFolderId FolderId_;
		private FlagPropertyPath Flag_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ConversationActionMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public ConversationActionMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static ConversationActionMode Instance(System.String nsAlias)
		{
			ConversationActionMode serializer = Registry.Get<ConversationActionMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new ConversationActionMode(nsAlias);
				Registry.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Maps a conversation action: the action kind, the target ids, sync time, categories,
		/// deletion, retention and flag settings.
		/// </summary>
		public override void Deserialize(XmlReader reader, ConversationActionType result)
		{
			if (ProcessBeginXmlElement(reader))
			{
				ReadXmlElement(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Action":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.Action = ConversationActionTypeParser.ParseXml(value);
								break;
							}
						}
						case "ConversationId":
						{
							ConversationId_ = ItemId.Instance("ConversationId");
							// The conversation id goes through the item id parser registered under
							// the "ConversationId" alias.
							result.ConversationId = ConversationId_.Deserialize(reader.ReadSubtree());
							ValidateEndElement(reader, "ConversationId");
							break;
						}
						case "ContextFolderId":
						{
							// The same field holds the parser for both ContextFolderId and
							// DestinationFolderId, each fetched under its own alias before use.
							FolderId_ = BaseFolderId.Instance("ContextFolderId");
							result.ContextFolderId = FolderId_.Deserialize(reader.ReadSubtree());
							ValidateEndElement(reader, "ContextFolderId");
							break;
						}
						case "ConversationLastSyncTime":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// Parsed with current-culture rules, and the Specified flag is set
								// only after the conversion succeeds.
								result.ConversationLastSyncTime = Convert.ToDateTime(value);
								result.ConversationLastSyncTimeSpecified = true;
								break;
							}
						}
						case "ProcessRightAway":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.ProcessRightAway = Convert.ToBoolean(value);
								result.ProcessRightAwaySpecified = true;
								break;
							}
						}
						case "DestinationFolderId":
						{
							FolderId_ = BaseFolderId.Instance("DestinationFolderId");
							result.DestinationFolderId = FolderId_.Deserialize(reader.ReadSubtree());
							ValidateEndElement(reader, "DestinationFolderId");
							break;
						}
						case "Categories":
						{
							// Only String children are collected. Text is kept verbatim, including
							// empty strings and duplicates, in document order.
							var children = reader.ReadSubtree();
							var items = new List<string>();

							while (ProcessIteration(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "String":
										{
											// Steps onto the text node. For an empty String
											// element this lands on whatever node follows, and
											// that node's Value is added.
											children.Read();
											var value = children.Value;

											items.Add(value);
											break;
										}
									}
								}

								ReadXmlElement(children);
							}

							result.Categories = items.ToArray();
							break;
						}
						case "EnableAlwaysDelete":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.EnableAlwaysDelete = Convert.ToBoolean(value);
								result.EnableAlwaysDeleteSpecified = true;
								break;
							}
						}
						case "IsRead":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.IsRead = Convert.ToBoolean(value);
								result.IsReadSpecified = true;
								break;
							}
						}
						case "DeleteType":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								// The disposal enum is mapped by its parser, and
								// DeleteTypeSpecified records that the element was present.
								result.DeleteType = DisposalTypeParser.ParseXml(value);
								result.DeleteTypeSpecified = true;
								break;
							}
						}
						case "RetentionPolicyType":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.RetentionPolicyType = RetentionTypeParser.ParseXml(value);
								result.RetentionPolicyTypeSpecified = true;
								break;
							}
						}
						case "RetentionPolicyTagId":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.RetentionPolicyTagId = value;
								break;
							}
						}
						case "Flag":
						{
							// The flag subtree is handed to its own parser, and the end-element
							// check follows as with the id elements.
							Flag_ = FlagPropertyPath.Instance("Flag");
							result.Flag = Flag_.Deserialize(reader.ReadSubtree());
							ValidateEndElement(reader, "Flag");
							break;
						}
						case "SuppressReadReceipts":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.SuppressReadReceipts = Convert.ToBoolean(value);
								result.SuppressReadReceiptsSpecified = true;
								break;
							}
						}
					}
				}

				// When the base marks an end element as pending, one extra read is done before the
				// loop advances to the next sibling.
				if (EndXmlElementPending)
				{
					ReadXmlElement(reader);
				}
			} while (ProcessNextXmlElement(reader));
		}

	}

	/// <remarks>Deserializes FolderResponseShapeType.</remarks>
	internal class FolderShapeMode : XmlParser<FolderResponseShapeType>
	{

		#region instance fields

		private ExtendedPropertyUriType ExtendedFieldUri_;
		private IndexedFieldURIType IndexedFieldUri_;
		private PathToUnindexedFieldType FieldUri_;
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FolderShapeMode"/> class.
		/// </summary>
		/// <param name="nsAlias">The namespace alias.</param>
		public FolderShapeMode(System.String nsAlias) : base(nsAlias)
		{
		}
		#endregion

		#region singleton

		public static FolderShapeMode Instance(System.String nsAlias)
		{
			FolderShapeMode serializer = Registry.Get<FolderShapeMode>(nsAlias);

			if (serializer == null)
			{
				serializer = new FolderShapeMode(nsAlias);
				Registry.Add(serializer);
			}

			return serializer;
		}

		#endregion

		/// <summary>
		/// Folder response shape: same structure as the item properties parser, filling
		/// FolderResponseShapeType.
		/// </summary>
		public override void Deserialize(XmlReader reader, FolderResponseShapeType result)
		{
			if (ProcessBeginXmlElement(reader))
			{
				ReadXmlElement(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					var elem = reader.LocalName;

					switch (elem)
					{
						case "BaseShape":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							else
							{
								reader.Read();
								var value = reader.Value;

								result.BaseShape = DefaultShapeNamesParser.ParseXml(value);
								break;
							}
						}
						case "AdditionalProperties":
						{
							var children = reader.ReadSubtree();
							var items = new List<BasePathToElementType>();

							while (ProcessIteration(children))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (children.LocalName)
									{
										case "FieldURI":
										{
											this.FieldUri_ = PathToUnindexedFieldType.Instance("FieldURI");
											items.Add(this.FieldUri_.Deserialize(children.ReadSubtree()));
											ValidateEndElement(reader, "FieldURI");
											break;
										}
										case "ExtendedFieldURI":
										{
											ExtendedFieldUri_ = ExtendedPropertyUriType.Instance("ExtendedFieldURI");
											items.Add(ExtendedFieldUri_.Deserialize(children.ReadSubtree()));
											ValidateEndElement(reader, "ExtendedFieldURI");
											break;
										}
										case "IndexedFieldURI":
										{
											this.IndexedFieldUri_ = IndexedFieldURIType.Instance("IndexedFieldURI");
											items.Add(this.IndexedFieldUri_.Deserialize(children.ReadSubtree()));
											ValidateEndElement(reader, "IndexedFieldURI");
											break;
										}
									}
								}

								ReadXmlElement(children);
							}

							// An AdditionalProperties element with no recognized children still
							// yields an empty array, not null.
							result.AdditionalProperties = items.ToArray();
							break;
						}
					}
				}

				if (EndXmlElementPending)
				{
					ReadXmlElement(reader);
				}
			} while (ProcessNextXmlElement(reader));
		}

	}
#endif
}
