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
	internal sealed class EwsOperationLock
	{
		private bool _held;

		/// <summary>True while an operation holds the lock.</summary>
		public bool IsHeld
		{
			get { lock (this) return _held; }
		}

		/// <summary>Takes the lock; false when it is held. Disposing the handle releases it.</summary>
		public bool TryAcquire(out IDisposable handle)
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
			private EwsOperationLock _owner;

			public Release(EwsOperationLock owner) { _owner = owner; }

			public void Dispose()
			{
				EwsOperationLock owner = _owner;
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
	internal static class SessionLogWriter
	{
		public static ILogWriter Create(ILogWriter writer, Type ownerType, int ownerId, bool transport)
		{
			return writer == null ? null : new NestedLogWriter(writer, ownerType, ownerId, null);
		}
	}

	/// <summary>
	/// Conversions of the public EWS enums to the schema values.
	/// </summary>
	internal static class EwsEnumConversions
	{
		public static DistinguishedFolderIdNameType ToDistinguishedFolderId(EwsSpecialFolder folder)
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

		public static FolderQueryTraversalType ToFolderTraversal(EwsTraversalScope scope)
		{
			return scope == EwsTraversalScope.Deep ? FolderQueryTraversalType.Deep : FolderQueryTraversalType.Shallow;
		}

		public static DisposalType ToDisposalType(EwsDeleteMode mode)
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
		public static IsEqualTo Equal(BasePathToElement field, ConstantValue constant)
		{
			IsEqualTo isEqualTo = new IsEqualTo();
			isEqualTo.Item = field;
			isEqualTo.FieldURIOrConstant = new FieldURIOrConstant();
			isEqualTo.FieldURIOrConstant.Item = constant;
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
	/// Item field groups of a field set. Default and AllProperties pick the Default and AllProperties base shape, Id and IdOnly
	/// the id only; the others stand for the EwsItemFields group CreateFieldSet adds them under and request that
	/// group's properties: Fast (ids, size, dates, flags), Envelope (addresses, subject), Info (the other
	/// item properties), Body, TextBody, attachments; the unnamed values are the ones CreateFieldSet adds by number.
	/// </summary>
	internal enum EwsItemFieldGroup
	{
		Id = 0,
		IdOnly = 1,
		Default = 2,
		AllProperties = 3,
		Body = 4,
		TextBody = 5,
		Attachments = 6,
		Fast = 7,
		Envelope = 8,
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
	internal sealed class EwsItemFieldSet
	{
		public readonly List<EwsItemFieldGroup> Groups = new List<EwsItemFieldGroup>();

		public EwsItemFieldSet(EwsItemFieldGroup first)
		{
			Groups.Add(first);
		}

		public void Add(params EwsItemFieldGroup[] fields)
		{
			foreach (EwsItemFieldGroup field in fields)
			{
				if (!Groups.Contains(field))
					Groups.Add(field);
			}
		}

		/// <summary>
		/// The additional property paths for a server of the version.
		/// </summary>
		public IEnumerable<BasePathToElement> GetPropertyPaths(ExchangeVersion version)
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
			foreach (EwsItemFieldGroup field in Groups)
			{
				switch (field)
				{
					case (EwsItemFieldGroup)22:
					case EwsItemFieldGroup.Fast:
						fields.AddRange(fast);
						if (version >= ExchangeVersion.Exchange2013)
							fields.Add(UnindexedFieldURIType.itemFlag);
						break;
					case (EwsItemFieldGroup)20:
					case EwsItemFieldGroup.Envelope:
						fields.AddRange(envelope);
						break;
					case (EwsItemFieldGroup)83:
					case EwsItemFieldGroup.AW:
					case EwsItemFieldGroup.TW:
					case EwsItemFieldGroup.JW:
					case EwsItemFieldGroup.WC:
					case EwsItemFieldGroup.L:
					case EwsItemFieldGroup.RW:
					case EwsItemFieldGroup.Q:
					case EwsItemFieldGroup.FC:
					case EwsItemFieldGroup.Z:
						fields.AddRange(info);
						break;
					case EwsItemFieldGroup.Body:
						fields.Add(UnindexedFieldURIType.itemBody);
						break;
					case EwsItemFieldGroup.TextBody:
						fields.Add(textBody);
						break;
					case EwsItemFieldGroup.Attachments:
						fields.Add(UnindexedFieldURIType.itemAttachments);
						break;
					case (EwsItemFieldGroup)134217728:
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
			var paths = new List<BasePathToElement>();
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
		/// Fields of the CreateFolder closure (Ews.OperationClosures.cs): Owner the session, ParentId the parent, FolderName the name.
		/// </summary>
		private sealed partial class CreateFolderState
		{
			public Ews Owner;
			public EwsFolderId ParentId;
			public string FolderName;
		}

		// Targets of the dispatcher RunAsyncOperation (Ews.ItemAndFolderMethods.cs): each runs its operation's *Core (Ews.CoreMethods.cs) inside RunOperation, as the
		// public methods do.
		private EwsItemInfo GetItemInfoOperation(EwsItemId itemId) { return RunOperation("GetItemInfo", () => GetItemInfoCore(itemId)); }
		private EwsItemInfo GetItemInfoOperation(EwsItemId itemId, EwsItemFields fields) { return RunOperation("GetItemInfo", () => GetItemInfoCore(itemId, fields)); }
		private EwsMessageInfo GetMessageInfoOperation(EwsItemId itemId) { return RunOperation("GetMessageInfo", () => GetMessageInfoCore(itemId)); }
		private EwsMessageInfo GetMessageInfoOperation(EwsItemId itemId, EwsItemFields fields) { return RunOperation("GetMessageInfo", () => GetMessageInfoCore(itemId, fields)); }
		private EwsUpdatedItemsInfo GetUpdatedItemsOperation(EwsFolderId folderId, EwsItemFields fields, int maxChanges, string checkpoint) { return RunOperation("GetUpdatedItems", () => GetItemsUpdatedCore(folderId, fields, maxChanges, checkpoint)); }
		private void GetItemOperation(EwsItemId itemId, string filePath, EwsItemFormat format) { RunOperation("GetItem", () => ExportItemToFileCore(itemId, filePath, format)); }
		private void GetItemOperation(EwsItemId itemId, Stream output, EwsItemFormat format) { RunOperation("GetItem", () => ExportItemToStreamCore(itemId, output, format)); }
		private void GetMessageOperation(EwsItemId itemId, string filePath) { RunOperation("GetMessage", () => ExportMimeMessageCore(itemId, filePath)); }
		private void GetMessageOperation(EwsItemId itemId, Stream output) { RunOperation("GetMessage", () => ExportMimeMessageCore(itemId, output)); }
		private MailMessage GetMailMessageOperation(EwsItemId itemId) { return RunOperation("GetMailMessage", () => GetMailMessageCore(itemId)); }
		private MimeMessage GetMimeMessageOperation(EwsItemId itemId) { return RunOperation("GetMimeMessage", () => GetMimeMessageCore(itemId)); }
		private EwsItemCollection GetItemListOperation(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView) { return RunOperation("GetItemList", () => GetItemsCore(folderId, fields, pageView)); }
		private EwsMessageCollection GetMessageListOperation(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView) { return RunOperation("GetMessageList", () => GetMessagesCore(folderId, fields, pageView)); }
		private EwsItemCollection SearchItemsOperation(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition) { return RunOperation("SearchItems", () => GetItemsCore(folderId, fields, pageView, condition)); }
		private EwsMessageCollection SearchOperation(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition) { return RunOperation("Search", () => GetMessagesCore(folderId, fields, pageView, condition)); }
		private bool FolderExistsOperation(EwsFolderId parentId, string name) { return RunOperation("FolderExists", () => FolderExistsCore(parentId, name)); }
		private bool FolderExistsOperation(EwsFolderId folderId) { return RunOperation("FolderExists", () => CheckFolderExistsCore(folderId)); }
		private EwsFolderInfo FindFolderOperation(EwsFolderId parentId, EwsTraversalScope scope, string name) { return RunOperation("FindFolder", () => GetFolderInfoCore(parentId, scope, name)); }
		private EwsFolderInfo GetFolderInfoOperation(EwsFolderId folderId, DefaultShapeNamesType shape) { return RunOperation("GetFolderInfo", () => GetFolderInfoCore(folderId, shape)); }
		private EwsUpdatedFoldersInfo GetUpdatedFoldersOperation(EwsFolderId folderId, string checkpoint) { return RunOperation("GetUpdatedFolders", () => GetFoldersUpdatedCore(folderId, checkpoint)); }
		private IList<EwsFolderInfo> GetFolderListOperation(EwsFolderId folderId, EwsTraversalScope scope) { return RunOperation("GetFolderList", () => (IList<EwsFolderInfo>)ListSubFoldersCore(folderId, scope)); }
		private EwsFolderId GetFolderIdOperation(EwsFolderId folderId) { return RunOperation("GetFolderId", () => GetFolderIdCore(folderId)); }
		private EwsItemId StoreItemOperation(EwsFolderId folderId, EwsItemInfo item) { return RunOperation("StoreItem", () => CreateItemCore(folderId, item)); }
		private EwsItemId StoreMessageOperation(EwsFolderId folderId, MailMessage message) { return RunOperation("StoreMessage", () => StoreMailMessageCore(folderId, message)); }
		private EwsItemId StoreMessageOperation(EwsFolderId folderId, MimeMessage message) { return RunOperation("StoreMessage", () => StoreMimeMessageCore(folderId, message)); }
		private void ProvisionHeadersOperation(IEnumerable<string> headers) { RunOperation("ProvisionHeaders", () => CheckProvisioning(headers)); }
		private void SendMessageOperation(MailMessage message, EwsFolderId folderId) { RunOperation("SendMessage", () => SendMailMessageCore(message, folderId)); }
		private void SendMessageOperation(MimeMessage message, EwsFolderId folderId) { RunOperation("SendMessage", () => SendMimeMessageCore(message, folderId)); }
		private void SendMessageOperation(string to, string subject, EwsMessageBody body, EwsFolderId folderId) { RunOperation("SendMessage", () => SendMessageHelper(to, subject, body, folderId)); }
		private void SendMessageOperation(string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId) { RunOperation("SendMessage", () => SendMessageHelper(from, to, subject, body, folderId)); }
		private void SendMessageOperation(EwsItemId itemId, EwsFolderId folderId) { RunOperation("SendMessage", () => SendItemCore(itemId, folderId)); }

		/// <summary>
		/// The single response message of a response; a message of class Error becomes an EwsException
		/// with the response code as its protocol code.
		/// </summary>
		private T GetResponseMessage<T>(BaseResponseMessage response) where T : ResponseMessage
		{
			ResponseMessage message = GetSingleResponseMessage(response);
			if (message.ResponseClass == ResponseClassType.Error)
			{
				string text = GetMessageText(message);
				string[] fields = GetFieldUris(message);
				if (fields != null)
					text += " (" + string.Join(", ", fields) + ")";
				throw new EwsException(text + ".", EwsExceptionStatus.ProtocolError, GetResponseCode(message));
			}
			return (T)message;
		}

		/// <summary>
		/// The first item of a response, which must be of the type asked for.
		/// </summary>
		private static TItem GetFirstItem<TItem>(Item[] items)
		{
			object item = items[0];
			if (!(item is TItem))
				throw new EwsException("Unexpected item type in response.", EwsExceptionStatus.UnexpectedResponse);
			return (TItem)item;
		}

	}
}
