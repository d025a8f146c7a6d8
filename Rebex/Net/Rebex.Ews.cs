using System;
using System.IO;
using System.Threading.Tasks;

using Rebex.Mail;
using Rebex.Mime;

namespace Rebex.Net
{
	/// <summary>
	/// Implements Exchange Web Services (EWS) client.
	/// </summary>
	public partial class Ews : NetworkSession, ISslNetworkSession
	{
		/// <summary>
		/// The result is cast straight to bool, so the finished operation must have produced a
		/// boolean value.
		/// </summary>
		internal bool EndItemExists(IAsyncResult asyncResult)
		{
			return (bool)EndAsyncOperation(asyncResult, this, "ItemExists", new Enum[] { Ews.AsyncOperation.ItemExists });
		}

		/// <summary>
		/// Each Begin method and its Task twin pass the same AsyncOperation value and the same argument array
		/// in the same order; changing one without the other makes the two forms run different
		/// operations.
		/// </summary>
		internal IAsyncResult BeginGetItemInfo(EwsItemId itemId, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "ID cannot be null.");
			}

			// Arguments are checked before this call, so a bad argument throws without touching
			// session state.
			CheckAuthenticated();

			// Arguments are boxed into an object array in a fixed order: item id only. The
			// overload taking fields uses a different AsyncOperation value because its array is longer.
			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetItemInfo, callback, state, new object[] { itemId });
		}
		public Task<EwsItemInfo> GetItemInfoAsync(EwsItemId itemId, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "ID cannot be null.");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsItemInfo>(this, Ews.AsyncOperation.GetItemInfo, state, new object[] { itemId });
		}

		/// <summary>
		/// Same as the overload without fields, but the fields value is added as the second array
		/// element.
		/// </summary>
		internal IAsyncResult BeginGetItemInfo(EwsItemId itemId, EwsItemFields fields, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetItemInfoWithFields, callback, state, new object[] { itemId, fields });
		}
		public Task<EwsItemInfo> GetItemInfoAsync(EwsItemId itemId, EwsItemFields fields, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsItemInfo>(this, Ews.AsyncOperation.GetItemInfoWithFields, state, new object[] { itemId, fields });
		}

		/// <summary>
		/// Both GetItemInfo overloads, with and without fields, finish through this one method, so
		/// the enum list names two operations.
		/// </summary>
		internal EwsItemInfo EndGetItemInfo(IAsyncResult asyncResult)
		{
			return (EwsItemInfo)EndAsyncOperation(asyncResult, this, "GetItemInfo", new Enum[] { Ews.AsyncOperation.GetItemInfo, Ews.AsyncOperation.GetItemInfoWithFields });
		}

		internal IAsyncResult BeginGetMessageInfo(EwsItemId itemId, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMessageInfo, callback, state, new object[] { itemId });
		}
		public Task<EwsMessageInfo> GetMessageInfoAsync(EwsItemId itemId, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsMessageInfo>(this, Ews.AsyncOperation.GetMessageInfo, state, new object[] { itemId });
		}

		internal IAsyncResult BeginGetMessageInfo(EwsItemId itemId, EwsItemFields fields, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMessageInfoWithFields, callback, state, new object[] { itemId, fields });
		}
		public Task<EwsMessageInfo> GetMessageInfoAsync(EwsItemId itemId, EwsItemFields fields, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsMessageInfo>(this, Ews.AsyncOperation.GetMessageInfoWithFields, state, new object[] { itemId, fields });
		}

		/// <summary>
		/// Both GetMessageInfo overloads, with and without fields, finish through this method.
		/// </summary>
		internal EwsMessageInfo EndGetMessageInfo(IAsyncResult asyncResult)
		{
			return (EwsMessageInfo)EndAsyncOperation(asyncResult, this, "GetMessageInfo", new Enum[] { Ews.AsyncOperation.GetMessageInfo, Ews.AsyncOperation.GetMessageInfoWithFields });
		}

		internal IAsyncResult BeginGetUpdatedItems(EwsFolderId folderId, EwsItemFields fields, int maxChangesCount, string checkpoint, AsyncCallback callback, object state)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId", "Folder id cannot be null.");
			}
			// Zero and negative counts throw here, before any request starts; 1 is the smallest
			// accepted value. The checkpoint is passed on without any check, so null is allowed.
			if (maxChangesCount <= 0)
			{
				throw new ArgumentOutOfRangeException("maxChangesCount", "MaxChangesCount have to be greater than zero.");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetUpdatedItems, callback, state, new object[] { folderId, fields, maxChangesCount, checkpoint });
		}
		public Task<EwsUpdatedItemsInfo> GetUpdatedItemsAsync(EwsFolderId folderId, EwsItemFields fields, int maxChangesCount, string checkpoint, object state = null)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId", "Folder id cannot be null.");
			}
			// Same range rule as BeginGetUpdatedItems: maxChangesCount must be at least 1.
			if (maxChangesCount <= 0)
			{
				throw new ArgumentOutOfRangeException("maxChangesCount", "MaxChangesCount have to be greater than zero.");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsUpdatedItemsInfo>(this, Ews.AsyncOperation.GetUpdatedItems, state, new object[] { folderId, fields, maxChangesCount, checkpoint });
		}

		internal EwsUpdatedItemsInfo EndGetUpdatedItems(IAsyncResult asyncResult)
		{
			return (EwsUpdatedItemsInfo)EndAsyncOperation(asyncResult, this, "GetUpdatedItems", new Enum[] { Ews.AsyncOperation.GetUpdatedItems });
		}

		/// <summary>
		/// Null and empty paths are rejected separately, so a null path gives ArgumentNullException
		/// and "" gives ArgumentException.
		/// </summary>
		internal IAsyncResult BeginGetItem(EwsItemId itemId, string filePath, EwsItemFormat format, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (filePath == null)
			{
				throw new ArgumentNullException("filePath", "Path cannot be null.");
			}
			// Only the empty string is rejected here; a path of spaces passes this check.
			if (filePath.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "filePath");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetItemToFile, callback, state, new object[] { itemId, filePath, format });
		}
		public Task GetItemAsync(EwsItemId itemId, string filePath, EwsItemFormat format, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (filePath == null)
			{
				throw new ArgumentNullException("filePath", "Path cannot be null.");
			}
			if (filePath.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "filePath");
			}

			CheckAuthenticated();

			return CreateEapTask<object>(this, Ews.AsyncOperation.GetItemToFile, state, new object[] { itemId, filePath, format });
		}

		/// <summary>
		/// The stream must be writable at call time; a stream that is open but read-only throws
		/// ArgumentException here.
		/// </summary>
		internal IAsyncResult BeginGetItem(EwsItemId itemId, Stream output, EwsItemFormat format, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (output == null)
			{
				throw new ArgumentNullException("output", "Stream cannot be null.");
			}
			// CanWrite is checked only now, so a stream closed after this call is not caught by
			// this method.
			if (!output.CanWrite)
			{
				throw new ArgumentException("Stream is not writable.", "output");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetItemToStream, callback, state, new object[] { itemId, output, format });
		}
		public Task GetItemAsync(EwsItemId itemId, Stream output, EwsItemFormat format, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (output == null)
			{
				throw new ArgumentNullException("output", "Stream cannot be null.");
			}
			if (!output.CanWrite)
			{
				throw new ArgumentException("Stream is not writable.", "output");
			}

			CheckAuthenticated();

			return CreateEapTask<object>(this, Ews.AsyncOperation.GetItemToStream, state, new object[] { itemId, output, format });
		}

		/// <summary>
		/// File and stream overloads of GetItem both finish here; the result is thrown away because
		/// the data goes to the file or stream.
		/// </summary>
		internal void EndGetItem(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "GetItem", new Enum[] { Ews.AsyncOperation.GetItemToFile, Ews.AsyncOperation.GetItemToStream });
		}

		internal IAsyncResult BeginGetMessage(EwsItemId itemId, string filePath, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (filePath == null)
			{
				throw new ArgumentNullException("filePath", "Path cannot be null.");
			}
			if (filePath.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "filePath");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMessageToFile, callback, state, new object[] { itemId, filePath });
		}
		public Task GetMessageAsync(EwsItemId itemId, string filePath, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (filePath == null)
			{
				throw new ArgumentNullException("filePath", "Path cannot be null.");
			}
			if (filePath.Length == 0)
			{
				throw new ArgumentException("Path cannot be empty.", "filePath");
			}

			CheckAuthenticated();

			return CreateEapTask<object>(this, Ews.AsyncOperation.GetMessageToFile, state, new object[] { itemId, filePath });
		}

		internal IAsyncResult BeginGetMessage(EwsItemId itemId, Stream output, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (output == null)
			{
				throw new ArgumentNullException("output", "Stream cannot be null.");
			}
			if (!output.CanWrite)
			{
				throw new ArgumentException("Stream is not writable.", "output");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMessageToStream, callback, state, new object[] { itemId, output });
		}
		public Task GetMessageAsync(EwsItemId itemId, Stream output, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id cannot be null.");
			}
			if (output == null)
			{
				throw new ArgumentNullException("output", "Stream cannot be null.");
			}
			if (!output.CanWrite)
			{
				throw new ArgumentException("Stream is not writable.", "output");
			}

			CheckAuthenticated();

			return CreateEapTask<object>(this, Ews.AsyncOperation.GetMessageToStream, state, new object[] { itemId, output });
		}

		/// <summary>
		/// File and stream overloads of GetMessage both finish here and return nothing.
		/// </summary>
		internal void EndGetMessage(IAsyncResult asyncResult)
		{
			EndAsyncOperation(asyncResult, this, "GetMessage", new Enum[] { Ews.AsyncOperation.GetMessageToFile, Ews.AsyncOperation.GetMessageToStream });
		}

		/// <summary>
		/// This overload throws ArgumentNullException without a message, unlike the info and
		/// download methods above.
		/// </summary>
		internal IAsyncResult BeginGetMailMessage(EwsItemId itemId, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMailMessage, callback, state, new object[] { itemId });
		}
		public Task<MailMessage> GetMailMessageAsync(EwsItemId itemId, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId");
			}

			CheckAuthenticated();

			return CreateEapTask<MailMessage>(this, Ews.AsyncOperation.GetMailMessage, state, new object[] { itemId });
		}

		internal MailMessage EndGetMailMessage(IAsyncResult asyncResult)
		{
			return (MailMessage)EndAsyncOperation(asyncResult, this, "GetMailMessage", new Enum[] { Ews.AsyncOperation.GetMailMessage });
		}

		internal IAsyncResult BeginGetMimeMessage(EwsItemId itemId, AsyncCallback callback, object state)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMimeMessage, callback, state, new object[] { itemId });
		}
		public Task<MimeMessage> GetMimeMessageAsync(EwsItemId itemId, object state = null)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId");
			}

			CheckAuthenticated();

			return CreateEapTask<MimeMessage>(this, Ews.AsyncOperation.GetMimeMessage, state, new object[] { itemId });
		}

		internal MimeMessage EndGetMimeMessage(IAsyncResult asyncResult)
		{
			return (MimeMessage)EndAsyncOperation(asyncResult, this, "GetMimeMessage", new Enum[] { Ews.AsyncOperation.GetMimeMessage });
		}

		/// <summary>
		/// Shorter overloads fill in Default fields and a null page view and then go through the
		/// full overload, so all validation lives in one place.
		/// </summary>
		internal IAsyncResult BeginGetItemList(EwsFolderId folderId, AsyncCallback callback, object state)
		{
			return BeginGetItemList(folderId, EwsItemFields.Default, null, callback, state);
		}
		public Task<EwsItemCollection> GetItemListAsync(EwsFolderId folderId, object state = null)
		{
			return GetItemListAsync(folderId, EwsItemFields.Default, null, state);
		}

		internal IAsyncResult BeginGetItemList(EwsFolderId folderId, EwsItemFields fields, AsyncCallback callback, object state)
		{
			return BeginGetItemList(folderId, fields, null, callback, state);
		}
		public Task<EwsItemCollection> GetItemListAsync(EwsFolderId folderId, EwsItemFields fields, object state = null)
		{
			return GetItemListAsync(folderId, fields, null, state);
		}

		internal IAsyncResult BeginGetItemList(EwsFolderId folderId, EwsPageView pageView, AsyncCallback callback, object state)
		{
			return BeginGetItemList(folderId, EwsItemFields.Default, pageView, callback, state);
		}
		public Task<EwsItemCollection> GetItemListAsync(EwsFolderId folderId, EwsPageView pageView, object state = null)
		{
			return GetItemListAsync(folderId, EwsItemFields.Default, pageView, state);
		}

		/// <summary>
		/// A null page view is passed on as is; folderId is the only argument that must not be
		/// null.
		/// </summary>
		internal IAsyncResult BeginGetItemList(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, AsyncCallback callback, object state)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			// Full is exempt from the checks below, so it is the only value that may include
			// attachment info, body or info flags in a list request.
			if (fields != EwsItemFields.Full)
			{
				// Each test masks and compares against the whole flag, so a value is rejected only
				// when every bit of that flag is set; a value holding just some of the bits of a
				// multi-bit flag passes this check.
				if ((fields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
				{
					throw new ArgumentException("Attachment info fields are not supported.", "fields");
				}
				if ((fields & EwsItemFields.Body) == EwsItemFields.Body)
				{
					throw new ArgumentException("Body field is not supported.", "fields");
				}
				if ((fields & EwsItemFields.Info) == EwsItemFields.Info)
				{
					throw new ArgumentException("Info field is not supported.", "fields");
				}
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetItemList, callback, state, new object[] { folderId, fields, pageView });
		}
		public Task<EwsItemCollection> GetItemListAsync(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, object state = null)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			// These checks must stay identical to the ones in BeginGetItemList, so the callback
			// and Task forms accept and reject the same field sets.
			if (fields != EwsItemFields.Full)
			{
				if ((fields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
				{
					throw new ArgumentException("Attachment info fields are not supported.", "fields");
				}
				if ((fields & EwsItemFields.Body) == EwsItemFields.Body)
				{
					throw new ArgumentException("Body field is not supported.", "fields");
				}
				if ((fields & EwsItemFields.Info) == EwsItemFields.Info)
				{
					throw new ArgumentException("Info field is not supported.", "fields");
				}
			}

			CheckAuthenticated();

			return CreateEapTask<EwsItemCollection>(this, Ews.AsyncOperation.GetItemList, state, new object[] { folderId, fields, pageView });
		}

		/// <summary>
		/// The result is cast to EwsItemCollection, so it must match the operation started by
		/// BeginGetItemList.
		/// </summary>
		internal EwsItemCollection EndGetItemList(IAsyncResult asyncResult)
		{
			return (EwsItemCollection)EndAsyncOperation(asyncResult, this, "GetItemList", new Enum[] { Ews.AsyncOperation.GetItemList });
		}

		internal IAsyncResult BeginGetMessageList(EwsFolderId folderId, AsyncCallback callback, object state)
		{
			return BeginGetMessageList(folderId, EwsItemFields.Default, null, callback, state);
		}
		public Task<EwsMessageCollection> GetMessageListAsync(EwsFolderId folderId, object state = null)
		{
			return GetMessageListAsync(folderId, EwsItemFields.Default, null, state);
		}

		internal IAsyncResult BeginGetMessageList(EwsFolderId folderId, EwsItemFields fields, AsyncCallback callback, object state)
		{
			return BeginGetMessageList(folderId, fields, null, callback, state);
		}
		public Task<EwsMessageCollection> GetMessageListAsync(EwsFolderId folderId, EwsItemFields fields, object state = null)
		{
			return GetMessageListAsync(folderId, fields, null, state);
		}

		internal IAsyncResult BeginGetMessageList(EwsFolderId folderId, EwsPageView pageView, AsyncCallback callback, object state)
		{
			return BeginGetMessageList(folderId, EwsItemFields.Default, pageView, callback, state);
		}
		public Task<EwsMessageCollection> GetMessageListAsync(EwsFolderId folderId, EwsPageView pageView, object state = null)
		{
			return GetMessageListAsync(folderId, EwsItemFields.Default, pageView, state);
		}

		internal IAsyncResult BeginGetMessageList(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, AsyncCallback callback, object state)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			// Same field rules as the item list: Full passes, and otherwise attachment info, body
			// and info each throw ArgumentException naming "fields".
			if (fields != EwsItemFields.Full)
			{
				if ((fields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
				{
					throw new ArgumentException("Attachment info fields are not supported.", "fields");
				}
				if ((fields & EwsItemFields.Body) == EwsItemFields.Body)
				{
					throw new ArgumentException("Body field is not supported.", "fields");
				}
				if ((fields & EwsItemFields.Info) == EwsItemFields.Info)
				{
					throw new ArgumentException("Info field is not supported.", "fields");
				}
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.GetMessageList, callback, state, new object[] { folderId, fields, pageView });
		}
		public Task<EwsMessageCollection> GetMessageListAsync(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, object state = null)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			// These checks must stay identical to the ones in BeginGetMessageList, so both forms
			// reject the same field sets.
			if (fields != EwsItemFields.Full)
			{
				if ((fields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
				{
					throw new ArgumentException("Attachment info fields are not supported.", "fields");
				}
				if ((fields & EwsItemFields.Body) == EwsItemFields.Body)
				{
					throw new ArgumentException("Body field is not supported.", "fields");
				}
				if ((fields & EwsItemFields.Info) == EwsItemFields.Info)
				{
					throw new ArgumentException("Info field is not supported.", "fields");
				}
			}

			CheckAuthenticated();

			return CreateEapTask<EwsMessageCollection>(this, Ews.AsyncOperation.GetMessageList, state, new object[] { folderId, fields, pageView });
		}

		/// <summary>
		/// The result is cast to EwsMessageCollection, as produced by BeginGetMessageList.
		/// </summary>
		internal EwsMessageCollection EndGetMessageList(IAsyncResult asyncResult)
		{
			return (EwsMessageCollection)EndAsyncOperation(asyncResult, this, "GetMessageList", new Enum[] { Ews.AsyncOperation.GetMessageList });
		}

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Shorter overloads fill in Default fields and a null page view and call the full
		/// overload, which does the checks.
		/// </summary>
		internal IAsyncResult BeginSearchItems(EwsFolderId folderId, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			return BeginSearchItems(folderId, EwsItemFields.Default, null, condition, callback, state);
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsItemCollection> SearchItemsAsync(EwsFolderId folderId, EwsSearchParameter[] condition, object state = null)
		{
			return SearchItemsAsync(folderId, EwsItemFields.Default, null, condition, state);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal IAsyncResult BeginSearchItems(EwsFolderId folderId, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			return BeginSearchItems(folderId, EwsItemFields.Default, pageView, condition, callback, state);
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsItemCollection> SearchItemsAsync(EwsFolderId folderId, EwsPageView pageView, EwsSearchParameter[] condition, object state = null)
		{
			return SearchItemsAsync(folderId, EwsItemFields.Default, pageView, condition, state);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal IAsyncResult BeginSearchItems(EwsFolderId folderId, EwsItemFields fields, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			return BeginSearchItems(folderId, fields, null, condition, callback, state);
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsItemCollection> SearchItemsAsync(EwsFolderId folderId, EwsItemFields fields, EwsSearchParameter[] condition, object state = null)
		{
			return SearchItemsAsync(folderId, fields, null, condition, state);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// The condition array must not be null, but an empty array passes and is sent as is. Its
		/// elements are not checked.
		/// </summary>
		internal IAsyncResult BeginSearchItems(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			CheckAuthenticated();

			// The condition is the last array element, after the page view, in both this method
			// and SearchItemsAsync.
			return BeginAsyncOperation(false, this, Ews.AsyncOperation.SearchItems, callback, state, new object[] { folderId, fields, pageView, condition });
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsItemCollection> SearchItemsAsync(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition, object state = null)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsItemCollection>(this, Ews.AsyncOperation.SearchItems, state, new object[] { folderId, fields, pageView, condition });
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal EwsItemCollection EndSearchItems(IAsyncResult asyncResult)
		{
			return (EwsItemCollection)EndAsyncOperation(asyncResult, this, "SearchItems", new Enum[] { Ews.AsyncOperation.SearchItems });
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal IAsyncResult BeginSearch(EwsFolderId folderId, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			return BeginSearch(folderId, EwsItemFields.Default, null, condition, callback, state);
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsMessageCollection> SearchAsync(EwsFolderId folderId, EwsSearchParameter[] condition, object state = null)
		{
			return SearchAsync(folderId, EwsItemFields.Default, null, condition, state);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal IAsyncResult BeginSearch(EwsFolderId folderId, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			return BeginSearch(folderId, EwsItemFields.Default, pageView, condition, callback, state);
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsMessageCollection> SearchAsync(EwsFolderId folderId, EwsPageView pageView, EwsSearchParameter[] condition, object state = null)
		{
			return SearchAsync(folderId, EwsItemFields.Default, pageView, condition, state);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal IAsyncResult BeginSearch(EwsFolderId folderId, EwsItemFields fields, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			return BeginSearch(folderId, fields, null, condition, callback, state);
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsMessageCollection> SearchAsync(EwsFolderId folderId, EwsItemFields fields, EwsSearchParameter[] condition, object state = null)
		{
			return SearchAsync(folderId, fields, null, condition, state);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Same checks as SearchItems; the two differ only in the AsyncOperation value and the collection type
		/// returned.
		/// </summary>
		internal IAsyncResult BeginSearch(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.Search, callback, state, new object[] { folderId, fields, pageView, condition });
		}
#endif
#if EWS_SEARCH_EXPRESSIONS
		public Task<EwsMessageCollection> SearchAsync(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition, object state = null)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			CheckAuthenticated();

			return CreateEapTask<EwsMessageCollection>(this, Ews.AsyncOperation.Search, state, new object[] { folderId, fields, pageView, condition });
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		internal EwsMessageCollection EndSearch(IAsyncResult asyncResult)
		{
			return (EwsMessageCollection)EndAsyncOperation(asyncResult, this, "Search", new Enum[] { Ews.AsyncOperation.Search });
		}
#endif

		/// <summary>
		/// String.IsNullOrEmpty rejects both null and "" with the same ArgumentException, unlike
		/// the path checks that throw ArgumentNullException for null.
		/// </summary>
		internal IAsyncResult BeginFolderExists(EwsFolderId parentId, string name, AsyncCallback callback, object state)
		{
			if (parentId == null)
			{
				throw new ArgumentNullException("parentId");
			}
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentException("Folder name cannot be null or empty.", "name");
			}

			CheckAuthenticated();

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.FolderExistsByName, callback, state, new object[] { parentId, name });
		}
		public Task<bool> FolderExistsAsync(EwsFolderId parentId, string name, object state = null)
		{
			if (parentId == null)
			{
				throw new ArgumentNullException("parentId");
			}
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentException("Folder name cannot be null or empty.", "name");
			}

			CheckAuthenticated();

			return CreateEapTask<bool>(this, Ews.AsyncOperation.FolderExistsByName, state, new object[] { parentId, name });
		}

		/// <summary>
		/// Unlike the other Begin methods, this one does not call CheckAuthenticated before BeginAsyncOperation.
		/// </summary>
		internal IAsyncResult BeginFolderExists(EwsFolderId id, AsyncCallback callback, object state)
		{
			if (id == null)
			{
				throw new ArgumentNullException("id");
			}

			return BeginAsyncOperation(false, this, Ews.AsyncOperation.FolderExists, callback, state, new object[] { id });
		}
		public Task<bool> FolderExistsAsync(EwsFolderId id, object state = null)
		{
			if (id == null)
			{
				throw new ArgumentNullException("id");
			}

			return CreateEapTask<bool>(this, Ews.AsyncOperation.FolderExists, state, new object[] { id });
		}

		/// <summary>
		/// Both FolderExists overloads, by parent and name or by id, finish here; the result is
		/// cast to bool.
		/// </summary>
		internal bool EndFolderExists(IAsyncResult asyncResult)
		{
			return (bool)EndAsyncOperation(asyncResult, this, "FolderExists", new Enum[] { Ews.AsyncOperation.FolderExistsByName, Ews.AsyncOperation.FolderExists });
		}
	}
}
