using System;
using System.Collections.Generic;
using System.IO;
using Rebex.Exchange;
using Rebex.Mail;
using Rebex.Mime;

namespace Rebex.Net
{
	/// <summary>
	/// Operation lock of an Ews session: one operation at a time; a second one fails instead of waiting.
	/// </summary>
	internal sealed class JK
	{
		private bool _held;

		/// <summary>True while an operation holds the lock.</summary>
		public bool O
		{
			get { lock (this) return _held; }
		}

		/// <summary>Takes the lock; false when it is held. Disposing the handle releases it.</summary>
		public bool T(out IDisposable handle)
		{
			lock (this)
			{
				if (_held)
				{
					handle = null;
					return false;
				}
				_held = true;
				handle = new Release(this);
				return true;
			}
		}

		private sealed class Release : IDisposable
		{
			private JK _owner;

			public Release(JK owner) { _owner = owner; }

			public void Dispose()
			{
				JK owner = _owner;
				if (owner == null)
					return;
				_owner = null;
				lock (owner) owner._held = false;
			}
		}
	}

	/// <summary>
	/// Log writer of a session part: null without a writer, else the writer tagged with the session.
	/// </summary>
	internal static class QK
	{
		public static ILogWriter OC(ILogWriter writer, Type ownerType, int ownerId, bool transport)
		{
			return writer == null ? null : new NestedLogWriter(writer, ownerType, ownerId, null);
		}
	}

	/// <summary>
	/// Conversions of the public EWS enums to the schema values.
	/// </summary>
	internal static class KE
	{
		public static DistinguishedFolderIdNameType A(EwsSpecialFolder folder)
		{
			switch (folder)
			{
				case EwsSpecialFolder.Root: return DistinguishedFolderIdNameType.msgfolderroot;
				case EwsSpecialFolder.Inbox: return DistinguishedFolderIdNameType.inbox;
				case EwsSpecialFolder.Outbox: return DistinguishedFolderIdNameType.outbox;
				case EwsSpecialFolder.SentItems: return DistinguishedFolderIdNameType.sentitems;
				case EwsSpecialFolder.DeletedItems: return DistinguishedFolderIdNameType.deleteditems;
				case EwsSpecialFolder.Drafts: return DistinguishedFolderIdNameType.drafts;
				case EwsSpecialFolder.JunkEmail: return DistinguishedFolderIdNameType.junkemail;
				case EwsSpecialFolder.Calendar: return DistinguishedFolderIdNameType.calendar;
				case EwsSpecialFolder.Contacts: return DistinguishedFolderIdNameType.contacts;
				case EwsSpecialFolder.Tasks: return DistinguishedFolderIdNameType.tasks;
				case EwsSpecialFolder.PublicFolders: return DistinguishedFolderIdNameType.publicfoldersroot;
				default: throw new ArgumentOutOfRangeException("folder", folder, "Unsupported special folder.");
			}
		}

		public static FolderQueryTraversalType D(EwsTraversalScope scope)
		{
			return scope == EwsTraversalScope.Deep ? FolderQueryTraversalType.Deep : FolderQueryTraversalType.Shallow;
		}

		public static DisposalType Q(EwsDeleteMode mode)
		{
			return mode == EwsDeleteMode.Permanent ? DisposalType.HardDelete : DisposalType.MoveToDeletedItems;
		}
	}

	/// <summary>
	/// Property paths and restrictions.
	/// </summary>
	internal static class EwsSearchParameterHelper
	{
		public static PathToUnindexedField CreateLeftSide(UnindexedFieldURIType field)
		{
			PathToUnindexedField path = new PathToUnindexedField();
			path.FieldURI = field;
			return path;
		}

		/// <summary>A constant value of a restriction.</summary>
		public static ConstantValue CreateConstant(string value)
		{
			ConstantValue constant = new ConstantValue();
			constant.Value = value;
			return constant;
		}

		/// <summary>The restriction "field is equal to constant".</summary>
		public static BKY Equal(GDY field, ConstantValue constant)
		{
			BKY isEqualTo = new BKY();
			isEqualTo.LSD = field;
			isEqualTo.RSD = new FieldURIOrConstant();
			isEqualTo.RSD.D = constant;
			return isEqualTo;
		}

		// the restriction rules stand in EwsRestriction.cs
		public static ConstantValue CreateConstant(bool value) { return EwsRestriction.Constant(value); }

		public static ConstantValue CreateConstant(EwsItemImportance value) { return EwsRestriction.Constant(value); }

		public static ConstantValue ConvertDateTimeToString(DateTime value) { return EwsRestriction.Constant(value); }

		public static SearchExpression On(DateTime day, UnindexedFieldURIType field) { return EwsRestriction.IsWithin(day, field); }

		public static SearchExpression Contains(string text, UnindexedFieldURIType field) { return EwsRestriction.RequiredText(text, field, null); }

		public static SearchExpression ContainsAddress(string address, UnindexedFieldURIType field, UnindexedFieldURIType? displayField)
		{
			return EwsRestriction.RequiredText(address, field, displayField);
		}

		public static SearchExpression ContainsCategory(string category) { return EwsRestriction.RequiredCategory(category); }
	}

	/// <summary>
	/// Item field groups of a field set. KW and UW pick the Default and AllProperties base shape, D and QW
	/// the id only; the others stand for the EwsItemFields group YU adds them under and request that
	/// group's properties: Fast (ids, size, dates, flags), Envelope (addresses, subject), Info (the other
	/// item properties), Body, TextBody, attachments; the unnamed values are the ones YU adds by number.
	/// </summary>
	internal enum TE
	{
		D = 0,
		QW = 1,
		KW = 2,
		UW = 3,
		OC = 4,
		PC = 5,
		A = 6,
		J = 7,
		YW = 8,
		AW = 9,
		TW = 10,
		JW = 11,
		WC = 12,
		L = 13,
		RW = 14,
		Q = 15,
		FC = 16,
		Z = 17,
	}

	/// <summary>
	/// Set of item fields to fetch: the base shape markers and the property paths of the groups.
	/// </summary>
	internal sealed class JE
	{
		public readonly List<TE> C = new List<TE>();

		public JE(TE first)
		{
			C.Add(first);
		}

		public void O(params TE[] fields)
		{
			foreach (TE field in fields)
			{
				if (!C.Contains(field))
					C.Add(field);
			}
		}

		/// <summary>
		/// The additional property paths for a server of the version.
		/// </summary>
		public IEnumerable<GDY> A(ExchangeVersion version)
		{
			var fast = new[] { UnindexedFieldURIType.itemSize, UnindexedFieldURIType.itemDateTimeReceived,
				UnindexedFieldURIType.itemDateTimeSent, UnindexedFieldURIType.messageIsRead };
			var envelope = new[] { UnindexedFieldURIType.messageFrom, UnindexedFieldURIType.messageSender,
				UnindexedFieldURIType.messageToRecipients, UnindexedFieldURIType.messageCcRecipients,
				UnindexedFieldURIType.messageBccRecipients, UnindexedFieldURIType.messageReplyTo,
				UnindexedFieldURIType.itemSubject, UnindexedFieldURIType.messageInternetMessageId };
			var info = new[] { UnindexedFieldURIType.itemImportance, UnindexedFieldURIType.itemCategories,
				UnindexedFieldURIType.itemHasAttachments, UnindexedFieldURIType.itemItemClass,
				UnindexedFieldURIType.itemSensitivity, UnindexedFieldURIType.itemDateTimeCreated,
				UnindexedFieldURIType.itemInReplyTo, UnindexedFieldURIType.messageReferences };
			UnindexedFieldURIType textBody = version >= ExchangeVersion.Exchange2013 ? UnindexedFieldURIType.itemTextBody : UnindexedFieldURIType.itemBody;

			var fields = new List<UnindexedFieldURIType>();
			foreach (TE field in C)
			{
				switch (field)
				{
					case (TE)22:
					case TE.J:
						fields.AddRange(fast);
						if (version >= ExchangeVersion.Exchange2013)
							fields.Add(UnindexedFieldURIType.itemFlag);
						break;
					case (TE)20:
					case TE.YW:
						fields.AddRange(envelope);
						break;
					case (TE)83:
					case TE.AW:
					case TE.TW:
					case TE.JW:
					case TE.WC:
					case TE.L:
					case TE.RW:
					case TE.Q:
					case TE.FC:
					case TE.Z:
						fields.AddRange(info);
						break;
					case TE.OC:
						fields.Add(UnindexedFieldURIType.itemBody);
						break;
					case TE.PC:
						fields.Add(textBody);
						break;
					case TE.A:
						fields.Add(UnindexedFieldURIType.itemAttachments);
						break;
					case (TE)134217728:
						// Full: every group
						fields.AddRange(fast);
						fields.AddRange(envelope);
						fields.AddRange(info);
						fields.Add(UnindexedFieldURIType.itemBody);
						fields.Add(textBody);
						fields.Add(UnindexedFieldURIType.itemAttachments);
						break;
				}
			}
			var paths = new List<GDY>();
			foreach (UnindexedFieldURIType uri in fields)
			{
				if (!paths.Exists(p => ((PathToUnindexedField)p).FieldURI == uri))
					paths.Add(EwsSearchParameterHelper.CreateLeftSide(uri));
			}
			return paths;
		}
	}

	public partial class Ews
	{
		/// <summary>
		/// Fields of the CreateFolder closure (Ews.6.cs): D the session, C the parent, O the name.
		/// </summary>
		private sealed partial class mq
		{
			public Ews D;
			public EwsFolderId C;
			public string O;
		}

		// Targets of the dispatcher GN (Ews.2.cs): each runs its operation's *Core (Ews.5.cs) inside WG, as the
		// public methods do.
		private EwsItemInfo ZG(EwsItemId itemId) { return WG("GetItemInfo", () => GetItemInfoCore(itemId)); }
		private EwsItemInfo ZG(EwsItemId itemId, EwsItemFields fields) { return WG("GetItemInfo", () => GetItemInfoCore(itemId, fields)); }
		private EwsMessageInfo HG(EwsItemId itemId) { return WG("GetMessageInfo", () => GetMessageInfoCore(itemId)); }
		private EwsMessageInfo HG(EwsItemId itemId, EwsItemFields fields) { return WG("GetMessageInfo", () => GetMessageInfoCore(itemId, fields)); }
		private EwsUpdatedItemsInfo PG(EwsFolderId folderId, EwsItemFields fields, int maxChanges, string checkpoint) { return WG("GetUpdatedItems", () => GetItemsUpdatedCore(folderId, fields, maxChanges, checkpoint)); }
		private void BG(EwsItemId itemId, string filePath, EwsItemFormat format) { WG("GetItem", () => ExportItemToFileCore(itemId, filePath, format)); }
		private void BG(EwsItemId itemId, Stream output, EwsItemFormat format) { WG("GetItem", () => ExportItemToStreamCore(itemId, output, format)); }
		private void FG(EwsItemId itemId, string filePath) { WG("GetMessage", () => ExportMimeMessageCore(itemId, filePath)); }
		private void FG(EwsItemId itemId, Stream output) { WG("GetMessage", () => ExportMimeMessageCore(itemId, output)); }
		private MailMessage XG(EwsItemId itemId) { return WG("GetMailMessage", () => GetMailMessageCore(itemId)); }
		private MimeMessage MG(EwsItemId itemId) { return WG("GetMimeMessage", () => GetMimeMessageCore(itemId)); }
		private EwsItemCollection DL(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView) { return WG("GetItemList", () => GetItemsCore(folderId, fields, pageView)); }
		private EwsMessageCollection WL(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView) { return WG("GetMessageList", () => GetMessagesCore(folderId, fields, pageView)); }
		private EwsItemCollection YL(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition) { return WG("SearchItems", () => GetItemsCore(folderId, fields, pageView, condition)); }
		private EwsMessageCollection OL(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition) { return WG("Search", () => GetMessagesCore(folderId, fields, pageView, condition)); }
		private bool AL(EwsFolderId parentId, string name) { return WG("FolderExists", () => FolderExistsCore(parentId, name)); }
		private bool AL(EwsFolderId folderId) { return WG("FolderExists", () => CheckFolderExistsCore(folderId)); }
		private EwsFolderInfo TL(EwsFolderId parentId, EwsTraversalScope scope, string name) { return WG("FindFolder", () => GetFolderInfoCore(parentId, scope, name)); }
		private EwsFolderInfo RL(EwsFolderId folderId, DefaultShapeNamesType shape) { return WG("GetFolderInfo", () => GetFolderInfoCore(folderId, shape)); }
		private EwsUpdatedFoldersInfo KL(EwsFolderId folderId, string checkpoint) { return WG("GetUpdatedFolders", () => GetFoldersUpdatedCore(folderId, checkpoint)); }
		private IList<EwsFolderInfo> GL(EwsFolderId folderId, EwsTraversalScope scope) { return WG("GetFolderList", () => (IList<EwsFolderInfo>)ListSubFoldersCore(folderId, scope)); }
		private EwsFolderId LL(EwsFolderId folderId) { return WG("GetFolderId", () => GetFolderIdCore(folderId)); }
		private EwsItemId NL(EwsFolderId folderId, EwsItemInfo item) { return WG("StoreItem", () => CreateItemCore(folderId, item)); }
		private EwsItemId EL(EwsFolderId folderId, MailMessage message) { return WG("StoreMessage", () => StoreMailMessageCore(folderId, message)); }
		private EwsItemId EL(EwsFolderId folderId, MimeMessage message) { return WG("StoreMessage", () => StoreMimeMessageCore(folderId, message)); }
		private void SL(IEnumerable<string> headers) { WG("ProvisionHeaders", () => CheckProvisioning(headers)); }
		private void VL(MailMessage message, EwsFolderId folderId) { WG("SendMessage", () => SendMailMessageCore(message, folderId)); }
		private void VL(MimeMessage message, EwsFolderId folderId) { WG("SendMessage", () => SendMimeMessageCore(message, folderId)); }
		private void VL(string to, string subject, EwsMessageBody body, EwsFolderId folderId) { WG("SendMessage", () => SendMessageHelper(to, subject, body, folderId)); }
		private void VL(string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId) { WG("SendMessage", () => SendMessageHelper(from, to, subject, body, folderId)); }
		private void VL(EwsItemId itemId, EwsFolderId folderId) { WG("SendMessage", () => SendItemCore(itemId, folderId)); }

		/// <summary>
		/// The single response message of a response; a message of class Error becomes an EwsException
		/// with the response code as its protocol code.
		/// </summary>
		private T PU<T>(ANY response) where T : HXW
		{
			HXW message = XU(response);
			if (message.R == ResponseClassType.Error)
			{
				string text = BU(message);
				string[] fields = FU(message);
				if (fields != null)
					text += " (" + string.Join(", ", fields) + ")";
				throw new EwsException(text + ".", EwsExceptionStatus.ProtocolError, IU(message));
			}
			return (T)message;
		}

		/// <summary>
		/// The first item of a response, which must be of the type asked for.
		/// </summary>
		private static TItem MU<TItem>(AWY[] items)
		{
			object item = items[0];
			if (!(item is TItem))
				throw new EwsException("Unexpected item type in response.", EwsExceptionStatus.UnexpectedResponse);
			return (TItem)item;
		}

	}
}
