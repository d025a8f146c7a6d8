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
	internal class LF : BE<DistributionListMember>
	{	
		/// <summary>
		/// Holds the last parser fetched for a Mailbox child. It is fetched again for every
		/// element, so this field carries no state between calls.
		/// </summary>
		private JZ mailboxParser;

		public LF(string defaultNamespace)
			: base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static LF UE(string defaultNamespace)
		{
			// The first call for a namespace creates a parser and registers it with ZE. Later
			// calls get back whatever ZE.R returns for that namespace.
			LF parser = ZE.R<LF>(defaultNamespace);
			if (parser == null)
			{
				parser = new LF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}

		/// <summary>
		/// Reads element for type CTY.
		/// </summary>
		public override void WE(XmlReader reader, DistributionListMember value)
		{
			// Each WE below starts the same way, then loops over nodes until RE returns false.
			// Child names are compared by LocalName only, so the namespace prefix in the reply
			// does not matter.
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element
					|| reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// The nested Mailbox is read through ReadSubtree, so JZ sees only that
						// element. TE is then given the same name as the element just read.
						if (localName == "Mailbox")
						{
							mailboxParser = JZ.UE("Mailbox");
							value.Mailbox = mailboxParser.WE(reader.ReadSubtree());
							TE(reader, "Mailbox");
						}
						else if (localName == "Status")
						{
							// A self-closing Status element has no text node, so it leaves C and O
							// unchanged. Calling Read on it would move to the next sibling
							// instead.
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								value.Status = CVC.D(text);
								// O marks that Status was present, so callers can tell a parsed
								// value from the default of C.
								value.StatusSpecified = true;
							}
						}
						else if (localName == "Key")
						{
							value.Key = reader.ReadContentAsString();
						}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for the response holding &quot;NonIndexableItemDetailsResult&quot;.
	/// </summary>
	internal class NF : BE<GetNonIndexableItemDetailsResponseMessage>
	{	
		private CS responseParser;
	
		/// <summary>
		/// Replaced on every NonIndexableItemDetailsResult element. The instance comes from EF.UE,
		/// not from the constructor.
		/// </summary>
		private EF detailsParser;
	
		public NF(string defaultNamespace) : base(defaultNamespace)
		{
			// The response parser is fetched with a null namespace and shared through ZE. It fills
			// the common response fields of the same value object.
			this.responseParser = CS.UE(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static NF UE(string defaultNamespace)
		{
			NF parser = ZE.R<NF>(defaultNamespace);
			if (parser == null)
			{
				parser = new NF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for the response holding &quot;NonIndexableItemDetailsResult&quot;.
		/// </summary>
		/// <param name="reader">XML reader.</param>
		/// <param name="value">Instance where to store result of the operation.</param>
		public override void WE(XmlReader reader, GetNonIndexableItemDetailsResponseMessage value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// Any child other than NonIndexableItemDetailsResult goes to the common
					// response parser, including unknown elements.
					if (localName == "NonIndexableItemDetailsResult")
					{
						detailsParser = EF.UE("NonIndexableItemDetailsResult");
						value.NonIndexableItemDetailsResult = detailsParser.WE(reader.ReadSubtree());
						TE(reader, "NonIndexableItemDetailsResult");
					}
					else
					{
						// The same WTY instance is passed on, so fields set here and by CS end up
						// on one result.
						responseParser.WE(reader, value);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element &quot;NonIndexableItemDetailsResult&quot;.
	/// </summary>
	internal class EF : BE<NonIndexableItemDetailsResult>
	{	
		private SF itemDetailParser;
	
		private VF failedMailboxParser;
	
		public EF(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static EF UE(string defaultNamespace)
		{
			EF parser = ZE.R<EF>(defaultNamespace);
			if (parser == null)
			{
				parser = new EF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type &quot;NonIndexableItemDetailsResult&quot;.
		/// </summary>
		/// <param name="reader">XML reader.</param>
		/// <param name="value">Instance where to store result of the operation.</param>
		public override void WE(XmlReader reader, NonIndexableItemDetailsResult value)
		{
			if (OE(reader))
			{
				AE(reader);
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
							// A present but empty Items element gives D an empty array, not null.
							// If Items is absent, D keeps its prior value.
							XmlReader itemsReader = reader.ReadSubtree();
							List<NonIndexableItemDetail> list = new List<NonIndexableItemDetail>();
							while (JE(itemsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2;
									if ((localName2 = itemsReader.LocalName) != null)
									{
										// Children other than NonIndexableItemDetail inside Items
										// are skipped without error.
										if (localName2 == "NonIndexableItemDetail")
										{
											itemDetailParser = SF.UE("NonIndexableItemDetail");
											list.Add(itemDetailParser.WE(itemsReader.ReadSubtree()));
											TE(reader, "NonIndexableItemDetail");
										}
									}
								}
								AE(itemsReader);
							}
							// If Items appears twice, the second list replaces the first. The
							// lists are not merged.
							value.Items = list.ToArray();
						}
						else if (localName == "FailedMailboxes")
						{
							// This follows the same rules as Items. An empty container gives an
							// empty array, and a missing one leaves C untouched.
							XmlReader mailboxesReader = reader.ReadSubtree();
							List<FailedMailbox> list2 = new List<FailedMailbox>();
							while (JE(mailboxesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName3;
									if ((localName3 = mailboxesReader.LocalName) != null)
									{
										if (localName3 == "FailedMailbox")
										{
											failedMailboxParser = VF.UE("FailedMailbox");
											list2.Add(failedMailboxParser.WE(mailboxesReader.ReadSubtree()));
											TE(reader, "FailedMailbox");
										}
									}
								}
								AE(mailboxesReader);
							}
							// Failed mailboxes keep the order they have in the reply.
							value.FailedMailboxes = list2.ToArray();
						}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemDetail.
	/// </summary>
	internal class SF : BE<NonIndexableItemDetail>
	{	
		private JS itemIdParser;
	
		public SF(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static SF UE(string defaultNamespace)
		{
			SF parser = ZE.R<SF>(defaultNamespace);
			if (parser == null)
			{
				parser = new SF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemDetail.
		/// </summary>
		public override void WE(XmlReader reader, NonIndexableItemDetail value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// If a child element repeats, the later value overwrites the earlier one.
					switch (localName)
					{
						case "ItemId":
							itemIdParser = JS.UE("ItemId");
							value.ItemId = itemIdParser.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						case "ErrorCode":
							if (reader.IsEmptyElement)
							{
								break;
							}
							// After Read, Value is the first child node. This is normally the
							// text, but if a comment comes first, Value holds the comment text
							// instead.
							reader.Read();
							string text = reader.Value;
							// The ErrorCode text is mapped to an enum-like value by WVC.D. Its
							// behaviour on unknown text is not defined here.
							value.ErrorCode = WVC.D(text);
							break;
						case "ErrorDescription":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text2 = reader.Value;
							value.ErrorDescription = text2;
							break;
						case "IsPartiallyIndexed":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text3 = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False", ignoring case and
							// surrounding white space. The XML forms "1" and "0" throw
							// FormatException.
							value.IsPartiallyIndexed = Convert.ToBoolean(text3);
							break;
						case "IsPermanentFailure":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text4 = reader.Value;
							value.IsPermanentFailure = Convert.ToBoolean(text4);
							break;
						case "SortValue":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text5 = reader.Value;
							value.SortValue = text5;
							break;
						case "AttemptCount":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text6 = reader.Value;
							// Convert.ToInt32 throws FormatException on non-numeric text and
							// OverflowException above 2147483647.
							value.AttemptCount = Convert.ToInt32(text6);
							break;
						case "LastAttemptTime":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text7 = reader.Value;
							// Convert.ToDateTime parses with the current culture. An ISO form such
							// as "2020-01-02T03:04:05Z" is converted to local time.
							value.LastAttemptTime = Convert.ToDateTime(text7);
							// U marks that LastAttemptTime was present, because Q alone cannot
							// show absence.
							value.LastAttemptTimeSpecified = true;
							break;
						case "AdditionalInfo":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text8 = reader.Value;
								value.AdditionalInfo = text8;
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemFailedMailbox.
	/// </summary>
	internal class VF : BE<FailedMailbox>
	{	
		public VF(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static VF UE(string defaultNamespace)
		{
			VF parser = ZE.R<VF>(defaultNamespace);
			if (parser == null)
			{
				parser = new VF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemFailedMailbox.
		/// </summary>
		public override void WE(XmlReader reader, FailedMailbox value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (localName == "Mailbox")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text = reader.Value;
								// Mailbox is kept as the raw text. No identifier parsing is done
								// here.
								value.Mailbox = text;
							}
						}
						else if (localName == "ErrorCode")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text2 = reader.Value;
								// ErrorCode is a plain integer here, unlike the mapped code in
								// NonIndexableItemDetail.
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
								// This is the same Convert.ToBoolean rule: "1" or "0" throws
								// FormatException.
								value.IsArchive = Convert.ToBoolean(text4);
							}
						}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemsStatisticResult.
	/// </summary>
	internal class ZF : BE<GetNonIndexableItemStatisticsResponseMessage>
	{	
		private CS responseParser;
	
		private HF statisticParser;
	
		public ZF(string defaultNamespace) : base(defaultNamespace)
		{
			// The common response parser handles every child except NonIndexableItemStatistics.
			this.responseParser = CS.UE(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static ZF UE(string defaultNamespace)
		{
			ZF parser = ZE.R<ZF>(defaultNamespace);
			if (parser == null)
			{
				parser = new ZF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemsStatisticResult.
		/// </summary>
		public override void WE(XmlReader reader, GetNonIndexableItemStatisticsResponseMessage value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "NonIndexableItemStatistics")
					{
						// An empty NonIndexableItemStatistics gives IC an empty array. A missing
						// one leaves IC unchanged.
						XmlReader statisticsReader = reader.ReadSubtree();
						List<NonIndexableItemStatistic> list = new List<NonIndexableItemStatistic>();
						while (JE(statisticsReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2 = statisticsReader.LocalName;
								string text = localName2;
								// Only NonIndexableItemStatistic children become entries. Other
								// names are skipped.
								if (localName2 != null && text == "NonIndexableItemStatistic")
								{
									statisticParser = HF.UE("NonIndexableItemStatistic");
									list.Add(statisticParser.WE(statisticsReader.ReadSubtree()));
									TE(reader, "NonIndexableItemStatistic");
								}
							}
							AE(statisticsReader);
						}
						value.NonIndexableItemStatistics = list.ToArray();
					}
					else
					{
						responseParser.WE(reader, value);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element NonIndexableItemStatistic.
	/// </summary>
	internal class HF : BE<NonIndexableItemStatistic>
	{	
		public HF(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static HF UE(string defaultNamespace)
		{
			HF parser = ZE.R<HF>(defaultNamespace);
			if (parser == null)
			{
				parser = new HF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type NonIndexableItemStatistic.
		/// </summary>
		public override void WE(XmlReader reader, NonIndexableItemStatistic value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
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
								// ItemCount is read as Int64, so counts above 2147483647 fit. Text
								// above 9223372036854775807 throws OverflowException.
								value.ItemCount = Convert.ToInt64(text2);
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
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element CreateMailboxHoldResult.
	/// </summary>
	internal class PF : BE<SetHoldOnMailboxesResponseMessage>
	{	
		private CS responseParser;
	
		private IF holdResultParser;
	
		public PF(string defaultNamespace) : base(defaultNamespace)
		{
			// Only MailboxHoldResult is read here. Every other child goes to the shared response
			// parser.
			this.responseParser = CS.UE(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static PF UE(string defaultNamespace)
		{
			PF parser = ZE.R<PF>(defaultNamespace);
			if (parser == null)
			{
				parser = new PF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type CreateMailboxHoldResult.
		/// </summary>
		public override void WE(XmlReader reader, SetHoldOnMailboxesResponseMessage value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "MailboxHoldResult")
					{
						holdResultParser = IF.UE("MailboxHoldResult");
						// A second MailboxHoldResult would replace BC with a new object.
						value.MailboxHoldResult = holdResultParser.WE(reader.ReadSubtree());
						TE(reader, "MailboxHoldResult");
					}
					else
					{
						responseParser.WE(reader, value);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element MailboxHoldResult.
	/// </summary>
	internal class IF : BE<MailboxHoldResult>
	{
		private BF holdStatusParser;

		public IF(string defaultNamespace)
			: base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static IF UE(string defaultNamespace)
		{
			IF parser = ZE.R<IF>(defaultNamespace);
			if (parser == null)
			{
				parser = new IF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}

		/// <summary>
		/// Reads element for type MailboxHoldResult.
		/// </summary>
		public override void WE(XmlReader reader, MailboxHoldResult value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element
					|| reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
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
							// An empty MailboxHoldStatuses gives O an empty array. A missing one
							// leaves O as it was.
							XmlReader statusesReader = reader.ReadSubtree();
							List<MailboxHoldStatus> list = new List<MailboxHoldStatus>();
							while (JE(statusesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2 = statusesReader.LocalName;
									string text3 = localName2;
									// Each MailboxHoldStatus becomes one KTY, in document order.
									if (localName2 != null && text3 == "MailboxHoldStatus")
									{
										holdStatusParser = BF.UE("MailboxHoldStatus");
										list.Add(holdStatusParser.WE(statusesReader.ReadSubtree()));
										TE(reader, "MailboxHoldStatus");
									}
								}
								AE(statusesReader);
							}
							value.MailboxHoldStatuses = list.ToArray();
						}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element MailboxHoldStatus.
	/// </summary>
	internal class BF : BE<MailboxHoldStatus>
	{	
		public BF(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static BF UE(string defaultNamespace)
		{
			BF parser = ZE.R<BF>(defaultNamespace);
			if (parser == null)
			{
				parser = new BF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}

		/// <summary>
		/// Reads element for type MailboxHoldStatus.
		/// </summary>
		public override void WE(XmlReader reader, MailboxHoldStatus value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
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
								// The Status text is mapped by YVC.D. This is a different mapping
								// from the one CVC.D applies in LF.
								value.Status = YVC.D(text2);
							}
						}
						else if (localName == "AdditionalInfo")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text3 = reader.Value;
								value.AdditionalInfo = text3;
							}
						}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element GetInPlaceHoldConfigurationResult.
	/// </summary>
	internal class FF : BE<GetHoldOnMailboxesResponseMessage>
	{	
		private CS responseParser;
	
		/// <summary>
		/// This reuses the MailboxHoldResult parser from PF, so both replies fill QTY the same way.
		/// </summary>
		private IF holdResultParser;
	
		public FF(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = CS.UE(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static FF UE(string defaultNamespace)
		{
			FF parser = ZE.R<FF>(defaultNamespace);
			if (parser == null)
			{
				parser = new FF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type GetInPlaceHoldConfigurationResult.
		/// </summary>
		public override void WE(XmlReader reader, GetHoldOnMailboxesResponseMessage value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// Anything other than MailboxHoldResult goes to the common response parser.
					if (localName == "MailboxHoldResult")
					{
						holdResultParser = IF.UE("MailboxHoldResult");
						value.MailboxHoldResult = holdResultParser.WE(reader.ReadSubtree());
						TE(reader, "MailboxHoldResult");
					}
					else
					{
						responseParser.WE(reader, value);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element GetDiscoverySearchConfigurationResult.
	/// </summary>
	internal class XF : BE<GetDiscoverySearchConfigurationResponseMessage>
	{	
		private CS responseParser;

		private MF configurationParser;
	
		public XF(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = CS.UE(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static XF UE(string defaultNamespace)
		{
			XF parser = ZE.R<XF>(defaultNamespace);
			if (parser == null)
			{
				parser = new XF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type GetDiscoverySearchConfigurationResult.
		/// </summary>
		public override void WE(XmlReader reader, GetDiscoverySearchConfigurationResponseMessage value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "DiscoverySearchConfigurations")
					{
						// Each DiscoverySearchConfiguration becomes one LTY. An empty container
						// gives FC an empty array.
						XmlReader configurationsReader = reader.ReadSubtree();
						List<DiscoverySearchConfiguration> list = new List<DiscoverySearchConfiguration>();
						while (JE(configurationsReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2;
								if ((localName2 = configurationsReader.LocalName) != null)
								{
									if (localName2 == "DiscoverySearchConfiguration")
									{
										configurationParser = MF.UE("DiscoverySearchConfiguration");
										list.Add(configurationParser.WE(configurationsReader.ReadSubtree()));
										TE(reader, "DiscoverySearchConfiguration");
									}
								}
							}
							AE(configurationsReader);
						}
						value.DiscoverySearchConfigurations = list.ToArray();
					}
					else
					{
						responseParser.WE(reader, value);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element DiscoverySearchConfiguration.
	/// </summary>
	internal class MF : BE<DiscoverySearchConfiguration>
	{	
		private DX searchableMailboxParser;
	
		public MF(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static MF UE(string defaultNamespace)
		{
			MF parser = ZE.R<MF>(defaultNamespace);
			if (parser == null)
			{
				parser = new MF(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type DiscoverySearchConfiguration.
		/// </summary>
		public override void WE(XmlReader reader, DiscoverySearchConfiguration value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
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
							// An empty SearchableMailboxes gives O an empty array. A missing one
							// leaves O unchanged.
							XmlReader mailboxesReader = reader.ReadSubtree();
							List<SearchableMailbox> list = new List<SearchableMailbox>();
							while (JE(mailboxesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									string localName2 = mailboxesReader.LocalName;
									string text3 = localName2;
									if (localName2 != null && text3 == "SearchableMailbox")
									{
										searchableMailboxParser = DX.UE("SearchableMailbox");
										list.Add(searchableMailboxParser.WE(mailboxesReader.ReadSubtree()));
										TE(reader, "SearchableMailbox");
									}
								}
								AE(mailboxesReader);
							}
							// A repeated SearchableMailboxes replaces the earlier array rather
							// than appending to it.
							value.SearchableMailboxes = list.ToArray();
						}
						else if (localName == "InPlaceHoldIdentity")
						{
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text4 = reader.Value;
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
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for element SearchableMailbox.
	/// </summary>
	internal class DX : BE<SearchableMailbox>
	{	
		public DX(string defaultNamespace) : base(defaultNamespace)
		{
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static DX UE(string defaultNamespace)
		{
			DX parser = ZE.R<DX>(defaultNamespace);
			if (parser == null)
			{
				parser = new DX(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for type SearchableMailbox.
		/// </summary>
		public override void WE(XmlReader reader, SearchableMailbox value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					switch (localName)
					{
						case "Guid":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text = reader.Value;
							// Guid is kept as text and not parsed into System.Guid, so any value
							// is accepted.
							value.D = text;
							break;
						case "PrimarySmtpAddress":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text2 = reader.Value;
							value.C = text2;
							break;
						case "IsExternalMailbox":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text3 = reader.Value;
							// IsExternalMailbox follows the Convert.ToBoolean rule: "1" or "0"
							// throws FormatException.
							value.O = Convert.ToBoolean(text3);
							break;
						case "ExternalEmailAddress":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text4 = reader.Value;
							value.A = text4;
							break;
						case "DisplayName":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text5 = reader.Value;
							value.T = text5;
							break;
						case "IsMembershipGroup":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string text6 = reader.Value;
							// IsMembershipGroup follows the same rule as IsExternalMailbox.
							value.J = Convert.ToBoolean(text6);
							break;
						case "ReferenceId":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string text7 = reader.Value;
								value.R = text7;
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Parser for the response holding element SearchMailboxesResult.
	/// </summary>
	internal class CX : BE<ETY>
	{	
		private CS responseParser;
	
		private WX searchResultParser;
	
		public CX(string defaultNamespace) : base(defaultNamespace)
		{
			this.responseParser = CS.UE(null);
		}
	
		/// <summary>
		/// Getter for default instance.
		/// </summary>
		public static CX UE(string defaultNamespace)
		{
			CX parser = ZE.R<CX>(defaultNamespace);
			if (parser == null)
			{
				parser = new CX(defaultNamespace);
				ZE.Q(parser);
			}
			return parser;
		}
	
		/// <summary>
		/// Reads element for the response holding SearchMailboxesResult.
		/// </summary>
		public override void WE(XmlReader reader, ETY value)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					string text = localName;
					// Only SearchMailboxesResult is read by WX. Every other child, including
					// unknown ones, goes to the common response parser with the same ETY.
					if (localName != null && text == "SearchMailboxesResult")
					{
						searchResultParser = WX.UE("SearchMailboxesResult");
						value.XC = searchResultParser.WE(reader.ReadSubtree());
						TE(reader, "SearchMailboxesResult");
					}
					else
					{
						responseParser.WE(reader, value);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}
}
