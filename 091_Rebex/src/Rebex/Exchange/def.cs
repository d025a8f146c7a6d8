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
	/// Writer for the read-flag request. Children are written in a fixed order: whatever Note
	/// writes, then ReadFlag, SuppressReadReceipts and FolderIds. Reordering the calls changes the
	/// emitted document.
	/// </summary>
	internal class HEW : XmlObjectWriter<MHY> {
		private TNW Note;
			private IBC DistinguishedFolderId;
			private HBC FolderId;
		public HEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		/// <summary>
		/// Returns the binding registered under the key namespace + "/" + name, creating and
		/// registering one only when none exists. For example, name "X" in namespace "urn:a" is
		/// looked up as "urn:a/X". A given pair therefore always maps to the same instance after
		/// the first call.
		/// </summary>
		public static HEW YE(string name, string ns) {
			HEW binding = XmlWriterCache.Find<HEW>(ns + "/" + name);
			if (binding == null) {
				binding = new HEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, MHY o) {
			// A null ElementName writes no wrapper element. The children then go straight into
			// whatever element the caller has open, and the matching end call below is skipped
			// too.
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			// Note is run before any child element, so its output always comes first inside the
			// wrapper.
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.XW, "ReadFlag", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.MW, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// A null list omits FolderIds entirely. An empty list still writes an empty FolderIds
			// element.
			if (o.DY != null) {
				s.WriteStartElement("m", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XDY value in o.DY) {
					// The match is on the exact runtime type, not on assignability. An item whose
					// type is neither CCY nor MDY, including a subclass of either, writes nothing,
					// while the FolderIds wrapper is still written.
					if (value.GetType() == typeof(CCY)) {
						// The child binding is fetched from the registry on each item. The field
						// only keeps the last one used.
						this.DistinguishedFolderId = IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.DistinguishedFolderId.Write(s, (CCY)value);
						}
					if (value.GetType() == typeof(MDY)) {
						this.FolderId = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.FolderId.Write(s, (MDY)value);
						}
						}
				s.WriteEndElement();
				}
			// This must mirror the start condition above, so that start and end calls stay
			// balanced on the XmlWriter.
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a request that lists mailboxes by LegacyDN, with paging options and an
	/// archive-only switch.
	/// </summary>
	internal class PEW : XmlObjectWriter<DPY> {
		private TNW Note;
		public PEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static PEW YE(string name, string ns) {
			PEW binding = XmlWriterCache.Find<PEW>(ns + "/" + name);
			if (binding == null) {
				binding = new PEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, DPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			// A null CY omits the Mailboxes element. An empty list writes an empty one. Each
			// string becomes its own LegacyDN element in the types namespace.
			if (o.CY != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.CY) {
					ValueWriter.Write(s, value, "LegacyDN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// PageSize is written only when YY is set. The value of WY alone never decides whether
			// it is sent, so a zero page size is written if YY is true.
			if (o.YY) {
				ValueWriter.Write(s, o.WY, "PageSize", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			// PageItemReference has no guard flag here. Whether it is emitted is left to
			// ValueWriter.C.
			ValueWriter.Write(s, o.OY, "PageItemReference", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// PageDirection is written only when TY is set, and is passed as Enum so ValueWriter.C
			// writes it from the enum value.
			if (o.TY) {
				ValueWriter.Write(s, (Enum)o.AY, "PageDirection", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.RY) {
				ValueWriter.Write(s, o.JY, "SearchArchiveOnly", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Same mailbox list as PEW, without paging. Only the archive-only switch is optional.
	/// </summary>
	internal class IEW : XmlObjectWriter<CPY> {
		private TNW Note;
		public IEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static IEW YE(string name, string ns) {
			IEW binding = XmlWriterCache.Find<IEW>(ns + "/" + name);
			if (binding == null) {
				binding = new IEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, CPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.CY != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.CY) {
					ValueWriter.Write(s, value, "LegacyDN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// SearchArchiveOnly appears only when RY is set. Otherwise the element is left out
			// regardless of JY.
			if (o.RY) {
				ValueWriter.Write(s, o.JY, "SearchArchiveOnly", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a hold request. ActionType, HoldId and Query are passed unconditionally, and
	/// emission is left to ValueWriter.C. The mailbox list uses String elements rather than
	/// LegacyDN.
	/// </summary>
	internal class BEW : XmlObjectWriter<WPY> {
		private TNW Note;
		public BEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static BEW YE(string name, string ns) {
			BEW binding = XmlWriterCache.Find<BEW>(ns + "/" + name);
			if (binding == null) {
				binding = new BEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, WPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, (Enum)o.QY, "ActionType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.KY, "HoldId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.UY, "Query", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.CY != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.CY) {
					ValueWriter.Write(s, value, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			ValueWriter.Write(s, o.GY, "Language", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// Each boolean option here is paired with a flag: LY is sent only if NY is set, and EY
			// only if SY is set. This keeps a default false distinct from an explicit false.
			if (o.NY) {
				ValueWriter.Write(s, o.LY, "IncludeNonIndexableItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.SY) {
				ValueWriter.Write(s, o.EY, "Deduplication", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			ValueWriter.Write(s, o.VY, "InPlaceHoldIdentity", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.ZY, "ItemHoldPeriod", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is HoldId.
	/// </summary>
	internal class FEW : XmlObjectWriter<YPY> {
		private TNW Note;
		public FEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static FEW YE(string name, string ns) {
			FEW binding = XmlWriterCache.Find<FEW>(ns + "/" + name);
			if (binding == null) {
				binding = new FEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, YPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.KY, "HoldId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a request keyed by SearchId, with two optional booleans each gated by its own
	/// flag (IY for PY, FY for BY).
	/// </summary>
	internal class XEW : XmlObjectWriter<OPY> {
		private TNW Note;
		public XEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static XEW YE(string name, string ns) {
			XEW binding = XmlWriterCache.Find<XEW>(ns + "/" + name);
			if (binding == null) {
				binding = new XEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, OPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.HY, "SearchId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.IY) {
				ValueWriter.Write(s, o.PY, "ExpandGroupMembership", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.FY) {
				ValueWriter.Write(s, o.BY, "InPlaceHoldConfigurationOnly", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a mailbox search. The sequence is SearchQueries, ResultType,
	/// PreviewItemResponseShape, SortBy, Language, Deduplication, PageSize, PageItemReference,
	/// PageDirection. Each nested object is written only when it is non-null.
	/// </summary>
	internal class MEW : XmlObjectWriter<APY> {
		private TNW Note;
			private MailboxQuerySerializer SearchQuery;
			private JGW PreviewItemResponseShape;
			private FieldOrderSerializer SortBy;
		public MEW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static MEW YE(string name, string ns) {
			MEW binding = XmlWriterCache.Find<MEW>(ns + "/" + name);
			if (binding == null) {
				binding = new MEW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, APY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.XY != null) {
				s.WriteStartElement("m", "SearchQueries", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (VTY value in o.XY) {
					// Each query is written as a MailboxQuery element in the types namespace,
					// inside the SearchQueries wrapper in the messages namespace.
					this.SearchQuery = MailboxQuerySerializer.GetInstance("MailboxQuery", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.SearchQuery.Write(s, value);
						}
				s.WriteEndElement();
				}
			// ResultType is always passed, with no null or flag check.
			ValueWriter.Write(s, (Enum)o.MY, "ResultType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.DO != null) {
				this.PreviewItemResponseShape = JGW.YE("PreviewItemResponseShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.PreviewItemResponseShape.WE(s, o.DO);
				}
			if (o.CO != null) {
				this.SortBy = FieldOrderSerializer.GetInstance("SortBy", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.SortBy.WE(s, o.CO);
				}
			ValueWriter.Write(s, o.GY, "Language", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.SY) {
				ValueWriter.Write(s, o.EY, "Deduplication", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.YY) {
				ValueWriter.Write(s, o.WY, "PageSize", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			ValueWriter.Write(s, o.OY, "PageItemReference", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.TY) {
				ValueWriter.Write(s, (Enum)o.AY, "PageDirection", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a request whose own children are SearchFilter and, when IY is set,
	/// ExpandGroupMembership.
	/// </summary>
	internal class DSW : XmlObjectWriter<TPY> {
		private TNW Note;
		public DSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static DSW YE(string name, string ns) {
			DSW binding = XmlWriterCache.Find<DSW>(ns + "/" + name);
			if (binding == null) {
				binding = new DSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, TPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.WO, "SearchFilter", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.IY) {
				ValueWriter.Write(s, o.PY, "ExpandGroupMembership", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a mailbox search with keyword, sender, recipient, date and item-kind filters.
	/// Every list is omitted when null and written as an empty wrapper when empty.
	/// </summary>
	internal class CSW : XmlObjectWriter<JPY> {
		private TNW Note;
			private BWW UserMailbox;
		public CSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static CSW YE(string name, string ns) {
			CSW binding = XmlWriterCache.Find<CSW>(ns + "/" + name);
			if (binding == null) {
				binding = new CSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, JPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.CY != null) {
				s.WriteStartElement("m", "Mailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (WJY value in o.CY) {
					this.UserMailbox = BWW.YE("UserMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.UserMailbox.Write(s, value);
						}
				s.WriteEndElement();
				}
			if (o.YO != null) {
				s.WriteStartElement("m", "Keywords", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.YO) {
					ValueWriter.Write(s, value, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			ValueWriter.Write(s, o.GY, "Language", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.OO != null) {
				// Senders and Recipients both use SmtpAddress items, one element per string, with
				// order kept from the list.
				s.WriteStartElement("m", "Senders", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.OO) {
					ValueWriter.Write(s, value, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			if (o.AO != null) {
				s.WriteStartElement("m", "Recipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string value in o.AO) {
					ValueWriter.Write(s, value, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// FromDate and ToDate each have their own flag (JO, QO). Either bound can be sent
			// without the other.
			if (o.JO) {
				ValueWriter.Write(s, o.TO, "FromDate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.QO) {
				ValueWriter.Write(s, o.RO, "ToDate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.KO != null) {
				s.WriteStartElement("m", "MessageTypes", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each item kind is written as its own SearchItemKind element from the enum value.
				foreach (SearchItemKindType value in o.KO) {
					ValueWriter.Write(s, (Enum)value, "SearchItemKind", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			// The three trailing booleans are each gated by a separate flag: GO for UO, NO for LO
			// and SO for EO.
			if (o.GO) {
				ValueWriter.Write(s, o.UO, "SearchDumpster", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.NO) {
				ValueWriter.Write(s, o.LO, "IncludePersonalArchive", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.SO) {
				ValueWriter.Write(s, o.EO, "IncludeUnsearchableItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for an inbox-rule update. It writes the target mailbox address, an optional
	/// RemoveOutlookRuleBlob switch, then the operations in list order.
	/// </summary>
	internal class WSW : XmlObjectWriter<RPY> {
		private TNW Note;
			private QGW DeleteRuleOperation;
			private KGW SetRuleOperation;
			private UGW CreateRuleOperation;
		public WSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static WSW YE(string name, string ns) {
			WSW binding = XmlWriterCache.Find<WSW>(ns + "/" + name);
			if (binding == null) {
				binding = new WSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, RPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.VO, "MailboxSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.HO) {
				ValueWriter.Write(s, o.ZO, "RemoveOutlookRuleBlob", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.PO != null) {
				s.WriteStartElement("m", "Operations", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Operations are dispatched on the exact runtime type to DeleteRuleOperation,
				// SetRuleOperation or CreateRuleOperation. An item of any other type, including a
				// subclass, writes no element, but the Operations wrapper is still written.
				foreach (NSY value in o.PO) {
					if (value.GetType() == typeof(ESY)) {
						this.DeleteRuleOperation = QGW.YE("DeleteRuleOperation", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.DeleteRuleOperation.Write(s, (ESY)value);
						}
					if (value.GetType() == typeof(SSY)) {
						this.SetRuleOperation = KGW.YE("SetRuleOperation", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.SetRuleOperation.Write(s, (SSY)value);
						}
					if (value.GetType() == typeof(VSY)) {
						this.CreateRuleOperation = UGW.YE("CreateRuleOperation", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.CreateRuleOperation.Write(s, (VSY)value);
						}
						}
				s.WriteEndElement();
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is MailboxSmtpAddress.
	/// </summary>
	internal class YSW : XmlObjectWriter<QPY> {
		private TNW Note;
		public YSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static YSW YE(string name, string ns) {
			YSW binding = XmlWriterCache.Find<YSW>(ns + "/" + name);
			if (binding == null) {
				binding = new YSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, QPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.VO, "MailboxSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a tracking-report request. RecipientFilter is written through the address binding
	/// under that element name, only when FO is non-null.
	/// </summary>
	internal class OSW : XmlObjectWriter<KPY> {
		private TNW Note;
			private EmailAddressXmlWriter RecipientAddress;
			private UYW AnyPropertyReference;
		public OSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static OSW YE(string name, string ns) {
			OSW binding = XmlWriterCache.Find<OSW>(ns + "/" + name);
			if (binding == null) {
				binding = new OSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, KPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.IO, "Scope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, (Enum)o.BO, "ReportTemplate", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.FO != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("RecipientFilter", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.FO);
				}
			ValueWriter.Write(s, o.XO, "MessageTrackingReportId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// ReturnQueueEvents is sent only when DA is set.
			if (o.DA) {
				ValueWriter.Write(s, o.MO, "ReturnQueueEvents", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			ValueWriter.Write(s, o.WA, "DiagnosticsLevel", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.YA != null) {
				s.WriteStartElement("m", "Properties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (VJY value in o.YA) {
					// A binding is fetched per property, and every property in YA is written
					// inside a single Properties wrapper.
					this.AnyPropertyReference = UYW.YE("", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Writer for a tracking-report search. The same address binding is reused for Sender,
	/// PurportedSender, Recipient and FederatedDeliveryMailbox, each under its own element name and
	/// each only when non-null. The field ends up holding whichever address binding was fetched
	/// last.
	/// </summary>
	internal class ASW : XmlObjectWriter<UPY> {
		private TNW Note;
			private EmailAddressXmlWriter RecipientAddress;
			private UYW AnyPropertyReference;
		public ASW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static ASW YE(string name, string ns) {
			ASW binding = XmlWriterCache.Find<ASW>(ns + "/" + name);
			if (binding == null) {
				binding = new ASW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, UPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			ValueWriter.Write(s, o.IO, "Scope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.OA, "Domain", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.AA != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("Sender", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.AA);
				}
			if (o.TA != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("PurportedSender", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.TA);
				}
			if (o.JA != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("Recipient", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.JA);
				}
			ValueWriter.Write(s, o.RA, "Subject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// StartDateTime and EndDateTime are gated by N and Z independently, so an open-ended
			// range is possible.
			if (o.N) {
				ValueWriter.Write(s, o.L, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.Z) {
				ValueWriter.Write(s, o.V, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			ValueWriter.Write(s, o.QA, "MessageId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.KA != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("FederatedDeliveryMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.KA);
				}
			ValueWriter.Write(s, o.WA, "DiagnosticsLevel", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, o.UA, "ServerHint", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (o.YA != null) {
				s.WriteStartElement("m", "Properties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (VJY value in o.YA) {
					this.AnyPropertyReference = UYW.YE("", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Writer for a service-configuration request. ActingAs, RequestedConfiguration and
	/// ConfigurationRequestDetails are each omitted when null.
	/// </summary>
	internal class TSW : XmlObjectWriter<GPY> {
		private TNW Note;
			private EmailAddressXmlWriter RecipientAddress;
			private GGW ConfigurationRequestDetails;
		public TSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static TSW YE(string name, string ns) {
			TSW binding = XmlWriterCache.Find<TSW>(ns + "/" + name);
			if (binding == null) {
				binding = new TSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, GPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.GA != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("ActingAs", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.GA);
				}
			if (o.LA != null) {
				s.WriteStartElement("m", "RequestedConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each requested configuration becomes one ConfigurationName element, written from
				// the enum value in the messages namespace.
				foreach (ServiceConfigurationType value in o.LA) {
					ValueWriter.Write(s, (Enum)value, "ConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
						}
				s.WriteEndElement();
				}
			if (o.NA != null) {
				this.ConfigurationRequestDetails = GGW.YE("ConfigurationRequestDetails", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.ConfigurationRequestDetails.WE(s, o.NA);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for reminder actions. Each action becomes a ReminderItemAction element inside a
	/// single ReminderItemActions wrapper.
	/// </summary>
	internal class JSW : XmlObjectWriter<LPY> {
		private TNW Note;
			private LGW ReminderItemAction;
		public JSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static JSW YE(string name, string ns) {
			JSW binding = XmlWriterCache.Find<JSW>(ns + "/" + name);
			if (binding == null) {
				binding = new JSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, LPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.EA != null) {
				s.WriteStartElement("m", "ReminderItemActions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (HSY value in o.EA) {
					this.ReminderItemAction = LGW.YE("ReminderItemAction", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// its flag is set: VA for BeginTime, HA for EndTime, IA for MaxItems and FA for ReminderType.
	/// A zero MaxItems is therefore sent only when IA is true.
	/// </summary>
	internal class RSW : XmlObjectWriter<NPY> {
		private TNW Note;
		public RSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static RSW YE(string name, string ns) {
			RSW binding = XmlWriterCache.Find<RSW>(ns + "/" + name);
			if (binding == null) {
				binding = new RSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, NPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.VA) {
				ValueWriter.Write(s, o.SA, "BeginTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.HA) {
				ValueWriter.Write(s, o.ZA, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.IA) {
				ValueWriter.Write(s, o.PA, "MaxItems", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (o.FA) {
				ValueWriter.Write(s, (Enum)o.BA, "ReminderType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is RoomList, omitted when XA is null.
	/// </summary>
	internal class QSW : XmlObjectWriter<EPY> {
		private TNW Note;
			private EmailAddressXmlWriter RecipientAddress;
		public QSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static QSW YE(string name, string ns) {
			QSW binding = XmlWriterCache.Find<QSW>(ns + "/" + name);
			if (binding == null) {
				binding = new QSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, EPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.XA != null) {
				this.RecipientAddress = EmailAddressXmlWriter.GetWriter("RoomList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.RecipientAddress.WE(s, o.XA);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer with no own children. Only the wrapper, when named, and the output of Note are
	/// written.
	/// </summary>
	internal class KSW : XmlObjectWriter<SPY> {
		private TNW Note;
		public KSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static KSW YE(string name, string ns) {
			KSW binding = XmlWriterCache.Find<KSW>(ns + "/" + name);
			if (binding == null) {
				binding = new KSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, SPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is EmailAddress, omitted when MA is null.
	/// </summary>
	internal class USW : XmlObjectWriter<VPY> {
		private TNW Note;
			private EmailAddressXmlWriter EmailAddress;
		public USW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static USW YE(string name, string ns) {
			USW binding = XmlWriterCache.Find<USW>(ns + "/" + name);
			if (binding == null) {
				binding = new USW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, VPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.MA != null) {
				this.EmailAddress = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.EmailAddress.WE(s, o.MA);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer for a mailbox connection. EmailAddress is optional, while SharePointSiteUrl and State
	/// are always passed to ValueWriter.C.
	/// </summary>
	internal class GSW : XmlObjectWriter<ZPY> {
		private TNW Note;
			private EmailAddressXmlWriter EmailAddress;
		public GSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static GSW YE(string name, string ns) {
			GSW binding = XmlWriterCache.Find<GSW>(ns + "/" + name);
			if (binding == null) {
				binding = new GSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, ZPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.MA != null) {
				this.EmailAddress = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.EmailAddress.WE(s, o.MA);
				}
			ValueWriter.Write(s, o.DT, "SharePointSiteUrl", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(s, (Enum)o.CT, "State", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writer whose only own child is UserConfiguration, omitted when WT is null.
	/// </summary>
	internal class LSW : XmlObjectWriter<HPY> {
		private TNW Note;
			private NOW UserConfiguration;
		public LSW(string name, string ns) : base(name, ns) {
			this.Note = TNW.YE(null, ns);
		}
		public static LSW YE(string name, string ns) {
			LSW binding = XmlWriterCache.Find<LSW>(ns + "/" + name);
			if (binding == null) {
				binding = new LSW(name, ns);
				XmlWriterCache.Add(binding);
			}
			return binding;
		}
		public override void Write(XmlWriter s, HPY o) {
			if (this.ElementName != null) {
				s.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), this.ElementName, base.XmlNamespace);
			}
			this.Note.WE(s, o);
			if (o.WT != null) {
				this.UserConfiguration = NOW.YE("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.UserConfiguration.WE(s, o.WT);
				}
			if (this.ElementName != null) {
				s.WriteEndElement();
			}
		}
	}
}
