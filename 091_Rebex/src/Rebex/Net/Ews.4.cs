using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Rebex.IO;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;
using Rebex.Exchange;
using Rebex;
using Rebex.Mime;

namespace Rebex.Net
{
    /// <summary>
    /// Implements the Exchange Web Services (EWS) protocol over the HTTP/HTTPS protocol.
    /// </summary>
    public partial class Ews : NetworkSession, ISslNetworkSession, IDisposable
    {
        /// <summary>
        /// Begins importing an item into the folder.
        /// </summary>
        public Task<EwsItemId> ImportItemAsync(EwsFolderId folderId, byte[] itemData, object state = null)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (itemData == null)
            {
                throw new ArgumentNullException("itemData");
            }
            // An empty array is rejected here, before the session is touched, so the server never
            // receives an empty import.
            if (itemData.Length == 0)
            {
                throw new ArgumentException("Missing data to import.", "itemData");
            }
            CU();
            // The version check runs after CU, so the server version is read from the session;
            // older servers fail here with EwsException before any request is sent.
            if (U.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
            {
                throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ImportItem' action.", EwsExceptionStatus.OperationFailure);
            }
            return LN<EwsItemId>(this, kz.MC, state, new object[] { folderId, itemData });
        }

        internal EwsItemId EndImportItem(IAsyncResult iar)
        {
            // The operation name and kind passed here must match what ImportItemAsync started, or
            // the result cannot be matched to its request.
            return (EwsItemId)QG(iar, this, "ImportItem", new Enum[] { kz.MC });
        }

        internal IAsyncResult BeginCopyFolder(EwsFolderId folderId, EwsFolderId targetFolderId, AsyncCallback callback, object state)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (targetFolderId == null)
            {
                throw new ArgumentNullException("targetFolderId");
            }
            CU();
            // Every Begin method below validates exactly like its Task twin and then starts the
            // same operation kind; change both together.
            return JG(false, this, kz.DW, callback, state, new object[] { folderId, targetFolderId });
        }

        /// <overloads>
        /// <summary>
        /// Begins copying the folder to a new location.
        /// </summary>
        /// <remarks>
        /// This method copies the folder (specified in the <paramref name="folderId"/> parameter)
        /// to another folder specified in the <paramref name="targetFolderId"/> parameter.
        /// </remarks>
        /// </overloads>
        public Task<EwsFolderId> CopyFolderAsync(EwsFolderId folderId, EwsFolderId targetFolderId, object state = null)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (targetFolderId == null)
            {
                throw new ArgumentNullException("targetFolderId");
            }
            CU();
            return LN<EwsFolderId>(this, kz.DW, state, new object[] { folderId, targetFolderId });
        }

        internal EwsFolderId EndCopyFolder(IAsyncResult iar)
        {
            return (EwsFolderId)QG(iar, this, "CopyFolder", new Enum[] { kz.DW });
        }

        internal IAsyncResult BeginCreateFolder(EwsFolderId parentId, string folderName, AsyncCallback callback, object state)
        {
            if (parentId == null)
            {
                throw new ArgumentNullException("parentId");
            }
            if (folderName == null)
            {
                throw new ArgumentNullException("folderName");
            }
            // Only the empty string is rejected; a name of spaces passes here and is left to the
            // server.
            if (folderName == String.Empty)
            {
                throw new ArgumentException("Folder name cannot be empty.", "folderName");
            }
            CU();
            return JG(false, this, kz.CW, callback, state, new object[] { parentId, folderName });
        }

        /// <overloads>
        /// <summary>
        /// Begins creating a new subfolder in the existing folder.
        /// </summary>
        /// </overloads>
        public Task<EwsFolderId> CreateFolderAsync(EwsFolderId parentId, string folderName, object state = null)
        {
            if (parentId == null)
            {
                throw new ArgumentNullException("parentId");
            }
            if (folderName == null)
            {
                throw new ArgumentNullException("folderName");
            }
            if (folderName == String.Empty)
            {
                throw new ArgumentException("Folder name cannot be empty.", "folderName");
            }
            CU();
            return LN<EwsFolderId>(this, kz.CW, state, new object[] { parentId, folderName });
        }

        internal EwsFolderId EndCreateFolder(IAsyncResult iar)
        {
            return (EwsFolderId)QG(iar, this, "CreateFolder", new Enum[] { kz.CW });
        }

        internal IAsyncResult BeginDeleteFolder(EwsFolderId folderId, AsyncCallback callback, object state)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            CU();
            return JG(false, this, kz.WW, callback, state, new object[] { folderId });
        }

        /// <overloads>
        /// <summary>
        /// Begins deleting an existing folder.
        /// </summary>
        /// </overloads>
        public Task DeleteFolderAsync(EwsFolderId folderId, object state = null)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            CU();
            return LN<object>(this, kz.WW, state, new object[] { folderId });
        }

        internal void EndDeleteFolder(IAsyncResult iar)
        {
            QG(iar, this, "DeleteFolder", new Enum[] { kz.WW });
        }

        internal IAsyncResult BeginDeleteFolderContent(EwsFolderId folderId, EwsDeleteScope deleteSubfolders, AsyncCallback callback, object state)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            CU();
            // Same version limit as ImportItem; Begin and Task forms must keep identical checks,
            // since both start the same operation kind.
            if (U.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
            {
                throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'DeleteFolderContent' action.", EwsExceptionStatus.OperationFailure);
            }
            return JG(false, this, kz.YW, callback, state, new object[] { folderId, deleteSubfolders });
        }

        /// <overloads>
        /// <summary>
        /// Begins deleting the content of the existing folders.
        /// </summary>
        /// </overloads>
        public Task DeleteFolderContentAsync(EwsFolderId folderId, EwsDeleteScope deleteSubfolders, object state = null)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            CU();
            if (U.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
            {
                throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'DeleteFolderContent' action.", EwsExceptionStatus.OperationFailure);
            }
            return LN<object>(this, kz.YW, state, new object[] { folderId, deleteSubfolders });
        }

        internal void EndDeleteFolderContent(IAsyncResult iar)
        {
            QG(iar, this, "DeleteFolderContent", new Enum[] { kz.YW });
        }

        internal IAsyncResult BeginMoveFolder(EwsFolderId folderId, EwsFolderId targetFolderId, AsyncCallback callback, object state)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (targetFolderId == null)
            {
                throw new ArgumentNullException("targetFolderId");
            }
            CU();
            return JG(false, this, kz.OW, callback, state, new object[] { folderId, targetFolderId });
        }

        /// <overloads>
        /// <summary>
        /// Begins moving the folder to a new location in another folder.
        /// </summary>
        /// </overloads>
        public Task<EwsFolderId> MoveFolderAsync(EwsFolderId folderId, EwsFolderId targetFolderId, object state = null)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (targetFolderId == null)
            {
                throw new ArgumentNullException("targetFolderId");
            }
            CU();
            return LN<EwsFolderId>(this, kz.OW, state, new object[] { folderId, targetFolderId });
        }

        internal EwsFolderId EndMoveFolder(IAsyncResult iar)
        {
            return (EwsFolderId)QG(iar, this, "MoveFolder", new Enum[] { kz.OW });
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, string filePath, AsyncCallback callback, object state)
        {
            // Without a content type the attachment is sent as generic binary.
            return BeginAddAttachment(itemId, filePath, "application/octet-stream", callback, state);
        }

        /// <overloads>
        /// <summary>
        /// Begins adding a file attachment to an existing item in the Exchange Store.
        /// </summary>
        /// <remarks>
        /// This method adds an attachment to an item identified by the itemId.
        /// </remarks>
        /// </overloads>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, string filePath, object state = null)
        {
            return AddAttachmentAsync(itemId, filePath, "application/octet-stream", state);
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, string filePath, string contentType, AsyncCallback callback, object state)
        {
           if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }
            if (filePath == String.Empty)
            {
                throw new ArgumentException("File path cannot be empty.", "filePath");
            }
            // The file is checked and read at call time, so later changes to the file do not
            // affect the queued request.
            if (!File.Exists(filePath))
            {
                throw new ArgumentException("File could not be found.");
            }
            // Null or empty content type falls back to application/octet-stream instead of
            // failing.
            if (String.IsNullOrEmpty(contentType))
            {
                contentType = "application/octet-stream";
            }
            CU();
            // Only the file name is sent as the attachment name; for example "C:\docs\a.pdf"
            // becomes "a.pdf".
            return JG(false, this, kz.AW, callback, state, new object[] { itemId, Path.GetFileName(filePath), UU(filePath), contentType });
        }

        /// <summary>
        /// Begins adding a file attachment to an existing item in the Exchange Store and
        /// specifies the attachment's content type.
        /// </summary>
        /// <remarks>
        /// This method adds an attachment to an item identified by the itemId.
        /// </remarks>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, string filePath, string contentType, object state = null)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }
            if (filePath == String.Empty)
            {
                throw new ArgumentException("File path cannot be empty.", "filePath");
            }
            if (!File.Exists(filePath))
            {
                throw new ArgumentException("File could not be found.");
            }
            if (String.IsNullOrEmpty(contentType))
            {
                contentType = "application/octet-stream";
            }
            CU();
            return LN<EwsAttachmentId>(this, kz.AW, state, new object[] { itemId, Path.GetFileName(filePath), UU(filePath), contentType });
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, string name, Stream input, AsyncCallback callback, object state)
        {
            return BeginAddAttachment(itemId, name, input, "application/octet-stream", callback, state);
        }

        /// <overloads>
        /// <summary>
        /// Begins adding a file attachment to an existing item in the Exchange Store.
        /// </summary>
        /// <remarks>
        /// This method adds an attachment to an item identified by the itemId.
        /// </remarks>
        /// </overloads>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, string name, Stream input, object state = null)
        {
            return AddAttachmentAsync(itemId, name, input, "application/octet-stream", state);
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, string name, Stream input, string contentType, AsyncCallback callback, object state)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            // The stream must be readable now, because its content is taken at call time, before
            // the operation runs.
            if (!input.CanRead)
            {
                throw new ArgumentException("Stream is not readable.", "input");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name == String.Empty)
            {
                throw new ArgumentException("Name of the attachment cannot be empty.", "name");
            }
            if (String.IsNullOrEmpty(contentType))
            {
                contentType = "application/octet-stream";
            }
            CU();
            return JG(false, this, kz.AW, callback, state, new object[] { itemId, name, GU(input), contentType });
        }

        /// <summary>
        /// Begins adding a file attachment to an existing item in the Exchange Store and
        /// specifies the attachment's content type.
        /// </summary>
        /// <remarks>
        /// This method adds an attachment to an item identified by the itemId.
        /// </remarks>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, string name, Stream input, string contentType, object state = null)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (!input.CanRead)
            {
                throw new ArgumentException("Stream is not readable.", "input");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name == String.Empty)
            {
                throw new ArgumentException("Name of the attachment cannot be empty.", "name");
            }
            if (String.IsNullOrEmpty(contentType))
            {
                contentType = "application/octet-stream";
            }
            CU();
            return LN<EwsAttachmentId>(this, kz.AW, state, new object[] { itemId, name, GU(input), contentType });
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, MimeMessage mail, AsyncCallback callback, object state)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (mail == null)
            {
                throw new ArgumentNullException("mail");
            }
            // The subject is required; an empty one is rejected before the session is touched.
            if (mail.Subject == null || mail.Subject == String.Empty)
            {
                throw new ArgumentException("Mail subject cannot be empty.");
            }
            CU();
            return JG(false, this, kz.TW, callback, state, new object[] { itemId, mail });
        }

        /// <summary>
        /// Begins adding an item attachment to an existing item on the Exchange Server.
        /// </summary>
        /// <param name="itemId">Identifier of an existing item.</param>
        /// <param name="message">A MIME <see cref="MimeMessage"/> message.
        /// The subject of the message must not be empty.</param>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, MimeMessage message, object state = null)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }

            if (message == null)
            {
                throw new ArgumentNullException("mail");
            }


            if (message.Subject == null || message.Subject == String.Empty)
            {
                throw new ArgumentException("Mail subject cannot be empty.");
            }

            CU();
            return LN<EwsAttachmentId>(this, kz.TW, state, new object[] { itemId, message });
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, MailMessage mail, AsyncCallback callback, object state)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (mail == null)
            {
                throw new ArgumentNullException("mail");
            }
            if (mail.Subject == null || mail.Subject == String.Empty)
            {
                throw new ArgumentException("Mail subject cannot be empty.");
            }
            CU();
            // The message is serialized here, so edits to it after this call are not sent; its
            // subject becomes the attachment name.
            return JG(false, this, kz.JW, callback, state, new object[] { itemId, mail.Subject, mail.ToByteArray() });
        }

        /// <summary>
        /// Begins adding an item attachment to an existing item on the Exchange Server.
        /// </summary>
        /// <param name="itemId">Identifier of an existing item.</param>
        /// <param name="mail">A mail message (<see cref="MailMessage"/>).
        /// Subject of the mail message is used as the name of the item attachment.</param>
        /// <remarks>
        /// This method serializes a mail message (<see cref="MailMessage"/>)
        /// and it passes the message as an item attachment.
        /// </remarks>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, MailMessage mail, object state = null)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (mail == null)
            {
                throw new ArgumentNullException("mail");
            }
            if (mail.Subject == null || mail.Subject == String.Empty)
            {
                throw new ArgumentException("Mail subject cannot be empty.");
            }
            CU();
            return LN<EwsAttachmentId>(this, kz.JW, state, new object[] { itemId, mail.Subject, mail.ToByteArray() });
        }

        internal IAsyncResult BeginAddAttachment(EwsItemId itemId, string name, byte[] mimeContent, AsyncCallback callback, object state)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name == String.Empty)
            {
                throw new ArgumentException("Name of the attachment cannot be empty.", "name");
            }
            if (mimeContent == null)
            {
                throw new ArgumentNullException("mimeContent");
            }
            // An empty byte array is rejected like null, so the server always gets some MIME
            // content.
            if (mimeContent.Length == 0)
            {
                throw new ArgumentException("Mime content cannot be empty.", "mimeContent");
            }
            CU();
            return JG(false, this, kz.JW, callback, state, new object[] { itemId, name, mimeContent });
        }

        /// <summary>
        /// Begins adding an item attachment to the existing item on the Exchange Server.
        /// </summary>
        /// <param name="itemId">Identifier of the existing item.</param>
        /// <param name="name">Name of the attachment.</param>
        /// <param name="mimeContent">The MIME content of the message in bytes.</param>
        public Task<EwsAttachmentId> AddAttachmentAsync(EwsItemId itemId, string name, byte[] mimeContent, object state = null)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name == String.Empty)
            {
                throw new ArgumentException("Name of the attachment cannot be empty.", "name");
            }
            if (mimeContent == null)
            {
                throw new ArgumentNullException("mimeContent");
            }
            if (mimeContent.Length == 0)
            {
                throw new ArgumentException("Mime content cannot be empty.", "mimeContent");
            }
            CU();
            return LN<EwsAttachmentId>(this, kz.JW, state, new object[] { itemId, name, mimeContent });
        }

        internal EwsAttachmentId EndAddAttachment(IAsyncResult iar)
        {
            // File, MIME-message and byte-content attachments all start different operation kinds,
            // so this end method accepts any of the three.
            return (EwsAttachmentId)QG(iar, this, "AddAttachment", new Enum[] { kz.AW,
                kz.TW,
                kz.JW });
        }

        internal IAsyncResult BeginGetAttachment(EwsAttachmentId attachmentId, AsyncCallback callback, object state)
        {
            if (attachmentId == null)
            {
                throw new ArgumentNullException("attachmentId");
            }

            CU();
            return JG(false, this, kz.RW, callback, state, new object[] { attachmentId });
        }

        /// <overloads>
        /// <summary>
        /// Begins getting an existing attachment.
        /// </summary>
        /// </overloads>
        public Task<Attachment> GetAttachmentAsync(EwsAttachmentId attachmentId, object state = null)
        {
            if (attachmentId == null)
            {
                throw new ArgumentNullException("attachmentId");
            }

            CU();
            return LN<Attachment>(this, kz.RW, state, new object[] { attachmentId });
        }

        internal Attachment EndGetAttachment(IAsyncResult iar)
        {
            return (Attachment)QG(iar, this, "GetAttachment", new Enum[] { kz.RW });
        }

        internal IAsyncResult BeginDeleteAttachment(EwsAttachmentId attachmentId, AsyncCallback callback, object state)
        {
            if (attachmentId == null)
            {
                throw new ArgumentNullException("attachmentId");
            }

            CU();
            return JG(false, this, kz.QW, callback, state, new object[] { attachmentId });
        }

        /// <overloads>
        /// <summary>
        /// Begins deleting an existing attachment.
        /// </summary>
        /// </overloads>
        public Task DeleteAttachmentAsync(EwsAttachmentId attachmentId, object state = null)
        {
            if (attachmentId == null)
            {
                throw new ArgumentNullException("attachmentId");
            }

            CU();
            return LN<object>(this, kz.QW, state, new object[] { attachmentId });
        }

        internal void EndDeleteAttachment(IAsyncResult iar)
        {
            QG(iar, this, "DeleteAttachment", new Enum[] { kz.QW });
        }

        internal IAsyncResult BeginResolveNames(string name, AsyncCallback callback, object state)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // Only null and the empty string are rejected; partial names are passed to the server
            // as given.
            if (name == String.Empty)
            {
                throw new ArgumentException("Name to resolve cannot be empty.", "name");
            }

            CU();
            return JG(false, this, kz.KW, callback, state, new object[] { name });
        }

        /// <summary>
        /// Begins an asynchronous resolving of the recipient names.
        /// </summary>
        /// <param name="name">Name to resolve.</param>
        public Task<System.Collections.Generic.IList<EwsResolvedName>> ResolveNamesAsync(string name, object state = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name == String.Empty)
            {
                throw new ArgumentException("Name to resolve cannot be empty.", "name");
            }

            CU();
            return LN<System.Collections.Generic.IList<EwsResolvedName>>(this, kz.KW, state, new object[] { name });
        }

        internal System.Collections.Generic.IList<EwsResolvedName> EndResolveNames(IAsyncResult iar)
        {
            return (System.Collections.Generic.IList<EwsResolvedName>)QG(iar, this, "ResolveNames", new Enum[] { kz.KW });
        }

        internal IAsyncResult BeginRenameFolder(EwsFolderId folderId, string newName, AsyncCallback callback, object state)
        {
            // check the parameters
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (newName == null)
            {
                throw new ArgumentNullException("newName");
            }
            // Renaming follows the same name rule as creating: null and empty are rejected.
            if (newName == String.Empty)
            {
                throw new ArgumentException("Folder name cannot be empty.", "newName");
            }

            CU();

            return JG(false, this, kz.UW, callback, state, new object[] { folderId, newName });
        }

        /// <overloads>
        /// <summary>
        /// Begins renaming an existing folder in a mailbox.
        /// </summary>
        /// </overloads>
        public Task<EwsFolderId> RenameFolderAsync(EwsFolderId folderId, string newName, object state = null)
        {
            // check the parameters
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            if (newName == null)
            {
                throw new ArgumentNullException("newName");
            }
            if (newName == String.Empty)
            {
                throw new ArgumentException("Folder name cannot be empty.", "newName");
            }

            CU();

            return LN<EwsFolderId>(this, kz.UW, state, new object[] { folderId, newName });
        }

        internal EwsFolderId EndRenameFolder(IAsyncResult iar)
        {
            return (EwsFolderId)QG(iar, this, "RenameFolder", new Enum[] { kz.UW });
        }

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
        internal IAsyncResult BeginUpdateItem(EwsItemId itemId, EwsItemMetadata metadata, AsyncCallback callback, object state)
        {
            // check the parameters
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            // Null metadata is refused; an update with nothing to change is not sent.
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }
            CU();
            return JG(false, this, kz.GW, callback, state, new object[] { itemId, metadata });
        }
#endif

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
        /// <overloads>
        /// <summary>
        /// Begins the execution of updating an item on the Exchange Server.
        /// </summary>
        /// <param name="itemId">The identifier of the item to update.</param>
        /// <param name="metadata">Profile of the item.</param>
        /// <returns>The identifier of the updated item.</returns>
        /// <remarks>
        /// This method updates the item with new profile (<see cref="EwsItemMetadata"/>).
        /// </remarks>
        /// </overloads>
        public Task<EwsItemId> UpdateItemAsync(EwsItemId itemId, EwsItemMetadata metadata, object state = null)
        {
            // check the parameters
            if (itemId == null)
            {
                throw new ArgumentNullException("itemId");
            }
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }
            CU();
            return LN<EwsItemId>(this, kz.GW, state, new object[] { itemId, metadata });
        }
#endif

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
        internal EwsItemId EndUpdateItem(IAsyncResult iar)
        {
            return (EwsItemId)QG(iar, this, "UpdateItem", new Enum[] { kz.GW });
        }
#endif

        /// <summary>
        /// Always reports success; any failure inside TG propagates as an exception instead.
        /// </summary>
        private bool DisconnectCore()
        {
            TG();
            return true;
        }

        private EwsAuthentication[] ListAuthenticationMethods()
        {
            // J may still be empty if the probe did not fill it, so the methods are read from the
            // HTTP object the first time and cached.
            if (!J.HasValue)
            {
                J = C.SupportedAuthenticationMethods;
            }
            // The list follows the order of the checks below, and is empty when no bit is set and
            // OAuth is off.
            List<EwsAuthentication> methods = new List<EwsAuthentication>();
            if ((J.Value & PGO.C) != 0)
            {
                methods.Add(EwsAuthentication.Basic);
            }
            if ((J.Value & PGO.O) != 0)
            {
                methods.Add(EwsAuthentication.Ntlm);
            }
            if ((J.Value & PGO.A) != 0)
            {
                methods.Add(EwsAuthentication.Kerberos);
            }
            if ((J.Value & PGO.T) != 0)
            {
                methods.Add(EwsAuthentication.Negotiate);
            }
            // OAuth 2.0 is not an HTTP challenge scheme, so it is listed only when the connect
            // probe saw the X-OAuth-Enabled header, not from the flag bits above.
            if (R)
            {
                methods.Add(EwsAuthentication.OAuth20);
            }
            return methods.ToArray();
        }

        private sealed class ConnectState
        {
            /// <summary>
            /// Holds the connect arguments so the probe can run as one unit against its owning
            /// session.
            /// </summary>
            public Ews Owner;
            public string ServerName;
            public int Port;
            public SslMode Security;
            public string Scheme;

            public bool Connect()
            {
                Owner.Settings.CultureOrInvariant = CultureInfo.CurrentCulture;
                // ServerName is appended after the scheme, so it may carry its own host and port;
                // only the host part and the resolved port reach the HTTP object below.
                Uri uri = new Uri(Scheme + "://" + ServerName);
                int port = Port <= 0 ? uri.Port : Port;

                BGO http = new BGO(uri.Host, port, Security != SslMode.None, SocketFactoryHelper.WithLogWriter(Owner.Z, Owner.LogWriter));
                http.MC = Owner.I;
                http.Parameters = Owner.WU(ServerName);
                http.LC = QK.OC(Owner.LogWriter, Owner.GetType(), Owner.InstanceId, true);

                Owner.UN(LogLevel.Info, "Connecting to {0}://{1}:{2} using {3} {4}.",
                    new object[] { Scheme, ServerName, uri.Port, Ews.D, ComponentInfo.GetVersion(Owner.GetType()) });

                http.TW();
                Uri wsdl = new Uri(uri, "/EWS/Services.wsdl");
                http.OW(wsdl.AbsolutePath);
                // HEAD fetches only the status line and headers, which is all the probe reads: the
                // status code, the advertised authentication methods and the OAuth header.
                http.Method = "HEAD";

                FGO response;
                try
                {
                    // Transport failures are rethrown as EwsException with OperationFailure, so
                    // callers of Connect only need to catch one exception type; the original stays
                    // as the inner exception.
                    response = http.KW();
                }
                catch (HttpException ex)
                {
                    throw new EwsException(ex.Message, ex, EwsExceptionStatus.OperationFailure);
                }

                // The flag stays false until every step below has succeeded, so the finally block
                // tears the session down on any failure, including the "Not an Exchange server"
                // throw.
                bool connected = false;
                try
                {
                    // The HTTP object is stored on the owner before the status is checked, so TG
                    // in the finally block has a connection to release if the probe fails.
                    Owner.C = http;
                    Owner.O = Owner.YG(http);
                    switch (response.V)
                    {
                        // 401 is expected from a server that requires credentials; it still counts
                        // as a valid endpoint, and the methods it advertises are kept for the
                        // later login.
                        case HttpStatusCode.Unauthorized:
                            Owner.J = http.SupportedAuthenticationMethods;
                            break;
                        // 200 and 403 both prove the endpoint exists; AG runs before the methods
                        // are recorded, and only in these two cases.
                        case HttpStatusCode.OK:
                        case HttpStatusCode.Forbidden:
                            Owner.AG();
                            Owner.J = http.SupportedAuthenticationMethods;
                            break;
                        // Any other status, such as 404 or a redirect, means the WSDL path is not
                        // served here, so the connection is refused.
                        default:
                            throw new EwsException("Not an Exchange server.", EwsExceptionStatus.OperationFailure);
                    }

                    // A missing header gives null, and null never equals "True", so OAuth counts
                    // as supported only when the header is present with that value in any letter
                    // case.
                    Owner.R = string.Equals(response.Headers["X-OAuth-Enabled"], "True", StringComparison.OrdinalIgnoreCase);
                    Owner.UN(LogLevel.Debug, "Server supports OAuth 2.0: {0}", new object[] { Owner.R });
                    connected = true;
                }
                finally
                {
                    if (!connected)
                    {
                        Owner.TG();
                    }
                }

                // Name and port are published only after the probe succeeded, and they come from
                // the resolved WSDL address, not the raw ServerName argument.
                Owner.ServerName = wsdl.Host;
                Owner.ServerPort = wsdl.Port;
                return true;
            }
        }

        private sealed class OAuthLoginState
        {
            public Ews Owner;
            public string AccessToken;

            public bool Login()
            {
                // The token is set before the first request, so the root-folder request below is
                // the first call that carries it and acts as the login check.
                Owner.O.AccessToken = AccessToken;
                Owner.UN(LogLevel.Info, "Authenticating to Exchange server using OAuth 2.0.", new object[0]);
                Owner.GetFolderIdCore(EwsFolderId.Root);
                Owner.SG();
                return true;
            }
        }

        private sealed class LoginState
        {
            public Ews Owner;
            public string UserName;
            public string Password;
            public PGO Methods;

            /// <summary>
            /// Applies the credentials, makes one authenticated request and records the supported
            /// methods.
            /// </summary>
            public bool Login()
            {
                // Credentials and methods must be on the HTTP object before the root-folder
                // request below, because that request is what performs the authentication.
                Owner.C.AuthenticationMethods = Methods;
                Owner.C.UserName = UserName;
                Owner.C.Password = Password;
                // Pre-authentication sends credentials with the first request instead of waiting
                // for a 401 challenge on every call.
                Owner.C.PreAuthenticate = true;
                Owner.UN(LogLevel.Info, "Authenticating to Exchange server as '" + UserName + "'.", new object[0]);
                Owner.GetFolderIdCore(EwsFolderId.Root);
                // If the request succeeded without any challenge, the server accepted the session
                // without credentials; this is only logged, not treated as an error.
                if (!Owner.C.FC)
                {
                    Owner.UN(LogLevel.Info, "Exchange server does not require authentication.", new object[0]);
                }
                // The connect probe may not have recorded the methods; fill them from this
                // authenticated exchange so ListAuthenticationMethods has data.
                if (!Owner.J.HasValue)
                {
                    Owner.J = Owner.C.SupportedAuthenticationMethods;
                }
                Owner.SG();
                return true;
            }
        }

        private sealed class ItemExistsState
        {
            public Ews Owner;
            public EwsItemId ItemId;

            public bool ItemExists()
            {
                // Existence is tested with an id-only request, so no item content is downloaded.
                MXW id = Ews.TU(ItemId);

                WZY shape = new WZY();
                shape.C = false;
                shape.O = true;
                shape.D = DefaultShapeNamesType.IdOnly;

                FBY request = new FBY();
                request.YW = new XXW[] { id };
                request.EW = shape;

                try
                {
                    CLY response = Owner.PU<CLY>(Owner.O.WW(request));
                    // An empty or missing item list counts as "not found" as well, so false is
                    // returned in both that case and the error case below.
                    return response.DA != null && response.DA.D != null && response.DA.D.Length != 0;
                }
                catch (EwsException ex)
                {
                    // Only ErrorItemNotFound maps to false; any other server error, such as access
                    // denied, is rethrown so it is not mistaken for absence.
                    if (ex.ProtocolCode == "ErrorItemNotFound")
                    {
                        return false;
                    }
                    throw;
                }
            }
        }
    }
}
