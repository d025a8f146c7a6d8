/*
 * Turns XML replies about non-indexable items, mailbox holds, discovery search configurations and
 * distribution list members into result objects, with one reader class per element type. Each Read
 * walks the nodes of the current element, matches children by local name and stores their text,
 * using Convert where a field is numeric, boolean or a date. Nested children are handed to another
 * reader obtained from that reader's static GetReader, which reuses instances registered in
 * XmlReaderCache. Repeated children inside a wrapper element are collected into a List and stored
 * as an array. The response-level readers pass every child they do not handle themselves to a
 * ResponseMessageReader along with the same message object, so the common response fields and the
 * operation-specific result end up on one instance.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Parser for an element holding a mailbox, its status and a key.
	/// </summary>
	internal class DistributionListMemberReader : XmlObjectReader<DistributionListMember>
	{	
		/// <summary>
		/// Holds the EmailAddressTypeReader most recently fetched for a Mailbox child. It is
		/// reassigned just before each use inside Read, so nothing depends on its value surviving
		/// between calls.
		/// </summary>
		private EmailAddressTypeReader mailboxParser;

		/// <summary>
		/// Passes defaultNamespace to the base constructor and creates no child readers. The
		/// Mailbox reader is fetched only when a Mailbox element is actually met.
		/// </summary>
		public DistributionListMemberReader(string defaultNamespace)
			: base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static DistributionListMemberReader GetReader(string defaultNamespace)
		{
			// The first call for a namespace creates a parser and registers it with XmlReaderCache. Later
			// calls get back whatever XmlReaderCache.Find returns for that namespace.
			DistributionListMemberReader parser = XmlReaderCache.Find<DistributionListMemberReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new DistributionListMemberReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		/// <summary>
		/// Reads element for type CTY.
		/// </summary>
		public override void Read(XmlReader reader, DistributionListMember value)
		{
			// Each Read below starts the same way, then loops over nodes until HasMoreNodes returns false.
			// Child names are compared by LocalName only, so the namespace prefix in the reply
			// does not matter.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			// The body runs at least once before HasMoreNodes is asked, so the node that is
			// current on entry is always examined.
			while (true)
			{
				// Attribute nodes pass the same name test as elements, so an attribute named
				// Status or Key is routed to the same branch as a child element of that name.
				if (reader.NodeType == XmlNodeType.Element
					|| reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// The nested Mailbox is read through ReadSubtree, so EmailAddressTypeReader sees only that
						// element. SkipToEndElement is then given the same name as the element just read.
						if (localName == "Mailbox")
						{
							// The string passed to GetReader is the element name, so the cached
							// EmailAddressTypeReader is the one registered under "Mailbox", not
							// under this reader's namespace.
							mailboxParser = EmailAddressTypeReader.GetReader("Mailbox");
							value.Mailbox = mailboxParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Mailbox");
						}
						else if (localName == "Status")
						{
							// An empty element such as <Status/> is skipped, which leaves Status
							// and StatusSpecified as they were. <Status></Status> does not count
							// as empty, so Read moves onto its end tag and an empty string reaches
							// MemberStatusTypeTextParser.Parse.
							if (!reader.IsEmptyElement)
							{
								// Moves from the start tag to its first child node. When the
								// content is plain text, that node's Value is the element text.
								reader.Read();
								string text = reader.Value;
								value.Status = MemberStatusTypeTextParser.Parse(text);
								// Set only after Parse has returned. When the element is empty, or
								// when Parse throws, StatusSpecified keeps its earlier value.
								value.StatusSpecified = true;
							}
						}
						else if (localName == "Key")
						{
							// Unlike Status, Key has no IsEmptyElement check and is taken with
							// ReadContentAsString instead of a Read followed by Value.
							value.Key = reader.ReadContentAsString();
						}
					}
				}
				// Checked after every node, whether or not a branch consumed it. NeedsAdvance
				// alone decides whether this loop calls Advance itself.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// This is the only exit from the loop. None of the branches break out early, so
				// parsing continues until HasMoreNodes reports the end.
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for the response holding &quot;NonIndexableItemDetailsResult&quot;.
	/// </summary>
	internal class GetNonIndexableItemDetailsResponseReader : XmlObjectReader<GetNonIndexableItemDetailsResponseMessage>
	{	
		/// <summary>
		/// Set once in the constructor from ResponseMessageReader.GetReader with a null namespace.
		/// It receives every child that this reader does not match by name.
		/// </summary>
		private ResponseMessageReader responseParser;
	
		/// <summary>
		/// Replaced on every NonIndexableItemDetailsResult element. The instance comes from NonIndexableItemDetailsResultReader.GetReader,
		/// not from the constructor.
		/// </summary>
		private NonIndexableItemDetailsResultReader detailsParser;
	
		/// <summary>
		/// GetReader calls this constructor only when Find returns null for defaultNamespace, so
		/// the ResponseMessageReader lookup runs once per cached instance of this reader.
		/// </summary>
		public GetNonIndexableItemDetailsResponseReader(string defaultNamespace) : base(defaultNamespace)
		{
			// The response parser is fetched with a null namespace and shared through XmlReaderCache. It fills
			// the common response fields of the same value object.
			this.responseParser = ResponseMessageReader.GetReader(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static GetNonIndexableItemDetailsResponseReader GetReader(string defaultNamespace)
		{
			// Same find-or-create step as the other GetReader methods, asked by this type and the
			// given defaultNamespace.
			GetNonIndexableItemDetailsResponseReader parser = XmlReaderCache.Find<GetNonIndexableItemDetailsResponseReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new GetNonIndexableItemDetailsResponseReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for the response holding &quot;NonIndexableItemDetailsResult&quot;.
		/// </summary>
		/// <param name="reader">XML reader.</param>
		/// <param name="value">Instance where to store result of the operation.</param>
		public override void Read(XmlReader reader, GetNonIndexableItemDetailsResponseMessage value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// The result is assigned, not accumulated. If several
					// NonIndexableItemDetailsResult children appear, only the last one is kept on
					// the message.
					if (localName == "NonIndexableItemDetailsResult")
					{
						// Looked up again for every matching element. The argument is the element
						// name, not the namespace this reader was constructed with.
						detailsParser = NonIndexableItemDetailsResultReader.GetReader("NonIndexableItemDetailsResult");
						value.NonIndexableItemDetailsResult = detailsParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "NonIndexableItemDetailsResult");
					}
					else
					{
						// The same WTY instance is passed on, so fields set here and by ResponseMessageReader end up
						// on one result.
						responseParser.Read(reader, value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element &quot;NonIndexableItemDetailsResult&quot;.
	/// </summary>
	internal class NonIndexableItemDetailsResultReader : XmlObjectReader<NonIndexableItemDetailsResult>
	{	
		/// <summary>
		/// Holds the reader most recently fetched for a NonIndexableItemDetail entry found inside
		/// Items.
		/// </summary>
		private NonIndexableItemDetailReader itemDetailParser;
	
		/// <summary>
		/// Holds the reader most recently fetched for a FailedMailbox entry found inside
		/// FailedMailboxes.
		/// </summary>
		private FailedMailboxReader failedMailboxParser;
	
		public NonIndexableItemDetailsResultReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static NonIndexableItemDetailsResultReader GetReader(string defaultNamespace)
		{
			NonIndexableItemDetailsResultReader parser = XmlReaderCache.Find<NonIndexableItemDetailsResultReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new NonIndexableItemDetailsResultReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type &quot;NonIndexableItemDetailsResult&quot;.
		/// </summary>
		/// <param name="reader">XML reader.</param>
		/// <param name="value">Instance where to store result of the operation.</param>
		public override void Read(XmlReader reader, NonIndexableItemDetailsResult value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (localName == "Items")
						{
							// Items is a wrapper element. A separate subtree reader walks its
							// children, so each NonIndexableItemDetail is parsed into its own
							// object and added in document order.
							XmlReader itemsReader = reader.ReadSubtree();
							// A new list is created for each Items element. A second Items element
							// therefore replaces the first array instead of adding to it.
							List<NonIndexableItemDetail> list = new List<NonIndexableItemDetail>();
							// This inner loop is driven by itemsReader through HasSubtreeNodes and
							// Advance. NeedsAdvance governs only the outer loop and plays no part
							// here.
							while (HasSubtreeNodes(itemsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2;
									if ((localName2 = itemsReader.LocalName) != null)
									{
										if (localName2 == "NonIndexableItemDetail")
										{
											itemDetailParser = NonIndexableItemDetailReader.GetReader("NonIndexableItemDetail");
											// Each entry is read from its own nested subtree,
											// which an XmlReader limits to that element and its
											// descendants. The detail parser therefore cannot read
											// into the next sibling.
											list.Add(itemDetailParser.Read(itemsReader.ReadSubtree()));
											SkipToEndElement(reader, "NonIndexableItemDetail");
										}
									}
								}
								// Called unconditionally, whether or not the node matched.
								// Unrecognised children inside Items are passed over without an
								// error.
								Advance(itemsReader);
							}
							// Two matching children give an array of length 2. An Items element
							// with none gives an empty array, not null.
							value.Items = list.ToArray();
						}
						else if (localName == "FailedMailboxes")
						{
							// Same wrapper pattern as Items, with its own subtree reader and list,
							// so the two arrays never share entries.
							XmlReader mailboxesReader = reader.ReadSubtree();
							List<FailedMailbox> list2 = new List<FailedMailbox>();
							while (HasSubtreeNodes(mailboxesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName3;
									if ((localName3 = mailboxesReader.LocalName) != null)
									{
										if (localName3 == "FailedMailbox")
										{
											failedMailboxParser = FailedMailboxReader.GetReader("FailedMailbox");
											list2.Add(failedMailboxParser.Read(mailboxesReader.ReadSubtree()));
											SkipToEndElement(reader, "FailedMailbox");
										}
									}
								}
								// Advances the inner reader after every node, matched or not.
								Advance(mailboxesReader);
							}
							// A FailedMailboxes element without FailedMailbox children leaves an
							// empty array. If the element is absent, FailedMailboxes is not
							// touched.
							value.FailedMailboxes = list2.ToArray();
						}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemDetail.
	/// </summary>
	internal class NonIndexableItemDetailReader : XmlObjectReader<NonIndexableItemDetail>
	{	
		/// <summary>
		/// Holds the ItemIdReader most recently fetched for an ItemId child.
		/// </summary>
		private ItemIdReader itemIdParser;
	
		public NonIndexableItemDetailReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static NonIndexableItemDetailReader GetReader(string defaultNamespace)
		{
			NonIndexableItemDetailReader parser = XmlReaderCache.Find<NonIndexableItemDetailReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new NonIndexableItemDetailReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemDetail.
		/// </summary>
		public override void Read(XmlReader reader, NonIndexableItemDetail value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// A name that matches no case is ignored. A break inside a case leaves only
					// the switch, not the while loop, so parsing continues with the next node.
					switch (localName)
					{
						case "ItemId":
							itemIdParser = ItemIdReader.GetReader("ItemId");
							// ItemId is a nested element and goes through its own reader over a
							// subtree. The other cases read a single text node.
							value.ItemId = itemIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						case "ErrorCode":
							// For an empty element each value case leaves the switch early, so the
							// property keeps whatever the object already held.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text = reader.Value;
							// The ErrorCode text is mapped to an enum-like value by ItemIndexErrorTypeTextParser.Parse. Its
							// behaviour on unknown text is not defined here.
							value.ErrorCode = ItemIndexErrorTypeTextParser.Parse(text);
							break;
						case "ErrorDescription":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text2 = reader.Value;
							// Stored as read. For <ErrorDescription></ErrorDescription> the stored
							// value is an empty string.
							value.ErrorDescription = text2;
							break;
						case "IsPartiallyIndexed":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text3 = reader.Value;
							// Convert.ToBoolean accepts "true" or "false" in any letter case, so
							// "True" gives true. Text such as "1", or an empty body, throws
							// FormatException, and nothing in this method catches it.
							value.IsPartiallyIndexed = Convert.ToBoolean(text3);
							break;
						case "IsPermanentFailure":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text4 = reader.Value;
							// Same conversion as IsPartiallyIndexed. No Specified flag is set for
							// this boolean, unlike LastAttemptTime.
							value.IsPermanentFailure = Convert.ToBoolean(text4);
							break;
						case "SortValue":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text5 = reader.Value;
							// SortValue is kept as the raw string and is not converted.
							value.SortValue = text5;
							break;
						case "AttemptCount":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text6 = reader.Value;
							// Convert.ToInt32 turns "3" into 3. Text outside the Int32 range
							// throws OverflowException, and non-numeric text throws
							// FormatException.
							value.AttemptCount = Convert.ToInt32(text6);
							break;
						case "LastAttemptTime":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text7 = reader.Value;
							// Convert.ToDateTime parses using the formats of the current culture.
							value.LastAttemptTime = Convert.ToDateTime(text7);
							// Set only after the parse succeeds, so an empty element or a failed
							// parse leaves the flag unchanged.
							value.LastAttemptTimeSpecified = true;
							break;
						case "AdditionalInfo":
							// The test is written the other way round, but the effect matches the
							// cases above: text is stored only for a non-empty element.
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text8 = reader.Value;
								value.AdditionalInfo = text8;
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemFailedMailbox.
	/// </summary>
	internal class FailedMailboxReader : XmlObjectReader<FailedMailbox>
	{	
		/// <summary>
		/// This reader has no child reader fields. Every FailedMailbox property is read directly
		/// from a text node.
		/// </summary>
		public FailedMailboxReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static FailedMailboxReader GetReader(string defaultNamespace)
		{
			FailedMailboxReader parser = XmlReaderCache.Find<FailedMailboxReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new FailedMailboxReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemFailedMailbox.
		/// </summary>
		public override void Read(XmlReader reader, FailedMailbox value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// Here Mailbox is plain text. In DistributionListMemberReader, by
						// contrast, Mailbox is a nested element parsed by EmailAddressTypeReader.
						if (localName == "Mailbox")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								value.Mailbox = text;
							}
						}
						else if (localName == "ErrorCode")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text2 = reader.Value;
								// In this reader ErrorCode is an integer, so "5" becomes 5.
								// NonIndexableItemDetailReader instead maps its ErrorCode text
								// through ItemIndexErrorTypeTextParser.
								value.ErrorCode = Convert.ToInt32(text2);
							}
						}
						else if (localName == "ErrorMessage")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text3 = reader.Value;
								value.ErrorMessage = text3;
							}
						}
						else if (localName == "IsArchive")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text4 = reader.Value;
								// Follows Convert.ToBoolean rules: "false" gives false, and an
								// empty body between the tags throws FormatException.
								value.IsArchive = Convert.ToBoolean(text4);
							}
						}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemsStatisticResult.
	/// </summary>
	internal class GetNonIndexableItemStatisticsResponseReader : XmlObjectReader<GetNonIndexableItemStatisticsResponseMessage>
	{	
		/// <summary>
		/// Obtained in the constructor with a null namespace. It receives each child other than
		/// NonIndexableItemStatistics, together with the same message object.
		/// </summary>
		private ResponseMessageReader responseParser;
	
		/// <summary>
		/// Holds the reader most recently fetched for a NonIndexableItemStatistic entry.
		/// </summary>
		private NonIndexableItemStatisticReader statisticParser;
	
		/// <summary>
		/// Runs from GetReader only when Find returns null. That is the only place in this class
		/// where the response parser is looked up.
		/// </summary>
		public GetNonIndexableItemStatisticsResponseReader(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = ResponseMessageReader.GetReader(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static GetNonIndexableItemStatisticsResponseReader GetReader(string defaultNamespace)
		{
			GetNonIndexableItemStatisticsResponseReader parser = XmlReaderCache.Find<GetNonIndexableItemStatisticsResponseReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new GetNonIndexableItemStatisticsResponseReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemsStatisticResult.
		/// </summary>
		public override void Read(XmlReader reader, GetNonIndexableItemStatisticsResponseMessage value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// NonIndexableItemStatistics is a wrapper whose NonIndexableItemStatistic
					// children become the array. Any other child goes to the common response
					// parser instead.
					if (localName == "NonIndexableItemStatistics")
					{
						XmlReader statisticsReader = reader.ReadSubtree();
						List<NonIndexableItemStatistic> list = new List<NonIndexableItemStatistic>();
						while (HasSubtreeNodes(statisticsReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2 = statisticsReader.LocalName;
								string text = localName2;
								// Both variables hold the same string. Together the two tests
								// accept only children named NonIndexableItemStatistic.
								if (localName2 != null && text == "NonIndexableItemStatistic")
								{
									statisticParser = NonIndexableItemStatisticReader.GetReader("NonIndexableItemStatistic");
									// Each statistic is parsed from its own subtree and appended,
									// so the array keeps document order.
									list.Add(statisticParser.Read(statisticsReader.ReadSubtree()));
									SkipToEndElement(reader, "NonIndexableItemStatistic");
								}
							}
							// Called for every node inside the wrapper, so children with other
							// names are stepped over.
							Advance(statisticsReader);
						}
						// An empty wrapper yields a zero-length array. A second wrapper replaces
						// the first array.
						value.NonIndexableItemStatistics = list.ToArray();
					}
					else
					{
						// The message object is passed through, so fields set by
						// ResponseMessageReader and the statistics array end up on the same
						// instance.
						responseParser.Read(reader, value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemStatistic.
	/// </summary>
	internal class NonIndexableItemStatisticReader : XmlObjectReader<NonIndexableItemStatistic>
	{	
		/// <summary>
		/// Has no child reader fields, because all three properties are read from text.
		/// </summary>
		public NonIndexableItemStatisticReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static NonIndexableItemStatisticReader GetReader(string defaultNamespace)
		{
			NonIndexableItemStatisticReader parser = XmlReaderCache.Find<NonIndexableItemStatisticReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new NonIndexableItemStatisticReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemStatistic.
		/// </summary>
		public override void Read(XmlReader reader, NonIndexableItemStatistic value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// Mailbox is stored as a plain string with no further parsing.
						if (localName == "Mailbox")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								value.Mailbox = text;
							}
						}
						else if (localName == "ItemCount")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text2 = reader.Value;
								// Uses Convert.ToInt64, so counts above Int32.MaxValue, such as
								// 3000000000, still fit. Non-numeric text throws FormatException.
								value.ItemCount = Convert.ToInt64(text2);
							}
						}
						else if (localName == "ErrorMessage")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text3 = reader.Value;
								// ErrorMessage is stored as read. An empty element leaves it
								// unchanged, while empty tags store an empty string.
								value.ErrorMessage = text3;
							}
						}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element CreateMailboxHoldResult.
	/// </summary>
	internal class SetHoldOnMailboxesResponseReader : XmlObjectReader<SetHoldOnMailboxesResponseMessage>
	{	
		/// <summary>
		/// Obtained in the constructor with a null namespace. It handles every child except
		/// MailboxHoldResult.
		/// </summary>
		private ResponseMessageReader responseParser;
	
		/// <summary>
		/// Holds the MailboxHoldResultReader most recently fetched for a MailboxHoldResult child.
		/// </summary>
		private MailboxHoldResultReader holdResultParser;
	
		/// <summary>
		/// Runs from GetReader only when no cached instance is found for defaultNamespace.
		/// </summary>
		public SetHoldOnMailboxesResponseReader(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = ResponseMessageReader.GetReader(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static SetHoldOnMailboxesResponseReader GetReader(string defaultNamespace)
		{
			SetHoldOnMailboxesResponseReader parser = XmlReaderCache.Find<SetHoldOnMailboxesResponseReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new SetHoldOnMailboxesResponseReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type CreateMailboxHoldResult.
		/// </summary>
		public override void Read(XmlReader reader, SetHoldOnMailboxesResponseMessage value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// The result is assigned, not appended. If more than one MailboxHoldResult
					// child appears, each one overwrites the previous one on the message.
					if (localName == "MailboxHoldResult")
					{
						holdResultParser = MailboxHoldResultReader.GetReader("MailboxHoldResult");
						value.MailboxHoldResult = holdResultParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MailboxHoldResult");
					}
					else
					{
						// Every non-matching child, including unknown names, is passed to the
						// common parser together with this message.
						responseParser.Read(reader, value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element MailboxHoldResult.
	/// </summary>
	internal class MailboxHoldResultReader : XmlObjectReader<MailboxHoldResult>
	{
		/// <summary>
		/// Holds the reader most recently fetched for a MailboxHoldStatus entry inside
		/// MailboxHoldStatuses.
		/// </summary>
		private MailboxHoldStatusReader holdStatusParser;

		public MailboxHoldResultReader(string defaultNamespace)
			: base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static MailboxHoldResultReader GetReader(string defaultNamespace)
		{
			MailboxHoldResultReader parser = XmlReaderCache.Find<MailboxHoldResultReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new MailboxHoldResultReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		/// <summary>
		/// Reads element for type MailboxHoldResult.
		/// </summary>
		public override void Read(XmlReader reader, MailboxHoldResult value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element
					|| reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// HoldId and Query are kept as raw strings. An empty element leaves the
						// property as it was.
						if (localName == "HoldId")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								value.HoldId = text;
							}
						}
						else if (localName == "Query")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text2 = reader.Value;
								value.Query = text2;
							}
						}
						else if (localName == "MailboxHoldStatuses")
						{
							// MailboxHoldStatuses is a wrapper element. A subtree reader walks its
							// children and parses each MailboxHoldStatus separately.
							XmlReader statusesReader = reader.ReadSubtree();
							List<MailboxHoldStatus> list = new List<MailboxHoldStatus>();
							while (HasSubtreeNodes(statusesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2 = statusesReader.LocalName;
									string text3 = localName2;
									if (localName2 != null && text3 == "MailboxHoldStatus")
									{
										holdStatusParser = MailboxHoldStatusReader.GetReader("MailboxHoldStatus");
										// Each status is read from its own nested subtree, so the
										// status parser stops at the end of that one entry.
										list.Add(holdStatusParser.Read(statusesReader.ReadSubtree()));
										SkipToEndElement(reader, "MailboxHoldStatus");
									}
								}
								// Called after every node, matched or not, so unknown children
								// inside the wrapper are skipped.
								Advance(statusesReader);
							}
							// No MailboxHoldStatus children gives an empty array. A second wrapper
							// element replaces the earlier array.
							value.MailboxHoldStatuses = list.ToArray();
						}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element MailboxHoldStatus.
	/// </summary>
	internal class MailboxHoldStatusReader : XmlObjectReader<MailboxHoldStatus>
	{	
		/// <summary>
		/// Has no child reader fields. Mailbox, Status and AdditionalInfo all come from text nodes.
		/// </summary>
		public MailboxHoldStatusReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static MailboxHoldStatusReader GetReader(string defaultNamespace)
		{
			MailboxHoldStatusReader parser = XmlReaderCache.Find<MailboxHoldStatusReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new MailboxHoldStatusReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		/// <summary>
		/// Reads element for type MailboxHoldStatus.
		/// </summary>
		public override void Read(XmlReader reader, MailboxHoldStatus value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// Mailbox is stored as text, not parsed through EmailAddressTypeReader.
						if (localName == "Mailbox")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								value.Mailbox = text;
							}
						}
						else if (localName == "Status")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text2 = reader.Value;
								// The Status text is mapped by HoldStatusTypeTextParser.Parse. This is a different mapping
								// from the one MemberStatusTypeTextParser.Parse applies in DistributionListMemberReader.
								value.Status = HoldStatusTypeTextParser.Parse(text2);
							}
						}
						else if (localName == "AdditionalInfo")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text3 = reader.Value;
								// AdditionalInfo is stored as read, and an empty string is stored
								// for empty tags.
								value.AdditionalInfo = text3;
							}
						}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element GetInPlaceHoldConfigurationResult.
	/// </summary>
	internal class GetHoldOnMailboxesResponseReader : XmlObjectReader<GetHoldOnMailboxesResponseMessage>
	{	
		/// <summary>
		/// Obtained in the constructor with a null namespace. It receives every child except
		/// MailboxHoldResult.
		/// </summary>
		private ResponseMessageReader responseParser;
	
		/// <summary>
		/// This reuses the MailboxHoldResult parser from SetHoldOnMailboxesResponseReader, so both replies fill QTY the same way.
		/// </summary>
		private MailboxHoldResultReader holdResultParser;
	
		/// <summary>
		/// Runs from GetReader only when Find returns null for defaultNamespace.
		/// </summary>
		public GetHoldOnMailboxesResponseReader(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = ResponseMessageReader.GetReader(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static GetHoldOnMailboxesResponseReader GetReader(string defaultNamespace)
		{
			GetHoldOnMailboxesResponseReader parser = XmlReaderCache.Find<GetHoldOnMailboxesResponseReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new GetHoldOnMailboxesResponseReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type GetInPlaceHoldConfigurationResult.
		/// </summary>
		public override void Read(XmlReader reader, GetHoldOnMailboxesResponseMessage value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// Handles MailboxHoldResult exactly as SetHoldOnMailboxesResponseReader.Read
					// does. Only the message type differs, and a later match overwrites an earlier
					// one.
					if (localName == "MailboxHoldResult")
					{
						holdResultParser = MailboxHoldResultReader.GetReader("MailboxHoldResult");
						value.MailboxHoldResult = holdResultParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MailboxHoldResult");
					}
					else
					{
						// Unmatched children go to the common response parser with this same
						// message object.
						responseParser.Read(reader, value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element GetDiscoverySearchConfigurationResult.
	/// </summary>
	internal class GetDiscoverySearchConfigurationResponseReader : XmlObjectReader<GetDiscoverySearchConfigurationResponseMessage>
	{	
		/// <summary>
		/// Obtained in the constructor with a null namespace. It handles every child except
		/// DiscoverySearchConfigurations.
		/// </summary>
		private ResponseMessageReader responseParser;

		/// <summary>
		/// Holds the reader most recently fetched for a DiscoverySearchConfiguration entry.
		/// </summary>
		private DiscoverySearchConfigurationReader configurationParser;
	
		public GetDiscoverySearchConfigurationResponseReader(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = ResponseMessageReader.GetReader(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static GetDiscoverySearchConfigurationResponseReader GetReader(string defaultNamespace)
		{
			GetDiscoverySearchConfigurationResponseReader parser = XmlReaderCache.Find<GetDiscoverySearchConfigurationResponseReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new GetDiscoverySearchConfigurationResponseReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type GetDiscoverySearchConfigurationResult.
		/// </summary>
		public override void Read(XmlReader reader, GetDiscoverySearchConfigurationResponseMessage value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// A wrapper element. Its DiscoverySearchConfiguration children become the
					// array stored on the message.
					if (localName == "DiscoverySearchConfigurations")
					{
						XmlReader configurationsReader = reader.ReadSubtree();
						List<DiscoverySearchConfiguration> list = new List<DiscoverySearchConfiguration>();
						while (HasSubtreeNodes(configurationsReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2;
								if ((localName2 = configurationsReader.LocalName) != null)
								{
									if (localName2 == "DiscoverySearchConfiguration")
									{
										configurationParser = DiscoverySearchConfigurationReader.GetReader("DiscoverySearchConfiguration");
										// Each configuration is parsed from its own subtree and
										// appended, so the array keeps document order.
										list.Add(configurationParser.Read(configurationsReader.ReadSubtree()));
										SkipToEndElement(reader, "DiscoverySearchConfiguration");
									}
								}
							}
							// Steps the inner reader after every node, so children with other
							// names are ignored.
							Advance(configurationsReader);
						}
						// Two configurations give an array of length 2, and none gives an empty
						// array. A later wrapper replaces an earlier one.
						value.DiscoverySearchConfigurations = list.ToArray();
					}
					else
					{
						// Any child other than the wrapper goes to ResponseMessageReader together
						// with the same message.
						responseParser.Read(reader, value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element DiscoverySearchConfiguration.
	/// </summary>
	internal class DiscoverySearchConfigurationReader : XmlObjectReader<DiscoverySearchConfiguration>
	{	
		/// <summary>
		/// Holds the reader most recently fetched for a SearchableMailbox entry inside
		/// SearchableMailboxes.
		/// </summary>
		private SearchableMailboxReader searchableMailboxParser;
	
		public DiscoverySearchConfigurationReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static DiscoverySearchConfigurationReader GetReader(string defaultNamespace)
		{
			DiscoverySearchConfigurationReader parser = XmlReaderCache.Find<DiscoverySearchConfigurationReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new DiscoverySearchConfigurationReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type DiscoverySearchConfiguration.
		/// </summary>
		public override void Read(XmlReader reader, DiscoverySearchConfiguration value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// The text fields are stored as raw strings. An empty element leaves its
						// property untouched, while empty tags store an empty string.
						if (localName == "SearchId")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								value.SearchId = text;
							}
						}
						else if (localName == "SearchQuery")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text2 = reader.Value;
								value.SearchQuery = text2;
							}
						}
						else if (localName == "SearchableMailboxes")
						{
							// SearchableMailboxes is the only nested list in this reader. It uses
							// a subtree reader and a list of its own.
							XmlReader mailboxesReader = reader.ReadSubtree();
							List<SearchableMailbox> list = new List<SearchableMailbox>();
							while (HasSubtreeNodes(mailboxesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2 = mailboxesReader.LocalName;
									string text3 = localName2;
									if (localName2 != null && text3 == "SearchableMailbox")
									{
										searchableMailboxParser = SearchableMailboxReader.GetReader("SearchableMailbox");
										// Each mailbox is parsed from its own subtree, so
										// SearchableMailboxReader sees only that one entry.
										list.Add(searchableMailboxParser.Read(mailboxesReader.ReadSubtree()));
										SkipToEndElement(reader, "SearchableMailbox");
									}
								}
								// Called after every node, matched or not.
								Advance(mailboxesReader);
							}
							// A wrapper without SearchableMailbox children yields an empty array.
							value.SearchableMailboxes = list.ToArray();
						}
						else if (localName == "InPlaceHoldIdentity")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text4 = reader.Value;
								// InPlaceHoldIdentity, ManagedByOrganization and Language are
								// stored as plain text, with no conversion.
								value.InPlaceHoldIdentity = text4;
							}
						}
						else if (localName == "ManagedByOrganization")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text5 = reader.Value;
								value.ManagedByOrganization = text5;
							}
						}
						else if (localName == "Language")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text6 = reader.Value;
								value.Language = text6;
							}
						}
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element SearchableMailbox.
	/// </summary>
	internal class SearchableMailboxReader : XmlObjectReader<SearchableMailbox>
	{	
		/// <summary>
		/// Has no child reader fields. Every SearchableMailbox property is read from a text node.
		/// </summary>
		public SearchableMailboxReader(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static SearchableMailboxReader GetReader(string defaultNamespace)
		{
			SearchableMailboxReader parser = XmlReaderCache.Find<SearchableMailboxReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new SearchableMailboxReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type SearchableMailbox.
		/// </summary>
		public override void Read(XmlReader reader, SearchableMailbox value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// Unknown names match no case and are ignored. A break inside a case leaves
					// only the switch, not the loop.
					switch (localName)
					{
						case "Guid":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text = reader.Value;
							// Guid is kept as the raw string and is not parsed into a System.Guid.
							value.Guid = text;
							break;
						case "PrimarySmtpAddress":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text2 = reader.Value;
							value.PrimarySmtpAddress = text2;
							break;
						case "IsExternalMailbox":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text3 = reader.Value;
							// Converted with Convert.ToBoolean, so "TRUE" gives true and "yes"
							// throws FormatException.
							value.IsExternalMailbox = Convert.ToBoolean(text3);
							break;
						case "ExternalEmailAddress":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text4 = reader.Value;
							value.ExternalEmailAddress = text4;
							break;
						case "DisplayName":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text5 = reader.Value;
							value.DisplayName = text5;
							break;
						case "IsMembershipGroup":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text6 = reader.Value;
							// Same boolean rules as IsExternalMailbox. An empty element leaves the
							// property unchanged.
							value.IsMembershipGroup = Convert.ToBoolean(text6);
							break;
						case "ReferenceId":
							// The test is written the other way round, but the effect matches the
							// other cases: text is stored only for a non-empty element.
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text7 = reader.Value;
								value.ReferenceId = text7;
							}
							break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for the response holding element SearchMailboxesResult.
	/// </summary>
	internal class SearchMailboxesResponseMessageReader : XmlObjectReader<SearchMailboxesResponseMessage>
	{	
		/// <summary>
		/// Obtained in the constructor with a null namespace. It handles every child except
		/// SearchMailboxesResult.
		/// </summary>
		private ResponseMessageReader responseParser;
	
		/// <summary>
		/// Holds the reader most recently fetched for the SearchMailboxesResult child.
		/// </summary>
		private SearchMailboxesResultReader searchResultParser;
	
		/// <summary>
		/// Runs from GetReader only when Find returns null for defaultNamespace.
		/// </summary>
		public SearchMailboxesResponseMessageReader(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = ResponseMessageReader.GetReader(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static SearchMailboxesResponseMessageReader GetReader(string defaultNamespace)
		{
			SearchMailboxesResponseMessageReader parser = XmlReaderCache.Find<SearchMailboxesResponseMessageReader>(defaultNamespace);
			if (parser == null)
			{
				parser = new SearchMailboxesResponseMessageReader(defaultNamespace);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for the response holding SearchMailboxesResult.
		/// </summary>
		public override void Read(XmlReader reader, SearchMailboxesResponseMessage value)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					string text = localName;
					// Only SearchMailboxesResult is read by SearchMailboxesResultReader. Every other child, including
					// unknown ones, goes to the common response parser with the same SearchMailboxesResponseMessage.
					if (localName != null && text == "SearchMailboxesResult")
					{
						searchResultParser = SearchMailboxesResultReader.GetReader("SearchMailboxesResult");
						// The parsed result is assigned, so a repeated SearchMailboxesResult
						// overwrites the earlier one.
						value.SearchMailboxesResult = searchResultParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SearchMailboxesResult");
					}
					else
					{
						responseParser.Read(reader, value);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// As in the other readers, this is the loop's only exit, and it is checked after
				// the node has been handled and the reader possibly advanced.
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
}
