/*
 * Serializes the request bodies of a set of Exchange Web Services operations (search, hold, inbox
 * rules, message tracking, reminders, rooms, team mailboxes, user configuration) into XML. Each
 * writer class works the same way: its static GetWriter returns one cached instance per
 * namespace-and-name pair, and its constructor fetches a shared base-request writer. Write
 * optionally opens the writer's own element and emits the base-request content first. It then
 * emits the type's children in a fixed order and closes the element. Lists go inside wrapper
 * elements with the literal "m" prefix, nested objects go to other cached writers, and optional
 * value-type children are written only when their companion Specified flag is true.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;
using System.Resources;

namespace Rebex.Exchange {
	/// <summary>
	/// Serializes a MarkAllItemsAsReadType as ReadFlag and SuppressReadReceipts, both always
	/// written, followed by an optional FolderIds list whose entries are routed by their runtime
	/// type to one of two folder-id writers.
	/// </summary>
	internal class MarkAllItemsAsReadRequestSerializer : XmlObjectWriter<MarkAllItemsAsReadType> {
		/// <summary>
		/// Writer for the shared base-request content, fetched once in the constructor with a null
		/// element name and this writer's namespace. Write calls it before any own child, so its
		/// output always comes first inside this element.
		/// </summary>
		private BaseRequestXmlWriter Note;
			/// <summary>
			/// Not set by the constructor; Write reassigns it from the cache each time a matching
			/// folder-id entry is met, so between calls it holds the last writer fetched, or null
			/// if none was ever needed.
			/// </summary>
			private DistinguishedFolderIdXmlWriter DistinguishedFolderId;
			private FolderIdXmlWriter FolderId;
		/// <summary>
		/// Passes name and ns to the base writer, which exposes them to Write as ElementName and
		/// XmlNamespace; only the base-request writer is resolved here.
		/// </summary>
		public MarkAllItemsAsReadRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		/// <summary>
		/// Looks the instance up under ns + "/" + name, e.g. ns "urn:a" and name "B" give
		/// "urn:a/B"; a null name gives "urn:a/" because C# concatenation treats null as empty. On
		/// a miss it builds and registers a new instance, so later calls with the same pair share
		/// it, together with its reassigned writer fields.
		/// </summary>
		public static MarkAllItemsAsReadRequestSerializer GetWriter(string name, string ns) {
			MarkAllItemsAsReadRequestSerializer binding = XmlWriterCache.Find<MarkAllItemsAsReadRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new MarkAllItemsAsReadRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Emits, in this order: the own start element when named, base-request content, ReadFlag,
		/// SuppressReadReceipts, FolderIds, then the matching end element. The own element's prefix
		/// comes from XmlNamespacePrefixes, while the FolderIds wrapper always uses "m".
		/// </summary>
		public override void Write(XmlWriter s, MarkAllItemsAsReadType o) {
			// With a null ElementName no element of its own is opened, and the children land
			// directly inside whatever element is currently open on s. This check and the one
			// before the final WriteEndElement must stay in step, or the XML nesting goes out of
			// balance.
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// Written without any flag check, unlike the Specified-gated members in the other
			// writers here, so ReadFlag is passed to ValueWriter on every call.
			ValueWriter.Write(s, o.ReadFlag, "ReadFlag", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.SuppressReadReceipts, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// A null FolderIds writes no element at all; an empty but non-null list still writes
			// an empty FolderIds wrapper.
			if (o.FolderIds != null) {
				s.WriteStartElement("m", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// A null entry in the list throws NullReferenceException at its GetType call,
				// after the FolderIds start element has already been written.
				foreach (BaseFolderId value in o.FolderIds) {
					// The match is on the exact runtime type, not on assignability. An item whose
					// type is neither DistinguishedFolderId nor FolderId, including a subclass of either, writes nothing,
					// while the FolderIds wrapper is still written.
					if (value.GetType() == typeof(DistinguishedFolderId)) {
						// The writer is fetched from the cache once per matching entry; after the
						// first fetch the same instance comes back. Its items go to the types
						// namespace, while the wrapper is in the messages namespace.
						this.DistinguishedFolderId = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.DistinguishedFolderId.Write(s, (DistinguishedFolderId)value);
						}
					// A separate if rather than else-if; since the two exact types differ, at most
					// one branch can match a given entry.
					if (value.GetType() == typeof(FolderId)) {
						this.FolderId = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.FolderId.Write(s, (FolderId)value);
						}
						}
				// Closes the FolderIds wrapper opened before the loop; it runs even when the loop
				// wrote nothing.
				s.WriteEndElement();
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetNonIndexableItemDetailsType: a Mailboxes list of LegacyDN strings followed
	/// by paging members (PageSize, PageItemReference, PageDirection) and the archive-only switch.
	/// </summary>
	internal class GetNonIndexableItemDetailsRequestSerializer : XmlObjectWriter<GetNonIndexableItemDetailsType> {
		private BaseRequestXmlWriter Note;
		public GetNonIndexableItemDetailsRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		/// <summary>
		/// Same caching scheme as the other GetWriter methods; because the key includes the
		/// namespace, one name used under two namespaces yields two separate instances.
		/// </summary>
		public static GetNonIndexableItemDetailsRequestSerializer GetWriter(string name, string ns) {
			GetNonIndexableItemDetailsRequestSerializer binding = XmlWriterCache.Find<GetNonIndexableItemDetailsRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetNonIndexableItemDetailsRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Child order is Mailboxes, PageSize, PageItemReference, PageDirection, SearchArchiveOnly,
		/// after the base-request content; the emitted order is exactly the order of these calls.
		/// </summary>
		public override void Write(XmlWriter s, GetNonIndexableItemDetailsType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// Each mailbox string becomes one LegacyDN element in the types namespace inside an
			// "m:Mailboxes" wrapper, e.g. three strings give a wrapper with three LegacyDN
			// children in list order.
			if (o.Mailboxes != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.Mailboxes) {
					ValueWriter.Write(s, value, "LegacyDN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// PageSize is sent only when flagged: with PageSize 0 and PageSizeSpecified false
			// nothing is written, and with the flag true the element carries 0.
			if (o.PageSizeSpecified) {
				ValueWriter.Write(s, o.PageSize, "PageSize", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// PageItemReference has no flag and sits between the two flagged paging members, so it
			// is handed to ValueWriter on every call.
			ValueWriter.Write(s, o.PageItemReference, "PageItemReference", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.PageDirectionSpecified) {
				ValueWriter.Write(s, o.PageDirection, "PageDirection", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// SearchArchiveOnly false with its flag true is sent as false; with the flag false it
			// is left out whatever its value.
			if (o.SearchArchiveOnlySpecified) {
				ValueWriter.Write(s, o.SearchArchiveOnly, "SearchArchiveOnly", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Same mailbox list as GetNonIndexableItemDetailsRequestSerializer, without paging. Only the archive-only switch is optional.
	/// </summary>
	internal class GetNonIndexableItemStatisticsRequestSerializer : XmlObjectWriter<GetNonIndexableItemStatisticsType> {
		/// <summary>
		/// Base-request writer, fetched in the constructor like every other writer here and written
		/// first.
		/// </summary>
		private BaseRequestXmlWriter Note;
		public GetNonIndexableItemStatisticsRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		/// <summary>
		/// Returns the cached instance for ns + "/" + name, building and registering one on the
		/// first request.
		/// </summary>
		public static GetNonIndexableItemStatisticsRequestSerializer GetWriter(string name, string ns) {
			GetNonIndexableItemStatisticsRequestSerializer binding = XmlWriterCache.Find<GetNonIndexableItemStatisticsRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetNonIndexableItemStatisticsRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Emits base-request content, the Mailboxes wrapper with one LegacyDN element per entry,
		/// then the flagged SearchArchiveOnly.
		/// </summary>
		public override void Write(XmlWriter s, GetNonIndexableItemStatisticsType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.Mailboxes != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.Mailboxes) {
					ValueWriter.Write(s, value, "LegacyDN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// Only this flag decides whether SearchArchiveOnly appears; the value itself is not
			// tested.
			if (o.SearchArchiveOnlySpecified) {
				ValueWriter.Write(s, o.SearchArchiveOnly, "SearchArchiveOnly", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a SetHoldOnMailboxesType: ActionType, HoldId and Query, a Mailboxes list,
	/// Language, two optional booleans, then InPlaceHoldIdentity and ItemHoldPeriod.
	/// </summary>
	internal class SetHoldOnMailboxesRequestSerializer : XmlObjectWriter<SetHoldOnMailboxesType> {
		private BaseRequestXmlWriter Note;
		public SetHoldOnMailboxesRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static SetHoldOnMailboxesRequestSerializer GetWriter(string name, string ns) {
			SetHoldOnMailboxesRequestSerializer binding = XmlWriterCache.Find<SetHoldOnMailboxesRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new SetHoldOnMailboxesRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// The two flagged booleans sit between Language and InPlaceHoldIdentity; every other
		/// member is passed to ValueWriter without a check.
		/// </summary>
		public override void Write(XmlWriter s, SetHoldOnMailboxesType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// The cast boxes the enum so the call binds to the ValueWriter.Write overload that
			// accepts Enum.
			ValueWriter.Write(s, (Enum)o.ActionType, "ActionType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.HoldId, "HoldId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.Query, "Query", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// Null Mailboxes omits the wrapper; an empty list writes an empty one.
			if (o.Mailboxes != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Here each mailbox is written as a String element in the types namespace, not as
				// LegacyDN as in the non-indexable item requests.
				foreach (string value in o.Mailboxes) {
					ValueWriter.Write(s, value, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			ValueWriter.Write(s, o.Language, "Language", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// IncludeNonIndexableItems and Deduplication are independent: either can be sent
			// without the other.
			if (o.IncludeNonIndexableItemsSpecified) {
				ValueWriter.Write(s, o.IncludeNonIndexableItems, "IncludeNonIndexableItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.DeduplicationSpecified) {
				ValueWriter.Write(s, o.Deduplication, "Deduplication", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// The last two members are written unconditionally and close out the children before
			// the own end element.
			ValueWriter.Write(s, o.InPlaceHoldIdentity, "InPlaceHoldIdentity", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.ItemHoldPeriod, "ItemHoldPeriod", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetHoldOnMailboxesType whose only own child is HoldId, written after the
	/// base-request content.
	/// </summary>
	internal class GetHoldOnMailboxesRequestSerializer : XmlObjectWriter<GetHoldOnMailboxesType> {
		private BaseRequestXmlWriter Note;
		public GetHoldOnMailboxesRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetHoldOnMailboxesRequestSerializer GetWriter(string name, string ns) {
			GetHoldOnMailboxesRequestSerializer binding = XmlWriterCache.Find<GetHoldOnMailboxesRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetHoldOnMailboxesRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GetHoldOnMailboxesType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// HoldId is passed to ValueWriter with no null or flag check.
			ValueWriter.Write(s, o.HoldId, "HoldId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetDiscoverySearchConfigurationType: SearchId, then two optional booleans each
	/// gated by its Specified flag.
	/// </summary>
	internal class GetDiscoverySearchConfigurationRequestSerializer : XmlObjectWriter<GetDiscoverySearchConfigurationType> {
		private BaseRequestXmlWriter Note;
		public GetDiscoverySearchConfigurationRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetDiscoverySearchConfigurationRequestSerializer GetWriter(string name, string ns) {
			GetDiscoverySearchConfigurationRequestSerializer binding = XmlWriterCache.Find<GetDiscoverySearchConfigurationRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetDiscoverySearchConfigurationRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GetDiscoverySearchConfigurationType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// SearchId always comes first among the own children.
			ValueWriter.Write(s, o.SearchId, "SearchId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.ExpandGroupMembershipSpecified) {
				ValueWriter.Write(s, o.ExpandGroupMembership, "ExpandGroupMembership", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// Left out entirely when its flag is false, so a false value with a false flag and a
			// missing value look the same on the wire.
			if (o.InPlaceHoldConfigurationOnlySpecified) {
				ValueWriter.Write(s, o.InPlaceHoldConfigurationOnly, "InPlaceHoldConfigurationOnly", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a SearchMailboxesType: a SearchQueries list, ResultType, an optional preview
	/// shape and sort order, Language, Deduplication and the paging trio.
	/// </summary>
	internal class SearchMailboxesRequestSerializer : XmlObjectWriter<SearchMailboxesType> {
		private BaseRequestXmlWriter Note;
			/// <summary>
			/// Writer for each MailboxQuery entry, obtained through
			/// MailboxQuerySerializer.GetInstance and reassigned on every loop iteration.
			/// </summary>
			private MailboxQuerySerializer SearchQuery;
			private PreviewItemResponseShapeWriter PreviewItemResponseShape;
			private FieldOrderSerializer SortBy;
		public SearchMailboxesRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static SearchMailboxesRequestSerializer GetWriter(string name, string ns) {
			SearchMailboxesRequestSerializer binding = XmlWriterCache.Find<SearchMailboxesRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new SearchMailboxesRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// The paging members come last here, in the same PageSize, PageItemReference,
		/// PageDirection order as in the non-indexable item details request.
		/// </summary>
		public override void Write(XmlWriter s, SearchMailboxesType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// Each query becomes a MailboxQuery element in the types namespace inside the
			// "m:SearchQueries" wrapper, in list order; a null list omits the wrapper.
			if (o.SearchQueries != null) {
				s.WriteStartElement("m", "SearchQueries", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (MailboxQuery value in o.SearchQueries) {
					this.SearchQuery = MailboxQuerySerializer.GetInstance("MailboxQuery", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.SearchQuery.Write(s, value);
						}
				s.WriteEndElement();
				}
			ValueWriter.Write(s, o.ResultType, "ResultType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// Nested object written only when non-null; the element name PreviewItemResponseShape
			// is passed to the nested writer rather than written here.
			if (o.PreviewItemResponseShape != null) {
				this.PreviewItemResponseShape = PreviewItemResponseShapeWriter.GetWriter("PreviewItemResponseShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.PreviewItemResponseShape.WriteObject(s, o.PreviewItemResponseShape);
				}
			// SortBy goes through FieldOrderSerializer, again fetched by name and namespace with
			// the element name SortBy in the messages namespace.
			if (o.SortBy != null) {
				this.SortBy = FieldOrderSerializer.GetInstance("SortBy", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.SortBy.WriteObject(s, o.SortBy);
				}
			// Language is unconditional and precedes the flagged Deduplication.
			ValueWriter.Write(s, o.Language, "Language", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.DeduplicationSpecified) {
				ValueWriter.Write(s, o.Deduplication, "Deduplication", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// PageSize 50 with its flag set writes a PageSize element carrying 50; with the flag
			// cleared the element is omitted.
			if (o.PageSizeSpecified) {
				ValueWriter.Write(s, o.PageSize, "PageSize", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			ValueWriter.Write(s, o.PageItemReference, "PageItemReference", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.PageDirectionSpecified) {
				ValueWriter.Write(s, o.PageDirection, "PageDirection", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetSearchableMailboxesType: SearchFilter, always passed to ValueWriter, then
	/// the flagged ExpandGroupMembership.
	/// </summary>
	internal class GetSearchableMailboxesRequestSerializer : XmlObjectWriter<GetSearchableMailboxesType> {
		private BaseRequestXmlWriter Note;
		public GetSearchableMailboxesRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetSearchableMailboxesRequestSerializer GetWriter(string name, string ns) {
			GetSearchableMailboxesRequestSerializer binding = XmlWriterCache.Find<GetSearchableMailboxesRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetSearchableMailboxesRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GetSearchableMailboxesType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			ValueWriter.Write(s, o.SearchFilter, "SearchFilter", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// ExpandGroupMembership is written only when its Specified flag is true.
			if (o.ExpandGroupMembershipSpecified) {
				ValueWriter.Write(s, o.ExpandGroupMembership, "ExpandGroupMembership", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a FindMailboxStatisticsByKeywordsType: lists of mailboxes, keywords, senders,
	/// recipients and message kinds, with Language, a date range and three optional booleans in
	/// between.
	/// </summary>
	internal class FindMailboxStatisticsByKeywordsXmlWriter : XmlObjectWriter<FindMailboxStatisticsByKeywordsType> {
		private BaseRequestXmlWriter Note;
			/// <summary>
			/// Writer for each UserMailbox entry, reassigned from the cache on every iteration of
			/// the Mailboxes loop.
			/// </summary>
			private UserMailboxWriter UserMailbox;
		public FindMailboxStatisticsByKeywordsXmlWriter(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static FindMailboxStatisticsByKeywordsXmlWriter GetWriter(string name, string ns) {
			FindMailboxStatisticsByKeywordsXmlWriter binding = XmlWriterCache.Find<FindMailboxStatisticsByKeywordsXmlWriter>(ns + "/" + name);
			if (binding == null) {
				binding = new FindMailboxStatisticsByKeywordsXmlWriter(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Order is Mailboxes, Keywords, Language, Senders, Recipients, FromDate, ToDate,
		/// MessageTypes, SearchDumpster, IncludePersonalArchive, IncludeUnsearchableItems; each
		/// list is wrapped only when non-null.
		/// </summary>
		public override void Write(XmlWriter s, FindMailboxStatisticsByKeywordsType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.Mailboxes != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each UserMailbox entry is handed to the UserMailbox writer in the types
				// namespace, in list order.
				foreach (UserMailbox value in o.Mailboxes) {
					this.UserMailbox = UserMailboxWriter.GetWriter("UserMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.UserMailbox.Write(s, value);
						}
				s.WriteEndElement();
				}
			if (o.Keywords != null) {
				s.WriteStartElement("m", "Keywords", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Keywords are written as String elements in the types namespace.
				foreach (string value in o.Keywords) {
					ValueWriter.Write(s, value, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// Language is written between the Keywords and Senders lists with no check.
			ValueWriter.Write(s, o.Language, "Language", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.Senders != null) {
				s.WriteStartElement("m", "Senders", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Senders and Recipients use the same item element, SmtpAddress, and differ only
				// in their wrapper names.
				foreach (string value in o.Senders) {
					ValueWriter.Write(s, value, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			if (o.Recipients != null) {
				s.WriteStartElement("m", "Recipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.Recipients) {
					ValueWriter.Write(s, value, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// FromDate and ToDate have separate flags, so a range bounded on one side only sends
			// just that bound.
			if (o.FromDateSpecified) {
				ValueWriter.Write(s, o.FromDate, "FromDate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.ToDateSpecified) {
				ValueWriter.Write(s, o.ToDate, "ToDate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.MessageTypes != null) {
				s.WriteStartElement("m", "MessageTypes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each message kind becomes a SearchItemKind element in the types namespace.
				foreach (SearchItemKindType value in o.MessageTypes) {
					ValueWriter.Write(s, value, "SearchItemKind", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// The three trailing booleans are each gated by their own flag and are written in a
			// fixed order.
			if (o.SearchDumpsterSpecified) {
				ValueWriter.Write(s, o.SearchDumpster, "SearchDumpster", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.IncludePersonalArchiveSpecified) {
				ValueWriter.Write(s, o.IncludePersonalArchive, "IncludePersonalArchive", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.IncludeUnsearchableItemsSpecified) {
				ValueWriter.Write(s, o.IncludeUnsearchableItems, "IncludeUnsearchableItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an UpdateInboxRulesType: MailboxSmtpAddress, an optional RemoveOutlookRuleBlob
	/// and an Operations list whose entries are dispatched by exact runtime type to delete, set or
	/// create writers.
	/// </summary>
	internal class UpdateInboxRulesRequestSerializer : XmlObjectWriter<UpdateInboxRulesType> {
		private BaseRequestXmlWriter Note;
			/// <summary>
			/// These three fields are reassigned from the cache only when an operation of the
			/// matching type is met.
			/// </summary>
			private DeleteRuleOperationWriter DeleteRuleOperation;
			private SetRuleOperationWriter SetRuleOperation;
			private CreateRuleOperationWriter CreateRuleOperation;
		public UpdateInboxRulesRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static UpdateInboxRulesRequestSerializer GetWriter(string name, string ns) {
			UpdateInboxRulesRequestSerializer binding = XmlWriterCache.Find<UpdateInboxRulesRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new UpdateInboxRulesRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// MailboxSmtpAddress and the flagged RemoveOutlookRuleBlob come before Operations, after
		/// the base-request content.
		/// </summary>
		public override void Write(XmlWriter s, UpdateInboxRulesType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			ValueWriter.Write(s, o.MailboxSmtpAddress, "MailboxSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.RemoveOutlookRuleBlobSpecified) {
				ValueWriter.Write(s, o.RemoveOutlookRuleBlob, "RemoveOutlookRuleBlob", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// Operations keep their list order, e.g. a create followed by a delete gives a
			// CreateRuleOperation element and then a DeleteRuleOperation element.
			if (o.Operations != null) {
				s.WriteStartElement("m", "Operations", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// A null entry throws at GetType; an entry whose exact type is none of the three,
				// including a plain RuleOperationType or a further subclass, writes nothing while
				// the wrapper stays.
				foreach (RuleOperationType value in o.Operations) {
					if (value.GetType() == typeof(DeleteRuleOperationType)) {
						this.DeleteRuleOperation = DeleteRuleOperationWriter.GetWriter("DeleteRuleOperation", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.DeleteRuleOperation.Write(s, (DeleteRuleOperationType)value);
						}
					// Independent ifs; the three exact types are distinct, so each entry matches
					// at most one branch.
					if (value.GetType() == typeof(SetRuleOperationType)) {
						this.SetRuleOperation = SetRuleOperationWriter.GetWriter("SetRuleOperation", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.SetRuleOperation.Write(s, (SetRuleOperationType)value);
						}
					if (value.GetType() == typeof(CreateRuleOperationType)) {
						this.CreateRuleOperation = CreateRuleOperationWriter.GetWriter("CreateRuleOperation", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.CreateRuleOperation.Write(s, (CreateRuleOperationType)value);
						}
						}
				// Closes the Operations wrapper whether or not any entry produced output.
				s.WriteEndElement();
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetInboxRulesType whose only own child is MailboxSmtpAddress.
	/// </summary>
	internal class GetInboxRulesRequestSerializer : XmlObjectWriter<GetInboxRulesType> {
		private BaseRequestXmlWriter Note;
		public GetInboxRulesRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetInboxRulesRequestSerializer GetWriter(string name, string ns) {
			GetInboxRulesRequestSerializer binding = XmlWriterCache.Find<GetInboxRulesRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetInboxRulesRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GetInboxRulesType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// MailboxSmtpAddress is written without any null or flag check.
			ValueWriter.Write(s, o.MailboxSmtpAddress, "MailboxSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a tracking-report request. RecipientFilter is written through the address binding
	/// under that element name, only when RecipientFilter is non-null.
	/// </summary>
	internal class GetMessageTrackingReportRequestSerializer : XmlObjectWriter<GetMessageTrackingReportRequestType> {
		private BaseRequestXmlWriter Note;
			/// <summary>
			/// Fetched with the element name RecipientFilter each time a filter is present.
			/// </summary>
			private EmailAddressXmlWriter RecipientAddress;
			/// <summary>
			/// Writer for each tracking property, reassigned from the cache on every iteration of
			/// the Properties loop.
			/// </summary>
			private TrackingPropertyWriter AnyPropertyReference;
		public GetMessageTrackingReportRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetMessageTrackingReportRequestSerializer GetWriter(string name, string ns) {
			GetMessageTrackingReportRequestSerializer binding = XmlWriterCache.Find<GetMessageTrackingReportRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetMessageTrackingReportRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Order is Scope, ReportTemplate, RecipientFilter, MessageTrackingReportId,
		/// ReturnQueueEvents, DiagnosticsLevel, Properties, after the base-request content.
		/// </summary>
		public override void Write(XmlWriter s, GetMessageTrackingReportRequestType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			ValueWriter.Write(s, o.Scope, "Scope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// Boxed to Enum so that the overload taking Enum is chosen.
			ValueWriter.Write(s, (Enum)o.ReportTemplate, "ReportTemplate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.RecipientFilter != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("RecipientFilter", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.RecipientFilter);
				}
			// Written unconditionally, unlike the address and the flagged ReturnQueueEvents around
			// it.
			ValueWriter.Write(s, o.MessageTrackingReportId, "MessageTrackingReportId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.ReturnQueueEventsSpecified) {
				ValueWriter.Write(s, o.ReturnQueueEvents, "ReturnQueueEvents", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			ValueWriter.Write(s, o.DiagnosticsLevel, "DiagnosticsLevel", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.Properties != null) {
				s.WriteStartElement("m", "Properties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each property is written by the cached TrackingPropertyWriter in the types
				// namespace, inside the "m:Properties" wrapper.
				foreach (TrackingProperty value in o.Properties) {
					this.AnyPropertyReference = TrackingPropertyWriter.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.AnyPropertyReference.Write(s, value);
						}
				s.WriteEndElement();
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a FindMessageTrackingReportRequestType: Scope and Domain, up to four optional
	/// addresses, Subject, a date range, MessageId, DiagnosticsLevel, ServerHint and a Properties
	/// list.
	/// </summary>
	internal class FindMessageTrackingReportRequestSerializer : XmlObjectWriter<FindMessageTrackingReportRequestType> {
		private BaseRequestXmlWriter Note;
			/// <summary>
			/// Reassigned up to four times per call, each time with a different element name, so at
			/// the end of Write it refers to the writer fetched last.
			/// </summary>
			private EmailAddressXmlWriter RecipientAddress;
			private TrackingPropertyWriter AnyPropertyReference;
		public FindMessageTrackingReportRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static FindMessageTrackingReportRequestSerializer GetWriter(string name, string ns) {
			FindMessageTrackingReportRequestSerializer binding = XmlWriterCache.Find<FindMessageTrackingReportRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new FindMessageTrackingReportRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// The four addresses are Sender, PurportedSender, Recipient and FederatedDeliveryMailbox,
		/// each written only when non-null and each under its own element name in the messages
		/// namespace.
		/// </summary>
		public override void Write(XmlWriter s, FindMessageTrackingReportRequestType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			ValueWriter.Write(s, o.Scope, "Scope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.Domain, "Domain", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.Sender != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("Sender", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.Sender);
				}
			if (o.PurportedSender != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("PurportedSender", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.PurportedSender);
				}
			if (o.Recipient != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("Recipient", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.Recipient);
				}
			ValueWriter.Write(s, o.Subject, "Subject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// StartDateTime and EndDateTime are gated separately, so either bound can be sent
			// alone.
			if (o.StartDateTimeSpecified) {
				ValueWriter.Write(s, o.StartDateTime, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.EndDateTimeSpecified) {
				ValueWriter.Write(s, o.EndDateTime, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// MessageId sits between the date range and FederatedDeliveryMailbox and is written
			// without a check.
			ValueWriter.Write(s, o.MessageId, "MessageId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.FederatedDeliveryMailbox != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("FederatedDeliveryMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.FederatedDeliveryMailbox);
				}
			// DiagnosticsLevel and ServerHint are unconditional and precede the Properties list.
			ValueWriter.Write(s, o.DiagnosticsLevel, "DiagnosticsLevel", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.ServerHint, "ServerHint", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.Properties != null) {
				s.WriteStartElement("m", "Properties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (TrackingProperty value in o.Properties) {
					this.AnyPropertyReference = TrackingPropertyWriter.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.AnyPropertyReference.Write(s, value);
						}
				s.WriteEndElement();
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetServiceConfigurationType: an optional ActingAs address, a
	/// RequestedConfiguration list and optional ConfigurationRequestDetails.
	/// </summary>
	internal class GetServiceConfigurationRequestSerializer : XmlObjectWriter<GetServiceConfigurationType> {
		private BaseRequestXmlWriter Note;
			private EmailAddressXmlWriter RecipientAddress;
			private ConfigurationRequestDetailsWriter ConfigurationRequestDetails;
		public GetServiceConfigurationRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetServiceConfigurationRequestSerializer GetWriter(string name, string ns) {
			GetServiceConfigurationRequestSerializer binding = XmlWriterCache.Find<GetServiceConfigurationRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetServiceConfigurationRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GetServiceConfigurationType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// ActingAs goes through the address writer under its own element name, and is left out
			// when null.
			if (o.ActingAs != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("ActingAs", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.ActingAs);
				}
			if (o.RequestedConfiguration != null) {
				s.WriteStartElement("m", "RequestedConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Unlike the other lists in this file, each item here, a ConfigurationName, is
				// written in the messages namespace rather than the types namespace.
				foreach (ServiceConfigurationType value in o.RequestedConfiguration) {
					ValueWriter.Write(s, value, "ConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// The nested details writer receives the element name ConfigurationRequestDetails and
			// is used only when the details are non-null.
			if (o.ConfigurationRequestDetails != null) {
				this.ConfigurationRequestDetails = ConfigurationRequestDetailsWriter.GetWriter("ConfigurationRequestDetails", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.ConfigurationRequestDetails.WriteObject(s, o.ConfigurationRequestDetails);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a PerformReminderActionType as a ReminderItemActions list, each entry written by
	/// the ReminderItemAction writer in the types namespace.
	/// </summary>
	internal class PerformReminderActionRequestSerializer : XmlObjectWriter<PerformReminderActionType> {
		private BaseRequestXmlWriter Note;
			private ReminderItemActionWriter ReminderItemAction;
		public PerformReminderActionRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static PerformReminderActionRequestSerializer GetWriter(string name, string ns) {
			PerformReminderActionRequestSerializer binding = XmlWriterCache.Find<PerformReminderActionRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new PerformReminderActionRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, PerformReminderActionType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.ReminderItemActions != null) {
				s.WriteStartElement("m", "ReminderItemActions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Entries are written in list order; a null list omits the wrapper and an empty
				// one writes it empty.
				foreach (ReminderItemActionType value in o.ReminderItemActions) {
					this.ReminderItemAction = ReminderItemActionWriter.GetWriter("ReminderItemAction", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.ReminderItemAction.Write(s, value);
						}
				s.WriteEndElement();
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a reminders request. All four children are optional and each is sent only when
	/// its flag is set: VA for BeginTime, HA for EndTime, IA for MaxItems and ReminderTypeSpecified for ReminderType.
	/// A zero MaxItems is therefore sent only when IA is true.
	/// </summary>
	internal class GetRemindersRequestSerializer : XmlObjectWriter<GetRemindersType> {
		private BaseRequestXmlWriter Note;
		public GetRemindersRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetRemindersRequestSerializer GetWriter(string name, string ns) {
			GetRemindersRequestSerializer binding = XmlWriterCache.Find<GetRemindersRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetRemindersRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Emits base-request content, then BeginTime, EndTime, MaxItems and ReminderType in that
		/// order, each only when its Specified flag is true.
		/// </summary>
		public override void Write(XmlWriter s, GetRemindersType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.BeginTimeSpecified) {
				ValueWriter.Write(s, o.BeginTime, "BeginTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.EndTimeSpecified) {
				ValueWriter.Write(s, o.EndTime, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.MaxItemsSpecified) {
				ValueWriter.Write(s, o.MaxItems, "MaxItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// Boxed to Enum to bind to the Enum overload of ValueWriter.Write.
			if (o.ReminderTypeSpecified) {
				ValueWriter.Write(s, (Enum)o.ReminderType, "ReminderType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is RoomList, omitted when RoomList is null.
	/// </summary>
	internal class GetRoomsRequestSerializer : XmlObjectWriter<GetRoomsType> {
		private BaseRequestXmlWriter Note;
			private EmailAddressXmlWriter RecipientAddress;
		public GetRoomsRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetRoomsRequestSerializer GetWriter(string name, string ns) {
			GetRoomsRequestSerializer binding = XmlWriterCache.Find<GetRoomsRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetRoomsRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// With RoomList null the output holds only the own element (when named) and the
		/// base-request content.
		/// </summary>
		public override void Write(XmlWriter s, GetRoomsType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			// RoomList is written by the email-address writer under the element name RoomList in
			// the messages namespace.
			if (o.RoomList != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("RoomList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WriteObject(s, o.RoomList);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetRoomListsType, which has no children of its own: only the optional own
	/// element around the base-request content.
	/// </summary>
	internal class GetRoomListsRequestSerializer : XmlObjectWriter<GetRoomListsType> {
		private BaseRequestXmlWriter Note;
		public GetRoomListsRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static GetRoomListsRequestSerializer GetWriter(string name, string ns) {
			GetRoomListsRequestSerializer binding = XmlWriterCache.Find<GetRoomListsRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new GetRoomListsRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GetRoomListsType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			// The base-request content is the whole body of this request.
			this.Note.Write(s, o);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is EmailAddress, omitted when EmailAddress is null.
	/// </summary>
	internal class UnpinTeamMailboxRequestSerializer : XmlObjectWriter<UnpinTeamMailboxType> {
		private BaseRequestXmlWriter Note;
			private EmailAddressXmlWriter EmailAddress;
		public UnpinTeamMailboxRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static UnpinTeamMailboxRequestSerializer GetWriter(string name, string ns) {
			UnpinTeamMailboxRequestSerializer binding = XmlWriterCache.Find<UnpinTeamMailboxRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new UnpinTeamMailboxRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// EmailAddress is written through the address writer under that element name in the
		/// messages namespace.
		/// </summary>
		public override void Write(XmlWriter s, UnpinTeamMailboxType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.EmailAddress != null) {
				this.EmailAddress = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.EmailAddress.WriteObject(s, o.EmailAddress);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a SetTeamMailboxType: an optional EmailAddress, then SharePointSiteUrl and State,
	/// both always written.
	/// </summary>
	internal class SetTeamMailboxRequestSerializer : XmlObjectWriter<SetTeamMailboxType> {
		private BaseRequestXmlWriter Note;
			private EmailAddressXmlWriter EmailAddress;
		public SetTeamMailboxRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static SetTeamMailboxRequestSerializer GetWriter(string name, string ns) {
			SetTeamMailboxRequestSerializer binding = XmlWriterCache.Find<SetTeamMailboxRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new SetTeamMailboxRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// Order is EmailAddress, SharePointSiteUrl, State, after the base-request content.
		/// </summary>
		public override void Write(XmlWriter s, SetTeamMailboxType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.EmailAddress != null) {
				this.EmailAddress = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.EmailAddress.WriteObject(s, o.EmailAddress);
				}
			ValueWriter.Write(s, o.SharePointSiteUrl, "SharePointSiteUrl", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// Boxed to Enum so the Enum overload of ValueWriter.Write handles State.
			ValueWriter.Write(s, (Enum)o.State, "State", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is UserConfiguration, omitted when UserConfiguration is null.
	/// </summary>
	internal class UpdateUserConfigurationRequestSerializer : XmlObjectWriter<UpdateUserConfigurationType> {
		private BaseRequestXmlWriter Note;
			private UserConfigurationXmlWriter UserConfiguration;
		public UpdateUserConfigurationRequestSerializer(string name, string ns) : base(name, ns) {
			this.Note = BaseRequestXmlWriter.GetWriter(null, ns);
		}
		public static UpdateUserConfigurationRequestSerializer GetWriter(string name, string ns) {
			UpdateUserConfigurationRequestSerializer binding = XmlWriterCache.Find<UpdateUserConfigurationRequestSerializer>(ns + "/" + name);
			if (binding == null) {
				binding = new UpdateUserConfigurationRequestSerializer(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		/// <summary>
		/// UserConfiguration is written by the nested writer under the element name
		/// UserConfiguration in the messages namespace.
		/// </summary>
		public override void Write(XmlWriter s, UpdateUserConfigurationType o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.Write(s, o);
			if (o.UserConfiguration != null) {
				this.UserConfiguration = UserConfigurationXmlWriter.GetWriter("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.UserConfiguration.WriteObject(s, o.UserConfiguration);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
}
