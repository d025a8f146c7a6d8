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
            CheckAuthenticated();
            // The version check runs after CheckAuthenticated, so the server version is read from the session;
            // older servers fail here with EwsException before any request is sent.
            if (serverInfo.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
            {
                throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'ImportItem' action.", EwsExceptionStatus.OperationFailure);
            }
            return CreateEapTask<EwsItemId>(this, AsyncOperation.ImportItem, state, new object[] { folderId, itemData });
        }

        internal EwsItemId EndImportItem(IAsyncResult iar)
        {
            // The operation name and kind passed here must match what ImportItemAsync started, or
            // the result cannot be matched to its request.
            return (EwsItemId)EndAsyncOperation(iar, this, "ImportItem", new Enum[] { AsyncOperation.ImportItem });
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
            CheckAuthenticated();
            // Every Begin method below validates exactly like its Task twin and then starts the
            // same operation kind; change both together.
            return BeginAsyncOperation(false, this, AsyncOperation.CopyFolder, callback, state, new object[] { folderId, targetFolderId });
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
            CheckAuthenticated();
            return CreateEapTask<EwsFolderId>(this, AsyncOperation.CopyFolder, state, new object[] { folderId, targetFolderId });
        }

        internal EwsFolderId EndCopyFolder(IAsyncResult iar)
        {
            return (EwsFolderId)EndAsyncOperation(iar, this, "CopyFolder", new Enum[] { AsyncOperation.CopyFolder });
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
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.CreateFolder, callback, state, new object[] { parentId, folderName });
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
            CheckAuthenticated();
            return CreateEapTask<EwsFolderId>(this, AsyncOperation.CreateFolder, state, new object[] { parentId, folderName });
        }

        internal EwsFolderId EndCreateFolder(IAsyncResult iar)
        {
            return (EwsFolderId)EndAsyncOperation(iar, this, "CreateFolder", new Enum[] { AsyncOperation.CreateFolder });
        }

        internal IAsyncResult BeginDeleteFolder(EwsFolderId folderId, AsyncCallback callback, object state)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.DeleteFolder, callback, state, new object[] { folderId });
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
            CheckAuthenticated();
            return CreateEapTask<object>(this, AsyncOperation.DeleteFolder, state, new object[] { folderId });
        }

        internal void EndDeleteFolder(IAsyncResult iar)
        {
            EndAsyncOperation(iar, this, "DeleteFolder", new Enum[] { AsyncOperation.DeleteFolder });
        }

        internal IAsyncResult BeginDeleteFolderContent(EwsFolderId folderId, EwsDeleteScope deleteSubfolders, AsyncCallback callback, object state)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException("folderId");
            }
            CheckAuthenticated();
            // Same version limit as ImportItem; Begin and Task forms must keep identical checks,
            // since both start the same operation kind.
            if (serverInfo.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
            {
                throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'DeleteFolderContent' action.", EwsExceptionStatus.OperationFailure);
            }
            return BeginAsyncOperation(false, this, AsyncOperation.DeleteFolderContent, callback, state, new object[] { folderId, deleteSubfolders });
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
            CheckAuthenticated();
            if (serverInfo.ExchangeVersion < ExchangeVersion.Exchange2010_SP1)
            {
                throw new EwsException("Exchange servers older than 2010 SP1 (14.1.218.15) do not support 'DeleteFolderContent' action.", EwsExceptionStatus.OperationFailure);
            }
            return CreateEapTask<object>(this, AsyncOperation.DeleteFolderContent, state, new object[] { folderId, deleteSubfolders });
        }

        internal void EndDeleteFolderContent(IAsyncResult iar)
        {
            EndAsyncOperation(iar, this, "DeleteFolderContent", new Enum[] { AsyncOperation.DeleteFolderContent });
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
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.MoveFolder, callback, state, new object[] { folderId, targetFolderId });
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
            CheckAuthenticated();
            return CreateEapTask<EwsFolderId>(this, AsyncOperation.MoveFolder, state, new object[] { folderId, targetFolderId });
        }

        internal EwsFolderId EndMoveFolder(IAsyncResult iar)
        {
            return (EwsFolderId)EndAsyncOperation(iar, this, "MoveFolder", new Enum[] { AsyncOperation.MoveFolder });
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
            CheckAuthenticated();
            // Only the file name is sent as the attachment name; for example "C:\docs\a.pdf"
            // becomes "a.pdf".
            return BeginAsyncOperation(false, this, AsyncOperation.AddAttachment, callback, state, new object[] { itemId, Path.GetFileName(filePath), ReadFileData(filePath), contentType });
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
            CheckAuthenticated();
            return CreateEapTask<EwsAttachmentId>(this, AsyncOperation.AddAttachment, state, new object[] { itemId, Path.GetFileName(filePath), ReadFileData(filePath), contentType });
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
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.AddAttachment, callback, state, new object[] { itemId, name, ReadStreamData(input), contentType });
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
            CheckAuthenticated();
            return CreateEapTask<EwsAttachmentId>(this, AsyncOperation.AddAttachment, state, new object[] { itemId, name, ReadStreamData(input), contentType });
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
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.AddMessageAttachment, callback, state, new object[] { itemId, mail });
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

            CheckAuthenticated();
            return CreateEapTask<EwsAttachmentId>(this, AsyncOperation.AddMessageAttachment, state, new object[] { itemId, message });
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
            CheckAuthenticated();
            // The message is serialized here, so edits to it after this call are not sent; its
            // subject becomes the attachment name.
            return BeginAsyncOperation(false, this, AsyncOperation.AddMimeAttachment, callback, state, new object[] { itemId, mail.Subject, mail.ToByteArray() });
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
            CheckAuthenticated();
            return CreateEapTask<EwsAttachmentId>(this, AsyncOperation.AddMimeAttachment, state, new object[] { itemId, mail.Subject, mail.ToByteArray() });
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
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.AddMimeAttachment, callback, state, new object[] { itemId, name, mimeContent });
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
            CheckAuthenticated();
            return CreateEapTask<EwsAttachmentId>(this, AsyncOperation.AddMimeAttachment, state, new object[] { itemId, name, mimeContent });
        }

        internal EwsAttachmentId EndAddAttachment(IAsyncResult iar)
        {
            // File, MIME-message and byte-content attachments all start different operation kinds,
            // so this end method accepts any of the three.
            return (EwsAttachmentId)EndAsyncOperation(iar, this, "AddAttachment", new Enum[] { AsyncOperation.AddAttachment,
                AsyncOperation.AddMessageAttachment,
                AsyncOperation.AddMimeAttachment });
        }

        internal IAsyncResult BeginGetAttachment(EwsAttachmentId attachmentId, AsyncCallback callback, object state)
        {
            if (attachmentId == null)
            {
                throw new ArgumentNullException("attachmentId");
            }

            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.GetAttachment, callback, state, new object[] { attachmentId });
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

            CheckAuthenticated();
            return CreateEapTask<Attachment>(this, AsyncOperation.GetAttachment, state, new object[] { attachmentId });
        }

        internal Attachment EndGetAttachment(IAsyncResult iar)
        {
            return (Attachment)EndAsyncOperation(iar, this, "GetAttachment", new Enum[] { AsyncOperation.GetAttachment });
        }

        internal IAsyncResult BeginDeleteAttachment(EwsAttachmentId attachmentId, AsyncCallback callback, object state)
        {
            if (attachmentId == null)
            {
                throw new ArgumentNullException("attachmentId");
            }

            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.DeleteAttachment, callback, state, new object[] { attachmentId });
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

            CheckAuthenticated();
            return CreateEapTask<object>(this, AsyncOperation.DeleteAttachment, state, new object[] { attachmentId });
        }

        internal void EndDeleteAttachment(IAsyncResult iar)
        {
            EndAsyncOperation(iar, this, "DeleteAttachment", new Enum[] { AsyncOperation.DeleteAttachment });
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

            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.ResolveNames, callback, state, new object[] { name });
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

            CheckAuthenticated();
            return CreateEapTask<System.Collections.Generic.IList<EwsResolvedName>>(this, AsyncOperation.ResolveNames, state, new object[] { name });
        }

        internal System.Collections.Generic.IList<EwsResolvedName> EndResolveNames(IAsyncResult iar)
        {
            return (System.Collections.Generic.IList<EwsResolvedName>)EndAsyncOperation(iar, this, "ResolveNames", new Enum[] { AsyncOperation.ResolveNames });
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

            CheckAuthenticated();

            return BeginAsyncOperation(false, this, AsyncOperation.RenameFolder, callback, state, new object[] { folderId, newName });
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

            CheckAuthenticated();

            return CreateEapTask<EwsFolderId>(this, AsyncOperation.RenameFolder, state, new object[] { folderId, newName });
        }

        internal EwsFolderId EndRenameFolder(IAsyncResult iar)
        {
            return (EwsFolderId)EndAsyncOperation(iar, this, "RenameFolder", new Enum[] { AsyncOperation.RenameFolder });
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
            CheckAuthenticated();
            return BeginAsyncOperation(false, this, AsyncOperation.UpdateItem, callback, state, new object[] { itemId, metadata });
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
            CheckAuthenticated();
            return CreateEapTask<EwsItemId>(this, AsyncOperation.UpdateItem, state, new object[] { itemId, metadata });
        }
#endif

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
        internal EwsItemId EndUpdateItem(IAsyncResult iar)
        {
            return (EwsItemId)EndAsyncOperation(iar, this, "UpdateItem", new Enum[] { AsyncOperation.UpdateItem });
        }
#endif

        /// <summary>
        /// Always reports success; any failure inside CloseTransport propagates as an exception instead.
        /// </summary>
        private bool DisconnectCore()
        {
            CloseTransport();
            return true;
        }

        private EwsAuthentication[] ListAuthenticationMethods()
        {
            // supportedAuthenticationMethods may still be empty if the probe did not fill it, so the methods are read from the
            // HTTP object the first time and cached.
            if (!supportedAuthenticationMethods.HasValue)
            {
                supportedAuthenticationMethods = httpTransport.SupportedAuthenticationMethods;
            }
            // The list follows the order of the checks below, and is empty when no bit is set and
            // OAuth is off.
            List<EwsAuthentication> methods = new List<EwsAuthentication>();
            if ((supportedAuthenticationMethods.Value & HttpAuthenticationSchemes.Basic) != 0)
            {
                methods.Add(EwsAuthentication.Basic);
            }
            if ((supportedAuthenticationMethods.Value & HttpAuthenticationSchemes.Ntlm) != 0)
            {
                methods.Add(EwsAuthentication.Ntlm);
            }
            if ((supportedAuthenticationMethods.Value & HttpAuthenticationSchemes.Kerberos) != 0)
            {
                methods.Add(EwsAuthentication.Kerberos);
            }
            if ((supportedAuthenticationMethods.Value & HttpAuthenticationSchemes.Negotiate) != 0)
            {
                methods.Add(EwsAuthentication.Negotiate);
            }
            // OAuth 2.0 is not an HTTP challenge scheme, so it is listed only when the connect
            // probe saw the X-OAuth-Enabled header, not from the flag bits above.
            if (oauthEnabled)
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

                EwsHttpClient http = new EwsHttpClient(uri.Host, port, Security != SslMode.None, SocketFactoryHelper.WithLogWriter(Owner.socketFactory, Owner.LogWriter));
                http.Timeout = Owner.timeoutMilliseconds;
                http.Parameters = Owner.GetTlsParameters(ServerName);
                http.LogWriter = SessionLogWriter.Create(Owner.LogWriter, Owner.GetType(), Owner.InstanceId, true);

                Owner.WriteLogMessage(LogLevel.Info, "Connecting to {0}://{1}:{2} using {3} {4}.",
                    new object[] { Scheme, ServerName, uri.Port, Ews.ObjectName, ComponentInfo.GetVersion(Owner.GetType()) });

                http.ResetConnection();
                Uri wsdl = new Uri(uri, "/EWS/Services.wsdl");
                http.BeginRequest(wsdl.AbsolutePath);
                // HEAD fetches only the status line and headers, which is all the probe reads: the
                // status code, the advertised authentication methods and the OAuth header.
                http.Method = "HEAD";

                EwsHttpResponse response;
                try
                {
                    // Transport failures are rethrown as EwsException with OperationFailure, so
                    // callers of Connect only need to catch one exception type; the original stays
                    // as the inner exception.
                    response = http.GetResponse();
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
                    // The HTTP object is stored on the owner before the status is checked, so CloseTransport
                    // in the finally block has a connection to release if the probe fails.
                    Owner.httpTransport = http;
                    Owner.soapClient = Owner.CreateSoapClient(http);
                    switch (response.StatusCode)
                    {
                        // 401 is expected from a server that requires credentials; it still counts
                        // as a valid endpoint, and the methods it advertises are kept for the
                        // later login.
                        case HttpStatusCode.Unauthorized:
                            Owner.supportedAuthenticationMethods = http.SupportedAuthenticationMethods;
                            break;
                        // 200 and 403 both prove the endpoint exists; ProbeAuthentication runs before the methods
                        // are recorded, and only in these two cases.
                        case HttpStatusCode.OK:
                        case HttpStatusCode.Forbidden:
                            Owner.ProbeAuthentication();
                            Owner.supportedAuthenticationMethods = http.SupportedAuthenticationMethods;
                            break;
                        // Any other status, such as 404 or a redirect, means the WSDL path is not
                        // served here, so the connection is refused.
                        default:
                            throw new EwsException("Not an Exchange server.", EwsExceptionStatus.OperationFailure);
                    }

                    // A missing header gives null, and null never equals "True", so OAuth counts
                    // as supported only when the header is present with that value in any letter
                    // case.
                    Owner.oauthEnabled = string.Equals(response.Headers["X-OAuth-Enabled"], "True", StringComparison.OrdinalIgnoreCase);
                    Owner.WriteLogMessage(LogLevel.Debug, "Server supports OAuth 2.0: {0}", new object[] { Owner.oauthEnabled });
                    connected = true;
                }
                finally
                {
                    if (!connected)
                    {
                        Owner.CloseTransport();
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
                Owner.soapClient.AccessToken = AccessToken;
                Owner.WriteLogMessage(LogLevel.Info, "Authenticating to Exchange server using OAuth 2.0.", new object[0]);
                Owner.GetFolderIdCore(EwsFolderId.Root);
                Owner.CompleteLogin();
                return true;
            }
        }

        private sealed class LoginState
        {
            public Ews Owner;
            public string UserName;
            public string Password;
            public HttpAuthenticationSchemes Methods;

            /// <summary>
            /// Applies the credentials, makes one authenticated request and records the supported
            /// methods.
            /// </summary>
            public bool Login()
            {
                // Credentials and methods must be on the HTTP object before the root-folder
                // request below, because that request is what performs the authentication.
                Owner.httpTransport.AuthenticationMethods = Methods;
                Owner.httpTransport.UserName = UserName;
                Owner.httpTransport.Password = Password;
                // Pre-authentication sends credentials with the first request instead of waiting
                // for a 401 challenge on every call.
                Owner.httpTransport.PreAuthenticate = true;
                Owner.WriteLogMessage(LogLevel.Info, "Authenticating to Exchange server as '" + UserName + "'.", new object[0]);
                Owner.GetFolderIdCore(EwsFolderId.Root);
                // If the request succeeded without any challenge, the server accepted the session
                // without credentials; this is only logged, not treated as an error.
                if (!Owner.httpTransport.SentCredentials)
                {
                    Owner.WriteLogMessage(LogLevel.Info, "Exchange server does not require authentication.", new object[0]);
                }
                // The connect probe may not have recorded the methods; fill them from this
                // authenticated exchange so ListAuthenticationMethods has data.
                if (!Owner.supportedAuthenticationMethods.HasValue)
                {
                    Owner.supportedAuthenticationMethods = Owner.httpTransport.SupportedAuthenticationMethods;
                }
                Owner.CompleteLogin();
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
                ItemId id = Ews.ToNativeItemId(ItemId);

                ItemShape shape = new ItemShape();
                shape.IncludeMimeContent = false;
                shape.IncludeMimeContentSpecified = true;
                shape.BaseShape = DefaultShapeNamesType.IdOnly;

                GetItemType request = new GetItemType();
                request.ItemIds = new BaseItemId[] { id };
                request.ItemShape = shape;

                try
                {
                    ItemInfoResponseMessage response = Owner.GetResponseMessage<ItemInfoResponseMessage>(Owner.soapClient.GetItem(request));
                    // An empty or missing item list counts as "not found" as well, so false is
                    // returned in both that case and the error case below.
                    return response.Items != null && response.Items.Items != null && response.Items.Items.Length != 0;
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
