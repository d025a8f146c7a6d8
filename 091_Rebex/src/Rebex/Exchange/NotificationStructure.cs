using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
		/// <summary>
		/// Reads a response wrapper that holds a single notification. Other names go to the shared
		/// base reader.
		/// </summary>
		internal class SWC : BE<AUY>
		{
			private CS baseSerializer;
			private VWC notificationSerializer;

			public SWC(string elementName) : base(elementName)
			{
				this.baseSerializer = CS.UE(null);
			}

			public static SWC UE(string elementName)
			{
				SWC instance = ZE.R<SWC>(elementName);
				if (instance == null)
				{
					instance = new SWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, AUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "Notification")
						{
							this.notificationSerializer = VWC.UE("Notification");
							// QY holds only one notification, so a second Notification element
							// replaces the first.
							target.QY = this.notificationSerializer.WE(reader.ReadSubtree());
							TE(reader, "Notification");
						}
						else
						{
							this.baseSerializer.WE(reader, target);
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Reads one notification: its subscription id, previous watermark, more-events flag, and
		/// an ordered list of events.
		/// </summary>
		internal class VWC : BE<TUY>
		{
			private PWC movedOrCopiedEventSerializer;
			private HWC objectChangedEventSerializer;
			private ZWC statusEventSerializer;
			private IWC modifiedEventSerializer;

			public VWC(string elementName) : base(elementName)
			{
			}

			public static VWC UE(string elementName)
			{
				VWC instance = ZE.R<VWC>(elementName);
				if (instance == null)
				{
					instance = new VWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, TUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				// Starts from any events already in the target and appends to them, so reading
				// into the same target twice adds to the lists rather than replacing them.
				List<JUY> events;
				if (target.T == null)
				{
					events = new List<JUY>();
				}
				else
				{
					events = new List<JUY>(target.T);
				}
				// eventTypes runs parallel to events: index i names the kind of event at index i.
				// Every case below adds to both lists so the two stay the same length.
				List<ItemsChoiceType> eventTypes;
				if (target.J == null)
				{
					eventTypes = new List<ItemsChoiceType>();
				}
				else
				{
					eventTypes = new List<ItemsChoiceType>(target.J);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						switch (reader.LocalName)
						{
							case "SubscriptionId":
								// An empty element carries no text, so the field keeps whatever
								// value it had before.
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.D = reader.Value;
								}
								break;

							case "PreviousWatermark":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.C = reader.Value;
								}
								break;

							case "MoreEvents":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									// Convert.ToBoolean accepts only "True" or "False", ignoring
									// case and surrounding whitespace. XML forms such as "1" throw
									// FormatException.
									target.O = Convert.ToBoolean(reader.Value);
									// A records that MoreEvents was actually present, which tells
									// an absent flag apart from an explicit false in O.
									target.A = true;
								}
								break;

							case "CopiedEvent":
								// Copied and moved events share one reader because they carry the
								// same old/new id fields. The element name passed in selects which
								// element it reads.
								this.movedOrCopiedEventSerializer = PWC.UE("CopiedEvent");
								events.Add(this.movedOrCopiedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "CopiedEvent");
								eventTypes.Add(ItemsChoiceType.CopiedEvent);
								break;

							case "NewMailEvent":
								// New mail, free/busy, created and deleted events share one reader
								// and one data shape. Only the entry added to eventTypes tells
								// them apart.
								this.objectChangedEventSerializer = HWC.UE("NewMailEvent");
								events.Add(this.objectChangedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "NewMailEvent");
								eventTypes.Add(ItemsChoiceType.NewMailEvent);
								break;

							case "StatusEvent":
								this.statusEventSerializer = ZWC.UE("StatusEvent");
								events.Add(this.statusEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "StatusEvent");
								eventTypes.Add(ItemsChoiceType.StatusEvent);
								break;

							case "FreeBusyChangedEvent":
								this.objectChangedEventSerializer = HWC.UE("FreeBusyChangedEvent");
								events.Add(this.objectChangedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "FreeBusyChangedEvent");
								eventTypes.Add(ItemsChoiceType.FreeBusyChangedEvent);
								break;

							case "CreatedEvent":
								this.objectChangedEventSerializer = HWC.UE("CreatedEvent");
								events.Add(this.objectChangedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "CreatedEvent");
								eventTypes.Add(ItemsChoiceType.CreatedEvent);
								break;

							case "DeletedEvent":
								this.objectChangedEventSerializer = HWC.UE("DeletedEvent");
								events.Add(this.objectChangedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "DeletedEvent");
								eventTypes.Add(ItemsChoiceType.DeletedEvent);
								break;

							case "MovedEvent":
								this.movedOrCopiedEventSerializer = PWC.UE("MovedEvent");
								events.Add(this.movedOrCopiedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "MovedEvent");
								eventTypes.Add(ItemsChoiceType.MovedEvent);
								break;

							case "ModifiedEvent":
								this.modifiedEventSerializer = IWC.UE("ModifiedEvent");
								events.Add(this.modifiedEventSerializer.WE(reader.ReadSubtree()));
								TE(reader, "ModifiedEvent");
								eventTypes.Add(ItemsChoiceType.ModifiedEvent);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
				// The arrays are written only after the loop has finished. If parsing throws
				// partway, the target keeps its previous arrays.
				target.T = events.ToArray();
				target.J = eventTypes.ToArray();
			}
		}
		/// <summary>
		/// Base reader for every event. It only picks up Watermark; all other names are ignored.
		/// </summary>
		internal class ZWC : BE<JUY>
		{
			public ZWC(string elementName) : base(elementName)
			{
			}

			public static ZWC UE(string elementName)
			{
				ZWC instance = ZE.R<ZWC>(elementName);
				if (instance == null)
				{
					instance = new ZWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, JUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						// An empty Watermark leaves D unchanged instead of setting it to an empty
						// string.
						if (reader.LocalName == "Watermark" && !reader.IsEmptyElement)
						{
							reader.Read();
							target.D = reader.Value;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Reader for events about a single object. ItemId and FolderId both write O, so an event
		/// records either an item or a folder, and the last one read wins.
		/// </summary>
		internal class HWC : BE<RUY>
		{
			private ZWC baseSerializer;
			private JS itemIdSerializer;
			private KZ folderIdSerializer;

			public HWC(string elementName) : base(elementName)
			{
				this.baseSerializer = ZWC.UE(null);
			}

			public static HWC UE(string elementName)
			{
				HWC instance = ZE.R<HWC>(elementName);
				if (instance == null)
				{
					instance = new HWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, RUY target)
			{
				if (OE(reader))
				{
					AE(reader);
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
									// Convert.ToDateTime parses using the current culture. An ISO
									// 8601 value with an offset is converted to local time, and
									// text it cannot parse throws FormatException.
									target.C = Convert.ToDateTime(reader.Value);
								}
								break;

							case "ItemId":
								this.itemIdSerializer = JS.UE("ItemId");
								target.O = this.itemIdSerializer.WE(reader.ReadSubtree());
								TE(reader, "ItemId");
								break;

							case "FolderId":
								this.folderIdSerializer = KZ.UE("FolderId");
								target.O = this.folderIdSerializer.WE(reader.ReadSubtree());
								TE(reader, "FolderId");
								break;

							// The parent folder goes into A, separate from O, so it never
							// overwrites the item or folder id.
							case "ParentFolderId":
								this.folderIdSerializer = KZ.UE("ParentFolderId");
								target.A = this.folderIdSerializer.WE(reader.ReadSubtree());
								TE(reader, "ParentFolderId");
								break;

							// Anything else, such as Watermark, falls through to the event base
							// reader against the same target.
							default:
								this.baseSerializer.WE(reader, target);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Moved and copied events add the earlier location. OldItemId and OldFolderId share T,
		/// just as the current ids share O.
		/// </summary>
		internal class PWC : BE<QUY>
		{
			private HWC baseSerializer;
			private JS itemIdSerializer;
			private KZ folderIdSerializer;

			public PWC(string elementName) : base(elementName)
			{
				this.baseSerializer = HWC.UE(null);
			}

			public static PWC UE(string elementName)
			{
				PWC instance = ZE.R<PWC>(elementName);
				if (instance == null)
				{
					instance = new PWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, QUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						switch (reader.LocalName)
						{
							case "OldItemId":
								this.itemIdSerializer = JS.UE("OldItemId");
								target.T = this.itemIdSerializer.WE(reader.ReadSubtree());
								TE(reader, "OldItemId");
								break;

							case "OldFolderId":
								this.folderIdSerializer = KZ.UE("OldFolderId");
								target.T = this.folderIdSerializer.WE(reader.ReadSubtree());
								TE(reader, "OldFolderId");
								break;

							case "OldParentFolderId":
								this.folderIdSerializer = KZ.UE("OldParentFolderId");
								target.J = this.folderIdSerializer.WE(reader.ReadSubtree());
								TE(reader, "OldParentFolderId");
								break;

							// Current ids, timestamp and watermark are filled by the single-object
							// event reader through this fallback.
							default:
								this.baseSerializer.WE(reader, target);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// A modified event adds an optional unread count on top of the single-object event fields.
		/// </summary>
		internal class IWC : BE<KUY>
		{
			private HWC baseSerializer;

			public IWC(string elementName) : base(elementName)
			{
				this.baseSerializer = HWC.UE(null);
			}

			public static IWC UE(string elementName)
			{
				IWC instance = ZE.R<IWC>(elementName);
				if (instance == null)
				{
					instance = new IWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, KUY target)
			{
				if (OE(reader))
				{
					AE(reader);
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
								// Convert.ToInt32 throws FormatException on non-numeric text and
								// OverflowException outside the Int32 range, which is -2147483648
								// to 2147483647.
								target.R = Convert.ToInt32(reader.Value);
								// Q marks that a count was present, so a real count of 0 can be
								// told apart from a missing one.
								target.Q = true;
							}
						}
						else
						{
							this.baseSerializer.WE(reader, target);
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Reads a response that can hold many notifications, the subscription ids that failed, and
		/// a connection status.
		/// </summary>
		internal class BWC : BE<UUY>
		{
			private CS baseSerializer;
			private VWC notificationSerializer;

			public BWC(string elementName) : base(elementName)
			{
				this.baseSerializer = CS.UE(null);
			}

			public static BWC UE(string elementName)
			{
				BWC instance = ZE.R<BWC>(elementName);
				if (instance == null)
				{
					instance = new BWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, UUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						switch (reader.LocalName)
						{
							case "Notifications":
								XmlReader notificationsReader = reader.ReadSubtree();
								// A fresh list is built on each pass, so a second Notifications
								// element replaces KY rather than adding to it.
								List<TUY> notifications = new List<TUY>();
								while (JE(notificationsReader))
								{
									if (notificationsReader.NodeType == XmlNodeType.Element)
									{
										if (notificationsReader.LocalName == "Notification")
										{
											this.notificationSerializer = VWC.UE("Notification");
											notifications.Add(this.notificationSerializer.WE(notificationsReader.ReadSubtree()));
											TE(notificationsReader, "Notification");
										}
									}
									AE(notificationsReader);
								}
								target.KY = notifications.ToArray();
								break;

							case "ErrorSubscriptionIds":
								XmlReader subscriptionIdsReader = reader.ReadSubtree();
								// An empty ErrorSubscriptionIds element leaves UY as an empty
								// array, not null.
								List<string> subscriptionIds = new List<string>();
								while (JE(subscriptionIdsReader))
								{
									if (reader.NodeType == XmlNodeType.Element)
									{
										if (subscriptionIdsReader.LocalName == "SubscriptionId")
										{
											subscriptionIdsReader.Read();
											subscriptionIds.Add(subscriptionIdsReader.Value);
										}
									}
									AE(subscriptionIdsReader);
								}
								target.UY = subscriptionIds.ToArray();
								break;

							case "ConnectionStatus":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									// LY is set only after OZC.D returns, so it stays false when
									// the element is empty.
									target.GY = OZC.D(reader.Value);
									target.LY = true;
								}
								break;

							default:
								this.baseSerializer.WE(reader, target);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Same single-notification shape as SWC, but it fills a different result type.
		/// </summary>
		internal class FWC : BE<GUY>
		{
			private CS baseSerializer;
			private VWC notificationSerializer;

			public FWC(string elementName) : base(elementName)
			{
				this.baseSerializer = CS.UE(null);
			}

			public static FWC UE(string elementName)
			{
				FWC instance = ZE.R<FWC>(elementName);
				if (instance == null)
				{
					instance = new FWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, GUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "Notification")
						{
							this.notificationSerializer = VWC.UE("Notification");
							target.QY = this.notificationSerializer.WE(reader.ReadSubtree());
							TE(reader, "Notification");
						}
						else
						{
							this.baseSerializer.WE(reader, target);
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Reads a subscription id and watermark pair. An empty element leaves the matching field
		/// unchanged, and any other name goes to the base reader.
		/// </summary>
		internal class XWC : BE<LUY>
		{
			private CS baseSerializer;

			public XWC(string elementName) : base(elementName)
			{
				this.baseSerializer = CS.UE(null);
			}

			public static XWC UE(string elementName)
			{
				XWC instance = ZE.R<XWC>(elementName);
				if (instance == null)
				{
					instance = new XWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, LUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						switch (reader.LocalName)
						{
							case "SubscriptionId":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.NY = reader.Value;
								}
								break;

							case "Watermark":
								if (!reader.IsEmptyElement)
								{
									reader.Read();
									target.EY = reader.Value;
								}
								break;

							default:
								this.baseSerializer.WE(reader, target);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
	}
