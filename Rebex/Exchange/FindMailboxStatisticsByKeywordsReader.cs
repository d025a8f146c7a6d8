/*
 * Fills a FindMailboxStatisticsByKeywordsType request from XML by walking the element stream and
 * choosing a case from each element's local name. A name-to-index dictionary, built on first use
 * and kept in StringSwitchTables, turns names into switch cases. List elements are read through
 * ReadSubtree into arrays, and single-value elements are read from the text node that follows
 * them. Any name not in the table is handed to the base request reader, so shared request fields
 * are filled from the same stream. Instances are shared through XmlReaderCache by way of
 * GetReader.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal class FindMailboxStatisticsByKeywordsReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.FindMailboxStatisticsByKeywordsType> // SearchMailboxesRequest
	{
		/// <summary>
		/// Reader for the inherited request fields, fetched once in the constructor and used only
		/// by the default case.
		/// </summary>
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		/// <summary>
		/// Assigned each time a UserMailbox child is met, from the reader cached under the name
		/// "UserMailbox".
		/// </summary>
		private Rebex.Exchange.UserMailboxReader userMailboxSerializer;

		public FindMailboxStatisticsByKeywordsReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Looks up a cached instance for the name and, if none is found, creates one and registers
		/// it so later calls can reuse it.
		/// </summary>
		public static Rebex.Exchange.FindMailboxStatisticsByKeywordsReader GetReader(string name)
		{
			Rebex.Exchange.FindMailboxStatisticsByKeywordsReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.FindMailboxStatisticsByKeywordsReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.FindMailboxStatisticsByKeywordsReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.FindMailboxStatisticsByKeywordsType request)
		{
			// Steps past the opening node only when positioned at the start, so the loop begins on
			// the first child.
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					// Minus one marks an unknown or missing name, which sends the element to the
					// base reader in the default case.
					int value = -1;
					if ((localName = reader.LocalName) != null)
					{
						Dictionary<string, int> elementIndexes = Rebex.Exchange.StringSwitchTables.FindMailboxStatisticsByKeywordsElements;
						// The table is built only when the shared field is still null; its
						// capacity of 11 matches the eleven names added.
						if (elementIndexes == null)
						{
							Dictionary<string, int> dictionary = new Dictionary<string, int>(11);
							dictionary.Add("Mailboxes", 0);
							dictionary.Add("Keywords", 1);
							dictionary.Add("Language", 2);
							dictionary.Add("Senders", 3);
							dictionary.Add("Recipients", 4);
							dictionary.Add("FromDate", 5);
							dictionary.Add("ToDate", 6);
							dictionary.Add("MessageTypes", 7);
							dictionary.Add("SearchDumpster", 8);
							dictionary.Add("IncludePersonalArchive", 9);
							dictionary.Add("IncludeUnsearchableItems", 10);
							elementIndexes = (Rebex.Exchange.StringSwitchTables.FindMailboxStatisticsByKeywordsElements = dictionary);
						}
						// TryGetValue sets value to 0 on a miss, so it is reset here; without this
						// an unknown element such as "Foo" would be parsed as Mailboxes.
						if (!elementIndexes.TryGetValue(localName, out value))
						{
							value = -1;
						}
					}
					switch (value)
					{
					case 0:
					{
						// ReadSubtree limits the loop to the descendants of Mailboxes, and each
						// UserMailbox child is parsed from its own nested subtree.
						XmlReader subtree = reader.ReadSubtree();
						List<Rebex.Exchange.UserMailbox> mailboxes = new List<Rebex.Exchange.UserMailbox>();
						while (HasSubtreeNodes(subtree))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = subtree.LocalName) != null && childName == "UserMailbox")
								{
									this.userMailboxSerializer = Rebex.Exchange.UserMailboxReader.GetReader("UserMailbox");
									mailboxes.Add(this.userMailboxSerializer.Read(subtree.ReadSubtree()));
									base.SkipToEndElement(reader, "UserMailbox");
								}
							}
							base.Advance(subtree);
						}
						// An empty Mailboxes element still assigns an empty array rather than
						// leaving the property null.
						request.Mailboxes = mailboxes.ToArray();
						break;
					}
					case 1:
					{
						XmlReader subtree = reader.ReadSubtree();
						List<string> keywords = new List<string>();
						while (HasSubtreeNodes(subtree))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = subtree.LocalName) != null && childName == "String")
								{
									// Moves from the String start tag to its text node, whose
									// Value is the keyword.
									subtree.Read();
									string text = subtree.Value;
									keywords.Add(text);
								}
							}
							base.Advance(subtree);
						}
						request.Keywords = keywords.ToArray();
						break;
					}
					case 2:
						// An empty element leaves Language unchanged; otherwise the reader moves
						// to the text child and takes its value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.Language = text;
						}
						break;
					case 3:
					{
						XmlReader subtree = reader.ReadSubtree();
						List<string> senders = new List<string>();
						while (HasSubtreeNodes(subtree))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = subtree.LocalName) != null && childName == "SmtpAddress")
								{
									subtree.Read();
									string text = subtree.Value;
									senders.Add(text);
								}
							}
							base.Advance(subtree);
						}
						request.Senders = senders.ToArray();
						break;
					}
					case 4:
					{
						XmlReader subtree = reader.ReadSubtree();
						List<string> recipients = new List<string>();
						while (HasSubtreeNodes(subtree))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = subtree.LocalName) != null && childName == "SmtpAddress")
								{
									subtree.Read();
									string text = subtree.Value;
									recipients.Add(text);
								}
							}
							base.Advance(subtree);
						}
						request.Recipients = recipients.ToArray();
						break;
					}
					case 5:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// The Specified flag is set only after Convert.ToDateTime succeeds, so
							// an empty or absent FromDate leaves it false.
							request.FromDate = Convert.ToDateTime(text);
							request.FromDateSpecified = true;
						}
						break;
					case 6:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.ToDate = Convert.ToDateTime(text);
							request.ToDateSpecified = true;
						}
						break;
					case 7:
					{
						XmlReader subtree = reader.ReadSubtree();
						List<SearchItemKindType> messageTypes = new List<SearchItemKindType>();
						while (HasSubtreeNodes(subtree))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = subtree.LocalName) != null && childName == "SearchItemKind")
								{
									subtree.Read();
									string text = subtree.Value;
									// Each SearchItemKind string is mapped to the enum by SearchItemKindTypeParser.Parse.
									messageTypes.Add(SearchItemKindTypeParser.Parse(text));
								}
							}
							base.Advance(subtree);
						}
						request.MessageTypes = messageTypes.ToArray();
						break;
					}
					case 8:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// Convert.ToBoolean accepts "true" or "false" in any letter case; text
							// such as "1" throws a FormatException before the flag is set.
							request.SearchDumpster = Convert.ToBoolean(text);
							request.SearchDumpsterSpecified = true;
						}
						break;
					case 9:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.IncludePersonalArchive = Convert.ToBoolean(text);
							request.IncludePersonalArchiveSpecified = true;
						}
						break;
					case 10:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.IncludeUnsearchableItems = Convert.ToBoolean(text);
							request.IncludeUnsearchableItemsSpecified = true;
						}
						break;
					default:
						// The base reader receives the same reader and request, so fields defined
						// on the base request type are filled in place.
						this.baseSerializer.Read(reader, request);
						break;
					}
				}
				if (NeedsAdvance)
				{
					base.Advance(reader);
				}
				// The loop ends only when HasMoreNodes reports no further nodes for this element.
				if (!base.HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
}
