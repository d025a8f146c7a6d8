using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Rebex.Exchange;
using Rebex.Mime;
using Mail = Rebex.Mail;

namespace Rebex.Net
{
	// The readable async layer of this piece (AssertOpenAndNotBusy, BeginProcessCommand, ProcessInvokeNonBlockingAsync,
	// EndOperation, Action.*) is pointed at the session core of Rebex.Net.Ews.cs (CheckAuthenticated, BeginAsyncOperation, CreateEapTask, EndAsyncOperation, AsyncOperation).
	public partial class Ews
	{
		#region ProcessCommand

		/// <summary>
		/// Finds a folder with the given name in the specified parent folder.
		/// </summary>
		/// <param name="parentId">The identifier of the folder that should contain the target folder.</param>
		/// <param name="name">Given name of the folder</param>
		internal IAsyncResult BeginFindFolder(EwsFolderId parentId, string name, AsyncCallback callback, object state)
		{
			if (parentId == null) throw new ArgumentNullException("parentId");
			// An empty name is rejected just like null, because a find by an empty name is never
			// sent.
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("Folder name cannot be null or empty.", "name");
			// Argument checks come first, so bad arguments are reported even when the session is
			// closed or busy.
			this.CheckAuthenticated();

			// The search is always shallow, so only direct children of parentId are matched
			// against name.
			return BeginAsyncOperation(false, this, AsyncOperation.FindFolder, callback, state,
				new object[] { parentId, EwsTraversalScope.Shallow, name });
		}

		/// <summary>
		/// Finds a folder with the given name in the specified parent folder.
		/// </summary>
		/// <param name="parentId">The identifier of the folder that should contain the target folder.</param>
		/// <param name="name">Given name of the folder</param>
		/// <returns>
		/// The find-folder result.
		/// </returns>
		public System.Threading.Tasks.Task<EwsFolderInfo> FindFolderAsync (EwsFolderId parentId, string name, object state = null)
		{
			if (parentId == null) throw new ArgumentNullException("parentId");
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("Folder name cannot be null or empty.", "name");
			this.CheckAuthenticated();

			// Scope is fixed to Shallow here too, so the Task and Begin variants search the same
			// way.
			return CreateEapTask<EwsFolderInfo>(this, AsyncOperation.FindFolder, state,
				new object[] { parentId, EwsTraversalScope.Shallow, name });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginFindFolder"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginFindFolder"/>.</exception>
		internal EwsFolderInfo EndFindFolder(IAsyncResult asyncResult)
		{
			// The result is cast from object. It is valid only when asyncResult came from BeginFindFolder,
			// and EndOperation checks the action before the cast happens.
			return (EwsFolderInfo)EndAsyncOperation(asyncResult, this, "FindFolder", new Enum[] { AsyncOperation.FindFolder });
		}

		/// <summary>
		/// Returns information about a folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder to get information about.</param>
		internal IAsyncResult BeginGetFolderInfo(EwsFolderId folderId, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// AllProperties is fixed here, so every folder info obtained through this path is
			// fully populated.
			return BeginAsyncOperation(false, this, AsyncOperation.GetFolderInfo, callback, state,
				new object[] { folderId, DefaultShapeNamesType.AllProperties });
		}

		/// <summary>
		/// Returns a <see cref="EwsFolderInfo"/> containing information about a folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder to get information about.</param>
		/// <returns> The returned folder-info contains all available properties.</returns>
		public System.Threading.Tasks.Task<EwsFolderInfo> GetFolderInfoAsync(EwsFolderId folderId, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// Same fixed AllProperties shape as the Begin variant.
			return CreateEapTask<EwsFolderInfo>(this, AsyncOperation.GetFolderInfo, state,
				new object[] { folderId, DefaultShapeNamesType.AllProperties });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginGetFolderInfo"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginGetFolderInfo"/>.</exception>
		internal EwsFolderInfo EndGetFolderInfo(IAsyncResult asyncResult)
		{
			return (EwsFolderInfo)EndAsyncOperation(asyncResult, this, "GetFolderInfo", new Enum[] { AsyncOperation.GetFolderInfo });
		}

		/// <summary>
		/// Returns folders that have been created, modified, or deleted since the given checkpoint.
		/// </summary>
		/// <param name="folderId">The identifier of the parent folder whose child folders are to be examined in sync.</param>
		/// <param name="checkpoint">The checkpoint to query changes from.</param>
		internal IAsyncResult BeginGetUpdatedFolders(EwsFolderId folderId, string checkpoint, AsyncCallback callback, object state)
		{
			// The checkpoint is not validated and is passed on as given, including null or empty.
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			return BeginAsyncOperation(false, this, AsyncOperation.GetUpdatedFolders, callback, state, 
				new object[] { folderId, checkpoint });
		}

		/// <summary>
		/// Returns folders that have been created, modified, or deleted since the given checkpoint.
		/// </summary>
		/// <param name="folderId">The identifier of the parent folder whose child folders are to be examined in sync.</param>
		/// <param name="checkpoint">The checkpoint to query changes from.</param>
		/// <returns>
		/// The updated-folders result.
		/// </returns>
		public System.Threading.Tasks.Task<EwsUpdatedFoldersInfo> GetUpdatedFoldersAsync(EwsFolderId folderId, string checkpoint, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// The checkpoint is forwarded unchecked, the same as in the Begin variant.
			return CreateEapTask<EwsUpdatedFoldersInfo>(this, AsyncOperation.GetUpdatedFolders, state, 
				new object[] { folderId, checkpoint });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginGetUpdatedFolders"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginGetUpdatedFolders"/>.</exception>
		internal EwsUpdatedFoldersInfo EndGetUpdatedFolders(IAsyncResult asyncResult)
		{
			return (EwsUpdatedFoldersInfo)EndAsyncOperation(asyncResult, this, "GetUpdatedFolders", new Enum[] { AsyncOperation.GetUpdatedFolders });
		}

		/// <summary>
		/// Returns information about all folders on the root level using shallow traversing mode.
		/// </summary>
		internal IAsyncResult BeginGetFolderList(AsyncCallback callback, object state)
		{
			// Defaults to the root folder. Validation happens in the overload that takes an
			// explicit scope.
			return BeginGetFolderList(EwsFolderId.Root, callback, state);
		}

		/// <summary>
		/// Returns information about all folders on the root level using shallow traversing mode.
		/// </summary>
		/// <returns>
		/// A collection of folder objects.
		/// </returns>
		public System.Threading.Tasks.Task<IList<EwsFolderInfo>> GetFolderListAsync(object state = null)
		{
			return GetFolderListAsync(EwsFolderId.Root, state);
		}

		/// <summary>
		/// Returns information about all folders with the traversing mode shallow.
		/// </summary>
		/// <param name="folderId">The identifier of the folder that contains the list of folders.</param>
		internal IAsyncResult BeginGetFolderList(EwsFolderId folderId, AsyncCallback callback, object state)
		{
			// Defaults to Shallow scope. Only the innermost overload checks its arguments.
			return BeginGetFolderList(folderId, EwsTraversalScope.Shallow, callback, state);
		}

		/// <summary>
		/// Returns information about all folders with the traversing mode shallow.
		/// </summary>
		/// <param name="folderId">The identifier of the folder that contains the list of folders.</param>
		/// <returns>
		/// A collection of folder objects.
		/// </returns>
		public System.Threading.Tasks.Task<IList<EwsFolderInfo>> GetFolderListAsync(EwsFolderId folderId, object state = null)
		{
			return GetFolderListAsync(folderId, EwsTraversalScope.Shallow, state);
		}

		/// <summary>
		/// Returns information about all folders in the folder hierarchy with a specified traversal depth.
		/// </summary>
		/// <param name="folderId">The identifier of the folder that contains the list of folders.</param>
		/// <param name="traversingMode">The traversal scope.</param>
		internal IAsyncResult BeginGetFolderList(EwsFolderId folderId, EwsTraversalScope traversingMode, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// traversingMode is not range-checked. Any EwsTraversalScope value is passed through.
			return BeginAsyncOperation(false, this, AsyncOperation.GetFolderList, callback, state,
				new object[] { folderId, traversingMode });
		}
		/// <summary>
		/// Returns information about all folders in the folder hierarchy with a specified traversal depth.
		/// </summary>
		/// <param name="folderId">The identifier of the folder that contains the list of folders.</param>
		/// <param name="traversingMode">The traversal scope.</param>
		/// <returns>
		/// A collection of folder objects.
		/// </returns>
		public System.Threading.Tasks.Task<IList<EwsFolderInfo>> GetFolderListAsync(EwsFolderId folderId, EwsTraversalScope traversingMode, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			return CreateEapTask<IList<EwsFolderInfo>>(this, AsyncOperation.GetFolderList, state,
				new object[] { folderId, traversingMode });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginGetFolderList"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginGetFolderList"/>.</exception>
		internal IList<EwsFolderInfo> EndGetFolderList(IAsyncResult asyncResult)
		{
			return (IList<EwsFolderInfo>)EndAsyncOperation(asyncResult, this, "GetFolderList", new Enum[] { AsyncOperation.GetFolderList });
		}

		/// <summary>
		/// Returns an identifier for a well-known folder.
		/// </summary>
		/// <param name="folder">Well-known folder whose ID should be returned.</param>
		internal IAsyncResult BeginGetFolderId(EwsSpecialFolder folder, AsyncCallback callback, object state)
		{
			// The special folder is wrapped in an EwsFolderId, so this call goes through the null
			// and state checks of the identifier overload.
			return BeginGetFolderId(new EwsFolderId(folder), callback, state);
		}

		/// <summary>
		/// Returns an identifier for a well-known folder.
		/// </summary>
		/// <param name="folder">Well-known folder whose ID should be returned.</param>
		/// <returns>
		///  The folder's <see cref="EwsFolderId"/> object.
		/// </returns>
		public System.Threading.Tasks.Task<EwsFolderId> GetFolderIdAsync(EwsSpecialFolder folder, object state = null)
		{
			// Delegates to the identifier overload, which performs the argument and state checks.
			return GetFolderIdAsync(new EwsFolderId(folder), state);
		}

		/// <summary>
		/// Returns an identifier for a folder.
		/// </summary>
		/// <param name="folderId">Folder ID whose ID should be returned.</param>
		internal IAsyncResult BeginGetFolderId(EwsFolderId folderId, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// The command resolves the given identifier, for example a well-known folder, to the
			// identifier returned by the server.
			return BeginAsyncOperation(false, this, AsyncOperation.GetFolderId, callback, state,
				new object[] { folderId });
		}

		/// <summary>
		/// Returns an identifier for a folder.
		/// </summary>
		/// <param name="folderId">Folder ID whose ID should be returned.</param>
		/// <returns>
		/// The folder's <see cref="EwsFolderId"/> object .
		/// </returns>
		public System.Threading.Tasks.Task<EwsFolderId> GetFolderIdAsync(EwsFolderId folderId, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			return CreateEapTask<EwsFolderId>(this, AsyncOperation.GetFolderId, state,
				new object[] { folderId });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginGetFolderId"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginGetFolderId"/>.</exception>
		internal EwsFolderId EndGetFolderId(IAsyncResult asyncResult)
		{
			return (EwsFolderId)EndAsyncOperation(asyncResult, this, "GetFolderId", new Enum[] { AsyncOperation.GetFolderId });
		}

		/// <summary>
		/// Uploads <see cref="EwsItemInfo">EwsItemInfo</see> item to the server into specified folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder that will contain the item.</param>
		/// <param name="info">The item that will be stored on the server.</param>
		internal IAsyncResult BeginStoreItem(EwsFolderId folderId, EwsItemInfo info, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			if (info == null) throw new ArgumentNullException("info");
			this.CheckAuthenticated();

			return BeginAsyncOperation(false, this, AsyncOperation.StoreItem, callback, state,
				new object[] { folderId, info });
		}

		/// <summary>
		/// Uploads item to the server.
		/// </summary>
		/// <param name="folderId">The identifier of the folder that will contain the item.</param>
		/// <param name="item">The item that will be stored on the server.</param>
		/// <returns>
		/// The identifier of the created item.
		/// </returns>
		public System.Threading.Tasks.Task<EwsItemId> StoreItemAsync (EwsFolderId folderId, EwsItemInfo item, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			// The check is on item, but the exception names "info".
			if (item == null) throw new ArgumentNullException("info");
			this.CheckAuthenticated();

			// The Task completes with the identifier the server assigns to the new item.
			return CreateEapTask<EwsItemId>(this, AsyncOperation.StoreItem, state,
				new object[] { folderId, item });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginStoreItem"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginStoreItem"/>.</exception>
		internal EwsItemId EndStoreItem(IAsyncResult asyncResult)
		{
			return (EwsItemId)EndAsyncOperation(asyncResult, this, "StoreItem", new Enum[] { AsyncOperation.StoreItem });
		}

		/// <summary>
		/// Stores the given message directly to the specified folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		/// <param name="message">The message to store.</param>
		internal IAsyncResult BeginStoreMessage(EwsFolderId folderId, Mail.MailMessage message, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			if (message == null) throw new ArgumentNullException("message");
			this.CheckAuthenticated();

			// MailMessage and MimeMessage go to different actions, so each message type keeps its
			// own processing path.
			return BeginAsyncOperation(false, this, AsyncOperation.StoreMailMessage, callback, state,
				new object[] { folderId, message });
		}

		/// <summary>
		/// Uploads <see cref="Mail.MailMessage"/> message to specified folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		/// <param name="message">The message to store.</param>
		/// <returns>The identifier of the stored message.</returns>
		public System.Threading.Tasks.Task<EwsItemId> StoreMessageAsync(EwsFolderId folderId, Mail.MailMessage message, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			if (message == null) throw new ArgumentNullException("message");
			this.CheckAuthenticated();

			return CreateEapTask<EwsItemId>(this, AsyncOperation.StoreMailMessage, state,
				new object[] { folderId, message });
		}

		/// <summary>
		/// Stores the given message directly to the specified folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		/// <param name="message">The message to store.</param>
		internal IAsyncResult BeginStoreMessage(EwsFolderId folderId, MimeMessage message, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			if (message == null) throw new ArgumentNullException("message");
			this.CheckAuthenticated();

			// This is the MIME counterpart, dispatched as StoreMimeMessage.
			return BeginAsyncOperation(false, this, AsyncOperation.StoreMimeMessage, callback, state,
				new object[] { folderId, message });
		}

		/// <summary>
		/// Uploads <see cref="MimeMessage"/> message to specified folder.
		/// </summary>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		/// <param name="message">The message to store.</param>
		/// <returns>The identifier of the stored message.</returns>
		public System.Threading.Tasks.Task<EwsItemId> StoreMessageAsync(EwsFolderId folderId, MimeMessage message, object state = null)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			if (message == null) throw new ArgumentNullException("message");
			this.CheckAuthenticated();

			return CreateEapTask<EwsItemId>(this, AsyncOperation.StoreMimeMessage, state,
				new object[] { folderId, message });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to one of the <c>BeginStoreMessage</c> overloads.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by one of the <c>BeginStoreMessage</c> overloads.</exception>
		internal EwsItemId EndStoreMessage(IAsyncResult asyncResult)
		{
			// Both store actions are accepted, because the MailMessage and MimeMessage overloads
			// of BeginStoreMessage share this End method.
			return (EwsItemId)EndAsyncOperation(asyncResult, this, "StoreMessage", new Enum[] { AsyncOperation.StoreMailMessage, AsyncOperation.StoreMimeMessage });
		}

		/// <summary>
		/// Begins an asynchronous operation that provisions given X-Headers on mailbox.
		/// </summary>
		/// <param name="headers">
		/// Array of X-Headers to be provisioned for the mailbox.
		/// </param>
		/// <remarks>
		/// For more info about X-Header provisioning for webmail mailboxes see
		/// <see href="https://support.microsoft.com/en-in/help/2864769/exchange-online-x-headers-preview-available">https://support.microsoft.com/en-in/help/2864769/exchange-online-x-headers-preview-available</see>.
		/// </remarks>
		/// <exception cref="EwsException">Request failed with an EWS server error that has a specific code and status.</exception>
		internal IAsyncResult BeginProvisionHeaders(string[] headers, AsyncCallback callback, object state)
		{
			if (headers == null) throw new ArgumentNullException("headers");
			// Every header name is checked before anything is queued, so one bad entry rejects the
			// whole array and no header is provisioned. An empty array passes this loop and is
			// still queued.
			foreach (var header in headers)
			{
				if (string.IsNullOrEmpty(header)) throw new ArgumentException(
					"One of the X-Headers has null or empty name.", "headers");
				// The prefix test ignores case, so "x-foo" is accepted as well as "X-Foo". The
				// name must be longer than nothing but may be just "X-".
				if (!header.StartsWith("X-", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException(
					"One of the X-Headers has invalid name, it does not starts with 'X-' string.", "headers");
			}

			// Unlike the other Begin methods here, this one queues the command without a prior
			// open-and-not-busy check.
			return BeginAsyncOperation(false, this, AsyncOperation.ProvisionHeaders, callback, state, new object[] { headers });
		}

		/// <summary>
		/// Provisions given X-Headers on mailbox.
		/// </summary>
		/// <param name="headers">
		/// Array of X-Headers to be provisioned for the mailbox.
		/// </param>
		/// <remarks>
		/// For more info about X-Header provisioning for webmail mailboxes see
		/// <see href="https://support.microsoft.com/en-in/help/2864769/exchange-online-x-headers-preview-available">https://support.microsoft.com/en-in/help/2864769/exchange-online-x-headers-preview-available</see>.
		/// </remarks>
		/// <exception cref="EwsException">Request failed with an EWS server error that has a specific code and status.</exception>
		/// <returns>A <c>Task</c> object representing an asynchronous operation.</returns>
		public System.Threading.Tasks.Task ProvisionHeadersAsync(string[] headers, object state = null)
		{
			if (headers == null) throw new ArgumentNullException("headers");
			// Same validation as BeginProvisionHeaders: all names are checked up front, so a
			// failure throws synchronously and no Task is created.
			foreach (var header in headers)
			{
				if (string.IsNullOrEmpty(header)) throw new ArgumentException("One of the X-Headers has null or empty name.", "headers");
				if (!header.StartsWith("X-", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("One of the X-Headers has invalid name, it does not starts with 'X-' string.", "headers");
			}

			// The result type is object because provisioning yields no value. The Task only
			// signals completion or failure.
			return CreateEapTask<object>(this, AsyncOperation.ProvisionHeaders, state, new object[] { headers });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to
		/// <see cref="BeginProvisionHeaders"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginProvisionHeaders"/>.</exception>
		internal void EndProvisionHeaders(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "ProvisionHeaders", new Enum[] { AsyncOperation.ProvisionHeaders });
		}

		/// <summary>
		/// Sends specified Mail.MailMessage message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="message"> Message to send.</param>
		internal IAsyncResult BeginSendMessage(Mail.MailMessage message, AsyncCallback callback, object state)
		{
			// Defaults the saved copy to SentItems. The checks live in the overload that takes a
			// folder.
			return BeginSendMessage(message, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends specified Mail.MailMessage message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="message"> Message to send.</param>
		/// <returns>A <c>Task</c> object representing an asynchronous operation.</returns>
		public System.Threading.Tasks.Task SendMessageAsync(Mail.MailMessage message, object state = null)
		{
			return SendMessageAsync(message, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends specified Mail.MailMessage directly.
		/// </summary>
		/// <param name="message">Message to send.</param>
		/// <param name="saveFolderId">Destination folder.</param>
		internal IAsyncResult BeginSendMessage(Mail.MailMessage message, EwsFolderId saveFolderId, AsyncCallback callback, object state)
		{
			// Only the message is validated. saveFolderId may be null and is forwarded as given.
			if (message == null) throw new ArgumentNullException("message", "Message to send cannot be null.");
			this.CheckAuthenticated();

			// Dispatched as SendMailMessage, which keeps it separate from the MIME path.
			return BeginAsyncOperation(false, this, AsyncOperation.SendMailMessage, callback, state,
				new object[] { message, saveFolderId });
		}

		/// <summary>
		/// Sends specified Mail.MailMessage directly, saving a copy to the specified folder.
		/// </summary>
		/// <param name="message"> Message to send.</param>
		/// <param name="saveFolderId">Destination folder.</param>
		/// <returns>A <c>Task</c> object representing an asynchronous operation.</returns>
		public System.Threading.Tasks.Task SendMessageAsync(Mail.MailMessage message, EwsFolderId saveFolderId, object state = null)
		{
			if (message == null) throw new ArgumentNullException("message", "Message to send cannot be null.");
			this.CheckAuthenticated();

			return CreateEapTask<object>(this, AsyncOperation.SendMailMessage, state,
				new object[] { message, saveFolderId });
		}

		/// <summary>
		/// Sends specified MimeMessage message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="message">Message to send.</param>
		internal IAsyncResult BeginSendMessage(MimeMessage message, AsyncCallback callback, object state)
		{
			return BeginSendMessage(message, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends specified MimeMessage message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="message">Message to send.</param>
		/// <returns>A <c>Task</c> object representing an asynchronous operation.</returns>
		public System.Threading.Tasks.Task SendMessageAsync(MimeMessage message, object state = null)
		{
			return SendMessageAsync(message, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends specified MimeMessage message directly.
		/// </summary>
		/// <param name="message">Message to send.</param>
		/// <param name="saveFolderId">Destination folder.</param>
		internal IAsyncResult BeginSendMessage(MimeMessage message, EwsFolderId saveFolderId, AsyncCallback callback, object state)
		{
			if (message == null) throw new ArgumentNullException("message", "Message to send cannot be null.");
			this.CheckAuthenticated();

			// Dispatched as SendMimeMessage, the MIME counterpart of SendMailMessage.
			return BeginAsyncOperation(false, this, AsyncOperation.SendMimeMessage, callback, state,
				new object[] { message, saveFolderId });
		}

		/// <summary>
		/// Sends specified MimeMessage directly, saving a copy to the specified folder.
		/// </summary>
		/// <param name="message">Message to send.</param>
		/// <param name="saveFolderId">Destination folder.</param>
		public System.Threading.Tasks.Task SendMessageAsync(MimeMessage message, EwsFolderId saveFolderId, object state = null)
		{
			if (message == null) throw new ArgumentNullException("message", "Message to send cannot be null.");
			this.CheckAuthenticated();

			return CreateEapTask<object>(this, AsyncOperation.SendMimeMessage, state,
				new object[] { message, saveFolderId });
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="to">The recipient(s).</param>
		/// <param name="subject">The subject of the message.</param>
		/// <param name="body">The body of the message.</param>
		internal IAsyncResult BeginSendMessage(string to, string subject, string body, AsyncCallback callback, object state)
		{
			return this.BeginSendMessage(to, subject, body, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="to">The recipient(s).</param>
		/// <param name="subject">The subject of the message.</param>
		/// <param name="body">The body of the message.</param>
		public System.Threading.Tasks.Task SendMessageAsync(string to, string subject, string body, object state = null)
		{
			return SendMessageAsync(to, subject, body, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="to">The recipient(s).</param>
		/// <param name="subject">The subject of the message.</param>
		/// <param name="body">The body of the message.</param>
		internal IAsyncResult BeginSendMessage(string to, string subject, EwsMessageBody body, AsyncCallback callback, object state)
		{
			return this.BeginSendMessage(to, subject, body, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="to">The recipient(s).</param>
		/// <param name="subject">The subject of the message.</param>
		/// <param name="body">The body of the message.</param>
		public System.Threading.Tasks.Task SendMessageAsync(string to, string subject, EwsMessageBody body, object state = null)
		{
			return SendMessageAsync(to, subject, body, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the specified folder.
		/// </summary>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		internal IAsyncResult BeginSendMessage(string to, string subject, string body, EwsFolderId folderId,
			AsyncCallback callback, object state)
		{
			// A string body is always wrapped as plain text. To send another format, callers must
			// use the EwsMessageBody overload.
			return BeginSendMessage(to, subject, new EwsMessageBody(body, EwsBodyFormat.Text), folderId,
				callback, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the specified folder.
		/// </summary>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		public System.Threading.Tasks.Task SendMessageAsync(string to, string subject, string body, EwsFolderId folderId, object state = null)
		{
			return SendMessageAsync(to, subject, new EwsMessageBody(body, EwsBodyFormat.Text), folderId, 
				state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the specified folder.
		/// </summary>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		internal IAsyncResult BeginSendMessage(string to, string subject, EwsMessageBody body, EwsFolderId folderId,
			AsyncCallback callback, object state)
		{
			// Only null and zero-length recipient strings are rejected here. The recipient list
			// itself is passed on as one comma-separated string without further parsing.
			if (to == null) throw new ArgumentNullException("to");
			if (to.Length == 0) throw new ArgumentException("String cannot have zero length.", "to");

			this.CheckAuthenticated();

			// Null subject and body are normalized to empty values after the argument and state
			// checks, so the command always receives non-null values for both. A null body becomes
			// an EwsMessageBody through the explicit conversion from an empty string.
			if (subject == null) subject = "";
			if (body == null) body = (EwsMessageBody)"";

			// The save folder is passed through unchecked and may be null. Only the overloads
			// without a folder argument default it to SentItems.
			return BeginAsyncOperation(false, this, AsyncOperation.SendNewMessage, callback, state,
				new object[] { to, subject, body, folderId });
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the specified folder.
		/// </summary>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">The identifier of the folder to store the message in.</param>
		public System.Threading.Tasks.Task SendMessageAsync(string to, string subject, EwsMessageBody body, EwsFolderId folderId, object state = null)
		{
			if (to == null) throw new ArgumentNullException("to");
			if (to.Length == 0) throw new ArgumentException("String cannot have zero length.", "to");

			this.CheckAuthenticated();

			// Mirrors the Begin variant: null subject and body become empty values before the Task
			// is created.
			if (subject == null) subject = "";
			if (body == null) body = (EwsMessageBody)"";

			return CreateEapTask<object>(this, AsyncOperation.SendNewMessage, state,
				new object[] { to, subject, body, folderId });
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		internal IAsyncResult BeginSendMessage(string from, string to, string subject, string body,
			AsyncCallback callback, object state)
		{
			return BeginSendMessage(from, to, subject, body, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		public System.Threading.Tasks.Task SendMessageAsync(string from, string to, string subject, string body, object state = null)
		{
			return SendMessageAsync(from, to, subject, body, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		internal IAsyncResult BeginSendMessage(string from, string to, string subject, EwsMessageBody body,
			AsyncCallback callback, object state)
		{
			return BeginSendMessage(from, to, subject, body, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends a message directly, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		public System.Threading.Tasks.Task SendMessageAsync(string from, string to, string subject, EwsMessageBody body, object state = null)
		{
			return SendMessageAsync(from, to, subject, body, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends a message on behalf of the <paramref name="from"/>.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">Destination folder identifier.</param>
		internal IAsyncResult BeginSendMessage(string from, string to, string subject, string body, EwsFolderId folderId,
			AsyncCallback callback, object state)
		{
			return BeginSendMessage(from, to, subject, new EwsMessageBody(body, EwsBodyFormat.Text), folderId,
				callback, state);
		}

		/// <summary>
		/// Sends a message on behalf of the <paramref name="from"/>.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">Destination folder identifier.</param>
		public System.Threading.Tasks.Task SendMessageAsync(string from, string to, string subject, string body, EwsFolderId folderId, object state = null)
		{
			return SendMessageAsync(from, to, subject, new EwsMessageBody(body, EwsBodyFormat.Text), folderId, 
				state);
		}

		/// <summary>
		/// Sends a message on behalf of the <paramref name="from"/>.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">Destination folder identifier.</param>
		internal IAsyncResult BeginSendMessage(string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId,
			AsyncCallback callback, object state)
		{
			// Both addresses are null-checked before either length is checked, so a null from is
			// reported before an empty to.
			if (from == null) throw new ArgumentNullException("from");
			if (to == null) throw new ArgumentNullException("to");
			if (from.Length == 0) throw new ArgumentException("String cannot have zero length.", "from");
			if (to.Length == 0) throw new ArgumentException("String cannot have zero length.", "to");
			this.CheckAuthenticated();

			if (subject == null) subject = "";
			if (body == null) body = (EwsMessageBody)"";

			// The action is SendNewMessageFrom rather than SendNewMessage, and the from address is
			// passed as the first element of the argument array.
			return BeginAsyncOperation(false, this, AsyncOperation.SendNewMessageFrom, callback, state,
				new object[] { from, to, subject, body, folderId });
		}

		/// <summary>
		/// Sends a message on behalf of the <paramref name="from"/>.
		/// </summary>
		/// <param name="from">"From" address.</param>
		/// <param name="to">Recipients separated by commas.</param>
		/// <param name="subject">Message subject (may be <c>null</c> or String.Empty).</param>
		/// <param name="body">Message body (may be <c>null</c> or String.Empty).</param>
		/// <param name="folderId">Destination folder identifier.</param>
		public System.Threading.Tasks.Task SendMessageAsync(string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId, object state = null)
		{
			if (from == null) throw new ArgumentNullException("from");
			if (to == null) throw new ArgumentNullException("to");
			if (from.Length == 0) throw new ArgumentException("String cannot have zero length.", "from");
			if (to.Length == 0) throw new ArgumentException("String cannot have zero length.", "to");
			this.CheckAuthenticated();

			if (subject == null) subject = "";
			// Same normalization as the Begin variant: subject and body always reach the command
			// non-null.
			if (body == null) body = (EwsMessageBody)"";

			return CreateEapTask<object>(this, AsyncOperation.SendNewMessageFrom, state,
				new object[] { from, to, subject, body, folderId });
		}

		/// <summary>
		/// Sends an existing message, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="itemId">The identifier of the item to be sent.</param>
		internal IAsyncResult BeginSendMessage(EwsItemId itemId, AsyncCallback callback, object state)
		{
			// Defaults the saved copy to SentItems. The item overload performs the checks.
			return BeginSendMessage(itemId, EwsFolderId.SentItems, callback, state);
		}

		/// <summary>
		/// Sends an existing message, saving a copy to the Sent Items folder.
		/// </summary>
		/// <param name="itemId">The identifier of the item to be sent.</param>
		public System.Threading.Tasks.Task SendMessageAsync(EwsItemId itemId, object state = null)
		{
			return SendMessageAsync(itemId, EwsFolderId.SentItems, state);
		}

		/// <summary>
		/// Sends an existing message with item and destination folder identifier.
		/// </summary>
		/// <param name="itemId">The identifier of the item to be sent.</param>
		/// <param name="folderId">The identifier of the folder where the sent copy of the item is saved.</param>
		internal IAsyncResult BeginSendMessage(EwsItemId itemId, EwsFolderId folderId, AsyncCallback callback, object state)
		{
			// Only the item identifier is required. The folder for the sent copy is forwarded
			// unchecked.
			if (itemId == null) throw new ArgumentNullException("itemId", "Id of a message to send cannot be null.");
			this.CheckAuthenticated();

			return BeginAsyncOperation(false, this, AsyncOperation.SendItem, callback, state,
				new object[] { itemId, folderId });
		}

		/// <summary>
		/// Sends an existing message with item and destination folder identifier.
		/// </summary>
		/// <param name="itemId">The identifier of the item to be sent.</param>
		/// <param name="saveFolderId">The identifier of the folder where the sent copy of the item is saved.</param>
		public System.Threading.Tasks.Task SendMessageAsync(EwsItemId itemId, EwsFolderId saveFolderId, object state = null)
		{
			if (itemId == null) throw new ArgumentNullException("itemId", "Id of a message to send cannot be null.");
			this.CheckAuthenticated();

			return CreateEapTask<object>(this, AsyncOperation.SendItem, state,
				new object[] { itemId, saveFolderId });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to Ews.BeginSendMessage.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginSendMessage"/>.</exception>
		internal void EndSendMessage(IAsyncResult asyncResult)
		{
			// One End method serves every send overload. Any of these five actions is accepted, so
			// an IAsyncResult from any BeginSendMessage variant may be passed in. If a new send
			// action is added, it must also be listed here.
			EndAsyncOperation(asyncResult, this, "SendMessage", new Enum[] { AsyncOperation.SendMailMessage, AsyncOperation.SendMimeMessage, AsyncOperation.SendNewMessage, AsyncOperation.SendNewMessageFrom, AsyncOperation.SendItem });
		}

		/// <summary>
		/// Deletes an item with the given identifier.
		/// </summary>
		/// <remarks>
		/// The item is deleted using the current <see cref="DeleteMode"/>.
		/// </remarks>
		/// <param name="itemId">The item identifier.</param>
		internal IAsyncResult BeginDeleteItem(EwsItemId itemId, AsyncCallback callback, object state)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			this.CheckAuthenticated();

			// DeleteMode is read when the command is queued, so a later change to the property
			// does not affect an operation already started.
			return BeginAsyncOperation(false, this, AsyncOperation.DeleteItem, callback, state,
				new object[] { itemId, DeleteMode });
		}

		/// <summary>
		/// Starts the asynchronous deletion of an item with the given identifier.
		/// </summary>
		/// <param name="itemId">The item identifier.</param>
		/// <returns>
		/// A <c>Task</c> object representing an asynchronous operation.
		/// </returns>
		public System.Threading.Tasks.Task DeleteItemAsync(EwsItemId itemId, object state = null)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			this.CheckAuthenticated();

			// DeleteMode is captured at call time, the same as in the Begin variant.
			return CreateEapTask<object>(this, AsyncOperation.DeleteItem, state,
				new object[] { itemId, DeleteMode });
		}

		/// <summary>
		/// Deletes an item with with the given identifier.
		/// </summary>
		/// <param name="itemId">The item identifier.</param>
		/// <param name="deleteMode">The <see cref="EwsDeleteMode">delete mode</see> to use for deletion.</param>
		internal IAsyncResult BeginDeleteItem(EwsItemId itemId, EwsDeleteMode deleteMode, AsyncCallback callback,
			object state)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			this.CheckAuthenticated();

			return BeginAsyncOperation(false, this, AsyncOperation.DeleteItem, callback, state,
				new object[] { itemId, deleteMode });
		}

		/// <summary>
		/// Starts the asynchronous deletion of an item with the given identifier.
		/// </summary>
		/// <param name="itemId">The item identifier.</param>
		/// <param name="deleteMode">The <see cref="EwsDeleteMode">delete mode</see> to use for deletion.</param>
		/// <returns>A <c>Task</c> object representing an asynchronous operation.</returns>
		public System.Threading.Tasks.Task DeleteItemAsync(EwsItemId itemId, EwsDeleteMode deleteMode, object state = null)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			this.CheckAuthenticated();

			return CreateEapTask<object>(this, AsyncOperation.DeleteItem, state,
				new object[] { itemId, deleteMode });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to one of the <c>BeginDeleteItem</c> overloads.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by one of the <c>BeginDeleteItem</c> overloads.</exception>
		internal void EndDeleteItem(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "DeleteItem", new Enum[] { AsyncOperation.DeleteItem });
		}


		/// <summary>
		/// Copies an item with the given identifier to the specified parent folder.
		/// </summary>
		/// <param name="itemId">The identifier of the item to copy.</param>
		/// <param name="folderId">The identifier of the parent folder.</param>
		internal IAsyncResult BeginCopyItem(EwsItemId itemId, EwsFolderId folderId, AsyncCallback callback,
			object state)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// Copy and move both return an EwsItemId, since the item in the target folder gets its
			// own identifier.
			return BeginAsyncOperation(false, this, AsyncOperation.CopyItem, callback, state,
				new object[] { itemId, folderId });
		}

		/// <summary>
		/// Starts the asynchronous copying of an item with the given identifier to the specified parent folder.
		/// </summary>
		/// <param name="itemId">The identifier of the item to copy.</param>
		/// <param name="folderId">The identifier of the parent folder.</param>
		/// <returns>
		/// A <c>Task</c> object representing an asynchronous operation.
		/// </returns>
		public System.Threading.Tasks.Task<EwsItemId> CopyItemAsync(EwsItemId itemId, EwsFolderId folderId, object state = null)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			return CreateEapTask<EwsItemId>(this, AsyncOperation.CopyItem, state,
				new object[] { itemId, folderId });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginCopyItem"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginCopyItem"/>.</exception>
		internal EwsItemId EndCopyItem(IAsyncResult asyncResult)
		{
			return (EwsItemId)EndAsyncOperation(asyncResult, this, "CopyItem", new Enum[] { AsyncOperation.CopyItem });
		}

		/// <summary>
		/// Moves an item with the given identifier to the specified parent folder.
		/// </summary>
		/// <param name="itemId">The identifier of the item to move.</param>
		/// <param name="folderId">The identifier of the parent folder.</param>
		internal IAsyncResult BeginMoveItem(EwsItemId itemId, EwsFolderId folderId, AsyncCallback callback,
			object state)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// The result is the identifier of the moved item, which callers should use in place of
			// the old one.
			return BeginAsyncOperation(false, this, AsyncOperation.MoveItem, callback, state,
				new object[] { itemId, folderId });
		}

		/// <summary>
		/// Starts the asynchronous moving of an item with the given identifier to the specified parent folder.
		/// </summary>
		/// <param name="itemId">The identifier of the item to move.</param>
		/// <param name="folderId">The identifier of the parent folder.</param>
		/// <returns>The identifier of the moved item.</returns>
		public System.Threading.Tasks.Task<EwsItemId> MoveItemAsync(EwsItemId itemId, EwsFolderId folderId, object state = null)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			if (folderId == null) throw new ArgumentNullException("folderId");
			this.CheckAuthenticated();

			// The Task result replaces itemId, the same as in the Begin variant.
			return CreateEapTask<EwsItemId>(this, AsyncOperation.MoveItem, state,
				new object[] { itemId, folderId });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginMoveItem"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginMoveItem"/>.</exception>
		internal EwsItemId EndMoveItem(IAsyncResult asyncResult)
		{
			return (EwsItemId)EndAsyncOperation(asyncResult, this, "MoveItem", new Enum[] { AsyncOperation.MoveItem });
		}

		/// <summary>
		/// Exports item with given ID.
		/// </summary>
		/// <param name="itemId">The identifier of an item to export.</param>
		internal IAsyncResult BeginExportItem(EwsItemId itemId, AsyncCallback callback, object state)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			this.CheckAuthenticated();

			// The enum values are compared as integers, so this check relies on ExchangeVersion
			// values being declared in ascending release order. The version check runs after the
			// open-and-not-busy check, so a closed or busy session reports that state first. An
			// unsupported server fails here, before any request is queued.
			if ((int)serverInfo.ExchangeVersion < (int)ExchangeVersion.Exchange2010_SP1)
				throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ExportItem' action.", EwsExceptionStatus.OperationFailure);

			// Queued only after the version gate has passed.
			return BeginAsyncOperation(false, this, AsyncOperation.ExportItem, callback, state, new object[] { itemId });
		}


		/// <summary>
		/// Exports item with given ID as data asynchronously.
		/// </summary>
		/// <param name="itemId">The item identifier.</param>
		/// <returns>
		/// Exported item data.
		/// </returns>
		/// <remarks>
		/// Exchange servers older than 2010 SP1 (14.1.218.15) do not support the 'ExportItem' operation.
		/// </remarks>
		public System.Threading.Tasks.Task<byte[]> ExportItemAsync(EwsItemId itemId, object state = null)
		{
			if (itemId == null) throw new ArgumentNullException("itemId");
			this.CheckAuthenticated();

			// Same gate as the Begin variant. The EwsException is thrown synchronously from this
			// call rather than being placed in the returned Task, so callers awaiting the Task
			// must also handle it at the call site.
			if ((int)serverInfo.ExchangeVersion < (int)ExchangeVersion.Exchange2010_SP1)
				throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ExportItem' action.", EwsExceptionStatus.OperationFailure);

			return CreateEapTask<byte[]>(this, AsyncOperation.ExportItem, state, new object[] { itemId });
		}

		/// <summary>
		/// Ends an asynchronous operation started by a call to <see cref="BeginExportItem"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><c>result</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Result does not represent operation started by <see cref="BeginExportItem"/>.</exception>
		internal byte[] EndExportItem(IAsyncResult asyncResult)
		{
			// The exported data is returned as a raw byte array. Callers can feed it to ImportItem
			// unchanged.
			return (byte[])EndAsyncOperation(asyncResult, this, "ExportItem", new Enum[] { AsyncOperation.ExportItem });
		}

		/// <summary>
		/// Imports item into the given folder.
		/// </summary>
		/// <param name="folderId">The identifier of the destination folder.</param>
		/// <param name="itemData">The item data.</param>
		internal IAsyncResult BeginImportItem(EwsFolderId folderId, byte[] itemData, AsyncCallback callback, object state)
		{
			if (folderId == null) throw new ArgumentNullException("folderId");
			if (itemData == null) throw new ArgumentNullException("itemData");
			// An empty array is rejected separately from null, because there is nothing to send to
			// the server for an import.
			if (itemData.Length == 0) throw new ArgumentException("Missing data to import.", "itemData");
			this.CheckAuthenticated();

			// Import shares the export version gate. Both sides of an export/import round trip
			// need Exchange2010_SP1 or later in the enum's ordering.
			if ((int)serverInfo.ExchangeVersion < (int)ExchangeVersion.Exchange2010_SP1)
				throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ImportItem' action.", EwsExceptionStatus.OperationFailure);

			return BeginAsyncOperation(false, this, AsyncOperation.ImportItem, callback, state,
				new object[] { folderId, itemData });
		}

		#endregion
	}
}
