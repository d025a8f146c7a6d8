/*
 * Turns XML responses into objects for alternate IDs, item and folder-hierarchy sync changes, and
 * calendar folders with their permission sets. Each reader walks one element with the same
 * do/while over IsAtStart, Advance, NeedsAdvance and HasMoreNodes. It switches on LocalName,
 * writes simple values onto the target object, and hands most nested elements to another reader
 * through ReadSubtree followed by SkipToEndElement. Type hierarchies are mirrored by composition:
 * a derived reader holds a base reader fetched with a null key and passes it every unmatched name
 * with the same object. Repeated children collect in lists seeded from existing arrays and are
 * written back after the loop.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Security;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
	using Rebex;
	using System.IO;
	
	/// <summary>
	/// Reads only the Format value common to the alternate-ID shapes. It has no typed Read
	/// override, so the derived readers below reach it by calling Read(reader, o) from their
	/// default branch with their own, more specific object. A name other than Format passes through
	/// the switch without effect.
	/// </summary>
	internal class AlternateIdBaseReader : XmlObjectReader {
	
		public AlternateIdBaseReader(string sNamespace) : base(sNamespace) { }
	
		/// <summary>
		/// Instances are cached per namespace through XmlReaderCache. A cached reader is returned rather than a
		/// new one being built, so reader fields hold only per-call scratch state.
		/// </summary>
		public static AlternateIdBaseReader GetReader(string sNamespace) {
	       
			// When Find yields null for this key, a reader is built and registered, so the next
			// GetReader call with the same string gets this same instance. Every GetReader in this
			// file repeats this find-or-add pattern for its own reader type.
			AlternateIdBaseReader ret = XmlReaderCache.Find<AlternateIdBaseReader>(sNamespace);
			if(ret == null) {
				ret = new AlternateIdBaseReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		
		/// <summary>
		/// The match covers attribute nodes as well as elements. For an attribute,
		/// ReadContentAsString returns that attribute's value, so Format="X" hands the string X to
		/// the parser unchanged.
		/// </summary>
		public void Read(XmlReader reader, AlternateIdBase o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Format"): {
								string srValue = reader.ReadContentAsString();
								// If IdFormatTypeParser.Parse throws, the assignment never runs
								// and o.Format keeps whatever value it held before this call.
								o.Format = IdFormatTypeParser.Parse(srValue);
								break;
							}						}
						break;				}
				// Because this is a do/while, the node the reader sits on after the optional first
				// Advance is inspected before HasMoreNodes is ever consulted.
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	/// <summary>
	/// Adds FolderId to the alternate-ID fields and defers every other name to the shared base
	/// reader, so one AlternatePublicFolderId gathers both its own value and Format.
	/// </summary>
	internal class AlternatePublicFolderIdReader : XmlObjectReader<AlternatePublicFolderId> {
	
		/// <summary>
		/// Set once in the constructor and never replaced, unlike the child-reader fields further
		/// down, which are reassigned from GetReader each time their element is met.
		/// </summary>
		private AlternateIdBaseReader baseReader;
		
		public AlternatePublicFolderIdReader(string sNamespace) : base(sNamespace) {
			// The base reader is created with a null namespace, so all derived readers share one
			// cached AlternateIdBaseReader instance.
			this.baseReader = AlternateIdBaseReader.GetReader(null);	}
	
		public static AlternatePublicFolderIdReader GetReader(string sNamespace) {
	       
			AlternatePublicFolderIdReader ret = XmlReaderCache.Find<AlternatePublicFolderIdReader>(sNamespace);
			if(ret == null) {
				ret = new AlternatePublicFolderIdReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// FolderId is taken from the element's text. Everything else is passed down to AlternateIdBaseReader, so
		/// Format is set on the same object.
		/// </summary>
		public override void Read(XmlReader reader, AlternatePublicFolderId o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("FolderId"): {
								// The value is stored exactly as ReadContentAsString returns it;
								// no trimming, format check or empty-string test is applied to
								// FolderId.
								o.FolderId = reader.ReadContentAsString();
								break;							}						default:
							baseReader.Read(reader, o);
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	internal class AlternatePublicFolderItemIdReader : XmlObjectReader<AlternatePublicFolderItemId> {
	
		private AlternatePublicFolderIdReader baseReader;
		
		public AlternatePublicFolderItemIdReader(string sNamespace) : base(sNamespace) {
			// Chains to the public-folder reader rather than straight to AlternateIdBaseReader, so
			// FolderId is still recognised when an item ID is read and only ItemId needs handling
			// here.
			this.baseReader = AlternatePublicFolderIdReader.GetReader(null);	}
	
		public static AlternatePublicFolderItemIdReader GetReader(string sNamespace) {
	       
			AlternatePublicFolderItemIdReader ret = XmlReaderCache.Find<AlternatePublicFolderItemIdReader>(sNamespace);
			if(ret == null) {
				ret = new AlternatePublicFolderItemIdReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Unknown names go to AlternatePublicFolderIdReader and then AlternateIdBaseReader. The cast lets one object collect ItemId, FolderId
		/// and Format.
		/// </summary>
		public override void Read(XmlReader reader, AlternatePublicFolderItemId o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("ItemId"): {
								// ItemId is taken raw, like FolderId above; a second ItemId in the
								// same element simply overwrites the first.
								o.ItemId = reader.ReadContentAsString();
								break;							}						default:
							baseReader.Read(reader, o);
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	/// <summary>
	/// Reads Id, Mailbox and IsArchive for a mailbox-based alternate ID and leaves Format to the
	/// shared AlternateIdBaseReader through the default branch.
	/// </summary>
	internal class AlternateIdReader : XmlObjectReader<AlternateId> {
	
		private AlternateIdBaseReader baseReader;
		
		public AlternateIdReader(string sNamespace) : base(sNamespace) {
			this.baseReader = AlternateIdBaseReader.GetReader(null);	}
	
		public static AlternateIdReader GetReader(string sNamespace) {
	       
			AlternateIdReader ret = XmlReaderCache.Find<AlternateIdReader>(sNamespace);
			if(ret == null) {
				ret = new AlternateIdReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void Read(XmlReader reader, AlternateId o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Id"): {
								// Id and Mailbox are plain strings copied without checks; when
								// either appears twice the later value wins.
								o.Id = reader.ReadContentAsString();
								break;							}							case("Mailbox"): {
								o.Mailbox = reader.ReadContentAsString();
								break;							}							case("IsArchive"): {
								// ReadContentAsBoolean follows xs:boolean rules: "true" or "1"
								// give true, "false" or "0" give false, and anything else throws
								// FormatException before IsArchiveSpecified is reached.
								o.IsArchive = reader.ReadContentAsBoolean();
								// The flag records that IsArchive was present. Without it an
								// explicit false could not be told apart from an IsArchive that
								// never arrived.
								o.IsArchiveSpecified = true;
								break;							}						default:
							baseReader.Read(reader, o);
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponse]
	internal class SyncFolderItemsResponseMessageReader : XmlObjectReader<SyncFolderItemsResponseMessage> {
	
		/// <summary>
		/// Fetched with a null key, the same key SyncFolderHierarchyResponseMessageReader uses, so
		/// both message readers end up with whatever single instance the cache holds for that key.
		/// </summary>
		private ResponseMessageReader baseReader;
		
		/// <summary>
		/// Assigned from GetReader every time a Changes element is met; the value left over from an
		/// earlier call is never read before being replaced.
		/// </summary>
		private SyncFolderItemsChangesReader changesReader;
		
		public SyncFolderItemsResponseMessageReader(string sNamespace) : base(sNamespace) {
			this.baseReader = ResponseMessageReader.GetReader(null);	}
	
		public static SyncFolderItemsResponseMessageReader GetReader(string sNamespace) {
	       
			SyncFolderItemsResponseMessageReader ret = XmlReaderCache.Find<SyncFolderItemsResponseMessageReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderItemsResponseMessageReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Fills SyncState, IncludesLastItemInRange and Changes from child elements; each is
		/// matched by local name only, so the prefix or namespace of the element does not affect
		/// the match.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderItemsResponseMessage o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("SyncState"): {
								// An empty <SyncState/> leaves o.SyncState untouched. Otherwise
								// Read steps from the start tag onto its first child node, and
								// that node's Value becomes the sync state string.
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.SyncState = srValue;
								break;							}							case("IncludesLastItemInRange"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								// Convert.ToBoolean trims the text and compares it
								// case-insensitively with True and False, so "true" gives true.
								// "1" or "0" throw FormatException, and
								// IncludesLastItemInRangeSpecified then stays unset.
								o.IncludesLastItemInRange = Convert.ToBoolean(srValue);
								o.IncludesLastItemInRangeSpecified = true;
								break;							}							case("Changes"): {
								// The string passed as the cache key is the element name
								// "Changes", not a namespace URI.
								changesReader = SyncFolderItemsChangesReader.GetReader("Changes");
								// ReadSubtree restricts the changes reader to this element. SkipToEndElement
								// then advances the outer reader past its end, and skipping this
								// step would make the loop reparse the inner nodes.
								o.Changes = changesReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "Changes");
								break;							}						default:
							baseReader.Read(reader, o);
							// Names not handled here, such as response-code fields, go to the
							// shared ResponseMessageReader.
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes]
	internal class SyncFolderItemsChangesReader : XmlObjectReader<SyncFolderItemsChanges> {
	
		/// <summary>
		/// One field serves both Create and Update because both yield a
		/// SyncFolderItemsCreateOrUpdate. It is fetched under the element name, so the two names
		/// may map to separate cached instances.
		/// </summary>
		private SyncFolderItemsCreateOrUpdateReader itemChangeReader;
		
		private SyncFolderItemsDeleteReader deleteReader;
		
		private SyncFolderItemsReadFlagReader readFlagReader;
		
		public SyncFolderItemsChangesReader(string sNamespace) : base(sNamespace) {        }
	
		public static SyncFolderItemsChangesReader GetReader(string sNamespace) {
	       
			SyncFolderItemsChangesReader ret = XmlReaderCache.Find<SyncFolderItemsChangesReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderItemsChangesReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Collects every change in document order. For example, children Create, ReadFlagChange
		/// and Delete give Items of a SyncFolderItemsCreateOrUpdate, a SyncFolderItemsReadFlag and
		/// a SyncFolderItemsDelete, with ItemsElementName Create, ReadFlagChange and Delete. Create
		/// and Update produce the same object type, so only the matching ItemsElementName entry
		/// tells them apart.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderItemsChanges o) {
			if( IsAtStart(reader))
				Advance(reader);
			// Items already on o.Items and o.ItemsElementName are copied in first, so a second call on the same
			// object appends to them. Both lists grow in step: items[i] is described by
			// itemsChoiceType[i], and the arrays must stay equal in length and order for consumers
			// that pair them by index.
			var items = o.Items == null ? new List<object>() : new List<object>(o.Items);
			// new List copies the existing entries, so the object's old arrays are not modified in
			// place; they are replaced wholesale at the end.
			var itemsChoiceType = o.ItemsElementName == null ? new List<ItemsChoiceType2>() : new List<ItemsChoiceType2>(o.ItemsElementName);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Update"): {
								itemChangeReader = SyncFolderItemsCreateOrUpdateReader.GetReader("Update");
								items.Add(itemChangeReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "Update");
								// The choice tag is added only after the subtree has been read and
								// skipped with SkipToEndElement. If the inner deserializer throws, neither list
								// gets the entry, so the pairing stays intact.
								itemsChoiceType.Add(ItemsChoiceType2.Update);
								break;							}							case("Delete"): {
								deleteReader = SyncFolderItemsDeleteReader.GetReader("Delete");
								items.Add(deleteReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "Delete");
								itemsChoiceType.Add(ItemsChoiceType2.Delete);
								break;							}							case("Create"): {
								itemChangeReader = SyncFolderItemsCreateOrUpdateReader.GetReader("Create");
								items.Add(itemChangeReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "Create");
								itemsChoiceType.Add(ItemsChoiceType2.Create);
								break;							}							case("ReadFlagChange"): {
								readFlagReader = SyncFolderItemsReadFlagReader.GetReader("ReadFlagChange");
								items.Add(readFlagReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "ReadFlagChange");
								itemsChoiceType.Add(ItemsChoiceType2.ReadFlagChange);
								// There is no default branch, so an unrecognised change name adds
								// nothing to either list and the index pairing is unaffected.
								break;							}						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));
			// Both arrays are reassigned even when no change element matched, which turns a null
			// Items or ItemsElementName into an empty array.
			o.Items = items.ToArray();
			o.ItemsElementName = itemsChoiceType.ToArray();
		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes::Create]
	internal class SyncFolderItemsCreateOrUpdateReader : XmlObjectReader<SyncFolderItemsCreateOrUpdate> {
	
		/// <summary>
		/// Each item kind has its own field. Every field is refreshed from GetReader immediately
		/// before use, so no field carries meaningful state between calls.
		/// </summary>
		private MeetingCancellationReader meetingCancellationReader;
		
		private MeetingMessageReader meetingMessageReader;
		
		private ContactReader contactReader;
		
		private MeetingRequestReader meetingRequestReader;
		
		private MeetingResponseReader meetingResponseReader;
		
		private CalendarItemReader calendarItemReader;
		
		private DistributionListReader distributionListReader;
		
		private MessageReader messageReader;
		
		private PostItemReader postItemReader;
		
		private TaskReader taskReader;
		
		private ItemReader itemReader;
		
		public SyncFolderItemsCreateOrUpdateReader(string sNamespace) : base(sNamespace) {        }
	
		public static SyncFolderItemsCreateOrUpdateReader GetReader(string sNamespace) {
	       
			SyncFolderItemsCreateOrUpdateReader ret = XmlReaderCache.Find<SyncFolderItemsCreateOrUpdateReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderItemsCreateOrUpdateReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Each recognised child overwrites o.Item. If several item elements appear, only the last one
		/// survives, and unknown element names are ignored.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderItemsCreateOrUpdate o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					switch(reader.LocalName) {
					case("MeetingCancellation"):
						meetingCancellationReader = MeetingCancellationReader.GetReader("MeetingCancellation");
						// XmlReader does not allow the outer reader to move while a subtree reader
						// from it is in use. The nested Read therefore finishes first, and only
						// then does SkipToEndElement advance the outer cursor.
						o.Item = meetingCancellationReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingCancellation");
						break;
					case("MeetingMessage"):
						meetingMessageReader = MeetingMessageReader.GetReader("MeetingMessage");
						o.Item = meetingMessageReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingMessage");
						break;
					case("Contact"):
						this.contactReader = ContactReader.GetReader("Contact");
						o.Item = this.contactReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Contact");
						break;
					case("MeetingRequest"):
						meetingRequestReader = MeetingRequestReader.GetReader("MeetingRequest");
						o.Item = meetingRequestReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingRequest");
						break;
					case("MeetingResponse"):
						meetingResponseReader = MeetingResponseReader.GetReader("MeetingResponse");
						o.Item = meetingResponseReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingResponse");
						break;
					case("CalendarItem"):
						calendarItemReader = CalendarItemReader.GetReader("CalendarItem");
						o.Item = calendarItemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "CalendarItem");
						break;
					case("DistributionList"):
						distributionListReader = DistributionListReader.GetReader("DistributionList");
						o.Item = distributionListReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DistributionList");
						break;
					case("Message"):
						messageReader = MessageReader.GetReader("Message");
						o.Item = messageReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Message");
						break;
					case("PostItem"):
						postItemReader = PostItemReader.GetReader("PostItem");
						o.Item = postItemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PostItem");
						break;
					case("Task"):
						taskReader = TaskReader.GetReader("Task");
						o.Item = taskReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Task");
						break;
					// The order of the case labels has no effect on matching. A generic Item
					// element is read with ItemReader exactly like the more specific kinds above
					// it.
					case("Item"):
						itemReader = ItemReader.GetReader("Item");
						o.Item = itemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Item");
						break;
					}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes::Delete]
	internal class SyncFolderItemsDeleteReader : XmlObjectReader<SyncFolderItemsDelete> {
	
		/// <summary>
		/// Refreshed from GetReader under the key "ItemId" on each match.
		/// </summary>
		private ItemIdReader itemIdReader;
		
		public SyncFolderItemsDeleteReader(string sNamespace) : base(sNamespace) {        }
	
		public static SyncFolderItemsDeleteReader GetReader(string sNamespace) {
	       
			SyncFolderItemsDeleteReader ret = XmlReaderCache.Find<SyncFolderItemsDeleteReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderItemsDeleteReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Only ItemId is recognised. A repeated ItemId replaces the earlier one on o, and any
		/// other child is stepped over by the loop.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderItemsDelete o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("ItemId"):
						itemIdReader = ItemIdReader.GetReader("ItemId");
						o.ItemId = itemIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ItemId");
						break;
					}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes::ReadFlagChange]
	internal class SyncFolderItemsReadFlagReader : XmlObjectReader<SyncFolderItemsReadFlag> {
	
		private ItemIdReader itemIdReader;
		
		public SyncFolderItemsReadFlagReader(string sNamespace) : base(sNamespace) {        }
	
		public static SyncFolderItemsReadFlagReader GetReader(string sNamespace) {
	       
			SyncFolderItemsReadFlagReader ret = XmlReaderCache.Find<SyncFolderItemsReadFlagReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderItemsReadFlagReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Reads the item reference and the new read state of a read-flag change. ItemId goes
		/// through the same nested-reader pattern as in the delete reader.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderItemsReadFlag o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
							switch(reader.LocalName) {
							case("ItemId"):
								itemIdReader = ItemIdReader.GetReader("ItemId");
								o.ItemId = itemIdReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "ItemId");
								break;							case("IsRead"):
								if (!reader.IsEmptyElement) {
									reader.Read();
									var value = reader.Value;
									// With content, Convert.ToBoolean turns "true" or "False" into
									// the value, and other text throws FormatException. An empty
									// <IsRead/> leaves o.IsRead unchanged, and no Specified flag
									// is set for it here.
									o.IsRead = Convert.ToBoolean(value);
								}
								break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [SyncFolderHierarchyResponse]
	internal class SyncFolderHierarchyResponseMessageReader : XmlObjectReader<SyncFolderHierarchyResponseMessage> {
	
		/// <summary>
		/// Fetched with a null key in the constructor, so it is the same cached
		/// ResponseMessageReader instance that the item-sync message reader receives.
		/// </summary>
		private ResponseMessageReader baseReader;
		
		private SyncFolderHierarchyChangesReader changesReader;
		
		public SyncFolderHierarchyResponseMessageReader(string sNamespace) : base(sNamespace) {
			this.baseReader = ResponseMessageReader.GetReader(null);	}
	
		public static SyncFolderHierarchyResponseMessageReader GetReader(string sNamespace) {
	       
			SyncFolderHierarchyResponseMessageReader ret = XmlReaderCache.Find<SyncFolderHierarchyResponseMessageReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderHierarchyResponseMessageReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Same shape as the item-sync message reader, with IncludesLastFolderInRange in place of
		/// IncludesLastItemInRange and folder-hierarchy changes instead of item changes.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderHierarchyResponseMessage o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("SyncState"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.SyncState = srValue;
								break;							}							case("IncludesLastFolderInRange"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								// The same Convert.ToBoolean rules apply: surrounding whitespace
								// is trimmed, so " true " gives true. A failed conversion leaves
								// IncludesLastFolderInRangeSpecified false.
								o.IncludesLastFolderInRange = Convert.ToBoolean(srValue);
								o.IncludesLastFolderInRangeSpecified = true;
								break;							}							case("Changes"): {
								changesReader = SyncFolderHierarchyChangesReader.GetReader("Changes");
								o.Changes = changesReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "Changes");
								break;							}						default:
							baseReader.Read(reader, o);
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [SyncFolderHierarchyResponseMessage::Changes]
	internal class SyncFolderHierarchyChangesReader : XmlObjectReader<SyncFolderHierarchyChanges> {
	
		/// <summary>
		/// Shared by Create and Update, which both produce a SyncFolderHierarchyCreateOrUpdate and
		/// are told apart only by the choice value recorded next to them.
		/// </summary>
		private SyncFolderHierarchyCreateOrUpdateReader folderChangeReader;
		
		private SyncFolderHierarchyDeleteReader deleteReader;
		
		public SyncFolderHierarchyChangesReader(string sNamespace) : base(sNamespace) {        }
	
		public static SyncFolderHierarchyChangesReader GetReader(string sNamespace) {
	       
			SyncFolderHierarchyChangesReader ret = XmlReaderCache.Find<SyncFolderHierarchyChangesReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderHierarchyChangesReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Pairs each folder change with its ItemsChoiceType1 tag. For example, Delete followed by
		/// Update gives Items of a SyncFolderHierarchyDelete and a
		/// SyncFolderHierarchyCreateOrUpdate, and ItemsElementName of Delete and Update. There is
		/// no ReadFlagChange for folders.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderHierarchyChanges o) {
			if( IsAtStart(reader))
				Advance(reader);
			// Copying the existing arrays into fresh lists means a repeated call appends to
			// earlier results instead of discarding them.
			var items = o.Items == null ? new List<object>() : new List<object>(o.Items);
			var itemsChoiceType = o.ItemsElementName == null ? new List<ItemsChoiceType1>() : new List<ItemsChoiceType1>(o.ItemsElementName);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Create"): {
								folderChangeReader = SyncFolderHierarchyCreateOrUpdateReader.GetReader("Create");
								items.Add(folderChangeReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "Create");
								itemsChoiceType.Add(ItemsChoiceType1.Create);
								break;							}							case("Delete"): {
								deleteReader = SyncFolderHierarchyDeleteReader.GetReader("Delete");
								items.Add(deleteReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "Delete");
								itemsChoiceType.Add(ItemsChoiceType1.Delete);
								break;							}							case("Update"): {
								folderChangeReader = SyncFolderHierarchyCreateOrUpdateReader.GetReader("Update");
								items.Add(folderChangeReader.Read(reader.ReadSubtree()));
								SkipToEndElement(reader, "Update");
								itemsChoiceType.Add(ItemsChoiceType1.Update);
								// Without a default branch, an unknown child adds to neither list,
								// so Items and ItemsElementName keep equal lengths.
								break;							}						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));
			o.Items = items.ToArray();
			// ItemsElementName is written last, after Items. Both come from lists that grew
			// together, so their lengths and order match.
			o.ItemsElementName = itemsChoiceType.ToArray();
		}	}
	
	
	// Deserializer [SyncFolderHierarchyResponseMessage::Changes::Create]
	internal class SyncFolderHierarchyCreateOrUpdateReader : XmlObjectReader<SyncFolderHierarchyCreateOrUpdate> {
	
		/// <summary>
		/// Each folder kind has its own field, refreshed from GetReader under the element name
		/// right before it is used.
		/// </summary>
		private FolderReader folderReader;
		
		private TasksFolderReader tasksFolderReader;
		
		private CalendarFolderReader calendarFolderReader;
		
		private ContactsFolderReader contactsFolderReader;
		
		private SearchFolderReader searchFolderReader;
		
		public SyncFolderHierarchyCreateOrUpdateReader(string sNamespace) : base(sNamespace) {        }
	
		public static SyncFolderHierarchyCreateOrUpdateReader GetReader(string sNamespace) {
	       
			SyncFolderHierarchyCreateOrUpdateReader ret = XmlReaderCache.Find<SyncFolderHierarchyCreateOrUpdateReader>(sNamespace);
			if(ret == null) {
				ret = new SyncFolderHierarchyCreateOrUpdateReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// As with item creation, o.Item holds only the last recognised folder element. Folder kinds
		/// not listed are skipped.
		/// </summary>
		public override void Read(XmlReader reader, SyncFolderHierarchyCreateOrUpdate o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					switch(reader.LocalName) {
					// Folder is the generic kind. TasksFolder, CalendarFolder, ContactsFolder and
					// SearchFolder each go to a dedicated reader, and the resulting object
					// replaces any earlier o.Item.
					case("Folder"):
						folderReader = FolderReader.GetReader("Folder");
						o.Item = folderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Folder");
						break;
					case("TasksFolder"):
						tasksFolderReader = TasksFolderReader.GetReader("TasksFolder");
						o.Item = tasksFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "TasksFolder");
						break;
					case("CalendarFolder"):
						calendarFolderReader = CalendarFolderReader.GetReader("CalendarFolder");
						// CalendarFolderReader reads sharing rights and the permission set itself
						// and passes every common folder field on to BaseFolderReader.
						o.Item = calendarFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "CalendarFolder");
						break;
					case("ContactsFolder"):
						contactsFolderReader = ContactsFolderReader.GetReader("ContactsFolder");
						o.Item = contactsFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ContactsFolder");
						break;
					case("SearchFolder"):
						searchFolderReader = SearchFolderReader.GetReader("SearchFolder");
						o.Item = searchFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SearchFolder");
						break;
					}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [BaseFolderType]
	internal class BaseFolderReader : XmlObjectReader {
	
		/// <summary>
		/// Reused for both FolderId and ParentFolderId and fetched under each element name, so the
		/// two may be served by different cached instances of the same type.
		/// </summary>
		private FolderIdReader folderIdReader;
		
		private ExtendedPropertyReader extendedPropertyReader;
		
		private ManagedFolderInformationReader managedFolderReader;
		
		private EffectiveRightsReader effectiveRightsReader;
		
		/// <summary>
		/// Reused for PolicyTag and ArchiveTag in the same way as folderIdReader is for the two
		/// folder IDs.
		/// </summary>
		private RetentionTagReader retentionTagReader;
		
		public BaseFolderReader(string sNamespace) : base(sNamespace) {        }
	
		public static BaseFolderReader GetReader(string sNamespace) {
	       
			BaseFolderReader ret = XmlReaderCache.Find<BaseFolderReader>(sNamespace);
			if(ret == null) {
				ret = new BaseFolderReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// This method is not an override. Derived-folder readers such as CalendarFolderReader call it from their
		/// default branch for every element they do not handle themselves.
		/// </summary>
		public void Read(XmlReader reader, BaseFolder o) {
			if( IsAtStart(reader))
				Advance(reader);
			// ExtendedProperty elements accumulate here and are written back to o.ExtendedProperty once the loop
			// ends. Existing entries are kept and new ones follow them.
			var items = o.ExtendedProperty == null ? new List<ExtendedProperty>() : new List<ExtendedProperty>(o.ExtendedProperty);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("FolderId"):
						this.folderIdReader = FolderIdReader.GetReader("FolderId");
						o.FolderId = this.folderIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FolderId");
						break;
					case("ParentFolderId"):
						this.folderIdReader = FolderIdReader.GetReader("ParentFolderId");
						o.ParentFolderId = this.folderIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ParentFolderId");
						break;
					case("FolderClass"):
						// An empty <FolderClass/> leaves o.FolderClass as it was, and the same
						// holds for DisplayName below.
						if (reader.IsEmptyElement) break;
						reader.Read();
						var folderClass = reader.Value;
						o.FolderClass = folderClass;
						break;
					case("DisplayName"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var displayName = reader.Value;
						o.DisplayName = displayName;
						break;
					case("TotalCount"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var totalCount = reader.Value;
						// Convert.ToInt32 parses decimal text in the current culture. "12" gives
						// 12 and sets TotalCountSpecified, "" throws FormatException, and
						// "3000000000" throws OverflowException; after either failure the flag
						// stays unset.
						o.TotalCount = Convert.ToInt32(totalCount);
						o.TotalCountSpecified = true;
						break;
					case("ChildFolderCount"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var childFolderCount = reader.Value;
						// Follows the same rules as TotalCount: "3" sets ChildFolderCount to 3
						// together with its flag.
						o.ChildFolderCount = Convert.ToInt32(childFolderCount);
						o.ChildFolderCountSpecified = true;
						break;
					case("ExtendedProperty"):
						extendedPropertyReader = ExtendedPropertyReader.GetReader("ExtendedProperty");
						// ExtendedProperty is the only repeatable child in this reader. Each
						// occurrence adds one entry in document order instead of replacing the
						// previous one.
						items.Add(extendedPropertyReader.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ExtendedProperty");
						break;
					case("ManagedFolderInformation"):
						managedFolderReader = ManagedFolderInformationReader.GetReader("ManagedFolderInformation");
						o.ManagedFolderInformation = managedFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ManagedFolderInformation");
						break;
					case("EffectiveRights"):
						effectiveRightsReader = EffectiveRightsReader.GetReader("EffectiveRights");
						o.EffectiveRights = effectiveRightsReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "EffectiveRights");
						break;
					case("DistinguishedFolderId"):
						// An empty DistinguishedFolderId element leaves both the value and
						// DistinguishedFolderIdSpecified unchanged.
						if (reader.IsEmptyElement) break;
						reader.Read();
						var distinguishedFolderId = reader.Value;
						// o.Z is set only after HEC.Parse returns, so it never signals a value whose
						// conversion threw.
						o.DistinguishedFolderId = HEC.Parse(distinguishedFolderId);
						o.DistinguishedFolderIdSpecified = true;
						break;
					case("PolicyTag"):
						retentionTagReader = RetentionTagReader.GetReader("PolicyTag");
						// PolicyTag and ArchiveTag are parsed by the same reader type but stored
						// on different properties of o.
						o.PolicyTag = retentionTagReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PolicyTag");
						break;
					case("ArchiveTag"):
						retentionTagReader = RetentionTagReader.GetReader("ArchiveTag");
						o.ArchiveTag = retentionTagReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ArchiveTag");
						break;
					}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));
			// o.ExtendedProperty is assigned even when no ExtendedProperty appears. An object that started with
			// null therefore ends with an empty array, not null.
			o.ExtendedProperty = items.ToArray();
		}	}
	
	
	// Deserializer [CalendarFolder]
	internal class CalendarFolderReader : XmlObjectReader<CalendarFolder> {
	
		/// <summary>
		/// Fetched with a null key, so every folder reader that asks for BaseFolderReader with null
		/// shares one instance. That works because its only field changes are fresh GetReader
		/// results taken on each use.
		/// </summary>
		private BaseFolderReader baseReader;
		
		private CalendarPermissionSetReader permissionSetReader;
		
		public CalendarFolderReader(string sNamespace) : base(sNamespace) {
			this.baseReader = BaseFolderReader.GetReader(null);	}
	
		public static CalendarFolderReader GetReader(string sNamespace) {
	       
			CalendarFolderReader ret = XmlReaderCache.Find<CalendarFolderReader>(sNamespace);
			if(ret == null) {
				ret = new CalendarFolderReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Calendar-specific children are matched first. SharingEffectiveRights goes through
		/// CalendarPermissionReadAccessTypeParser, the same parser CalendarPermissionReader uses
		/// for ReadItems, so both accept the same set of values.
		/// </summary>
		public override void Read(XmlReader reader, CalendarFolder o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("SharingEffectiveRights"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.SharingEffectiveRights = CalendarPermissionReadAccessTypeParser.Parse(srValue);
								// o.DC marks that SharingEffectiveRights was present. Elements not
								// named here fall through to the BaseFolderType reader BaseFolderReader.
								o.SharingEffectiveRightsSpecified = true;
								break;							}							case("PermissionSet"): {
								permissionSetReader = CalendarPermissionSetReader.GetReader("PermissionSet");
								// The parsed permission set replaces any earlier o.PermissionSet
								// rather than being merged with it.
								o.PermissionSet = permissionSetReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "PermissionSet");
								break;							}						default:
							baseReader.Read(reader, o);
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [CalendarFolder::PermissionSet]
	internal class CalendarPermissionSetReader : XmlObjectReader<CalendarPermissionSet> {
	
		private CalendarPermissionReader permissionReader;
		
		public CalendarPermissionSetReader(string sNamespace) : base(sNamespace) {        }
	
		public static CalendarPermissionSetReader GetReader(string sNamespace) {
	       
			CalendarPermissionSetReader ret = XmlReaderCache.Find<CalendarPermissionSetReader>(sNamespace);
			if(ret == null) {
				ret = new CalendarPermissionSetReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Gathers two list-valued children by stepping through their own subtree readers rather
		/// than delegating to a list reader. Any other child of the permission set is ignored.
		/// </summary>
		public override void Read(XmlReader reader, CalendarPermissionSet o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("CalendarPermissions"):
						// ReadSubtree gives a reader bounded by this element. HasSubtreeNodes drives it and Advance
						// advances it after each node, so an unrecognised child is stepped over
						// rather than looped on.
						XmlReader permissionsReader = reader.ReadSubtree();
						List<CalendarPermission> list = new List<CalendarPermission>();
						// The CalendarPermissions subtree is walked by hand instead of through a
						// nested deserializer. Each CalendarPermission child becomes one CalendarPermission in
						// document order, and an element with no such children yields an empty
						// array rather than null.
						while(HasSubtreeNodes(permissionsReader)) {
							switch(permissionsReader.NodeType) {
								case(XmlNodeType.Element):
								var permissionName = permissionsReader.LocalName;
								switch(permissionName) {
								case("CalendarPermission"):
									permissionReader = CalendarPermissionReader.GetReader("CalendarPermission");
									// ReadSubtree on the already bounded permissionsReader nests a
									// second bounded reader, so CalendarPermissionReader sees
									// exactly one CalendarPermission element.
									list.Add(permissionReader.Read(permissionsReader.ReadSubtree()));
									// The cursor passed to SkipToEndElement here is the outer reader, not
									// permissionsReader, which is the one actually positioned on
									// the CalendarPermission element. Keep this argument as it
									// stands unless SkipToEndElement's handling of a reader other than the one
									// being stepped is understood.
									SkipToEndElement(reader, "CalendarPermission");
									break;
								}
									break;							}
							Advance(permissionsReader);
						}
						o.CalendarPermissions = list.ToArray();
						break;
					case("UnknownEntries"):
						XmlReader entriesReader = reader.ReadSubtree();
						List<string> entries = new List<string>();
						// Only UnknownEntry children are collected. Any other element inside the
						// list is skipped by the Advance step.
						while(HasSubtreeNodes(entriesReader)) {
							switch(entriesReader.NodeType) {
								case(XmlNodeType.Element):
								var entryName = entriesReader.LocalName;
								switch(entryName) {
								case("UnknownEntry"):
									// Read moves from the UnknownEntry start tag onto its content,
									// so <UnknownEntry>abc</UnknownEntry> adds "abc". Only that
									// first content node's Value is taken.
									entriesReader.Read();
									var entryValue = entriesReader.Value;
									entries.Add(entryValue);
									break;								}
									break;							}
							Advance(entriesReader);
						}
						// UnknownEntries replaces any earlier array in o.UnknownEntries; it is not merged with
						// it. The same holds for CalendarPermissions and o.D.
						o.UnknownEntries = entries.ToArray();
						break;					}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [CalendarPermission common fields]
	internal class BasePermissionReader : XmlObjectReader {
	
		private UserIdReader userIdReader;
		
		public BasePermissionReader(string sNamespace) : base(sNamespace) {        }
	
		public static BasePermissionReader GetReader(string sNamespace) {
	       
			BasePermissionReader ret = XmlReaderCache.Find<BasePermissionReader>(sNamespace);
			if(ret == null) {
				ret = new BasePermissionReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Every boolean here is paired with a presence flag set after conversion. EditItems and
		/// DeleteItems go through PermissionActionTypeParser.Parse the same way.
		/// </summary>
		public void Read(XmlReader reader, BasePermission o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("UserId"):
						userIdReader = UserIdReader.GetReader("UserId");
						// UserIdReader parses the nested user identity; if a second UserId
						// appears, it replaces the first one on o.
						o.UserId = userIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "UserId");
						break;
					case("CanCreateItems"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var canCreateItems = reader.Value;
						// <CanCreateItems>True</CanCreateItems> sets CanCreateItems to true and
						// CanCreateItemsSpecified to true. An empty element sets neither, and text
						// such as "1" throws FormatException before the flag is set.
						o.CanCreateItems = Convert.ToBoolean(canCreateItems);
						o.CanCreateItemsSpecified = true;
						break;
					case("CanCreateSubFolders"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var canCreateSubFolders = reader.Value;
						o.CanCreateSubFolders = Convert.ToBoolean(canCreateSubFolders);
						o.CanCreateSubFoldersSpecified = true;
						break;
					case("IsFolderOwner"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var isFolderOwner = reader.Value;
						o.IsFolderOwner = Convert.ToBoolean(isFolderOwner);
						o.IsFolderOwnerSpecified = true;
						break;
					case("IsFolderVisible"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var isFolderVisible = reader.Value;
						o.IsFolderVisible = Convert.ToBoolean(isFolderVisible);
						o.IsFolderVisibleSpecified = true;
						break;
					case("IsFolderContact"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var isFolderContact = reader.Value;
						o.IsFolderContact = Convert.ToBoolean(isFolderContact);
						o.IsFolderContactSpecified = true;
						break;
					case("EditItems"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var editItems = reader.Value;
						o.EditItems = PermissionActionTypeParser.Parse(editItems);
						o.EditItemsSpecified = true;
						break;
					case("DeleteItems"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var deleteItems = reader.Value;
						o.DeleteItems = PermissionActionTypeParser.Parse(deleteItems);
						o.DeleteItemsSpecified = true;
						break;
					}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	
	
	// Deserializer [CalendarPermission]
	internal class CalendarPermissionReader : XmlObjectReader<CalendarPermission> {
	
		/// <summary>
		/// Fetched once with a null key in the constructor and kept. It handles UserId and the
		/// boolean and action rights for every CalendarPermission this reader parses.
		/// </summary>
		private BasePermissionReader baseReader;
		
		public CalendarPermissionReader(string sNamespace) : base(sNamespace) {
			this.baseReader = BasePermissionReader.GetReader(null);	}
	
		public static CalendarPermissionReader GetReader(string sNamespace) {
	       
			CalendarPermissionReader ret = XmlReaderCache.Find<CalendarPermissionReader>(sNamespace);
			if(ret == null) {
				ret = new CalendarPermissionReader(sNamespace);
				XmlReaderCache.Add(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Only ReadItems and CalendarPermissionLevel are handled here. The user ID, the boolean
		/// rights and EditItems/DeleteItems all reach BasePermissionReader through the default
		/// branch on the same object.
		/// </summary>
		public override void Read(XmlReader reader, CalendarPermission o) {
			if( IsAtStart(reader))
				Advance(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("ReadItems"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								// The value is parsed with CalendarPermissionReadAccessTypeParser,
								// so it follows the same rules as a calendar folder's
								// SharingEffectiveRights.
								o.ReadItems = CalendarPermissionReadAccessTypeParser.Parse(srValue);
								o.ReadItemsSpecified = true;
								break;							}							case("CalendarPermissionLevel"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								// Only the level itself is stored here. No Specified flag is set
								// for it, unlike ReadItems just above.
								o.CalendarPermissionLevel = CalendarPermissionLevelTypeParser.Parse(srValue);
								break;							}						default:
							baseReader.Read(reader, o);
							break;						}
						break;				}
				if(NeedsAdvance) Advance(reader);			} while(HasMoreNodes(reader));		}	}
	}
