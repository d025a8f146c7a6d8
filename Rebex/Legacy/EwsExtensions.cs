using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;

using Rebex.Mail;
using Rebex.Mime;
using Rebex.Net;

namespace Rebex.Legacy
{
    /// <summary>
    /// The attribute keeps this type out of COM interop exposure even when the assembly itself is
    /// COM-visible. Extension methods are static, so nothing here would be reachable from COM
    /// anyway.
    /// </summary>
    [ComVisible(false)]
    public static class EwsExtensions
    {
        #region Connection

        /// <summary>
        /// Every method in this class forwards to a member of Ews with the same name and the same
        /// remaining parameters. C# binds a call on an instance to a matching instance method
        /// before it considers any extension method. So ews.BeginConnect(...) written by a caller
        /// reaches the Ews member directly, and these helpers run only when called through
        /// EwsExtensions explicitly. Inside each helper, the forwarded call must also find a
        /// matching Ews instance member. If it found none, overload resolution would pick this
        /// extension again and the method would call itself without end. Keep every parameter list
        /// identical to its Ews counterpart when editing.
        /// </summary>
        public static IAsyncResult BeginConnect(this Ews instance, string serverName, AsyncCallback callback, object state)
        {
            // No null check is done on instance. Because extension methods accept a null receiver,
            // a null Ews reaches this line and fails with NullReferenceException, not
            // ArgumentNullException.
            return instance.BeginConnect(serverName, callback, state);
        }

        public static IAsyncResult BeginConnect(this Ews instance, string serverName, SslMode mode, AsyncCallback callback, object state)
        {
            return instance.BeginConnect(serverName, mode, callback, state);
        }

        public static IAsyncResult BeginConnect(this Ews instance, string serverName, int serverPort, SslMode mode, AsyncCallback callback, object state)
        {
            return instance.BeginConnect(serverName, serverPort, mode, callback, state);
        }

        /// <summary>
        /// This follows the Begin/End asynchronous pattern. Pass the IAsyncResult returned by the
        /// matching Begin call on the same Ews instance. The End call is where the outcome of the
        /// operation, including any failure, is observed by the caller.
        /// </summary>
        public static void EndConnect(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndConnect(asyncResult);
        }

        /// <summary>
        /// The callback and state are passed through unchanged. State comes back as
        /// IAsyncResult.AsyncState, so it can carry context such as the Ews instance for the
        /// callback's End call.
        /// </summary>
        public static IAsyncResult BeginDisconnect(this Ews instance, AsyncCallback callback, object state)
        {
            return instance.BeginDisconnect(callback, state);
        }

        public static void EndDisconnect(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndDisconnect(asyncResult);
        }

        #endregion

        #region Authentication

        /// <summary>
        /// The overloads differ only in which credentials and authentication method are supplied.
        /// All of them complete through EndLogin.
        /// </summary>
        public static IAsyncResult BeginLogin(this Ews instance, EwsAuthentication method, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(method, callback, state);
        }

        public static IAsyncResult BeginLogin(this Ews instance, string userName, string password, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(userName, password, callback, state);
        }

        public static IAsyncResult BeginLogin(this Ews instance, string userName, string password, EwsAuthentication method, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(userName, password, method, callback, state);
        }

        /// <summary>
        /// Call this once per BeginLogin result before starting operations that depend on the
        /// session.
        /// </summary>
        public static void EndLogin(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndLogin(asyncResult);
        }

        #endregion

        public static IAsyncResult BeginItemExists(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginItemExists(itemId, callback, state);
        }

        /// <summary>
        /// The bool is produced only when the End call completes. Read it from this return value,
        /// not from the IAsyncResult.
        /// </summary>
        public static bool EndItemExists(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndItemExists(asyncResult);
        }


        #region Metadata retrieval (Get**Info)

        public static IAsyncResult BeginGetItemInfo(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginGetItemInfo(itemId, callback, state);
        }

        public static IAsyncResult BeginGetItemInfo(this Ews instance, EwsItemId itemId, EwsItemFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetItemInfo(itemId, fields, callback, state);
        }

        public static EwsItemInfo EndGetItemInfo(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetItemInfo(asyncResult);
        }

        public static IAsyncResult BeginGetMessageInfo(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageInfo(itemId, callback, state);
        }

        public static IAsyncResult BeginGetMessageInfo(this Ews instance, EwsItemId itemId, EwsItemFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageInfo(itemId, fields, callback, state);
        }

        public static EwsMessageInfo EndGetMessageInfo(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessageInfo(asyncResult);
        }

        /// <summary>
        /// maxChangesCount and checkpoint go to Ews untouched. Any range checks or meaning of an
        /// empty checkpoint belong to Ews.
        /// </summary>
        public static IAsyncResult BeginGetUpdatedItems(this Ews instance, EwsFolderId folderId, EwsItemFields fields, int maxChangesCount, string checkpoint, AsyncCallback callback, object state)
        {
            return instance.BeginGetUpdatedItems(folderId, fields, maxChangesCount, checkpoint, callback, state);
        }

        /// <summary>
        /// The returned info is the only result of the BeginGetUpdatedItems call it is paired with.
        /// </summary>
        public static EwsUpdatedItemsInfo EndGetUpdatedItems(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetUpdatedItems(asyncResult);
        }

        #endregion

        #region Getting items from the server (GetItem, etc.)

        #region GetItem

        /// <summary>
        /// Two overloads choose the destination: a file path or a caller-supplied Stream. With the
        /// Stream overload, the caller keeps ownership of output and must keep it open until
        /// EndGetItem has returned.
        /// </summary>
        public static IAsyncResult BeginGetItem(this Ews instance, EwsItemId itemId, string filePath, EwsItemFormat format, AsyncCallback callback, object state)
        {
            return instance.BeginGetItem(itemId, filePath, format, callback, state);
        }

        /// <summary>
        /// Do not read or dispose output while the operation is pending. The write into it finishes
        /// by the time EndGetItem returns.
        /// </summary>
        public static IAsyncResult BeginGetItem(this Ews instance, EwsItemId itemId, Stream output, EwsItemFormat format, AsyncCallback callback, object state)
        {
            return instance.BeginGetItem(itemId, output, format, callback, state);
        }

        public static void EndGetItem(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndGetItem(asyncResult);
        }

        #endregion

        #region GetMessage

        public static IAsyncResult BeginGetMessage(this Ews instance, EwsItemId itemId, string filePath, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(itemId, filePath, callback, state);
        }

        /// <summary>
        /// The same Stream ownership rule applies here as for BeginGetItem: output stays open until
        /// EndGetMessage.
        /// </summary>
        public static IAsyncResult BeginGetMessage(this Ews instance, EwsItemId itemId, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(itemId, output, callback, state);
        }

        public static void EndGetMessage(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndGetMessage(asyncResult);
        }

        #endregion

        #region GetMailMessage/GetMimeMessage

        public static IAsyncResult BeginGetMailMessage(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMailMessage(itemId, callback, state);
        }

        public static MailMessage EndGetMailMessage(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMailMessage(asyncResult);
        }

        public static IAsyncResult BeginGetMimeMessage(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMimeMessage(itemId, callback, state);
        }

        public static MimeMessage EndGetMimeMessage(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMimeMessage(asyncResult);
        }

        #endregion

        #endregion

        #region Advanced metadata retrieval (listings)

        #region GetItemList

        /// <summary>
        /// The four overloads add optional fields and pageView. Parameter order is (folderId,
        /// fields, pageView), matching the Ews member, so the types alone pick the overload.
        /// </summary>
        public static IAsyncResult BeginGetItemList(this Ews instance, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginGetItemList(folderId, callback, state);
        }

        public static IAsyncResult BeginGetItemList(this Ews instance, EwsFolderId folderId, EwsItemFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetItemList(folderId, fields, callback, state);
        }

        public static IAsyncResult BeginGetItemList(this Ews instance, EwsFolderId folderId, EwsPageView pageView, AsyncCallback callback, object state)
        {
            return instance.BeginGetItemList(folderId, pageView, callback, state);
        }

        public static IAsyncResult BeginGetItemList(this Ews instance, EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, AsyncCallback callback, object state)
        {
            return instance.BeginGetItemList(folderId, fields, pageView, callback, state);
        }

        /// <summary>
        /// Results from any BeginGetItemList overload complete here, whichever optional arguments
        /// were given.
        /// </summary>
        public static EwsItemCollection EndGetItemList(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetItemList(asyncResult);
        }

        #endregion

        #region GetMessageList

        public static IAsyncResult BeginGetMessageList(this Ews instance, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageList(folderId, callback, state);
        }

        public static IAsyncResult BeginGetMessageList(this Ews instance, EwsFolderId folderId, EwsItemFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageList(folderId, fields, callback, state);
        }

        public static IAsyncResult BeginGetMessageList(this Ews instance, EwsFolderId folderId, EwsPageView pageView, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageList(folderId, pageView, callback, state);
        }

        public static IAsyncResult BeginGetMessageList(this Ews instance, EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageList(folderId, fields, pageView, callback, state);
        }

        public static EwsMessageCollection EndGetMessageList(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessageList(asyncResult);
        }
        #endregion


        #region SearchItems

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        /// <summary>
        /// condition is an array passed by reference. The caller should not change it until the
        /// paired End call has returned. pageView, when present, comes before condition, mirroring
        /// the Ews signature.
        /// </summary>
        public static IAsyncResult BeginSearchItems(this Ews instance, EwsFolderId folderId, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearchItems(folderId, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static IAsyncResult BeginSearchItems(this Ews instance, EwsFolderId folderId, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearchItems(folderId, pageView, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static IAsyncResult BeginSearchItems(this Ews instance, EwsFolderId folderId, EwsItemFields fields, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearchItems(folderId, fields, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static IAsyncResult BeginSearchItems(this Ews instance, EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearchItems(folderId, fields, pageView, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        /// <summary>
        /// SearchItems completes with EwsItemCollection, while Search below completes with
        /// EwsMessageCollection. Pair each Begin with its own End.
        /// </summary>
        public static EwsItemCollection EndSearchItems(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndSearchItems(asyncResult);
        }
#endif

        #endregion

        #region Search

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        /// <summary>
        /// The parameter shapes match BeginSearchItems, but this is a different Ews operation with
        /// a different result type.
        /// </summary>
        public static IAsyncResult BeginSearch(this Ews instance, EwsFolderId folderId, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearch(folderId, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static IAsyncResult BeginSearch(this Ews instance, EwsFolderId folderId, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearch(folderId, pageView, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static IAsyncResult BeginSearch(this Ews instance, EwsFolderId folderId, EwsItemFields fields, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearch(folderId, fields, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static IAsyncResult BeginSearch(this Ews instance, EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition, AsyncCallback callback, object state)
        {
            return instance.BeginSearch(folderId, fields, pageView, condition, callback, state);
        }
#endif

#if EWS_SEARCH_EXPRESSIONS // EwsSearchParameter stays out (EwsSearchParameter.cs)
        public static EwsMessageCollection EndSearch(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndSearch(asyncResult);
        }
#endif

        #endregion

        #endregion


        #region Metadata retrieval (Folders)

        /// <summary>
        /// There are two overloads: lookup by parent folder plus name, or by folder id. Both
        /// complete through EndFolderExists.
        /// </summary>
        public static IAsyncResult BeginFolderExists(this Ews instance, EwsFolderId parentId, string name, AsyncCallback callback, object state)
        {
            return instance.BeginFolderExists(parentId, name, callback, state);
        }

        public static IAsyncResult BeginFolderExists(this Ews instance, EwsFolderId id, AsyncCallback callback, object state)
        {
            return instance.BeginFolderExists(id, callback, state);
        }

        public static bool EndFolderExists(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndFolderExists(asyncResult);
        }

        public static IAsyncResult BeginFindFolder(this Ews instance, EwsFolderId parentId, string name, AsyncCallback callback, object state)
        {
            return instance.BeginFindFolder(parentId, name, callback, state);
        }

        public static EwsFolderInfo EndFindFolder(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndFindFolder(asyncResult);
        }

        #region GetFolderInfo

        public static IAsyncResult BeginGetFolderInfo(this Ews instance, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderInfo(folderId, callback, state);
        }

        public static EwsFolderInfo EndGetFolderInfo(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetFolderInfo(asyncResult);
        }

        #endregion

        #region GetUpdatedFolders

        /// <summary>
        /// checkpoint is forwarded as given. Whatever EndGetUpdatedFolders returns is the result
        /// for that call.
        /// </summary>
        public static IAsyncResult BeginGetUpdatedFolders(this Ews instance, EwsFolderId folderId, string checkpoint, AsyncCallback callback, object state)
        {
            return instance.BeginGetUpdatedFolders(folderId, checkpoint, callback, state);
        }

        public static EwsUpdatedFoldersInfo EndGetUpdatedFolders(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetUpdatedFolders(asyncResult);
        }

        #endregion

        #region GetFolderList

        /// <summary>
        /// The parameterless overload leaves the starting folder and traversal scope to the Ews
        /// defaults.
        /// </summary>
        public static IAsyncResult BeginGetFolderList(this Ews instance, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderList(callback, state);
        }

        public static IAsyncResult BeginGetFolderList(this Ews instance, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderList(folderId, callback, state);
        }

        public static IAsyncResult BeginGetFolderList(this Ews instance, EwsFolderId folderId, EwsTraversalScope traversingMode, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderList(folderId, traversingMode, callback, state);
        }

        public static IList<EwsFolderInfo> EndGetFolderList(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetFolderList(asyncResult);
        }

        #endregion

        #region GetFolderId

        /// <summary>
        /// This resolves either a special folder or an existing folder id into an EwsFolderId. Both
        /// paths end in EndGetFolderId.
        /// </summary>
        public static IAsyncResult BeginGetFolderId(this Ews instance, EwsSpecialFolder folder, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderId(folder, callback, state);
        }

        public static IAsyncResult BeginGetFolderId(this Ews instance, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderId(folderId, callback, state);
        }

        public static EwsFolderId EndGetFolderId(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetFolderId(asyncResult);
        }

        #endregion

        #endregion


        #region Storing items (StoreItem, etc.)

        #region StoreItem/StoreMesssage/EwsItemId EndStoreItem/EwsItemId EndStoreMessage

        /// <summary>
        /// The new item's id is available only from EndStoreItem.
        /// </summary>
        public static IAsyncResult BeginStoreItem(this Ews instance, EwsFolderId folderId, EwsItemInfo item, AsyncCallback callback, object state)
        {
            return instance.BeginStoreItem(folderId, item, callback, state);
        }

        public static EwsItemId EndStoreItem(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndStoreItem(asyncResult);
        }

        public static IAsyncResult BeginStoreMessage(this Ews instance, EwsFolderId folderId, MailMessage message, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folderId, message, callback, state);
        }

        /// <summary>
        /// This is the MimeMessage variant. It differs from the MailMessage overload only in the
        /// message type, and both end in EndStoreMessage.
        /// </summary>
        public static IAsyncResult BeginStoreMessage(this Ews instance, EwsFolderId folderId, MimeMessage message, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folderId, message, callback, state);
        }

        public static EwsItemId EndStoreMessage(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndStoreMessage(asyncResult);
        }

        #endregion

        #endregion


        #region Managing non-standard and/or custom headers

        /// <summary>
        /// The headers array is forwarded as is. Keep it unchanged until EndProvisionHeaders
        /// returns.
        /// </summary>
        public static IAsyncResult BeginProvisionHeaders(this Ews instance, string[] headers, AsyncCallback callback, object state)
        {
            return instance.BeginProvisionHeaders(headers, callback, state);
        }

        public static void EndProvisionHeaders(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndProvisionHeaders(asyncResult);
        }

        #endregion


        #region Sending (SendMessage,...)

        #region BeginSendMessage (all overloads)

        /// <summary>
        /// These overloads vary by message form (MailMessage, MimeMessage, plain fields or an
        /// existing item id) and by an optional save folder. The string body and EwsMessageBody
        /// overloads differ only in the body's type. A null literal for body would be ambiguous
        /// between them, so cast it to the intended type.
        /// </summary>
        public static IAsyncResult BeginSendMessage(this Ews instance, MailMessage message, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(message, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, MailMessage message, EwsFolderId saveFolderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(message, saveFolderId, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, MimeMessage message, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(message, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, MimeMessage message, EwsFolderId saveFolderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(message, saveFolderId, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string to, string subject, string body, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(to, subject, body, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string to, string subject, EwsMessageBody body, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(to, subject, body, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string to, string subject, string body, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(to, subject, body, folderId, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string to, string subject, EwsMessageBody body, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(to, subject, body, folderId, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string from, string to, string subject, string body, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(from, to, subject, body, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string from, string to, string subject, EwsMessageBody body, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(from, to, subject, body, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string from, string to, string subject, string body, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(from, to, subject, body, folderId, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(from, to, subject, body, folderId, callback, state);
        }

        /// <summary>
        /// This sends an item that already exists on the server, identified by itemId, instead of
        /// building a new message.
        /// </summary>
        public static IAsyncResult BeginSendMessage(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(itemId, callback, state);
        }

        public static IAsyncResult BeginSendMessage(this Ews instance, EwsItemId itemId, EwsFolderId saveFolderId, AsyncCallback callback, object state)
        {
            return instance.BeginSendMessage(itemId, saveFolderId, callback, state);
        }

        #endregion

        /// <summary>
        /// Every BeginSendMessage overload completes here, whatever form the message took.
        /// </summary>
        public static void EndSendMessage(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndSendMessage(asyncResult);
        }

        #endregion


        #region DeleteItem/DeleteFolder/EwsItemId CopyItem/.../CopyFolder/.../ MoveItem/.../Move...

        public static IAsyncResult BeginDeleteItem(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteItem(itemId, callback, state);
        }

        /// <summary>
        /// deleteMode is forwarded to Ews. The one-argument overload leaves the mode to Ews.
        /// </summary>
        public static IAsyncResult BeginDeleteItem(this Ews instance, EwsItemId itemId, EwsDeleteMode deleteMode, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteItem(itemId, deleteMode, callback, state);
        }

        public static void EndDeleteItem(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndDeleteItem(asyncResult);
        }

        public static IAsyncResult BeginCopyItem(this Ews instance, EwsItemId itemId, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginCopyItem(itemId, folderId, callback, state);
        }

        /// <summary>
        /// The copy gets its own id, returned here. The source itemId still refers to the original.
        /// </summary>
        public static EwsItemId EndCopyItem(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndCopyItem(asyncResult);
        }

        public static IAsyncResult BeginMoveItem(this Ews instance, EwsItemId itemId, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginMoveItem(itemId, folderId, callback, state);
        }

        /// <summary>
        /// Use the id returned here after the move, not the itemId passed to BeginMoveItem.
        /// </summary>
        public static EwsItemId EndMoveItem(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndMoveItem(asyncResult);
        }

        public static IAsyncResult BeginExportItem(this Ews instance, EwsItemId itemId, AsyncCallback callback, object state)
        {
            return instance.BeginExportItem(itemId, callback, state);
        }

        /// <summary>
        /// The byte array is whatever Ews exported. BeginImportItem accepts data of that form back
        /// into a folder.
        /// </summary>
        public static byte[] EndExportItem(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndExportItem(asyncResult);
        }

        /// <summary>
        /// Keep itemData unmodified until EndImportItem returns, because the array is passed by
        /// reference.
        /// </summary>
        public static IAsyncResult BeginImportItem(this Ews instance, EwsFolderId folderId, byte[] itemData, AsyncCallback callback, object state)
        {
            return instance.BeginImportItem(folderId, itemData, callback, state);
        }

        public static EwsItemId EndImportItem(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndImportItem(asyncResult);
        }

        public static IAsyncResult BeginCopyFolder(this Ews instance, EwsFolderId folderId, EwsFolderId targetFolderId, AsyncCallback callback, object state)
        {
            return instance.BeginCopyFolder(folderId, targetFolderId, callback, state);
        }

        public static EwsFolderId EndCopyFolder(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndCopyFolder(asyncResult);
        }

        public static IAsyncResult BeginCreateFolder(this Ews instance, EwsFolderId parentId, string folderName, AsyncCallback callback, object state)
        {
            return instance.BeginCreateFolder(parentId, folderName, callback, state);
        }

        public static EwsFolderId EndCreateFolder(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndCreateFolder(asyncResult);
        }

        public static IAsyncResult BeginDeleteFolder(this Ews instance, EwsFolderId folderId, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteFolder(folderId, callback, state);
        }

        public static void EndDeleteFolder(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndDeleteFolder(asyncResult);
        }

        /// <summary>
        /// deleteSubfolders is an EwsDeleteScope value, not a bool. It decides how far the deletion
        /// reaches.
        /// </summary>
        public static IAsyncResult BeginDeleteFolderContent(this Ews instance, EwsFolderId folderId, EwsDeleteScope deleteSubfolders, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteFolderContent(folderId, deleteSubfolders, callback, state);
        }

        public static void EndDeleteFolderContent(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndDeleteFolderContent(asyncResult);
        }

        public static IAsyncResult BeginMoveFolder(this Ews instance, EwsFolderId folderId, EwsFolderId targetFolderId, AsyncCallback callback, object state)
        {
            return instance.BeginMoveFolder(folderId, targetFolderId, callback, state);
        }

        /// <summary>
        /// As with items, the moved folder's id comes from this return value.
        /// </summary>
        public static EwsFolderId EndMoveFolder(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndMoveFolder(asyncResult);
        }

        #endregion


        #region Attachments manipulation

        #region AddAttachment

        /// <summary>
        /// The file-path overloads read from disk. The Stream overloads read from input, which the
        /// caller keeps open until EndAddAttachment.
        /// </summary>
        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, string filePath, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, filePath, callback, state);
        }

        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, string filePath, string contentType, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, filePath, contentType, callback, state);
        }

        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, string name, Stream input, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, name, input, callback, state);
        }

        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, string name, Stream input, string contentType, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, name, input, contentType, callback, state);
        }

        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, MimeMessage message, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, message, callback, state);
        }

        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, MailMessage mail, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, mail, callback, state);
        }

        /// <summary>
        /// mimeContent is passed by reference. Leave it unchanged until EndAddAttachment returns.
        /// </summary>
        public static IAsyncResult BeginAddAttachment(this Ews instance, EwsItemId itemId, string name, byte[] mimeContent, AsyncCallback callback, object state)
        {
            return instance.BeginAddAttachment(itemId, name, mimeContent, callback, state);
        }

        /// <summary>
        /// All BeginAddAttachment overloads complete here. The returned id is what
        /// BeginGetAttachment and BeginDeleteAttachment take.
        /// </summary>
        public static EwsAttachmentId EndAddAttachment(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndAddAttachment(asyncResult);
        }

        #endregion

        public static IAsyncResult BeginGetAttachment(this Ews instance, EwsAttachmentId attachmentId, AsyncCallback callback, object state)
        {
            return instance.BeginGetAttachment(attachmentId, callback, state);
        }

        public static Attachment EndGetAttachment(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndGetAttachment(asyncResult);
        }

        public static IAsyncResult BeginDeleteAttachment(this Ews instance, EwsAttachmentId attachmentId, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteAttachment(attachmentId, callback, state);
        }

        public static void EndDeleteAttachment(this Ews instance, IAsyncResult asyncResult)
        {
            instance.EndDeleteAttachment(asyncResult);
        }

        #endregion

        #region Address resolution

        public static IAsyncResult BeginResolveNames(this Ews instance, string name, AsyncCallback callback, object state)
        {
            return instance.BeginResolveNames(name, callback, state);
        }

        /// <summary>
        /// The list holds all the matches for name that Ews returns.
        /// </summary>
        public static IList<EwsResolvedName> EndResolveNames(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndResolveNames(asyncResult);
        }

        #endregion


        #region Folder manipulation

        public static IAsyncResult BeginRenameFolder(this Ews instance, EwsFolderId folderId, string newName, AsyncCallback callback, object state)
        {
            return instance.BeginRenameFolder(folderId, newName, callback, state);
        }

        /// <summary>
        /// Take the id returned here for later calls on the renamed folder.
        /// </summary>
        public static EwsFolderId EndRenameFolder(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndRenameFolder(asyncResult);
        }

        #endregion
        #region Item manipulation

#if EWS_ITEM_METADATA // EwsItemMetadata exists nowhere
        public static IAsyncResult BeginUpdateItem(this Ews instance, EwsItemId itemId, EwsItemMetadata metadata, AsyncCallback callback, object state)
        {
            return instance.BeginUpdateItem(itemId, metadata, callback, state);
        }
#endif

#if EWS_ITEM_METADATA // EwsItemMetadata exists nowhere
        /// <summary>
        /// The returned id is the one to use after the update.
        /// </summary>
        public static EwsItemId EndUpdateItem(this Ews instance, IAsyncResult asyncResult)
        {
            return instance.EndUpdateItem(asyncResult);
        }
#endif
        #endregion
    }
}
