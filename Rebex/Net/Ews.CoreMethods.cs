namespace Rebex.Net
{
	using Rebex.Mail;
	using Rebex.Mime;
	using Rebex.Mime.Headers;
	using Rebex.Exchange;
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.IO;

	/// <summary>
	/// Allows to manage EWS mail and other resources.
	/// </summary>
	public partial class Ews : NetworkSession, ISslNetworkSession, System.IDisposable
	{
		#region Single item operations

		/// <summary>
		/// Gets an item with the default fields.
		/// </summary>
		private EwsItemInfo GetItemInfoCore(EwsItemId itemId)
		{
			Item item = GetNativeItem<Item>(itemId, DefaultShapeNamesType.Default, false, null);
			// Message items get the richer EwsMessageInfo; all other items get the base
			// EwsItemInfo.
			if (item is Message)
			{
				return new EwsMessageInfo((Message)item);
			}
			return new EwsItemInfo(item);
		}

		/// <summary>
		/// Gets an item with the specified default fields.
		/// </summary>
		private EwsItemInfo GetItemInfoCore(EwsItemId itemId, EwsItemFields fields)
		{
			EwsItemFieldSet shape = CreateFieldSet(fields);
			return GetItemInfoWithFallback<Item, EwsItemInfo>(itemId, shape, GetItemInfo, yy => yy is Message ? new EwsMessageInfo((Message)yy) : new EwsItemInfo(yy));
		}

		/// <summary>
		/// Gets a message with the default fields.
		/// </summary>
		private EwsMessageInfo GetMessageInfoCore(EwsItemId itemId)
		{
			Item item = GetNativeItem<Item>(itemId, DefaultShapeNamesType.Default, false, null);
			if (item is Message)
			{
				return new EwsMessageInfo(item as Message);
			}
			// Non-message items are converted through EC so callers always get an EwsMessageInfo.
			return EwsMessageInfo.WrapAsMessage(item);
		}

		/// <summary>
		/// Gets a message with the specified default fields.
		/// </summary>
		private EwsMessageInfo GetMessageInfoCore(EwsItemId itemId, EwsItemFields fields)
		{
			EwsItemFieldSet shape = CreateFieldSet(fields);
			return GetItemInfoWithFallback<Item, EwsMessageInfo>(itemId, shape, GetMessageInfo, yy =>
			{
				if (yy is Message)
				{
					return new EwsMessageInfo(yy as Message);
				}
				return EwsMessageInfo.WrapAsMessage(yy);
			});
		}

		/// <summary>
		/// Gets updated items in the given folder according to the specified synchronization state.
		/// </summary>
		private EwsUpdatedItemsInfo GetItemsUpdatedCore(
			EwsFolderId folderId,
			EwsItemFields fields,
			int maxUpdates,
			string syncState)
		{
			EwsItemFieldSet fieldShape = CreateFieldSet(fields);
			DefaultShapeNamesType shape = GetShape(fieldShape);

			var request = new SyncFolderItemsType();
			request.MaxChangesReturned = maxUpdates;
			// A null or empty sync state is left unset, which starts the sync from the beginning;
			// otherwise only changes since that state are returned.
			if (!string.IsNullOrEmpty(syncState))
			{
				request.SyncState = syncState;
			}
			request.ItemShape = new ItemShape();
			request.ItemShape.BaseShape = shape;
			request.SyncFolderId = new TargetFolderId();
			request.SyncFolderId.Item = ToNativeFolderId(folderId);

			SyncFolderItemsResponseMessage response = GetResponseMessage<SyncFolderItemsResponseMessage>(soapClient.SyncFolderItems(request));
			EwsUpdatedItemsInfo result = new EwsUpdatedItemsInfo(response.SyncState);
			// IsLastResult is taken from the response only when the server marks the flag as
			// present; otherwise the default stays.
			if (response.IncludesLastItemInRangeSpecified)
			{
				result.IsLastResult = response.IncludesLastItemInRange;
			}
			UnpackItemChanges(response.Changes, result);
			return result;
		}

		/// <summary>
		/// Exports an item to a file in the specified format.
		/// </summary>
		private bool ExportItemToFileCore(EwsItemId itemId, string fileName, EwsItemFormat format)
		{
			// FileMode.Create overwrites an existing file; FileShare.Read lets other readers open
			// it while it is written.
			using (Stream output = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				ExportItemToStreamCore(itemId, output, format);
			}
			return true;
		}

		/// <summary>
		/// Exports item to the specified stream.
		/// </summary>
		private bool ExportItemToStreamCore(EwsItemId itemId, Stream output, EwsItemFormat format)
		{
			switch (format)
			{
				case EwsItemFormat.Mime:
					MimeMessage mimeMessage = GetMimeMessageCore(itemId);
					mimeMessage.Save(output);
					break;

				case EwsItemFormat.Xml:
				{
					// XML export requests AllProperties, so the output carries every property, not
					// only the default fields.
					Item item = GetNativeItem<Item>(itemId, DefaultShapeNamesType.AllProperties, false, null);
					EwsItemInfo itemInfo = new EwsItemInfo(item);
					string xml = itemInfo.ToXml();
					// The XML string is written as UTF-8 bytes with no byte order mark, since
					// GetBytes does not emit one.
					byte[] bytes = Encoding.UTF8.GetBytes(xml);
					output.Write(bytes, 0, bytes.Length);
					break;
				}

				case EwsItemFormat.Native:
				{
					byte[] binaryItem = ExportItemCore(itemId);
					output.Write(binaryItem, 0, binaryItem.Length);
					break;
				}

				default:
					// Any format other than Mime, Xml or Native is rejected before anything is
					// written to the stream.
					throw new ArgumentException(string.Format("Format '{0}' is not supported.", format), "format");
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Exports a message to a file in MIME format.
		/// </summary>
		private bool ExportMimeMessageCore(EwsItemId itemId, string fileName)
		{
			ExportItemToFileCore(itemId, fileName, EwsItemFormat.Mime);
			return true;
		}

		/// <summary>
		/// Exports a message to a stream in MIME format.
		/// </summary>
		private bool ExportMimeMessageCore(EwsItemId itemId, Stream output)
		{
			ExportItemToStreamCore(itemId, output, EwsItemFormat.Mime);
			return true;
		}

		/// <summary>
		/// Gets a message and returns it as MailMessage.
		/// </summary>
		private MailMessage GetMailMessageCore(EwsItemId itemId)
		{
			byte[] binaryItem = GetMimeContent(itemId);
			MailMessage message = new MailMessage();
			message.Load(binaryItem);
			return message;
		}

		/// <summary>
		/// Gets a message and returns it as MimeMessage.
		/// </summary>
		private MimeMessage GetMimeMessageCore(EwsItemId itemId)
		{
			byte[] binaryItem = GetMimeContent(itemId);
			MimeMessage message = new MimeMessage();
			// The buffer is wrapped read-only, so loading cannot change the downloaded bytes.
			message.Load(new MemoryStream(binaryItem, false));
			return message;
		}

		#region Item listing

		/// <summary>
		/// Gets page of items from the specified folder.
		/// </summary>
		private EwsItemCollection GetItemsCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page)
		{
			// submit request
			FindItemParent response = FindNativeItems(folderId, fields, page, null);

			// initialize item collection
			ArrayOfRealItems fiResult = response.Item as ArrayOfRealItems;
			EwsItemCollection items = new EwsItemCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.Items != null)
			{
				foreach (Item item in fiResult.Items)
				{
					Message msg = item as Message;
					if (msg != null)
					{
						items.Add(new EwsMessageInfo(msg));
					}
					else
					{
						items.Add(new EwsItemInfo(item));
					}
				}
			}

			return items;
		}

		/// <summary>
		/// Gets page of messages from the specified folder.
		/// </summary>
		private EwsMessageCollection GetMessagesCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page)
		{
			// submit request
			FindItemParent response = FindNativeItems(folderId, fields, page, null);

			// initialize message collection
			ArrayOfRealItems fiResult = response.Item as ArrayOfRealItems;
			EwsMessageCollection items = new EwsMessageCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.Items != null)
			{
				foreach (Item item in fiResult.Items)
				{
					Message msg = item as Message;

					EwsMessageInfo emi;
					// Items that are not messages are still returned, converted through EC so the
					// collection keeps a single element type.
					if (msg == null)
					{
						emi = EwsMessageInfo.WrapAsMessage(item);
					}
					else
					{
						emi = new EwsMessageInfo(msg);
					}

					items.Add(emi);
				}
			}

			return items;
		}

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Gets page of items from the specified folder which match the specified criteria.
		/// </summary>
		private EwsItemCollection GetItemsCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page, EwsSearchParameter[] filters)
		{
			// copy valid filters
			List<EwsSearchParameter> validFilters = new List<EwsSearchParameter>();
			foreach (EwsSearchParameter filter in filters)
			{
				if (filter != null)
				{
					validFilters.Add(filter);
				}
			}

			// check if no criteria was provided
			if (validFilters.Count == 0)
			{
				EwsItemCollection emptyResult = new EwsItemCollection();
				emptyResult.PageResult.IsLastPage = true;
				emptyResult.PageResult.ItemsTotal = 0;
				return emptyResult;
			}

			// All non-null filters are combined with AND, so an item must match every one.
			EwsSearchParameter criteria = EwsSearchParameter.And(validFilters.ToArray());
			FindItemParent response = FindNativeItems(folderId, fields, page, criteria);
			ArrayOfRealItems fiResult = response.Item as ArrayOfRealItems;

			EwsItemCollection items = new EwsItemCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.Items != null)
			{
				foreach (Item item in fiResult.Items)
				{
					Message msg = item as Message;
					if (msg != null)
					{
						items.Add(new EwsMessageInfo(msg));
					}
					else
					{
						items.Add(new EwsItemInfo(item));
					}
				}
			}

			return items;
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Gets page of messages from the specified folder which match the specified criteria.
		/// </summary>
		private EwsMessageCollection GetMessagesCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page, EwsSearchParameter[] filters)
		{
			// copy valid filters
			List<EwsSearchParameter> validFilters = new List<EwsSearchParameter>();
			foreach (EwsSearchParameter filter in filters)
			{
				if (filter != null)
				{
					validFilters.Add(filter);
				}
			}

			// check if no criteria was provided
			if (validFilters.Count == 0)
			{
				EwsMessageCollection emptyResult = new EwsMessageCollection();
				emptyResult.PageResult.IsLastPage = true;
				emptyResult.PageResult.ItemsTotal = 0;
				return emptyResult;
			}

			EwsSearchParameter criteria = EwsSearchParameter.And(validFilters.ToArray());
			FindItemParent response = FindNativeItems(folderId, fields, page, criteria);
			ArrayOfRealItems fiResult = response.Item as ArrayOfRealItems;

			EwsMessageCollection items = new EwsMessageCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.Items != null)
			{
				foreach (Item item in fiResult.Items)
				{
					Message msg = item as Message;
					if (msg != null)
					{
						items.Add(new EwsMessageInfo(msg));
					}
					else
					{
						items.Add(EwsMessageInfo.WrapAsMessage(item));
					}
				}
			}

			return items;
		}
#endif

		#endregion

		#region Single folder operations

		/// <summary>
		/// Checks if the folder exists.
		/// </summary>
		private bool FolderExistsCore(EwsFolderId folderId, string sortExpression)
		{
			return FindFolderImpl(folderId, EwsTraversalScope.Shallow, sortExpression, DefaultShapeNamesType.IdOnly) != null;
		}

		/// <summary>
		/// Checks if a folder exists.
		/// </summary>
		/// <param name="folderId">Folder whose existence should be checked.</param>
		/// <returns>False when no folder is returned or the server returns exactly ErrorItemNotFound.</returns>
		private bool CheckFolderExistsCore(EwsFolderId folderId)
		{
			ResponseShape shape = new ResponseShape();
			shape.BaseShape = DefaultShapeNamesType.IdOnly;

			GetFolderType request = new GetFolderType();
			request.FolderIds = ToNativeFolderIds(folderId);
			request.FolderShape = shape;

			try
			{
				FolderInfoResponseMessage response = GetResponseMessage<FolderInfoResponseMessage>(soapClient.GetFolder(request));
				// A response with a null or empty folder array also counts as not existing.
				return response.Folders != null && response.Folders.Length != 0;
			}
			catch (EwsException ex)
			{
				// Only the exact ErrorItemNotFound protocol code means "does not exist"; every
				// other failure, including other protocol errors, is rethrown to the caller.
				if (ex.Status == EwsExceptionStatus.ProtocolError &&
					ex.ProtocolCode == "ErrorItemNotFound")
				{
					return false;
				}
				throw;
			}
		}

		/// <summary>
		/// Returns information of specified folder.
		/// </summary>
		private EwsFolderInfo GetFolderInfoCore(EwsFolderId folderId, EwsTraversalScope scope, string sortExpression)
		{
			return FindFolderImpl(folderId, scope, sortExpression, DefaultShapeNamesType.AllProperties);
		}

		/// <summary>
		/// Gets the specified folder with the given shape.
		/// </summary>
		private EwsFolderInfo GetFolderInfoCore(EwsFolderId folderId, DefaultShapeNamesType shape)
		{
			return QueryFolderInfo(folderId, shape);
		}

		/// <summary>
		/// Gets updated folders in the given folder according to the specified synchronization state.
		/// </summary>
		private EwsUpdatedFoldersInfo GetFoldersUpdatedCore(EwsFolderId folderId, string syncState)
		{
			var request = new SyncFolderHierarchyType();
			request.FolderShape = new ResponseShape();
			request.FolderShape.BaseShape = DefaultShapeNamesType.AllProperties;
			// Same as item sync: an empty state requests the full folder hierarchy from the start.
			if (!string.IsNullOrEmpty(syncState))
			{
				request.SyncState = syncState;
			}
			request.SyncFolderId = new TargetFolderId();
			request.SyncFolderId.Item = ToNativeFolderId(folderId);

			// submit request
			SyncFolderHierarchyResponseMessage response = GetResponseMessage<SyncFolderHierarchyResponseMessage>(soapClient.SyncFolderHierarchy(request));
			EwsUpdatedFoldersInfo result = new EwsUpdatedFoldersInfo(response.SyncState);
			// The last-result flag is copied only when the response marks it as present.
			if (response.IncludesLastFolderInRangeSpecified)
			{
				result.IsLastResult = response.IncludesLastFolderInRange;
			}
			UnpackFolderChange(response.Changes, result);
			return result;
		}
		#endregion

		#region Folder listing

		/// <summary>
		/// Lists subfolders of the specified folder, recursively if requested.
		/// </summary>
		private List<EwsFolderInfo> ListSubFoldersCore(EwsFolderId folderId, EwsTraversalScope scope)
		{
			ResponseShape shape = new ResponseShape();
			shape.BaseShape = DefaultShapeNamesType.AllProperties;

			var req = new FindFolderType();
			req.ParentFolderIds = ToNativeFolderIds(folderId);
			req.FolderShape = shape;
			req.Traversal = EwsEnumConversions.ToFolderTraversal(scope);

			// submit request
			FindFolderResponseMessage response = GetResponseMessage<FindFolderResponseMessage>(soapClient.FindFolder(req));

			// Both the container and its folder array are checked, so a malformed response fails
			// with a clear error instead of a null reference below.
			if (response.RootFolder == null)
			{
				throw new EwsException("Folder missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}
			BaseFolder[] folders = response.RootFolder.Folders;
			if (folders == null)
			{
				throw new EwsException("Folders missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}

			// go through response and construct all paths
			Dictionary<string, BaseFolder> foldersByIdName = new Dictionary<string, BaseFolder>();
			foreach (var baseFolderType in folders)
			{
				// Dictionary.Add throws ArgumentException if the response holds the same folder id
				// twice.
				foldersByIdName.Add(baseFolderType.FolderId.Id, baseFolderType);
			}

			List<EwsFolderInfo> resultingFolders = new List<EwsFolderInfo>();
			foreach (BaseFolder bft in foldersByIdName.Values)
			{
				string path = bft.DisplayName;
				BaseFolder tempBft = bft;
				// Walks up the parent chain while the parent id is one of the returned folders,
				// prepending each ancestor name with "/"; a folder whose parent is 'a' under
				// 'root' gets "root/a/name". The walk stops at the first parent not in the
				// response, so paths are relative to the listed folder.
				while (foldersByIdName.TryGetValue(tempBft.ParentFolderId.Id, out tempBft))
				{
					// The separator is always a forward slash, independent of the platform path
					// separator.
					path = string.Concat(tempBft.DisplayName, "/", path); // do not use 'Path.Combine'
				}

				EwsFolderInfo folderInfo = new EwsFolderInfo(path, bft);
				resultingFolders.Add(folderInfo);
			}

			return resultingFolders;
		}

		/// <summary>
		/// Gets the Id of the specified folder.
		/// </summary>
		private EwsFolderId GetFolderIdCore(EwsFolderId folderId)
		{
			EwsFolderInfo folderInfo = QueryFolderInfo(folderId, DefaultShapeNamesType.IdOnly);
			return folderInfo.Id;
		}

		#endregion

		/// <summary>
		/// Creates new item in the specified folder.
		/// </summary>
		private EwsItemId CreateItemCore(EwsFolderId folderId, EwsItemInfo item)
		{
			ItemInfoResponseMessage createResponse = CreateNativeItem(folderId, item.NativeItem, MessageDispositionType.SaveOnly);
			Item newItem = GetFirstItem<Item>(createResponse.Items);
			return new EwsItemId(newItem.ItemId.Id, newItem.ItemId.ChangeKey);
		}

		/// <summary>
		/// Stores MailMessage in the specified folder.
		/// </summary>
		private EwsItemId StoreMailMessageCore(EwsFolderId folderId, MailMessage message)
		{
			// SaveOnly stores the message in the folder without sending it.
			ItemInfoResponseMessage response = CreateMimeItem(folderId, message.ToByteArray(), MessageDispositionType.SaveOnly);
			Message item = GetFirstItem<Message>(response.Items);
			return new EwsItemId(item.ItemId.Id, item.ItemId.ChangeKey);
		}

		/// <summary>
		/// Stores MimeMessage in the specified folder.
		/// </summary>
		private EwsItemId StoreMimeMessageCore(EwsFolderId folderId, MimeMessage message)
		{
			MemoryStream ms = new MemoryStream();
			message.Save(ms);
			ItemInfoResponseMessage response = CreateMimeItem(folderId, ms.ToArray(), MessageDispositionType.SaveOnly);
			Message item = GetFirstItem<Message>(response.Items);
			return new EwsItemId(item.ItemId.Id, item.ItemId.ChangeKey);
		}

		/// <summary>
		/// Checks if provisioning is done for all custom headers.
		/// </summary>
		private bool CheckProvisioning(IEnumerable<string> customHeaders)
		{
			Message message = new Message();
			List<ExtendedProperty> xHeaders = new List<ExtendedProperty>();
			foreach (string customHeader in customHeaders)
			{
				ExtendedProperty xHeaderProp = new ExtendedProperty();
				xHeaderProp.ExtendedFieldURI = new PathToExtendedField();
				xHeaderProp.ExtendedFieldURI.DistinguishedPropertySetId = DistinguishedPropertySetType.InternetHeaders;
				xHeaderProp.ExtendedFieldURI.DistinguishedPropertySetIdSpecified = true;
				xHeaderProp.ExtendedFieldURI.PropertyType = MapiPropertyTypeType.String;
				xHeaderProp.ExtendedFieldURI.PropertyName = customHeader;
				xHeaderProp.C = string.Format("Provision {0} value", customHeader);
				xHeaders.Add(xHeaderProp);
			}

			// With no custom headers there is nothing to provision, so no message is created and
			// the result is true.
			if (xHeaders.Count == 0)
			{
				WriteLogMessage(LogLevel.Debug, "Obtained no X-Header, nothing to prepare on server.");
				return true;
			}

			// Each header becomes an extended property in the InternetHeaders property set, so
			// saving one message carrying all of them provisions every name in a single round
			// trip.
			message.ExtendedProperties = xHeaders.ToArray();

			// save message in EWS
			EwsEmailAddress[] toRecipients = new EwsEmailAddress[] { new EwsEmailAddress { EmailAddress = "user@example.org" } };
			message.ToRecipients = toRecipients;

			CreateItemType req = new CreateItemType
			{
				MessageDisposition = MessageDispositionType.SaveOnly,
				MessageDispositionSpecified = true,
				Items = new ArrayOfItems
				{
					Items = new Item[] { message }
				}
			};
			ItemInfoResponseMessage response = GetResponseMessage<ItemInfoResponseMessage>(soapClient.CreateItem(req));

			// delete it after saving
			Item item = GetFirstItem<Item>(response.Items);
			EwsItemId newItemId = new EwsItemId(item.ItemId.Id, item.ItemId.ChangeKey);
			DeleteItemCore(newItemId, EwsDeleteMode.Permanent);

			return true;
		}

		/// <summary>
		/// Sends MailMessage.
		/// </summary>
		private bool SendMailMessageCore(MailMessage message, EwsFolderId parentFolderId)
		{
			// With no parent folder the message is sent without keeping a copy; otherwise a copy
			// is saved to that folder.
			MessageDispositionType disp = MessageDispositionType.SendAndSaveCopy;
			if (parentFolderId == null)
			{
				disp = MessageDispositionType.SendOnly;
			}

			CreateMimeItem(parentFolderId, message.ToByteArray(), disp);
			return true;
		}

		/// <summary>
		/// Sends MimeMessage.
		/// </summary>
		private bool SendMimeMessageCore(MimeMessage message, EwsFolderId parentFolderId)
		{
			MessageDispositionType disp = MessageDispositionType.SendAndSaveCopy;
			if (parentFolderId == null)
			{
				disp = MessageDispositionType.SendOnly;
			}

			MemoryStream ms = new MemoryStream();
			message.Save(ms);

			CreateMimeItem(parentFolderId, ms.ToArray(), disp);
			return true;
		}

		/// <summary>
		/// Helper function which composes and sends a message without an explicit sender.
		/// </summary>
		private bool SendMessageHelper(string toAddress, string subject, EwsMessageBody body, EwsFolderId parentFolderId)
		{
			MailMessage email = new MailMessage();
			email.To = toAddress;
			email.Subject = subject;
			if (body.Format == EwsBodyFormat.Text)
			{
				email.BodyText = body.Content;
			}
			else
			{
				email.BodyHtml = body.Content;
			}

			SendMailMessageCore(email, parentFolderId);
			return true;
		}

		/// <summary>
		/// Helper function which composes and sends a message.
		/// </summary>
		private bool SendMessageHelper(string fromAddress, string toAddress, string subject, EwsMessageBody body, EwsFolderId parentFolderId)
		{
			MailMessage email = new MailMessage();
			email.From = fromAddress;
			email.To = toAddress;
			email.Subject = subject;
			if (body.Format == EwsBodyFormat.Text)
			{
				email.BodyText = body.Content;
			}
			else
			{
				email.BodyHtml = body.Content;
			}

			SendMailMessageCore(email, parentFolderId);
			return true;
		}

		/// <summary>
		/// Sends an existing item, saving a copy to the specified folder if any.
		/// </summary>
		private bool SendItemCore(EwsItemId itemId, EwsFolderId saveFolderId)
		{
			ItemId id = ToNativeItemId(itemId);
			SendItemType request = new SendItemType();
			request.ItemIds = new BaseItemId[] { id };
			if (saveFolderId != null)
			{
				request.SavedItemFolderId = new TargetFolderId();
				request.SavedItemFolderId.Item = ToNativeFolderId(saveFolderId);
			}
			// Saving a copy is requested only when a folder is given, matching the folder set
			// above.
			request.SaveItemToFolder = saveFolderId != null;

			GetResponseMessage<ResponseMessage>(soapClient.SendItem(request));
			return true;
		}

		/// <summary>
		/// Implements actual deletion.
		/// </summary>
		private bool DeleteItemCore(EwsItemId itemId, EwsDeleteMode mode)
		{
			ItemId id = ToNativeItemId(itemId);

			// create delete request
			DeleteItemType request = new DeleteItemType();
			request.DeleteType = EwsEnumConversions.ToDisposalType(mode);
			// AllOccurrences makes deleting a recurring task remove every occurrence, not just the
			// current one.
			request.AffectedTaskOccurrences = AffectedTaskOccurrencesType.AllOccurrences;
			request.AffectedTaskOccurrencesSpecified = true;
			request.ItemIds = new BaseItemId[] { id };

			// submit deletion request
			DeleteItemResponse rawResponse = soapClient.DeleteItem(request);
			ResponseMessage response = GetResponseMessage<ResponseMessage>(rawResponse);
			return true;
		}

		/// <summary>
		/// Core function which implements actual copying.
		/// </summary>
		private EwsItemId CopyItemCore(EwsItemId itemId, EwsFolderId destinationFolderId)
		{
			ItemId id = ToNativeItemId(itemId);
			CopyItemType request = new CopyItemType();
			request.ItemIds = new BaseItemId[] { id };
			// These two request flags are only set for Exchange 2010 SP1 or later; older servers
			// get the request without them.
			if (serverInfo.ExchangeVersion >= ExchangeVersion.Exchange2010_SP1)
			{
				request.ReturnNewItemIds = true;
				request.ReturnNewItemIdsSpecified = true;
			}
			request.ToFolderId = new TargetFolderId();
			request.ToFolderId.Item = ToNativeFolderId(destinationFolderId);

			ItemInfoResponseMessage response = GetResponseMessage<ItemInfoResponseMessage>(soapClient.CopyItem(request));
			Item item = GetFirstItem<Item>(response.Items);
			return new EwsItemId(item.ItemId.Id, item.ItemId.ChangeKey);
		}

		/// <summary>
		/// Core function which implements actual moving of the item.
		/// </summary>
		private EwsItemId MoveItemCore(EwsItemId itemId, EwsFolderId destinationFolderId)
		{
			ItemId id = ToNativeItemId(itemId);
			MoveItemType request = new MoveItemType();
			request.ItemIds = new BaseItemId[] { id };
			// Same version rule as in copying: the flags are set only for Exchange 2010 SP1 or
			// later.
			if (serverInfo.ExchangeVersion >= ExchangeVersion.Exchange2010_SP1)
			{
				request.ReturnNewItemIds = true;
				request.ReturnNewItemIdsSpecified = true;
			}
			request.ToFolderId = new TargetFolderId();
			request.ToFolderId.Item = ToNativeFolderId(destinationFolderId);

			// submit the request
			ItemInfoResponseMessage response = GetResponseMessage<ItemInfoResponseMessage>(soapClient.MoveItem(request));

			// obtain item info from response; keep the original id when none is returned
			Item item = GetFirstItemOrDefault<Item>(response.Items);
			if (item == null)
			{
				return new EwsItemId(itemId);
			}
			return new EwsItemId(item.ItemId.Id, item.ItemId.ChangeKey);
		}

		/// <summary>
		/// Core function which exports an item in its native binary form.
		/// </summary>
		private byte[] ExportItemCore(EwsItemId itemId)
		{
			ItemId id = ToNativeItemId(itemId);
			var exportRequest = new ExportItemsType();
			exportRequest.ItemIds = new ItemId[] { id };

			// send the request, obtain a binary item, return it
			ExportItemsResponseMessage response = GetResponseMessage<ExportItemsResponseMessage>(soapClient.ExportItems(exportRequest));
			return response.Data;
		}

		/// <summary>
		/// Core function which does the actual item creation from a binary input.
		/// </summary>
		private EwsItemId CreateItemFromBinaryCore(EwsFolderId folderId, byte[] itemBuffer)
		{
			// check if the folder id is special folder.. otherwise we cannot set it to ParentFolderId
			if (folderId.IsSpecial)
			{
				folderId = GetFolderIdCore(folderId);
			}

			FolderId id = new FolderId();
			id.Id = folderId.GetNativeValue();

			UploadItemType item = new UploadItemType();
			item.CreateAction = CreateActionType.CreateNew;
			item.Data = itemBuffer;
			item.ParentFolderId = id;

			UploadItemsType request = new UploadItemsType();
			request.Items = new UploadItemType[] { item };

			UploadItemsResponseMessage response = GetResponseMessage<UploadItemsResponseMessage>(soapClient.UploadItems(request));
			return new EwsItemId(response.ItemId.Id, response.ItemId.ChangeKey);
		}

		/// <summary>
		/// Core code which copies a folder.
		/// </summary>
		private EwsFolderId CopyFolderCore(EwsFolderId srcFolderId, EwsFolderId destFolderId)
		{
			CopyFolderType request = new CopyFolderType();
			request.FolderIds = ToNativeFolderIds(srcFolderId);
			request.ToFolderId = new TargetFolderId();
			request.ToFolderId.Item = ToNativeFolderId(destFolderId);

			FolderInfoResponseMessage response = GetResponseMessage<FolderInfoResponseMessage>(soapClient.CopyFolder(request));

			// An empty or missing folder array means nothing was copied, so it is reported as an
			// unexpected response rather than failing on index 0.
			if (response.Folders == null || response.Folders.Length == 0)
			{
				throw new EwsException("Folder was not copied.", EwsExceptionStatus.UnexpectedResponse);
			}

			// Only the first returned folder is used, since the request names one source folder.
			return new EwsFolderId(response.Folders[0].FolderId.Id, response.Folders[0].FolderId.ChangeKey);
		}
	}
}
