/*
 * Turns the XML of notification responses into objects: pushed notifications, pulled events,
 * streaming events and subscribe replies. Each response reader handles its own elements and passes
 * every other element to ResponseMessageReader. NotificationReader collects the events inside a
 * Notification. Each event reader handles its own names and hands the rest to its parent event
 * reader, down to BaseNotificationEventReader, so one Read call fills fields at every level.
 * Nested objects are read from a ReadSubtree reader over the child, and SkipToEndElement is then
 * called with that child's name. Readers come from GetReader, which reuses one instance per type
 * and element name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
		internal class SendNotificationResponseMessageReader : XmlObjectReader<SendNotificationResponseMessage>
		{
			/// <summary>
			/// Reader for the common response-message fields; fetched with a null name, it receives
			/// every element other than Notification.
			/// </summary>
			private ResponseMessageReader baseSerializer;
			private NotificationReader notificationSerializer;

			public SendNotificationResponseMessageReader(string elementName) : base(elementName)
			{
				this.baseSerializer = ResponseMessageReader.GetReader(null);
			}

			/// <summary>
			/// Lookup is by reader type and element name, so the same type fetched under another
			/// name is a separate instance with its own fields.
			/// </summary>
			public static SendNotificationResponseMessageReader GetReader(string elementName)
			{
				SendNotificationResponseMessageReader instance = XmlReaderCache.Find<SendNotificationResponseMessageReader>(elementName);
				if (instance == null)
				{
					instance = new SendNotificationResponseMessageReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, SendNotificationResponseMessage target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "Notification")
						{
							this.notificationSerializer = NotificationReader.GetReader("Notification");
							// Notification holds only one notification, so a second Notification element
							// replaces the first.
							target.Notification = this.notificationSerializer.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Notification");
						}
						else
						{
							this.baseSerializer.Read(reader, target);
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Reads one Notification: subscription id, previous watermark, the MoreEvents flag, and a
		/// list of events whose element kinds are kept in a parallel array.
		/// </summary>
		internal class NotificationReader : XmlObjectReader<Notification>
		{
			private MovedCopiedEventReader movedOrCopiedEventSerializer;
			private BaseObjectChangedEventReader objectChangedEventSerializer;
			/// <summary>
			/// StatusEvent carries no object id, so it uses the base event reader, which only takes
			/// Watermark.
			/// </summary>
			private BaseNotificationEventReader statusEventSerializer;
			private ModifiedEventReader modifiedEventSerializer;

			public NotificationReader(string elementName) : base(elementName)
			{
			}

			public static NotificationReader GetReader(string elementName)
			{
				NotificationReader instance = XmlReaderCache.Find<NotificationReader>(elementName);
				if (instance == null)
				{
					instance = new NotificationReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, Notification target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				// Starts from any events already on the target, so reading into a target that
				// already holds events appends to them rather than replacing them.
				List<BaseNotificationEvent> events;
				if (target.Items == null)
				{
					events = new List<BaseNotificationEvent>();
				}
				else
				{
					events = new List<BaseNotificationEvent>(target.Items);
				}
				// ItemsElementName runs parallel to Items. Each event case adds exactly one entry
				// to both lists, so index i of one gives the element kind of index i of the other.
				List<ItemsChoiceType> eventTypes;
				if (target.ItemsElementName == null)
				{
					eventTypes = new List<ItemsChoiceType>();
				}
				else
				{
					eventTypes = new List<ItemsChoiceType>(target.ItemsElementName);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						// There is no default branch, so element names without a case here are
						// ignored.
						switch (reader.LocalName)
						{
							case "SubscriptionId":
								// An empty element such as <SubscriptionId/> has no text child;
								// the guard keeps the old value instead of reading past the
								// element.
								if (!reader.IsEmptyElement)
								{
									// Read moves onto the first child node, expected to be the
									// text, and its Value becomes the id.
									reader.Read();
									target.SubscriptionId = reader.Value;
								}
								break;

							case "PreviousWatermark":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.PreviousWatermark = reader.Value;
								}
								break;

							case "MoreEvents":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									// Convert.ToBoolean accepts only true or false, in any letter
									// case and with surrounding whitespace; the XML forms 1 and 0
									// throw FormatException.
									target.MoreEvents = Convert.ToBoolean(reader.Value);
									// The Specified flag tells a present false apart from an
									// absent element, since MoreEvents on its own defaults to
									// false.
									target.MoreEventsSpecified = true;
								}
								break;

							case "CopiedEvent":
								// Copied and moved events share MovedCopiedEventReader, but each
								// GetReader call asks for an instance under its own element name.
								this.movedOrCopiedEventSerializer = MovedCopiedEventReader.GetReader("CopiedEvent");
								events.Add(this.movedOrCopiedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "CopiedEvent");
								eventTypes.Add(ItemsChoiceType.CopiedEvent);
								break;

							case "NewMailEvent":
								// NewMail, FreeBusyChanged, Created and Deleted events all use
								// BaseObjectChangedEventReader and yield the same object type, so
								// the tag added to eventTypes is the only record of the element.
								// For example, a CreatedEvent followed by a DeletedEvent gives two
								// BaseObjectChangedEvent items tagged CreatedEvent and
								// DeletedEvent.
								this.objectChangedEventSerializer = BaseObjectChangedEventReader.GetReader("NewMailEvent");
								events.Add(this.objectChangedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "NewMailEvent");
								eventTypes.Add(ItemsChoiceType.NewMailEvent);
								break;

							case "StatusEvent":
								this.statusEventSerializer = BaseNotificationEventReader.GetReader("StatusEvent");
								events.Add(this.statusEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "StatusEvent");
								eventTypes.Add(ItemsChoiceType.StatusEvent);
								break;

							case "FreeBusyChangedEvent":
								this.objectChangedEventSerializer = BaseObjectChangedEventReader.GetReader("FreeBusyChangedEvent");
								events.Add(this.objectChangedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "FreeBusyChangedEvent");
								eventTypes.Add(ItemsChoiceType.FreeBusyChangedEvent);
								break;

							case "CreatedEvent":
								this.objectChangedEventSerializer = BaseObjectChangedEventReader.GetReader("CreatedEvent");
								events.Add(this.objectChangedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "CreatedEvent");
								eventTypes.Add(ItemsChoiceType.CreatedEvent);
								break;

							case "DeletedEvent":
								this.objectChangedEventSerializer = BaseObjectChangedEventReader.GetReader("DeletedEvent");
								events.Add(this.objectChangedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "DeletedEvent");
								eventTypes.Add(ItemsChoiceType.DeletedEvent);
								break;

							case "MovedEvent":
								this.movedOrCopiedEventSerializer = MovedCopiedEventReader.GetReader("MovedEvent");
								events.Add(this.movedOrCopiedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "MovedEvent");
								eventTypes.Add(ItemsChoiceType.MovedEvent);
								break;

							case "ModifiedEvent":
								this.modifiedEventSerializer = ModifiedEventReader.GetReader("ModifiedEvent");
								events.Add(this.modifiedEventSerializer.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "ModifiedEvent");
								eventTypes.Add(ItemsChoiceType.ModifiedEvent);
								break;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
				// Both arrays are written only after the loop ends. If a nested read throws, the
				// target keeps its earlier Items and ItemsElementName.
				target.Items = events.ToArray();
				target.ItemsElementName = eventTypes.ToArray();
			}
		}
		/// <summary>
		/// Reads the Watermark common to all events. BaseObjectChangedEventReader passes its
		/// unknown names here, and everything except Watermark is ignored.
		/// </summary>
		internal class BaseNotificationEventReader : XmlObjectReader<BaseNotificationEvent>
		{
			public BaseNotificationEventReader(string elementName) : base(elementName)
			{
			}

			public static BaseNotificationEventReader GetReader(string elementName)
			{
				BaseNotificationEventReader instance = XmlReaderCache.Find<BaseNotificationEventReader>(elementName);
				if (instance == null)
				{
					instance = new BaseNotificationEventReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, BaseNotificationEvent target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						// An empty Watermark is skipped and leaves any earlier value in place.
						if (reader.LocalName == "Watermark" && !reader.IsEmptyElement)
						{
							reader.Read();
							target.Watermark = reader.Value;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Reader for events about a single object. ItemId and FolderId both write Item, so an event
		/// records either an item or a folder, and the last one read wins.
		/// </summary>
		internal class BaseObjectChangedEventReader : XmlObjectReader<BaseObjectChangedEvent>
		{
			/// <summary>
			/// Receives every name the switch does not handle, so Watermark reaches the target
			/// through this reader.
			/// </summary>
			private BaseNotificationEventReader baseSerializer;
			private ItemIdReader itemIdSerializer;
			private FolderIdReader folderIdSerializer;

			public BaseObjectChangedEventReader(string elementName) : base(elementName)
			{
				this.baseSerializer = BaseNotificationEventReader.GetReader(null);
			}

			public static BaseObjectChangedEventReader GetReader(string elementName)
			{
				BaseObjectChangedEventReader instance = XmlReaderCache.Find<BaseObjectChangedEventReader>(elementName);
				if (instance == null)
				{
					instance = new BaseObjectChangedEventReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, BaseObjectChangedEvent target)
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
							case "TimeStamp":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									// Convert.ToDateTime parses with the current culture. There is
									// no Specified flag, so an absent or empty TimeStamp leaves
									// the target's existing value.
									target.TimeStamp = Convert.ToDateTime(reader.Value);
								}
								break;

							case "ItemId":
								this.itemIdSerializer = ItemIdReader.GetReader("ItemId");
								target.Item = this.itemIdSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "ItemId");
								break;

							case "FolderId":
								this.folderIdSerializer = FolderIdReader.GetReader("FolderId");
								target.Item = this.folderIdSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "FolderId");
								break;

							// The parent folder goes into A, separate from Item, so it never
							// overwrites the item or folder id.
							case "ParentFolderId":
								this.folderIdSerializer = FolderIdReader.GetReader("ParentFolderId");
								target.ParentFolderId = this.folderIdSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "ParentFolderId");
								break;

							default:
								this.baseSerializer.Read(reader, target);
								break;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Moved and copied events add the earlier location. OldItemId and OldFolderId share OldItem,
		/// just as the current ids share Item.
		/// </summary>
		internal class MovedCopiedEventReader : XmlObjectReader<MovedCopiedEvent>
		{
			/// <summary>
			/// Names other than the Old ones fall to this reader, which in turn falls to the base
			/// event reader, so one Read call fills all three levels of the event.
			/// </summary>
			private BaseObjectChangedEventReader baseSerializer;
			private ItemIdReader itemIdSerializer;
			private FolderIdReader folderIdSerializer;

			public MovedCopiedEventReader(string elementName) : base(elementName)
			{
				this.baseSerializer = BaseObjectChangedEventReader.GetReader(null);
			}

			public static MovedCopiedEventReader GetReader(string elementName)
			{
				MovedCopiedEventReader instance = XmlReaderCache.Find<MovedCopiedEventReader>(elementName);
				if (instance == null)
				{
					instance = new MovedCopiedEventReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, MovedCopiedEvent target)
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
							case "OldItemId":
								this.itemIdSerializer = ItemIdReader.GetReader("OldItemId");
								target.OldItem = this.itemIdSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "OldItemId");
								break;

							case "OldFolderId":
								this.folderIdSerializer = FolderIdReader.GetReader("OldFolderId");
								target.OldItem = this.folderIdSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "OldFolderId");
								break;

							case "OldParentFolderId":
								this.folderIdSerializer = FolderIdReader.GetReader("OldParentFolderId");
								// OldParentFolderId has its own field, so neither OldItemId nor
								// OldFolderId can overwrite it.
								target.OldParentFolderId = this.folderIdSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "OldParentFolderId");
								break;

							default:
								this.baseSerializer.Read(reader, target);
								break;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Adds UnreadCount on top of the object-changed fields; every other name goes to
		/// BaseObjectChangedEventReader.
		/// </summary>
		internal class ModifiedEventReader : XmlObjectReader<ModifiedEvent>
		{
			private BaseObjectChangedEventReader baseSerializer;

			public ModifiedEventReader(string elementName) : base(elementName)
			{
				this.baseSerializer = BaseObjectChangedEventReader.GetReader(null);
			}

			public static ModifiedEventReader GetReader(string elementName)
			{
				ModifiedEventReader instance = XmlReaderCache.Find<ModifiedEventReader>(elementName);
				if (instance == null)
				{
					instance = new ModifiedEventReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, ModifiedEvent target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "UnreadCount")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								// Convert.ToInt32 throws FormatException for non-numeric text and
								// OverflowException outside the Int32 range, for example on
								// 2147483648.
								target.UnreadCount = Convert.ToInt32(reader.Value);
								// Set together with the value, so a real count of 0 can be told
								// apart from a missing one.
								target.UnreadCountSpecified = true;
							}
						}
						else
						{
							this.baseSerializer.Read(reader, target);
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Reads a streaming-events response. Unlike the other response readers here, it can hold
		/// several notifications at once, plus a list of subscription ids.
		/// </summary>
		internal class GetStreamingEventsResponseMessageReader : XmlObjectReader<GetStreamingEventsResponseMessage>
		{
			private ResponseMessageReader baseSerializer;
			private NotificationReader notificationSerializer;

			public GetStreamingEventsResponseMessageReader(string elementName) : base(elementName)
			{
				this.baseSerializer = ResponseMessageReader.GetReader(null);
			}

			public static GetStreamingEventsResponseMessageReader GetReader(string elementName)
			{
				GetStreamingEventsResponseMessageReader instance = XmlReaderCache.Find<GetStreamingEventsResponseMessageReader>(elementName);
				if (instance == null)
				{
					instance = new GetStreamingEventsResponseMessageReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, GetStreamingEventsResponseMessage target)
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
							case "Notifications":
								// The Notifications wrapper is walked with its own subtree reader,
								// so the inner loop stops at the wrapper's end and cannot run into
								// the outer element's later children.
								XmlReader notificationsReader = reader.ReadSubtree();
								List<Notification> notifications = new List<Notification>();
								// Unlike the outer loop, this loop advances on every pass, not
								// only when NeedsAdvance is set.
								while (HasSubtreeNodes(notificationsReader))
								{
									if (notificationsReader.NodeType == XmlNodeType.Element)
									{
										// Children of the wrapper other than Notification are
										// passed over.
										if (notificationsReader.LocalName == "Notification")
										{
											this.notificationSerializer = NotificationReader.GetReader("Notification");
											notifications.Add(this.notificationSerializer.Read(notificationsReader.ReadSubtree()));
											SkipToEndElement(notificationsReader, "Notification");
										}
									}
									Advance(notificationsReader);
								}
								// Replaces any earlier array instead of appending to it; a wrapper
								// with no Notification children gives an empty array, not null.
								target.Notifications = notifications.ToArray();
								break;

							case "ErrorSubscriptionIds":
								XmlReader subscriptionIdsReader = reader.ReadSubtree();
								List<string> subscriptionIds = new List<string>();
								while (HasSubtreeNodes(subscriptionIdsReader))
								{
									if (reader.NodeType == XmlNodeType.Element)
									{
										if (subscriptionIdsReader.LocalName == "SubscriptionId")
										{
											subscriptionIdsReader.Read();
											subscriptionIds.Add(subscriptionIdsReader.Value);
										}
									}
									Advance(subscriptionIdsReader);
								}
								// Each ErrorSubscriptionIds element replaces the array rather than
								// extending it.
								target.ErrorSubscriptionIds = subscriptionIds.ToArray();
								break;

							case "ConnectionStatus":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									// LY is set only after ConnectionStatusTypeParser.Parse returns, so it stays false when
									// the element is empty.
									target.ConnectionStatus = ConnectionStatusTypeParser.Parse(reader.Value);
									target.ConnectionStatusSpecified = true;
								}
								break;

							default:
								// Anything else, such as the response class and code, is left to
								// the shared response-message reader.
								this.baseSerializer.Read(reader, target);
								break;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Same single-notification shape as SendNotificationResponseMessageReader, but it fills a different result type.
		/// </summary>
		internal class GetEventsResponseMessageReader : XmlObjectReader<GetEventsResponseMessage>
		{
			private ResponseMessageReader baseSerializer;
			private NotificationReader notificationSerializer;

			public GetEventsResponseMessageReader(string elementName) : base(elementName)
			{
				this.baseSerializer = ResponseMessageReader.GetReader(null);
			}

			public static GetEventsResponseMessageReader GetReader(string elementName)
			{
				GetEventsResponseMessageReader instance = XmlReaderCache.Find<GetEventsResponseMessageReader>(elementName);
				if (instance == null)
				{
					instance = new GetEventsResponseMessageReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, GetEventsResponseMessage target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "Notification")
						{
							this.notificationSerializer = NotificationReader.GetReader("Notification");
							target.Notification = this.notificationSerializer.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Notification");
						}
						else
						{
							this.baseSerializer.Read(reader, target);
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Reads the reply to a subscribe request. The new subscription id and the starting
		/// watermark are taken as text, and everything else goes to ResponseMessageReader.
		/// </summary>
		internal class SubscribeResponseMessageReader : XmlObjectReader<SubscribeResponseMessage>
		{
			private ResponseMessageReader baseSerializer;

			public SubscribeResponseMessageReader(string elementName) : base(elementName)
			{
				this.baseSerializer = ResponseMessageReader.GetReader(null);
			}

			public static SubscribeResponseMessageReader GetReader(string elementName)
			{
				SubscribeResponseMessageReader instance = XmlReaderCache.Find<SubscribeResponseMessageReader>(elementName);
				if (instance == null)
				{
					instance = new SubscribeResponseMessageReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, SubscribeResponseMessage target)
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
							case "SubscriptionId":
								// Empty elements are skipped, keeping any earlier value, so a
								// reused target may still hold an id from a previous read.
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.SubscriptionId = reader.Value;
								}
								break;

							case "Watermark":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.Watermark = reader.Value;
								}
								break;

							default:
								this.baseSerializer.Read(reader, target);
								break;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
	}
