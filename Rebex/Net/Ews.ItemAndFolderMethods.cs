using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Rebex;
using Rebex.Exchange;
using Rebex.Security.Certificates;
using Rebex.Mime;
using Rebex.Mail;
using Rebex.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// Represents the <b>Exchange Web Service</b> (<b>EWS</b>) client. Provides synchronous
	/// and asynchronous methods for access, configuration, logging and so on.
	/// </summary>
	public partial class Ews : NetworkSession, ISslNetworkSession, IDisposable
	{
		/// <summary>
		/// Deletes item identified by specified <paramref name="itemId"/>.
		/// </summary>
		/// <param name="itemId">ID of item to delete.</param>
		/// <param name="deleteMode">Value that specifies whether the deleted item
		///		should be recoverable.</param>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> is <see langword="null"/>.</exception>
		[EQ]
		public void DeleteItem(EwsItemId itemId, EwsDeleteMode deleteMode)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			CheckAuthenticated();

			RunOperation("DeleteItem", () => DeleteItemCore(itemId, deleteMode));
		}

#if EWS2_CORE_REPEATS // repeats Ews.CoreMethods.cs, whose copy is built (real requests on EwsSoapClient); this one calls TP, TR, TT, RunResponse* and readable response types that exist nowhere
		/// <summary>
		/// Core methods hold only the server exchange inside RunOperation and skip argument checks; the
		/// public wrapper and the async dispatcher both call them, so validation belongs in the
		/// callers.
		/// </summary>
		private void DeleteItemCore(EwsItemId itemId, EwsDeleteMode deleteMode)
		{
			RunOperation(
				"DeleteItem",
				() =>
				{
					var response = TP(itemId, deleteMode);

					// The method returns nothing, so the Boolean from RunResponseReturnBoolean is
					// discarded.
					return RunResponseReturnBoolean(response, "DeleteItem");

				}, ConnectionCheck.Required);
		}
#endif

		/// <summary>
		/// Copies item with specified <paramref name="itemId"/> into folder with specified
		/// <paramref name="folderId"/>.
		/// </summary>
		/// <param name="itemId">ID of item to copy.</param>
		/// <param name="folderId">ID of folder where item should be copied.</param>
		/// <returns>ID of new item copy.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="folderId"/> is <see langword="null"/>.</exception>
		[EQ]
		public EwsItemId CopyItem(EwsItemId itemId, EwsFolderId folderId)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (folderId == null)
				throw new ArgumentNullException("folderId");

			CheckAuthenticated();

			return RunOperation("CopyItem", () => CopyItemCore(itemId, folderId));
		}

#if EWS2_CORE_REPEATS // repeats Ews.CoreMethods.cs, whose copy is built (real requests on EwsSoapClient); this one calls TP, TR, TT, RunResponse* and readable response types that exist nowhere
		private EwsItemId CopyItemCore(EwsItemId itemId, EwsFolderId folderId)
		{
			return RunOperation(
				"CopyItem",
				() =>
				{
					var response = TR(itemId, folderId);

					// Only the first returned ID is used, because a single item is copied.
					return RunResponseForIds(response, "CopyItem", DefaultShapeNamesType.IdOnly)[0];

				}, ConnectionCheck.Required);
		}
#endif

		/// <summary>
		/// Moves item with specified <paramref name="itemId"/> into folder with
		/// specified <paramref name="folderId"/>.
		/// </summary>
		/// <param name="itemId">ID of item to move.</param>
		/// <param name="folderId">ID of folder where item should be moved.</param>
		/// <returns>ID of moved item in new location.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="folderId"/> is <see langword="null"/>.</exception>
		[EQ]
		public EwsItemId MoveItem(EwsItemId itemId, EwsFolderId folderId)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (folderId == null)
				throw new ArgumentNullException("folderId");

			CheckAuthenticated();

			return RunOperation("MoveItem", () => MoveItemCore(itemId, folderId));
		}

#if EWS2_CORE_REPEATS // repeats Ews.CoreMethods.cs, whose copy is built (real requests on EwsSoapClient); this one calls TP, TR, TT, RunResponse* and readable response types that exist nowhere
		private EwsItemId MoveItemCore(EwsItemId itemId, EwsFolderId folderId)
		{
			return RunOperation(
				"MoveItem",
				() =>
				{
					var response = TT(itemId, folderId);

					return RunResponseForIds(response, "MoveItem", DefaultShapeNamesType.IdOnly)[0];

				}, ConnectionCheck.Required);
		}
#endif

		/// <summary>
		/// Exports specified item.
		/// </summary>
		/// <remarks>
		/// This method works on Exchange 2010 SP1 or later servers only.
		/// </remarks>
		/// <param name="itemId">ID of item to export.</param>
		/// <returns>Exported data.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> is <see langword="null"/>.</exception>
		[EQ]
		public byte[] ExportItem(EwsItemId itemId)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			CheckAuthenticated();

			// The version check comes after CheckAuthenticated so that serverInfo.ExchangeVersion reflects the connected
			// server.
			if (serverInfo.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
				throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ExportItem' action.", EwsExceptionStatus.OperationFailure);

			return RunOperation("ExportItem", () => ExportItemCore(itemId));
		}

#if EWS2_CORE_REPEATS // repeats Ews.CoreMethods.cs, whose copy is built (real requests on EwsSoapClient); this one calls TP, TR, TT, RunResponse* and readable response types that exist nowhere
		/// <summary>
		/// Takes the MIME content of the first exported item from the response. First throws if no
		/// export message or item comes back.
		/// </summary>
		private byte[] ExportItemCore(EwsItemId itemId)
		{
			return RunOperation(
				"ExportItem",
				() =>
				{
					var response = TU(itemId);

					return response.ResponseMessages.Items.OfType<ExportItemsResponseMessageType>()
						.SelectMany(m => m.Items)
						.OfType<ItemInfoType>()
						.Select(i => i.Item.MimeContent.Value)
						.First();

				}, ConnectionCheck.Required);
		}
#endif

		/// <summary>
		/// Imports item.
		/// </summary>
		/// <remarks>
		/// This method works on Exchange 2010 SP1 or later servers only.
		/// </remarks>
		/// <param name="folderId">ID of folder to import data to.</param>
		/// <param name="itemData">Data to import.</param>
		/// <returns>Item path and identification number.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="folderId"/> or <paramref name="itemData"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="itemData"/> is empty.</exception>
		[EQ]
		public EwsItemId ImportItem(EwsFolderId folderId, byte[] itemData)
		{
			if (folderId == null)
				throw new ArgumentNullException("folderId");

			if (itemData == null)
				throw new ArgumentNullException("itemData");

			// Empty data is rejected on the client rather than being sent to the server.
			if (itemData.Length == 0)
				throw new ArgumentException("Missing data to import.", "itemData");

			CheckAuthenticated();

			if (serverInfo.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
				throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ImportItem' action.", EwsExceptionStatus.OperationFailure);

			return ImportItemCore(folderId, itemData);
		}

		/// <summary>
		/// Unlike the other Core methods, this one checks the response shape strictly: exactly one
		/// response message and one item, a success code, and an ID with both Id and ChangeKey set.
		/// </summary>
		private EwsItemId ImportItemCore(EwsFolderId folderId, byte[] itemData)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"ImportItem",
				() =>
				{
					var response = X(folderId, itemData);

					// The same message is used when the single response is of the wrong type.
					if (response.ResponseMessages.Items.Length != 1)
						throw new EwsException("Received unexpected number of responses.");

					var itemInfoResponseMessage = response.ResponseMessages.Items[0] as ItemInfoResponseMessageType;

					if (itemInfoResponseMessage == null)
						throw new EwsException("Received unexpected number of responses.");

					if (itemInfoResponseMessage.ResponseCode != ResponseCodeType.NoError)
						throw new EwsException("The operation has failed", itemInfoResponseMessage.ResponseCode);

					ItemIdType itemIdType;

					if (itemInfoResponseMessage.Items.Length != 1)
						throw new EwsException("Received unexpected number of items.");

					// The imported item can come back as either a plain or a meeting message; any
					// other item type is rejected.
					var messageType = itemInfoResponseMessage.Items[0] as MessageType;

					if (messageType != null)
					{
						itemIdType = messageType.ItemId;
					}
					else
					{
						var meetingMessageType = itemInfoResponseMessage.Items[0] as MeetingMessageType;

						if (meetingMessageType == null)
							throw new EwsException("Received unexpected item in response.");

						itemIdType = meetingMessageType.ItemId;
					}

					// Both parts of the ID are required so that the returned EwsItemId can be used
					// for later calls.
					Validator.AssertRequiredAttr("ItemId.Id", itemIdType.Id);
					Validator.AssertRequiredAttr("ItemId.ChangeKey", itemIdType.ChangeKey);

					return EwsEntityConverter.Convert(itemIdType);

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("ImportItem", () => CreateItemFromBinaryCore(folderId, itemData), ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Creates a copy of folder identified by <paramref name="folderId"/> in folder
		/// <paramref name="targetFolderId"/>.
		/// </summary>
		/// <param name="folderId">ID of folder to copy.</param>
		/// <param name="targetFolderId">ID of folder, in which a copy of folder
		///		identified by <paramref name="folderId"/> will be created.</param>
		/// <returns>ID of copy of folder identified by <paramref name="folderId"/> in
		///		folder identified by <paramref name="targetFolderId"/>.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="folderId"/> or <paramref name="targetFolderId"/> is <see langword="null"/>.</exception>
		[EQ]
		public EwsFolderId CopyFolder(EwsFolderId folderId,
			EwsFolderId targetFolderId)
		{
			if (folderId == null)
				throw new ArgumentNullException("folderId");

			if (targetFolderId == null)
				throw new ArgumentNullException("targetFolderId");

			CheckAuthenticated();

			return RunOperation("CopyFolder", () => CopyFolderCore(folderId, targetFolderId));
		}

#if EWS2_CORE_REPEATS // repeats Ews.CoreMethods.cs, whose copy is built (real requests on EwsSoapClient); this one calls TP, TR, TT, RunResponse* and readable response types that exist nowhere
		private EwsFolderId CopyFolderCore(EwsFolderId folderId, EwsFolderId targetFolderId)
		{
			return RunOperation(
				"CopyFolder",
				() =>
				{
					var response = KU(folderId, targetFolderId);

					// The first folder in the first response message is taken; the 'as' cast
					// yields null instead of throwing if that entry is not an EwsFolderId.
					EwsFolderId newFolderId = ((FolderInfoResponseMessageType)response.ResponseMessages.Items[0]).Folders[0] as EwsFolderId;

					return newFolderId;
				}, ConnectionCheck.Required);
		}
#endif

		/// <summary>
		/// Creates a new folder with specified <paramref name="folderName"/>
		/// in specified parent folder identified by <paramref name="parentId"/>.
		/// </summary>
		/// <param name="parentId">ID of parent folder.</param>
		/// <param name="folderName">Name of new folder.</param>
		/// <returns>ID of newly created folder.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="parentId"/> or <paramref name="folderName"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="folderName"/> is empty.</exception>
		[EQ]
		public EwsFolderId CreateFolder(EwsFolderId parentId,
			String folderName)
		{
			if (parentId == null)
				throw new ArgumentNullException("parentId");

			if (folderName == null)
				throw new ArgumentNullException("folderName");

			// Only the exact empty string is rejected; a name made of whitespace passes through to
			// the server.
			if (folderName == String.Empty)
				throw new ArgumentException("Folder name cannot be empty.", "folderName");

			CheckAuthenticated();

			return CreateFolderCore(parentId, folderName);
		}

		private EwsFolderId CreateFolderCore(EwsFolderId parentId, String folderName)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"CreateFolder",
				() =>
				{
					var response = CreateFolderRequest(parentId, folderName);

					return ((FolderInfoResponseMessageType)response.ResponseMessages.Items[0]).Folders[0] as EwsFolderId;

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("CreateFolder", new CreateFolderState { Owner = this, ParentId = parentId, FolderName = folderName }.CreateFolder, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Deletes folder specified by <paramref name="folderId"/> and all nested sub-folders.
		/// </summary>
		/// <param name="folderId">ID of folder to delete.</param>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="folderId"/> is <see langword="null"/>.</exception>
		[EQ]
		public void DeleteFolder(EwsFolderId folderId)
		{
			if (folderId == null)
				throw new ArgumentNullException("folderId");

			CheckAuthenticated();

			DeleteFolderCore(folderId);
		}

		private void DeleteFolderCore(EwsFolderId folderId)
		{
#if EWS_READABLE_IMPL
			RunOperation(
				"DeleteFolder",
				() =>
				{
					var response = RS(folderId);

					return RunResponseReturnBoolean(response, "DeleteFolder");

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			RunOperation("DeleteFolder", new DeleteFolderState { Owner = this, FolderId = folderId }.DeleteFolder, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Deletes content of folder identified by <paramref name="folderId"/>.
		/// </summary>
		/// <param name="folderId">ID of folder to empty.</param>
		/// <param name="deleteSubfolders">Value that specifies whether
		///		subfolders should be deleted (recursively).</param>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="folderId"/> is <see langword="null"/>.</exception>
		[EQ]
		public void DeleteFolderContent(EwsFolderId folderId,
			EwsDeleteScope deleteSubfolders)
		{
			if (folderId == null)
				throw new ArgumentNullException("folderId");

			CheckAuthenticated();

			// Emptying a folder has the same minimum server version as export and import.
			if (serverInfo.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
				throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'DeleteFolderContent' action.", EwsExceptionStatus.OperationFailure);

			DeleteFolderContentCore(folderId, deleteSubfolders);
		}

		private void DeleteFolderContentCore(EwsFolderId folderId, EwsDeleteScope deleteSubfolders)
		{
#if EWS_READABLE_IMPL
			RunOperation(
				"DeleteFolderContent",
				() =>
				{
					var response = EmptyFolderRequest(folderId, deleteSubfolders);

					return RunResponseReturnBoolean(response, "DeleteFolderContent");

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			RunOperation("DeleteFolderContent", new DeleteFolderContentState { Owner = this, FolderId = folderId, DeleteScope = deleteSubfolders }.DeleteFolderContent, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Moves folder specified by <paramref name="folderId"/> to a new
		/// location specified by <paramref name="targetFolderId"/>.
		/// </summary>
		/// <param name="folderId">ID of folder to move.</param>
		/// <param name="targetFolderId">ID of folder that should be the new
		///		parent of moved folder.</param>
		/// <returns>New moved folder ID.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="folderId"/> or <paramref name="targetFolderId"/> is <see langword="null"/>.</exception>
		[EQ]
		public EwsFolderId MoveFolder(EwsFolderId folderId,
			EwsFolderId targetFolderId)
		{
			if (folderId == null)
				throw new ArgumentNullException("folderId");

			if (targetFolderId == null)
				throw new ArgumentNullException("targetFolderId");

			CheckAuthenticated();

			return MoveFolderCore(folderId, targetFolderId);
		}

		private EwsFolderId MoveFolderCore(EwsFolderId folderId, EwsFolderId targetFolderId)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"MoveFolder",
				() =>
				{
					var response = d(folderId, targetFolderId);

					EwsFolderId newFolderId = ((FolderInfoResponseMessageType)response.ResponseMessages.Items[0]).Folders[0] as EwsFolderId;

					return newFolderId;

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("MoveFolder", new MoveFolderState { Owner = this, FolderId = folderId, TargetFolderId = targetFolderId }.MoveFolder, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Adds attachment to item identified by specified <paramref name="itemId"/> from
		/// specified <paramref name="filePath"/>.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="filePath">Path to file to attach.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="filePath"/> is <see langword="null"/>.</exception>
		/// <exception cref="UriFormatException"><paramref name="filePath"/> has invalid format.</exception>
		/// <exception cref="ArgumentException"><paramref name="filePath"/> is empty.</exception>
		/// <exception cref="ArgumentException"><paramref name="filePath"/> does not exist.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId,
			String filePath)
		{
			return AddAttachment(itemId, filePath, "application/octet-stream");
		}

		/// <summary>
		/// Adds attachment to item identified by specified <paramref name="itemId"/> from
		/// specified <paramref name="filePath"/>.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="filePath">Path to file to attach.</param>
		/// <param name="contentType">Attachment content type.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="filePath"/> is <see langword="null"/>.</exception>
		/// <exception cref="UriFormatException"><paramref name="filePath"/> has invalid format.</exception>
		/// <exception cref="ArgumentException"><paramref name="filePath"/> is empty.</exception>
		/// <exception cref="ArgumentException"><paramref name="filePath"/> does not exist.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId,
			String filePath, String contentType)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (filePath == null)
				throw new ArgumentNullException("filePath");

			if (filePath == String.Empty)
				throw new ArgumentException("File path cannot be empty.", "filePath");

			// The file must exist when this call is made; ReadFileData below reads it into memory before the
			// request is sent.
			if (!File.Exists(filePath))
				throw new ArgumentException("File could not be found.");

			// A null or empty content type falls back to application/octet-stream, the same
			// default that the shorter overload passes.
			if (String.IsNullOrEmpty(contentType))
				contentType = "application/octet-stream";

			CheckAuthenticated();

			// Only the file name, not the full path, becomes the attachment name; for example
			// "C:\\data\\a.txt" is attached as "a.txt".
			return AddAttachmentCore(itemId, Path.GetFileName(filePath), ReadFileData(filePath), contentType);
		}

		/// <summary>
		/// Adds attachment to item identified by specified <paramref name="itemId"/> from
		/// specified <paramref name="input"/> stream.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="name">Name attribute of <paramref name="input"/> attachment.</param>
		/// <param name="input">Content of the attachment. Content type is set to application/octet-stream.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/>, <paramref name="input"/> or <paramref name="name"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="input"/> cannot be read.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="name"/> is empty.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId,
			String name, Stream input)
		{
			return AddAttachment(itemId, name, input, "application/octet-stream");
		}

		/// <summary>
		/// Adds attachment to item identified by specified <paramref name="itemId"/>.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="name">Name attribute of <paramref name="input"/> attachment.</param>
		/// <param name="input">Content of the attachment.</param>
		/// <param name="contentType">Attachment content type.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/>, <paramref name="input"/> or <paramref name="name"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="input"/> cannot be read.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="name"/> is empty.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId,
			String name, Stream input, String contentType)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (input == null)
				throw new ArgumentNullException("input");

			// The readability check runs before the name checks, so a bad stream is reported
			// first.
			if (!input.CanRead)
				throw new ArgumentException("Stream is not readable.", "input");

			if (name == null)
				throw new ArgumentNullException("name");

			if (name == String.Empty)
				throw new ArgumentException("Name of the attachment cannot be empty.", "name");

			if (String.IsNullOrEmpty(contentType))
				contentType = "application/octet-stream";

			CheckAuthenticated();

			// ReadStreamData reads the stream into a byte array before the request, so the stream position
			// afterwards follows from that read.
			return AddAttachmentCore(itemId, name, ReadStreamData(input), contentType);
		}

		private EwsAttachmentId AddAttachmentCore(EwsItemId itemId, String name, byte[] content, String contentType)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"AddAttachment",
				() =>
				{
					var response = a(itemId, name, content, contentType);

					return u(response);

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("AddAttachment", new AddAttachmentState { Owner = this, ItemId = itemId, Name = name, Content = content, ContentType = contentType }.AddAttachment, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Creates new attachment in item identified by <paramref name="itemId"/> with content of
		/// specified mail <paramref name="message"/>. Subject of mail message is used for creation
		/// of name.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="message">Mail message to attach.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="message"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="message"/> has no subject.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId, MimeMessage message)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (message == null)
				throw new ArgumentNullException("message");

			// The subject is required because it serves as the attachment name.
			if (message.Subject == null || message.Subject == String.Empty)
				throw new ArgumentException("Mail subject cannot be empty.");

			CheckAuthenticated();

			return AddAttachmentCore(itemId, message);
		}

		private EwsAttachmentId AddAttachmentCore(EwsItemId itemId, MimeMessage message)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"AddAttachment",
				() =>
				{
					var response = b(itemId, message);

					return x(response);

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("AddAttachment", new AddMessageAttachmentState { Owner = this, ItemId = itemId, Message = message }.AddAttachment, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Creates new attachment in item identified by <paramref name="itemId"/> with content of
		/// specified mail <paramref name="mail"/>. Subject of mail message is used for creation
		/// of name.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="mail">Mail message to attach.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="mail"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="mail"/> has no subject.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId, MailMessage mail)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (mail == null)
				throw new ArgumentNullException("mail");

			if (mail.Subject == null || mail.Subject == String.Empty)
				throw new ArgumentException("Mail subject cannot be empty.");

			CheckAuthenticated();

			// The message is serialized to bytes at once and sent as MIME content, with the
			// subject as the name.
			return AddMimeAttachmentCore(itemId, mail.Subject, mail.ToByteArray());
		}

		/// <summary>
		/// Creates new attachment in item identified by <paramref name="itemId"/> with specified
		/// mime content.
		/// </summary>
		/// <param name="itemId">ID of item in whose folder new attachment will be added.</param>
		/// <param name="name">Name of attachment.</param>
		/// <param name="mimeContent">Mime conent to attach.</param>
		/// <returns>ID of created attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/>, <paramref name="name"/> or <paramref name="mimeContent"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="name"/> is empty.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="mimeContent"/> is empty.</exception>
		[EQ]
		public EwsAttachmentId AddAttachment(EwsItemId itemId, String name, byte[] mimeContent)
		{
			if ( itemId == null)
				throw new ArgumentNullException("itemId");

			if ( name == null)
				throw new ArgumentNullException("name");

			if ( name == String.Empty)
				throw new ArgumentException("Name of the attachment cannot be empty.", "name");

			if (mimeContent == null)
				throw new ArgumentNullException("mimeContent");

			if (mimeContent.Length == 0)
				throw new ArgumentException("Mime content cannot be empty.", "mimeContent");

			CheckAuthenticated();

			return AddMimeAttachmentCore(itemId, name, mimeContent);
		}

		private EwsAttachmentId AddMimeAttachmentCore(EwsItemId itemId, String name, byte[] mimeContent)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"AddAttachment",
				() =>
				{
					var response = a(itemId, name, mimeContent);

					return y(response);

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("AddAttachment", new AddMimeAttachmentState { Owner = this, ItemId = itemId, Name = name, MimeContent = mimeContent }.AddMimeAttachment, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Gets attachment identified by <paramref name="attachmentId"/>.
		/// </summary>
		/// <param name="attachmentId">Attachment ID.</param>
		/// <returns>Got attachment.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="attachmentId"/> is <see langword="null"/>.</exception>
		[EQ]
		public Attachment GetAttachment(EwsAttachmentId attachmentId)
		{
			if ( attachmentId == null)
				throw new ArgumentNullException("attachmentId");

			CheckAuthenticated();

			return GetAttachmentCore(attachmentId);
		}

		private Attachment GetAttachmentCore(EwsAttachmentId attachmentId)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"GetAttachment",
				() =>
				{
					var response = GetAttachmentRequest(attachmentId);

					// The 'as' cast yields null for an unexpected response type, and the Length
					// access then throws NullReferenceException rather than EwsException.
					AttachmentInfoResponseMessageType attachmentResponse = response.ResponseMessages.Items[0] as AttachmentInfoResponseMessageType;

					if (attachmentResponse.Attachments.Length != 1)
						throw new EwsException("Received unexpected number of attachments in response.");

					AttachmentType attachment = attachmentResponse.Attachments[0];

					// The stream only feeds CreateFromStream; disposing it after return relies on
					// the attachment having read its content during that call.
					using (var attachmentContentStream = new MemoryStream((byte[]) attachment.Item))
					{
						var returnAttachment = Attachment.CreateFromStream(attachmentContentStream, null);

						returnAttachment.Name = attachment.Name;

						// A missing content type becomes application/octet-stream, matching the
						// default used when adding attachments.
						if (string.IsNullOrEmpty(attachment.ContentType))
						{
							returnAttachment.MIMEType = new MIMEType("application", "octet-stream");
						}
						else
						{
							returnAttachment.MIMEType = new MIMEType(attachment.ContentType);
						}

						returnAttachment.ContentDisposition = attachment.IsInline
							? ContentDisposition.Inline
							: ContentDisposition.Attachment;

						return returnAttachment;
					}
				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("GetAttachment", new GetAttachmentState { Owner = this, AttachmentId = attachmentId }.GetAttachment, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Deletes attachment with specified <paramref name="attachmentId"/>.
		/// </summary>
		/// <param name="attachmentId">ID of attachment to delete.</param>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="attachmentId"/> is <see langword="null"/>.</exception>
		[EQ]
		public void DeleteAttachment(EwsAttachmentId attachmentId)
		{
			if ( attachmentId == null)
				throw new ArgumentNullException("attachmentId");

			CheckAuthenticated();

			DeleteAttachmentCore(attachmentId);
		}

		private void DeleteAttachmentCore(EwsAttachmentId attachmentId)
		{
#if EWS_READABLE_IMPL
			RunOperation(
				"DeleteAttachment",
				() =>
				{
					var response = TU(attachmentId);

					return RunResponseReturnBoolean(response, "DeleteAttachment");

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			RunOperation("DeleteAttachment", new DeleteAttachmentState { Owner = this, AttachmentId = attachmentId }.DeleteAttachment, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Resolves given name and returns a set of matching <see cref="EwsResolvedName"/> structures.
		/// </summary>
		/// <param name="name">The name to resolve.</param>
		/// <returns>
		/// Set of <see cref="EwsResolvedName"/> structures containing all matches found.
		/// </returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="name"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="name"/> is empty.</exception>
		[EQ]
		public IList<EwsResolvedName> ResolveNames(String name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (name == String.Empty)
				throw new ArgumentException("Name to resolve cannot be empty.", "name");

			CheckAuthenticated();

			return ResolveNamesCore(name);
		}

		private IList<EwsResolvedName> ResolveNamesCore(String name)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"ResolveNames",
				() =>
				{
					var response = ResolveNamesRequest(name);

					var resolveNamesResponseMessageType = (ResolveNamesResponseMessageType)response.ResponseMessages.Items[0];

					// An empty resolution set gives an empty list; a null ResolutionSet makes
					// Select throw.
					return resolveNamesResponseMessageType.ResolutionSet.Select(e => new EwsResolvedName(e)).ToList();

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("ResolveNames", new ResolveNamesState { Owner = this, Name = name }.ResolveNames, ConnectionCheck.Required);
#endif
		}

		/// <summary>
		/// Renames folder specified by <paramref name="folderId"/> to following name <paramref name="newName"/>.
		/// </summary>
		/// <param name="folderId">ID of folder that should be renamed.</param>
		/// <param name="newName">New name of folder.</param>
		/// <returns>New (renamed) folder ID.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="folderId"/> or <paramref name="newName"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="newName"/> is empty.</exception>
		[EQ]
		public EwsFolderId RenameFolder(EwsFolderId folderId, String newName)
		{
			if (folderId == null)
				throw new ArgumentNullException("folderId");

			if (newName == null)
				throw new ArgumentNullException("newName");

			if (newName == String.Empty)
				throw new ArgumentException("Folder name cannot be empty.", "newName");

			CheckAuthenticated();

			return RenameFolderCore(folderId, newName);
		}

		private EwsFolderId RenameFolderCore(EwsFolderId folderId, String newName)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"RenameFolder",
				() =>
				{
					var response = H(folderId, newName);

					return ((FolderInfoResponseMessageType)response.ResponseMessages.Items[0]).Folders[0] as EwsFolderId;

				}, ConnectionCheck.Required);
#else
			// The readable body above (request names that exist nowhere) stays out; the operation's closure in
			// Ews.OperationClosures.cs does the request, inside RunOperation.
			return RunOperation("RenameFolder", new RenameFolderState { Owner = this, FolderId = folderId, NewName = newName }.RenameFolder, ConnectionCheck.Required);
#endif
		}

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
		/// <summary>
		/// Updates item identified by <paramref name="itemId"/> with specified
		/// <paramref name="metadata"/>.
		/// </summary>
		/// <param name="itemId">ID of item to update.</param>
		/// <param name="metadata">Metadata to be set on item.</param>
		/// <returns>Updated item id.</returns>
		/// <exception cref="EwsException">EWS error occurred.</exception>
		/// <exception cref="SecurityException">A permission error has occurred.</exception>
		/// <exception cref="ObjectDisposedException">Method was accessed after the object was disposed.</exception>
		/// <exception cref="NotSupportedException">Attempt to run the method on Exchange server that does not support it.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="itemId"/> or <paramref name="metadata"/> is <see langword="null"/>.</exception>
		[EQ]
		public EwsItemId UpdateItem(EwsItemId itemId, EwsItemMetadata metadata)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId");

			if (metadata == null)
				throw new ArgumentNullException("metadata");

			CheckAuthenticated();

			return UpdateItemCore(itemId, metadata);
		}
#endif

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
		private EwsItemId UpdateItemCore(EwsItemId itemId, EwsItemMetadata metadata)
		{
#if EWS_READABLE_IMPL
			return RunOperation(
				"UpdateItem",
				() =>
				{
					var response = W(itemId, metadata);

					// Only MessageType items are considered; an updated item of another type
					// leaves the sequence empty and First throws.
					return ((ItemInfoResponseMessageType)response.ResponseMessages.Items[0]).Items.OfType<MessageType>().Select(
						i => (EwsItemId) i.ItemId).First();

				}, ConnectionCheck.Required);
#else
			// As in CreateFolderCore: the readable body stays out, the closure in Ews.OperationClosures.cs does the request.
			return RunOperation("UpdateItem", new UpdateItemState { Owner = this, ItemId = itemId, Metadata = metadata }.UpdateItem, ConnectionCheck.Required);
#endif
		}
#endif

		#region ISslNetworkSession Members

		bool ISslNetworkSession.HasValidationHandler
		{
			// Certificate validation is delegated only while a handler is attached to validatingCertificate.
			get { return validatingCertificate != null; }
		}

		private void OnServerCertificateValidate(SslCertificateValidationEventArgs eventArgs)
		{
			// The handler is copied to a local first, so a concurrent unsubscribe between the null
			// check and the call cannot cause a NullReferenceException.
			var handler = validatingCertificate;
			if (handler != null)
				handler(this, eventArgs);
		}

		void ISslNetworkSession.FireValidatingCertificate(SslCertificateValidationEventArgs eventArgs)
		{
			var validator = ((ISslNetworkSession)this);
			if (validator.HasValidationHandler)
				RaiseLogData(OnServerCertificateValidate, eventArgs);
		}

		SslSettings ISslNetworkSession.Settings
		{
			get { return sessionSettings; }
		}

		#endregion

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting
		/// unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Cleanup and setting the disposed flag happen under the same lock operationLock, so other code
			// holding that lock sees a consistent state.
			lock (operationLock)
			{
				CloseTransport();

				if (contextNotifier != null)
					contextNotifier.Dispose();

				// isDisposed is set last, after CloseTransport and disposing contextNotifier.
				isDisposed = true;
			}
		}

		private void WriteLogMessage(LogLevel level, String format, params Object[] args)
		{
			var logWriter = LogWriter;

			// Messages below the writer's level are dropped before any formatting is done.
			if (logWriter == null || logWriter.Level > level)
				return;

			String data;
			// Without arguments the format string is logged verbatim, so braces in it do not make
			// String.Format throw.
			if (args == null || args.Length == 0)
			{
				data = format;
			}
			else
			{
				data = String.Format(format, args);
			}

			logWriter.Write(level, GetType(), this.InstanceId, "EWS", data);
		}

		/// <summary>
		/// Returns the fully qualified type name of this instance.
		/// </summary>
		/// <returns>The fully qualified type name.</returns>
		public override String ToString()
		{
			// For example D "Ews" with InstanceId 3 gives "Ews(3)".
			return String.Format("{0}({1})", ObjectName, this.InstanceId);
		}

		#region Async support

		#region Same as Exchange

		/// <summary>
		/// Central dispatcher that runs the asynchronous operation identified by an AsyncOperation value. The
		/// args array order and types must match exactly what the corresponding begin or task
		/// method passes to BeginAsyncOperation or CreateEapTask; a mismatch fails with InvalidCastException at run time.
		/// </summary>
		private static Object RunAsyncOperation(Object instance, System.Enum method, Object[] args)
		{
			Ews ews = (Ews)instance;

			// The enum arrives boxed as System.Enum, so it is cast through Object to AsyncOperation.
			switch ((AsyncOperation)(Object)method)
			{
				case AsyncOperation.Connect:
					{
						// The protocol string at args[3] comes from NN or ConnectAsync, which map
						// SslMode.None to http and SslMode.Implicit to https.
						ews.ConnectOperation((String)args[0], (System.Int32)args[1], (SslMode)args[2], (String)args[3]);
						break;
					}

				case AsyncOperation.Disconnect:
					{
						ews.DisconnectOperation();
						break;
					}

				case AsyncOperation.LoginWithToken:
					{
						ews.LoginOperation((String)args[0]);
						break;
					}

				case AsyncOperation.Login:
					{
						// args[2] carries the HttpAuthenticationSchemes flags chosen in ZN or LoginAsync, not the public
						// EwsAuthentication value.
						ews.LoginOperation((String)args[0], (String)args[1], (HttpAuthenticationSchemes)args[2]);
						break;
					}

				case AsyncOperation.ItemExists:
					{
						return ews.ItemExistsOperation((EwsItemId)args[0]);
					}

				case AsyncOperation.GetItemInfo:
					{
						return ews.GetItemInfoOperation((EwsItemId)args[0]);
					}

				case AsyncOperation.GetItemInfoWithFields:
					{
						return ews.GetItemInfoOperation((EwsItemId)args[0], (EwsItemFields)args[1]);
					}

				case AsyncOperation.GetMessageInfo:
					{
						return ews.GetMessageInfoOperation((EwsItemId)args[0]);
					}

				case AsyncOperation.GetMessageInfoWithFields:
					{
						return ews.GetMessageInfoOperation((EwsItemId)args[0], (EwsItemFields)args[1]);
					}

				case AsyncOperation.GetUpdatedItems:
					{
						return ews.GetUpdatedItemsOperation((EwsFolderId)args[0], (EwsItemFields)args[1], (System.Int32)args[2], (String)args[3]);
					}

				case AsyncOperation.GetItemToFile:
					{
						ews.GetItemOperation((EwsItemId)args[0], (String)args[1], (EwsItemFormat)args[2]);
						break;
					}

				case AsyncOperation.GetItemToStream:
					{
						ews.GetItemOperation((EwsItemId)args[0], (System.IO.Stream)args[1], (EwsItemFormat)args[2]);
						break;
					}

				case AsyncOperation.GetMessageToFile:
					{
						ews.GetMessageOperation((EwsItemId)args[0], (String)args[1]);
						break;
					}

				case AsyncOperation.GetMessageToStream:
					{
						ews.GetMessageOperation((EwsItemId)args[0], (System.IO.Stream)args[1]);
						break;
					}

				case AsyncOperation.GetMailMessage:
					{
						return ews.GetMailMessageOperation((EwsItemId)args[0]);
					}

				case AsyncOperation.GetMimeMessage:
					{
						return ews.GetMimeMessageOperation((EwsItemId)args[0]);
					}

				case AsyncOperation.GetItemList:
					{
						return ews.GetItemListOperation((EwsFolderId)args[0], (EwsItemFields)args[1], (EwsPageView)args[2]);
					}

				case AsyncOperation.GetMessageList:
					{
						return ews.GetMessageListOperation((EwsFolderId)args[0], (EwsItemFields)args[1], (EwsPageView)args[2]);
					}

#if EWS_SEARCH_EXPRESSIONS
				case AsyncOperation.SearchItems:
					{
						return ews.SearchItemsOperation((EwsFolderId)args[0], (EwsItemFields)args[1], (EwsPageView)args[2], (EwsSearchParameter[])args[3]);
					}
#endif

#if EWS_SEARCH_EXPRESSIONS
				case AsyncOperation.Search:
					{
						return ews.SearchOperation((EwsFolderId)args[0], (EwsItemFields)args[1], (EwsPageView)args[2], (EwsSearchParameter[])args[3]);
					}
#endif

				case AsyncOperation.FolderExistsByName:
					{
						return ews.FolderExistsOperation((EwsFolderId)args[0], (String)args[1]);
					}

				case AsyncOperation.FolderExists:
					{
						return ews.FolderExistsOperation((EwsFolderId)args[0]);
					}

				case AsyncOperation.FindFolder:
					{
						return ews.FindFolderOperation((EwsFolderId)args[0], (EwsTraversalScope)args[1], (String)args[2]);
					}

				case AsyncOperation.GetFolderInfo:
					{
						return ews.GetFolderInfoOperation((EwsFolderId)args[0], (Rebex.Exchange.DefaultShapeNamesType)args[1]);
					}

				case AsyncOperation.GetUpdatedFolders:
					{
						return ews.GetUpdatedFoldersOperation((EwsFolderId)args[0], (String)args[1]);
					}

				case AsyncOperation.GetFolderList:
					{
						return ews.GetFolderListOperation((EwsFolderId)args[0], (EwsTraversalScope)args[1]);
					}

				case AsyncOperation.GetFolderId:
					{
						return ews.GetFolderIdOperation((EwsFolderId)args[0]);
					}

				case AsyncOperation.StoreItem:
					{
						return ews.StoreItemOperation((EwsFolderId)args[0], (EwsItemInfo)args[1]);
					}

				case AsyncOperation.StoreMailMessage:
					{
						return ews.StoreMessageOperation((EwsFolderId)args[0], (MailMessage)args[1]);
					}

				case AsyncOperation.StoreMimeMessage:
					{
						return ews.StoreMessageOperation((EwsFolderId)args[0], (MimeMessage)args[1]);
					}

				case AsyncOperation.ProvisionHeaders:
					{
						ews.ProvisionHeadersOperation((IEnumerable<String>)args[0]);
						break;
					}

				case AsyncOperation.SendMailMessage:
					{
						ews.SendMessageOperation((MailMessage)args[0], (EwsFolderId)args[1]);
						break;
					}

				case AsyncOperation.SendMimeMessage:
					{
						ews.SendMessageOperation((MimeMessage)args[0], (EwsFolderId)args[1]);
						break;
					}

				case AsyncOperation.SendNewMessage:
					{
						ews.SendMessageOperation((String)args[0], (String)args[1], (EwsMessageBody)args[2], (EwsFolderId)args[3]);
						break;
					}

				case AsyncOperation.SendNewMessageFrom:
					{
						ews.SendMessageOperation((String)args[0], (String)args[1], (String)args[2], (EwsMessageBody)args[3], (EwsFolderId)args[4]);
						break;
					}

				case AsyncOperation.SendItem:
					{
						ews.SendMessageOperation((EwsItemId)args[0], (EwsFolderId)args[1]);
						break;
					}

				case AsyncOperation.DeleteItem:
					{
						// The Core methods run here without their public argument checks and
						// version guards, so any async entry point that queues these kinds must
						// perform those checks before queuing.
						ews.RunOperation("DeleteItem", () => ews.DeleteItemCore((EwsItemId)args[0], (EwsDeleteMode)args[1]));
						break;
					}

				case AsyncOperation.CopyItem:
					{
						return ews.RunOperation("CopyItem", () => ews.CopyItemCore((EwsItemId)args[0], (EwsFolderId)args[1]));
					}

				case AsyncOperation.MoveItem:
					{
						return ews.RunOperation("MoveItem", () => ews.MoveItemCore((EwsItemId)args[0], (EwsFolderId)args[1]));
					}

				case AsyncOperation.ExportItem:
					{
						return ews.RunOperation("ExportItem", () => ews.ExportItemCore((EwsItemId)args[0]));
					}

				case AsyncOperation.ImportItem:
					{
						return ews.ImportItemCore((EwsFolderId)args[0], (Byte[])args[1]);
					}

				case AsyncOperation.CopyFolder:
					{
						return ews.RunOperation("CopyFolder", () => ews.CopyFolderCore((EwsFolderId)args[0], (EwsFolderId)args[1]));
					}

				case AsyncOperation.CreateFolder:
					{
						return ews.CreateFolderCore((EwsFolderId)args[0], (String)args[1]);
					}

				case AsyncOperation.DeleteFolder:
					{
						ews.DeleteFolderCore((EwsFolderId)args[0]);
						break;
					}

				case AsyncOperation.DeleteFolderContent:
					{
						ews.DeleteFolderContentCore((EwsFolderId)args[0], (EwsDeleteScope)args[1]);
						break;
					}

				case AsyncOperation.MoveFolder:
					{
						return ews.MoveFolderCore((EwsFolderId)args[0], (EwsFolderId)args[1]);
					}

				case AsyncOperation.AddAttachment:
					{
						return ews.AddAttachmentCore((EwsItemId)args[0], (String)args[1], (Byte[])args[2], (String)args[3]);
					}

				case AsyncOperation.AddMessageAttachment:
					{
						return ews.AddAttachmentCore((EwsItemId)args[0], (MimeMessage)args[1]);
					}

				case AsyncOperation.AddMimeAttachment:
					{
						return ews.AddMimeAttachmentCore((EwsItemId)args[0], (String)args[1], (Byte[])args[2]);
					}

				case AsyncOperation.GetAttachment:
					{
						return ews.GetAttachmentCore((EwsAttachmentId)args[0]);
					}

				case AsyncOperation.DeleteAttachment:
					{
						ews.DeleteAttachmentCore((EwsAttachmentId)args[0]);
						break;
					}

				case AsyncOperation.ResolveNames:
					{
						return ews.ResolveNamesCore((System.String)args[0]);
					}

				case AsyncOperation.RenameFolder:
					{
						return ews.RenameFolderCore((EwsFolderId)args[0], (String)args[1]);
					}

#if EWS_ITEM_METADATA
				case AsyncOperation.UpdateItem:
					{
						return ews.UpdateItemCore((EwsItemId)args[0], (EwsItemMetadata)args[1]);
					}
#endif

				// Reaching this means an AsyncOperation value was queued without a matching case; every new
				// async operation needs a case here.
				default:
					throw new InvalidOperationException("Invalid asynchronous method.");
			}

			// Cases that break instead of returning complete with null, which CreateEapTask then hands to its
			// Object-typed task.
			return null;
		}

	#region Async support - features

	/// <summary>
	/// Bridges the callback-based async machinery to a Task. The method lock token is taken before
	/// the operation starts and released in the callback, before the result is read, so a failing
	/// result still frees the method.
	/// </summary>
	private static Task<TResult> CreateEapTask<TResult, TIntermediate>(Ews session, AsyncOperation method, ResultProjection<TResult, TIntermediate> converter, Object state, params Object[] args)
	{
#if EWS_READABLE_IMPL
	    var taskCompletionSource = new TaskCompletionSource<TResult>(state);
	    var lockToken = KG(session, method);

	    AsyncCallback callback = null;
	    // The callback refers to itself so that it can be handed back to FN when completion has to
	    // be re-raised elsewhere.
	    callback = delegate(IAsyncResult asyncResult)
	    {
	        EwsAsyncResult ar = (EwsAsyncResult)asyncResult;

	        // While ar.InvokeRequired is set, completion is forwarded through FN and this pass
	        // returns early without logging or unlocking. The later pass, made once invoke is no
	        // longer required, does that work, so it happens only once.
	        if (ar.InvokeRequired)
	        {
	            session.FN(
	                method, asyncResult.AsyncState, callback, ar);

	            return;
	        }

	        LogMethodCompletion(session, method, ar.AsyncState);

	        // Unlocking before the result is read means a faulted operation still releases the
	        // method lock; exceptions are surfaced only through the task.
	        UnlockMethod(session, method, ar, lockToken);

	        try
	        {
	            // With a converter, the raw result is cast to TIntermediate and mapped to TResult,
	            // receiving the task's state. Without one, the raw result must already be a
	            // TResult, or the InvalidCastException faults the task.
	            if (converter != null)
	            {
	                // LG rethrows the operation's failure here, which the catch turns into a
	                // faulted task rather than an exception on the callback thread.
	                TIntermediate intermediate = (TIntermediate)LG(ar);

	                taskCompletionSource.SetResult(converter(taskCompletionSource.Task.AsyncState, intermediate));
                }
	            else
	            {
	                TResult result = (TResult)LG(ar);

	                taskCompletionSource.SetResult(result);
                }
            }
	        catch (Exception exception)
	        {
	            taskCompletionSource.SetException(exception);
            }
        };

	    // true marks this call as task-based for BeginAsyncOperation, unlike the IAsyncResult entry points that
	    // pass false.
	    bool taskBased = true;
        BeginAsyncOperation(taskBased, session, method, callback, state, args);

	    return taskCompletionSource.Task;
#else
	    // The readable completion path above (EwsAsyncResult, FN, LogMethodCompletion, UnlockMethod) exists nowhere;
	    // the completion closure EapTask (Ews.OperationClosures.cs) ends the operation through EndAsyncOperation and completes the task.
	    var taskCompletionSource = new TaskCompletionSource<TResult>(state);
	    var completion = new EapTask<TResult, TIntermediate> { Completion = taskCompletionSource, Owner = session, Operation = method, Projection = converter };
	    BeginAsyncOperation(true, session, method, completion.OnCompleted, state, args);
	    return taskCompletionSource.Task;
#endif
    }

    /// <summary>
    /// Convenience overload for operations whose raw result already has the task's result type.
    /// </summary>
    private static Task<TResult> CreateEapTask<TResult>(Ews session, AsyncOperation method, Object state, params Object[] args)
	{
	    return CreateEapTask<TResult, TResult>(session, method, null, state, args);
    }

#endregion

#region Same as Exchange

		internal IAsyncResult NN(String serverName, AsyncCallback callback, Object state)
		{
			return NN(serverName, 0, SslMode.Implicit, callback, state);
		}

	    public Task ConnectAsync(
	        String serverName,
	        Object state = null)
        {
	        return ConnectAsync(
		        serverName, 0, SslMode.Implicit, state);
        }

        internal IAsyncResult NN(String serverName, SslMode mode, AsyncCallback callback, Object state)
		{
			return NN(serverName, 0, mode, callback, state);
		}

	    public Task ConnectAsync(
	        String serverName,
	        SslMode mode,
	        Object state = null)
        {
	        return ConnectAsync(
		        serverName, 0, mode, state);
        }

        /// <summary>
        /// Port 0 is passed through unchanged by the shorter overloads, so it reaches the connect
        /// routine as is.
        /// </summary>
        internal IAsyncResult NN(String serverName, Int32 serverPort, SslMode mode, AsyncCallback callback, Object state)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName");

			if (serverName == String.Empty)
				throw new ArgumentException("Server name cannot be empty.", "serverName");

			String protocol;
			// Only plain HTTP and implicit TLS map to a URL scheme; explicit TLS is rejected
			// because it has no scheme here.
			switch (mode)
			{
				case (SslMode.None):
					protocol = "http";
					break;
				case (SslMode.Implicit):
					protocol = "https";
					break;

				case (SslMode.Explicit):
					throw ArgumentExceptionHelper.CreateOutOfRange("mode", mode, "Explicit TLS/SSL not supported, use implicit TLS/SSL instead.");

				default:
					throw new InvalidOperationException("Unsupported protocol.");
			}

			return  BeginAsyncOperation(false, this, AsyncOperation.Connect, callback, state, serverName, serverPort, mode, protocol); // returns: IAsyncResult
		}

	    /// <summary>
	    /// Duplicates the validation and scheme mapping of the IAsyncResult NN overload above, so
	    /// both must be changed together.
	    /// </summary>
	    public Task ConnectAsync(
	        String serverName,
	        Int32 serverPort,
	        SslMode mode,
	        Object state = null)
	    {
	        if (serverName == null)
	            throw new ArgumentNullException("serverName");

	        if (serverName == String.Empty)
	            throw new ArgumentException("Server name cannot be empty.", "serverName");

	        String protocol;
	        switch (mode)
	        {
	            case (SslMode.None):
	                protocol = "http";
	                break;
	            case (SslMode.Implicit):
	                protocol = "https";
	                break;

	            case (SslMode.Explicit):
	                throw ArgumentExceptionHelper.CreateOutOfRange("mode", mode, "Explicit TLS/SSL not supported, use implicit TLS/SSL instead.");

	            default:
	                throw new InvalidOperationException("Unsupported protocol.");
	        }

	        return CreateEapTask<Object>(this, AsyncOperation.Connect, state, serverName, serverPort, mode, protocol);
	    }

	    internal void EN(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "Connect", AsyncOperation.Connect);
		}

		internal IAsyncResult SN(AsyncCallback callback, Object state)
		{
			return BeginAsyncOperation(false, this, AsyncOperation.Disconnect, callback, state); // returns: IAsyncResult
		}

	    public Task DisconnectAsync(
	        Object state = null)
        {
	        return CreateEapTask<Object>(this, AsyncOperation.Disconnect, state);
        }

        internal void VN(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "Disconnect", AsyncOperation.Disconnect);
		}

		internal IAsyncResult ZN(EwsAuthentication method, AsyncCallback callback, Object state)
		{
			return ZN(null, null, method, callback, state);
		}

	    public Task LoginAsync(
	        EwsAuthentication method,
	        Object state = null)
        {
	        return LoginAsync(
		        null, null, method, state);
        }

        internal IAsyncResult ZN(String userName, String password, AsyncCallback callback, Object state)
		{
			return ZN(userName, password, EwsAuthentication.Auto, callback, state);
		}

	    public Task LoginAsync(
	        String userName,
	        String password,
	        Object state = null)
        {
	        return LoginAsync(
		        userName, password, EwsAuthentication.Auto, state);
        }

        /// <summary>
        /// Validates credentials and maps the authentication choice before queuing the login; this
        /// mirrors the task-based LoginAsync overload, so a rule changed in one must be changed in
        /// the other. All argument errors are thrown synchronously, before any asynchronous work
        /// starts.
        /// </summary>
        internal IAsyncResult ZN(String userName, String password, EwsAuthentication method, AsyncCallback callback, Object state)
		{
			// User name and password that are null, empty or only whitespace both normalize to
			// null. For example "  " becomes null, so a whitespace password with a real user name
			// fails the check below.
			userName = ((userName == null || userName.Trim().Length <= 0) ? null : userName);
			password = ((password == null || password.Trim().Length <= 0) ? null : password);

			// Credentials must be given as a pair: both null means single sign-on, and exactly one
			// null is rejected.
			if (userName == null)
			{
				if (password != null)
					throw new ArgumentException("Password specified, but user name missing.", "userName");
			}
			else
			{
				if (password == null)
					throw new ArgumentException("User name specified, but password missing.", "password");
			}

			HttpAuthenticationSchemes authentication;
			switch (method)
			{
				// Auto starts from the combined flag set HttpAuthenticationSchemes.All and, when no user name is given,
				// clears HttpAuthenticationSchemes.Negotiate from it.
				case (EwsAuthentication.Auto):
					authentication = HttpAuthenticationSchemes.All;
					if (userName == null)
						authentication &= ~HttpAuthenticationSchemes.Negotiate; // anonymous is not allowed
					break;

				// Basic has no single sign-on form, so it requires explicit credentials.
				case (EwsAuthentication.Basic):
					if (userName == null)
						throw new ArgumentException("'Basic' authentication requires user name and password.", "method");

					// This cast relies on the EwsAuthentication values matching the HttpAuthenticationSchemes flag
					// values for the same methods.
					authentication = (HttpAuthenticationSchemes)method;
					break;

				case (EwsAuthentication.Ntlm):
				case (EwsAuthentication.Kerberos):
				case (EwsAuthentication.Negotiate):
					authentication = (HttpAuthenticationSchemes)method;
					break;

				default:
					throw ArgumentExceptionHelper.CreateOutOfRange("method", method, "Unsupported authentication method.");
			}

			// Without a user name only single sign-on remains, which the message says is
			// unavailable when PlatformHelper.IsNonWindows holds.
			if (PlatformHelper.IsNonWindows && userName == null)
				throw new EwsException("Single sign-on authentication is not supported on non-Windows systems.", EwsExceptionStatus.OperationFailure);

			CheckConnected();

			// Passing false to BeginAsyncOperation selects the IAsyncResult pattern; the task-based variant passes
			// true via CreateEapTask.
			return BeginAsyncOperation(false, this, AsyncOperation.Login, callback, state, userName, password, authentication); // returns: IAsyncResult
		}

	    public Task LoginAsync(
	        String userName,
	        String password,
	        EwsAuthentication method,
	        Object state = null)
	    {
	        // Same normalization and pairing rules as the IAsyncResult overload above; keep the
	        // two in step.
	        userName = ((userName == null || userName.Trim().Length <= 0) ? null : userName);
	        password = ((password == null || password.Trim().Length <= 0) ? null : password);

	        if (userName == null)
	        {
	            if (password != null)
	                throw new ArgumentException("Password specified, but user name missing.", "userName");
	        }
	        else
	        {
	            if (password == null)
	                throw new ArgumentException("User name specified, but password missing.", "password");
	        }

	        HttpAuthenticationSchemes authentication;
	        switch (method)
	        {
	            case (EwsAuthentication.Auto):
	                authentication = HttpAuthenticationSchemes.All;
	                if (userName == null)
	                    authentication &= ~HttpAuthenticationSchemes.Negotiate; // anonymous is not allowed
	                break;

	            case (EwsAuthentication.Basic):
	                if (userName == null)
	                    throw new ArgumentException("'Basic' authentication requires user name and password.", "method");

	                authentication = (HttpAuthenticationSchemes)method;
	                break;

	            case (EwsAuthentication.Ntlm):
	            case (EwsAuthentication.Kerberos):
	            case (EwsAuthentication.Negotiate):
	                authentication = (HttpAuthenticationSchemes)method;
	                break;

	            default:
	                throw ArgumentExceptionHelper.CreateOutOfRange("method", method, "Unsupported authentication method.");
	        }

	        if (PlatformHelper.IsNonWindows && userName == null)
	            throw new EwsException("Single sign-on authentication is not supported on non-Windows systems.", EwsExceptionStatus.OperationFailure);

	        CheckConnected();

	        // The login yields no value, so the task is typed Object and completes with whatever
	        // the dispatcher returns for AsyncOperation.A, which is null.
	        return CreateEapTask<Object>(this, AsyncOperation.Login, state, userName, password, authentication);
	    }

	    internal void HN(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "Login", AsyncOperation.Login);
		}

		#endregion

		/// <summary>
		/// The item-existence check validates the ID and calls CheckAuthenticated before queuing, so these failures
		/// are thrown synchronously rather than through the result.
		/// </summary>
		internal IAsyncResult PN(EwsItemId itemId, AsyncCallback callback, Object state)
		{
			if (itemId == null)
				throw new ArgumentNullException("itemId", "ID cannot be null.");

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, AsyncOperation.ItemExists, callback, state, itemId); // returns: IAsyncResult
		}

	    public Task<Boolean> ItemExistsAsync(
	        EwsItemId itemId,
	        Object state = null)
	    {
	        if (itemId == null)
	            throw new ArgumentNullException("itemId", "ID cannot be null.");

	        CheckAuthenticated();

	        // The raw result of the AsyncOperation.T case, the value from ItemExistsOperation, is cast straight to Boolean in
	        // CreateEapTask.
	        return CreateEapTask<Boolean>(this, AsyncOperation.ItemExists, state, itemId);
	    }

#endregion

		#endregion
	}
}
