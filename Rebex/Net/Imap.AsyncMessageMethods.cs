namespace Rebex.Net
{
    #region using directives

    using System;
    using System.IO;
    using Rebex.Mime;
    using Rebex.Mime.Headers;
    using Rebex;
    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    /// Implements the IMAP client.
    /// </summary>
    public partial class Imap : NetworkSession, ISslNetworkSession, IDisposable
    {
        #region Async.Task overloads (generated)

        #region SetMessageFlags

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId" or @name="action" or @name="flags"]' />
        internal IAsyncResult BeginSetMessageFlags(string uniqueId, ImapFlagAction action, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            // This overload has no keywords parameter, so it passes null for keywords. Only the
            // flags are changed.
            return this.BeginSetMessageFlags(ImapMessageSet.FromUniqueId(uniqueId), action, flags, null, callback, state);
        }

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber" or @name="action" or @name="flags" or @name="keywords"]' />
        internal IAsyncResult BeginSetMessageFlags(int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // The set is built from a single sequence number. The keywords array is forwarded
            // unchanged, and null is allowed.
            return this.BeginSetMessageFlags(ImapMessageSet.FromSequenceNumber(sequenceNumber), action, flags, keywords, callback, state);
        }

        // SetMessageFlagsAsync(int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="action" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="SetMessageFlags" />
        public System.Threading.Tasks.Task SetMessageFlagsAsync(int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // This forwards to the ImapMessageSet overload, so any argument checks on the set
            // apply there.
            return this.SetMessageFlagsAsync(ImapMessageSet.FromSequenceNumber(sequenceNumber), action, flags, keywords, state);
        }
        #endregion

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId" or @name="action" or @name="flags" or @name="keywords"]' />
        internal IAsyncResult BeginSetMessageFlags(string uniqueId, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // This is the same as the keyword-less uniqueId overload, except that the keywords
            // array is forwarded.
            return this.BeginSetMessageFlags(ImapMessageSet.FromUniqueId(uniqueId), action, flags, keywords, callback, state);
        }

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="action" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="SetMessageFlags" />
        public System.Threading.Tasks.Task SetMessageFlagsAsync(string uniqueId, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // This wraps the unique id in a message set and forwards, so the set-based overload
            // does all the checking.
            return this.SetMessageFlagsAsync(ImapMessageSet.FromUniqueId(uniqueId), action, flags, keywords, state);
        }

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="SetMessageFlags" />
        internal void EndSetMessageFlags(IAsyncResult result)
        {
            // AsyncMethod.SetMessageFlags is also the value passed by the delete and undelete calls. Those calls send
            // the Deleted flag through the same operation, so all three End methods list the same
            // value.
            EndOperationChecked(result, this, "SetMessageFlags", new Enum[] { AsyncMethod.SetMessageFlags });
        }

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="messageSet" or @name="destinationFolder"]' />
        internal IAsyncResult BeginCopyMessage(ImapMessageSet messageSet, string destinationFolder, AsyncCallback callback, object state)
        {
            // The checks run before the operation is queued, so bad arguments are thrown
            // synchronously. A null set, a null folder and an empty folder each have their own
            // exception.
            if (messageSet == null)
                throw new ArgumentNullException("messageSet");

            if (destinationFolder == null)
                throw new ArgumentNullException("destinationFolder");

            // An empty folder name is refused. A name made only of whitespace is not, because only
            // Length is tested.
            if (destinationFolder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "destinationFolder");

            // The arguments are passed as an object array in the order set, then folder. Any
            // change here must match the order the operation reads them in, which is the same
            // order used in CopyMessageAsync.
            return BeginOperation(false, this, AsyncMethod.CopyMessage, callback, state, new object[] { messageSet, destinationFolder });
        }

        #region CopyMessage

        // CopyMessageAsync(ImapMessageSet messageSet, string destinationFolder, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="messageSet" or @name="destinationFolder" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="CopyMessage" />
        public System.Threading.Tasks.Task<ImapCopyResult> CopyMessageAsync(ImapMessageSet messageSet, string destinationFolder, object state = null)
        {
            // These checks duplicate those in BeginCopyMessage. The two entry points must stay in
            // sync, or the two styles would accept different input.
            if (messageSet == null)
                throw new ArgumentNullException("messageSet");

            if (destinationFolder == null)
                throw new ArgumentNullException("destinationFolder");

            if (destinationFolder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "destinationFolder");

            // The Task result type is ImapCopyResult, which EndCopyMessage also casts to for the
            // same AsyncMethod.CopyMessage operation.
            return CreateTask<ImapCopyResult>(this, AsyncMethod.CopyMessage, state, new object[] { messageSet, destinationFolder });
        }
        #endregion

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber" or @name="destinationFolder"]' />
        internal IAsyncResult BeginCopyMessage(int sequenceNumber, string destinationFolder, AsyncCallback callback, object state)
        {
            // The sequence-number form relies on BeginCopyMessage(ImapMessageSet, ...) for the
            // folder checks.
            return this.BeginCopyMessage(ImapMessageSet.FromSequenceNumber(sequenceNumber), destinationFolder, callback, state);
        }

        #region CopyMessage

        // CopyMessageAsync(int sequenceNumber, string destinationFolder, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="destinationFolder" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="CopyMessage" />
        public System.Threading.Tasks.Task<ImapCopyResult> CopyMessageAsync(int sequenceNumber, string destinationFolder, object state = null)
        {
            // The folder is validated in the set-based overload this call forwards to.
            return this.CopyMessageAsync(ImapMessageSet.FromSequenceNumber(sequenceNumber), destinationFolder, state);
        }
        #endregion

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId" or @name="destinationFolder"]' />
        internal IAsyncResult BeginCopyMessage(string uniqueId, string destinationFolder, AsyncCallback callback, object state)
        {
            // The unique-id form forwards as well, so its folder checks come from the set-based
            // overload.
            return this.BeginCopyMessage(ImapMessageSet.FromUniqueId(uniqueId), destinationFolder, callback, state);
        }

        #region CopyMessage

        // CopyMessageAsync(string uniqueId, string destinationFolder, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="destinationFolder" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="CopyMessage" />
        public System.Threading.Tasks.Task<ImapCopyResult> CopyMessageAsync(string uniqueId, string destinationFolder, object state = null)
        {
            return this.CopyMessageAsync(ImapMessageSet.FromUniqueId(uniqueId), destinationFolder, state);
        }
        #endregion

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="CopyMessage" />
        internal ImapCopyResult EndCopyMessage(IAsyncResult result)
        {
            // The cast assumes the operation produced an ImapCopyResult or null. Any other result
            // type would throw InvalidCastException here.
            return (ImapCopyResult)EndOperationChecked(result, this, "CopyMessage", new Enum[] { AsyncMethod.CopyMessage });
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="message" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, MimeMessage message, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // All the MimeMessage store checks happen before queuing: the folder must be non-null
            // and non-empty, and the message must be non-null. Keywords may be null.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (message == null)
                throw new ArgumentNullException("message");

            // The array order (folder, message, flags, keywords) is shared with StoreMessageAsync
            // for StoreMimeMessage and must match it.
            return BeginOperation(false, this, AsyncMethod.StoreMimeMessage, callback, state, new object[] { folder, message, flags, keywords });
        }

        // StoreMessageAsync(string folder, MimeMessage message, ImapMessageFlags flags, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="message" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreMessage" />
        public System.Threading.Tasks.Task<string> StoreMessageAsync(string folder, MimeMessage message, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // These checks duplicate those of BeginStoreMessage for MimeMessage. Keep them
            // identical.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (message == null)
                throw new ArgumentNullException("message");

            return CreateTask<string>(this, AsyncMethod.StoreMimeMessage, state, new object[] { folder, message, flags, keywords });
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="message" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, Rebex.Mail.MailMessage message, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // The MailMessage overload applies the same checks as the MimeMessage one, but uses
            // StoreMailMessage.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (message == null)
                throw new ArgumentNullException("message");

            // The argument layout is the same as for StoreMimeMessage. Only the message type and the
            // operation value differ.
            return BeginOperation(false, this, AsyncMethod.StoreMailMessage, callback, state, new object[] { folder, message, flags, keywords });
        }

        // StoreMessageAsync(string folder, Rebex.Mail.MailMessage message, ImapMessageFlags flags, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="message" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreMessage" />
        public System.Threading.Tasks.Task<string> StoreMessageAsync(string folder, Rebex.Mail.MailMessage message, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // These checks mirror the MailMessage BeginStoreMessage. Keep them identical.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (message == null)
                throw new ArgumentNullException("message");

            return CreateTask<string>(this, AsyncMethod.StoreMailMessage, state, new object[] { folder, message, flags, keywords });
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="from" or @name="to" or @name="subject" or @name="body" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, string from, string to, string subject, string body, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // Only the folder is checked in this form. from, to, subject and body are passed
            // through even when null or empty.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            // The seven arguments are in positional order. Reordering from, to, subject or body
            // would silently swap header values, because all four are strings.
            return BeginOperation(false, this, AsyncMethod.StoreNewMessage, callback, state, new object[] { folder, from, to, subject, body, flags, keywords });
        }

        // StoreMessageAsync(string folder, string from, string to, string subject, string body, ImapMessageFlags flags, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="from" or @name="to" or @name="subject" or @name="body" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreMessage" />
        public System.Threading.Tasks.Task<string> StoreMessageAsync(string folder, string from, string to, string subject, string body, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // As in the Begin form, only the folder is validated. The four text fields may be
            // null.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            // The array must keep the same order as in the Begin form, because the four string
            // fields cannot be told apart by type.
            return CreateTask<string>(this, AsyncMethod.StoreNewMessage, state, new object[] { folder, from, to, subject, body, flags, keywords });
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="input" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, Stream input, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // The stream is only checked for null. Its readability and length are not checked
            // here, unlike StoreRawMessage, which also refuses streams over int.MaxValue bytes.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (input == null)
                throw new ArgumentNullException("input");

            // StoreMessageFromStream takes folder, input, flags and keywords, in that order.
            return BeginOperation(false, this, AsyncMethod.StoreMessageFromStream, callback, state, new object[] { folder, input, flags, keywords });
        }

        // StoreMessageAsync(string folder, Stream input, ImapMessageFlags flags, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="input" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreMessage" />
        public System.Threading.Tasks.Task<string> StoreMessageAsync(string folder, Stream input, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // These are the same checks as in the Stream BeginStoreMessage. Keep both in step.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (input == null)
                throw new ArgumentNullException("input");

            return CreateTask<string>(this, AsyncMethod.StoreMessageFromStream, state, new object[] { folder, input, flags, keywords });
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="path" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, string path, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            // Because path and folder are both strings, this overload differs from the Stream one
            // only by the type of its second argument. Here the path is checked for null but not
            // for being empty.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (path == null)
                throw new ArgumentNullException("path");

            // StoreMessageFromFile takes the file path in the second slot.
            return BeginOperation(false, this, AsyncMethod.StoreMessageFromFile, callback, state, new object[] { folder, path, flags, keywords });
        }

        // StoreMessageAsync(string folder, string path, ImapMessageFlags flags, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="path" or @name="flags" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreMessage" />
        public System.Threading.Tasks.Task<string> StoreMessageAsync(string folder, string path, ImapMessageFlags flags, string[] keywords, object state = null)
        {
            // An empty path is not refused here, only a null one, matching BeginStoreMessage.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (path == null)
                throw new ArgumentNullException("path");

            return CreateTask<string>(this, AsyncMethod.StoreMessageFromFile, state, new object[] { folder, path, flags, keywords });
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="message" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, MimeMessage message, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            // This passes null keywords, so it is only for callers that set plain flags.
            return this.BeginStoreMessage(folder, message, flags, null, callback, state);
        }

        // StoreMessageAsync(string folder, MimeMessage message, ImapMessageFlags flags, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="message" or @name="flags" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreMessage" />
        public System.Threading.Tasks.Task<string> StoreMessageAsync(string folder, MimeMessage message, ImapMessageFlags flags, object state = null)
        {
            // This forwards with null keywords. The checks happen in the keyword overload.
            return this.StoreMessageAsync(folder, message, flags, null, state);
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="message" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, Rebex.Mail.MailMessage message, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            // This forwards with null keywords to the MailMessage overload.
            return this.BeginStoreMessage(folder, message, flags, null, callback, state);
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="from" or @name="to" or @name="subject" or @name="body" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, string from, string to, string subject, string body, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            // This forwards with null keywords. Only the folder is validated downstream.
            return this.BeginStoreMessage(folder, from, to, subject, body, flags, null, callback, state);
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="input" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, Stream input, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            // This forwards with null keywords to the Stream overload.
            return this.BeginStoreMessage(folder, input, flags, null, callback, state);
        }
        #endregion

        #region StoreMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="path" or @name="flags"]' />
        internal IAsyncResult BeginStoreMessage(string folder, string path, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            // This forwards with null keywords to the path overload.
            return this.BeginStoreMessage(folder, path, flags, null, callback, state);
        }

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="StoreMessage" />
        internal string EndStoreMessage(IAsyncResult result)
        {
            // This list has five values, and the five BeginStoreMessage overloads pass five
            // distinct operation values (StoreMimeMessage, StoreMailMessage, StoreNewMessage, StoreMessageFromStream and StoreMessageFromFile). A store overload added with a new
            // value must be kept consistent with this list.
            return (string)EndOperationChecked(result, this, "StoreMessage", new Enum[] { AsyncMethod.StoreMimeMessage, AsyncMethod.StoreMailMessage, AsyncMethod.StoreNewMessage, AsyncMethod.StoreMessageFromStream, AsyncMethod.StoreMessageFromFile });
        }
        #endregion

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="input" or @name="internalDate" or @name="flags"]' />
        internal IAsyncResult BeginStoreRawMessage(string folder, Stream input, ImapMessageFlags flags, MailDateTime internalDate, string[] keywords, AsyncCallback callback, object state)
        {
            // Raw store needs a non-empty folder, a non-null input and a non-null internal date.
            // Keywords may be null.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (input == null)
                throw new ArgumentNullException("input");

            if (internalDate == null)
                throw new ArgumentNullException("internalDate");

            // The length is read before the operation is queued so that a stream that is too long
            // is reported to the caller at once. Reading it later would only surface the problem
            // after the call had returned.
            long inputLength = input.Length;
            // Stream.Length throws NotSupportedException on a stream that cannot seek, so a
            // forward-only input fails here, before any work is queued. The limit is int.MaxValue,
            // 2,147,483,647 bytes: a 3 GiB stream is refused, while a stream of exactly
            // 2,147,483,647 bytes passes.
            if (inputLength > int.MaxValue)
                throw new InvalidOperationException("Stream is too long.");

            return BeginOperation(false, this, AsyncMethod.StoreRawMessage, callback, state, new object[] { folder, input, flags, internalDate, keywords });
        }

        // StoreRawMessageAsync(string folder, Stream input, ImapMessageFlags flags, MailDateTime internalDate, string[] keywords, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="folder" or @name="input" or @name="flags" or @name="internalDate" or @name="keywords" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="StoreRawMessage" />
        public System.Threading.Tasks.Task<string> StoreRawMessageAsync(string folder, Stream input, ImapMessageFlags flags, MailDateTime internalDate, string[] keywords, object state = null)
        {
            // These are the same checks as in BeginStoreRawMessage, in the same order. That
            // includes reading the stream length.
            if (folder == null)
                throw new ArgumentNullException("folder");

            if (folder.Length == 0)
                throw new ArgumentException("String cannot have zero length.", "folder");

            if (input == null)
                throw new ArgumentNullException("input");

            if (internalDate == null)
                throw new ArgumentNullException("internalDate");

            // The length must be read before CreateTask is called. This method is not async, so anything
            // thrown here reaches the caller directly rather than being stored in the returned
            // Task.
            long inputLength = input.Length;
            // This repeats the limit in BeginStoreRawMessage: more than 2,147,483,647 bytes is
            // refused. A non-seekable stream throws from Length on the line above instead of
            // reaching this check.
            if (inputLength > int.MaxValue)
                throw new InvalidOperationException("Stream is too long.");

            // The argument order is folder, input, flags, internalDate, keywords. The date sits
            // before the keywords here, unlike in the other store operations.
            return CreateTask<string>(this, AsyncMethod.StoreRawMessage, state, new object[] { folder, input, flags, internalDate, keywords });
        }
        #endregion

        #region StoreRawMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="folder" or @name="input" or @name="flags" or @name="internalDate"]' />
        internal IAsyncResult BeginStoreRawMessage(string folder, Stream input, ImapMessageFlags flags, MailDateTime internalDate, AsyncCallback callback, object state)
        {
            // This forwards with null keywords. The length check is done by the callee.
            return this.BeginStoreRawMessage(folder, input, flags, internalDate, null, callback, state);
        }
        #endregion

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="StoreRawMessage" />
        internal string EndStoreRawMessage(IAsyncResult result)
        {
            // Only AsyncMethod.StoreRawMessage is listed, and that is the single value both BeginStoreRawMessage
            // overloads pass.
            return (string)EndOperationChecked(result, this, "StoreRawMessage", new Enum[] { AsyncMethod.StoreRawMessage });
        }
        #endregion

        #region SendCommand

        /// <summary>
        /// Both checks below apply: the command must be non-null and non-empty, and the parameters
        /// array must be non-null. An empty parameters array is accepted.
        /// </summary>
        internal IAsyncResult BeginSendCommand(string command, object[] parameters, AsyncCallback callback, object state)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            if (command.Length == 0)
                throw new ArgumentException("Command has zero length.", "command");

            // A null parameters array is refused, so callers with nothing to pass must supply new
            // object[0].
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            // The command and its parameters are packed as two elements. The parameters array
            // itself is not copied here.
            return BeginOperation(false, this, AsyncMethod.SendCommand, callback, state, new object[] { command, parameters });
        }

        // SendCommandAsync(string command, object[] parameters, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="command" or @name="parameters" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="SendCommand" />
        public System.Threading.Tasks.Task SendCommandAsync(string command, object[] parameters, object state = null)
        {
            // These checks duplicate those in BeginSendCommand, including its message text.
            if (command == null)
                throw new ArgumentNullException("command");

            if (command.Length == 0)
                throw new ArgumentException("Command has zero length.", "command");

            if (parameters == null)
                throw new ArgumentNullException("parameters");

            // CreateTask<object> is used because the command produces no value. The returned Task carries
            // no result.
            return CreateTask<object>(this, AsyncMethod.SendCommand, state, new object[] { command, parameters });
        }
        #endregion

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="SendCommand" />
        internal void EndSendCommand(IAsyncResult result)
        {
            // This returns nothing, because the send produces no value for the caller.
            EndOperationChecked(result, this, "SendCommand", new Enum[] { AsyncMethod.SendCommand });
        }
        #endregion

        #region ReadResponse

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]' />
        internal IAsyncResult BeginReadResponse(AsyncCallback callback, object state)
        {
            // There are no arguments, so an empty array is passed rather than null.
            return BeginOperation(false, this, AsyncMethod.ReadResponse, callback, state, new object[0]);
        }

        // ReadResponseAsync(object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="ReadResponse" />
        public System.Threading.Tasks.Task<ImapResponse> ReadResponseAsync(object state = null)
        {
            // The Task result is ImapResponse, the same type EndReadResponse casts to.
            return CreateTask<ImapResponse>(this, AsyncMethod.ReadResponse, state, new object[0]);
        }
        #endregion

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="ReadResponse" />
        internal ImapResponse EndReadResponse(IAsyncResult result)
        {
            // The cast assumes operation ReadResponse yields an ImapResponse or null.
            return (ImapResponse)EndOperationChecked(result, this, "ReadResponse", new Enum[] { AsyncMethod.ReadResponse });
        }
        #endregion

        #region DeleteMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="messageSet"]' />
        internal IAsyncResult BeginDeleteMessage(ImapMessageSet messageSet, AsyncCallback callback, object state)
        {
            // Only the explicit-set form needs a null check. The int and string forms build their
            // own set.
            if (messageSet == null)
                throw new ArgumentNullException("messageSet");

            // A delete is encoded as a flag change: add ImapMessageFlags.Deleted with no keywords.
            // The argument order must match what SetMessageFlags passes for AsyncMethod.SetMessageFlags: set, action,
            // flags, keywords.
            return BeginOperation(false, this, AsyncMethod.SetMessageFlags, callback, state, new object[] { messageSet, ImapFlagAction.Add, ImapMessageFlags.Deleted, null });
        }

        // DeleteMessageAsync(ImapMessageSet messageSet, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="messageSet" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="DeleteMessage" />
        public System.Threading.Tasks.Task DeleteMessageAsync(ImapMessageSet messageSet, object state = null)
        {
            // This is the same null check as in BeginDeleteMessage.
            if (messageSet == null)
                throw new ArgumentNullException("messageSet");

            // This has the same four arguments as BeginDeleteMessage. Keep both the order and the
            // trailing null keywords in step with it.
            return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] { messageSet, ImapFlagAction.Add, ImapMessageFlags.Deleted, null });
        }
        #endregion

        #region DeleteMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber"]' />
        internal IAsyncResult BeginDeleteMessage(int sequenceNumber, AsyncCallback callback, object state)
        {
            // No null check is needed here because the set is built from the int. Any range rule
            // on sequenceNumber is left to ImapMessageSet.FromSequenceNumber or FromUniqueId.
            return BeginOperation(false, this, AsyncMethod.SetMessageFlags, callback, state, new object[] { ImapMessageSet.FromSequenceNumber(sequenceNumber), ImapFlagAction.Add, ImapMessageFlags.Deleted, null });
        }

        // DeleteMessageAsync(int sequenceNumber, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="DeleteMessage" />
        public System.Threading.Tasks.Task DeleteMessageAsync(int sequenceNumber, object state = null)
        {
            return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] { ImapMessageSet.FromSequenceNumber(sequenceNumber), ImapFlagAction.Add, ImapMessageFlags.Deleted, null });
        }
        #endregion

        #region DeleteMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId"]' />
        internal IAsyncResult BeginDeleteMessage(string uniqueId, AsyncCallback callback, object state)
        {
            return BeginOperation(false, this, AsyncMethod.SetMessageFlags, callback, state, new object[] { ImapMessageSet.FromUniqueId(uniqueId), ImapFlagAction.Add, ImapMessageFlags.Deleted, null });
        }

        // DeleteMessageAsync(string uniqueId, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="DeleteMessage" />
        public System.Threading.Tasks.Task DeleteMessageAsync(string uniqueId, object state = null)
        {
            return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] { ImapMessageSet.FromUniqueId(uniqueId), ImapFlagAction.Add, ImapMessageFlags.Deleted, null });
        }
        #endregion

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="DeleteMessage" />
        internal void EndDeleteMessage(IAsyncResult result)
        {
            // This uses AsyncMethod.SetMessageFlags, the same value as EndSetMessageFlags, because deleting is sent as
            // adding the Deleted flag.
            EndOperationChecked(result, this, "DeleteMessage", new Enum[] { AsyncMethod.SetMessageFlags });
        }
        #endregion

        #region UndeleteMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="messageSet"]' />
        internal IAsyncResult BeginUndeleteMessage(ImapMessageSet messageSet, AsyncCallback callback, object state)
        {
            // This is the same null check as in the delete path.
            if (messageSet == null)
                throw new ArgumentNullException("messageSet");

            // An undelete is the mirror of a delete: ImapFlagAction.Remove instead of Add, with
            // the same Deleted flag and null keywords.
            return BeginOperation(false, this, AsyncMethod.SetMessageFlags, callback, state, new object[] { messageSet, ImapFlagAction.Remove, ImapMessageFlags.Deleted, null });
        }

        // UndeleteMessageAsync(ImapMessageSet messageSet, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="messageSet" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="UndeleteMessage" />
        public System.Threading.Tasks.Task UndeleteMessageAsync(ImapMessageSet messageSet, object state = null)
        {
            // This is the same null check as in BeginUndeleteMessage.
            if (messageSet == null)
                throw new ArgumentNullException("messageSet");

            // This has the same arguments as BeginUndeleteMessage. Only the action differs from
            // the delete path.
            return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] { messageSet, ImapFlagAction.Remove, ImapMessageFlags.Deleted, null });
        }
        #endregion

        #region UndeleteMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber"]' />
        internal IAsyncResult BeginUndeleteMessage(int sequenceNumber, AsyncCallback callback, object state)
        {
            // The set is built from the sequence number, so no separate null check applies.
            return BeginOperation(false, this, AsyncMethod.SetMessageFlags, callback, state, new object[] { ImapMessageSet.FromSequenceNumber(sequenceNumber), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null });
        }

        // UndeleteMessageAsync(int sequenceNumber, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="UndeleteMessage" />
        public System.Threading.Tasks.Task UndeleteMessageAsync(int sequenceNumber, object state = null)
        {
            return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] { ImapMessageSet.FromSequenceNumber(sequenceNumber), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null });
        }
        #endregion

        #region UndeleteMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId"]' />
        internal IAsyncResult BeginUndeleteMessage(string uniqueId, AsyncCallback callback, object state)
        {
            // As with the delete overload, uniqueId is not checked here before it is handed to
            // ImapMessageSet.FromSequenceNumber or FromUniqueId.
            return BeginOperation(false, this, AsyncMethod.SetMessageFlags, callback, state, new object[] { ImapMessageSet.FromUniqueId(uniqueId), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null });
        }

        // UndeleteMessageAsync(string uniqueId, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="UndeleteMessage" />
        public System.Threading.Tasks.Task UndeleteMessageAsync(string uniqueId, object state = null)
        {
            return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] { ImapMessageSet.FromUniqueId(uniqueId), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null });
        }
        #endregion

        #region

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param,self::returns)]|doc/async_task_method/param[@name="ar"]' />
        /// <seealso cref="UndeleteMessage" />
        internal void EndUndeleteMessage(IAsyncResult result)
        {
            // This uses AsyncMethod.SetMessageFlags as well: undeleting is sent as removing the Deleted flag.
            EndOperationChecked(result, this, "UndeleteMessage", new Enum[] { AsyncMethod.SetMessageFlags });
        }
        #endregion

        #region GetMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber" or @name="output" or @name="remoteOffset" or @name="length"]' />
        internal IAsyncResult BeginGetMessage(int sequenceNumber, Stream output, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            // The output stream must be non-null and writable before the download is queued.
            // Otherwise the failure would only appear after the transfer had begun.
            if (output == null)
                throw new ArgumentNullException("output");

            // Writability is refused with an IOException, not an ArgumentException.
            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            // Only a negative offset is refused. length is not checked here, so any int, including
            // a negative one, is passed through as given.
            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // GetMessageRangeToStream is the sequence-number form writing to a stream. The order is number,
            // output, offset, length.
            return BeginOperation(false, this, AsyncMethod.GetMessageRangeToStream, callback, state, new object[] { sequenceNumber, output, remoteOffset, length });
        }

        // GetMessageAsync(int sequenceNumber, Stream output, long remoteOffset, int length, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="output" or @name="remoteOffset" or @name="length" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="GetMessage" />
        public System.Threading.Tasks.Task<long> GetMessageAsync(int sequenceNumber, Stream output, long remoteOffset, int length, object state = null)
        {
            // These are the same three checks as in the BeginGetMessage with an offset.
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // The result is a long, the same type as remoteOffset.
            return CreateTask<long>(this, AsyncMethod.GetMessageRangeToStream, state, new object[] { sequenceNumber, output, remoteOffset, length });
        }
        #endregion

        #region GetMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId" or @name="output" or @name="remoteOffset" or @name="length"]' />
        internal IAsyncResult BeginGetMessage(string uniqueId, Stream output, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            // The unique-id form applies the same checks as the sequence-number form. uniqueId
            // itself is not checked here.
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // GetMessageRangeToStreamByUniqueId is the unique-id counterpart of GetMessageRangeToStream, with the same argument layout.
            return BeginOperation(false, this, AsyncMethod.GetMessageRangeToStreamByUniqueId, callback, state, new object[] { uniqueId, output, remoteOffset, length });
        }

        // GetMessageAsync(string uniqueId, Stream output, long remoteOffset, int length, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="output" or @name="remoteOffset" or @name="length" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="GetMessage" />
        public System.Threading.Tasks.Task<long> GetMessageAsync(string uniqueId, Stream output, long remoteOffset, int length, object state = null)
        {
            // These are the same checks as in the uniqueId BeginGetMessage.
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            return CreateTask<long>(this, AsyncMethod.GetMessageRangeToStreamByUniqueId, state, new object[] { uniqueId, output, remoteOffset, length });
        }
        #endregion

        #region GetMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber" or @name="output"]' />
        internal IAsyncResult BeginGetMessage(int sequenceNumber, Stream output, AsyncCallback callback, object state)
        {
            // No offset is checked here, because this overload has no offset parameter.
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            // -1L and -1 fill the offset and length slots for the whole-message form. A caller
            // cannot pass -1 as the offset through the other overloads, because they refuse
            // negative offsets.
            return BeginOperation(false, this, AsyncMethod.GetMessageRangeToStream, callback, state, new object[] { sequenceNumber, output, -1L, -1 });
        }

        // GetMessageAsync(int sequenceNumber, Stream output, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="output" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="GetMessage" />
        public System.Threading.Tasks.Task<long> GetMessageAsync(int sequenceNumber, Stream output, object state = null)
        {
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            // These are the same -1 values as in the Begin form. Keep them identical.
            return CreateTask<long>(this, AsyncMethod.GetMessageRangeToStream, state, new object[] { sequenceNumber, output, -1L, -1 });
        }
        #endregion

        #region GetMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId" or @name="output"]' />
        internal IAsyncResult BeginGetMessage(string uniqueId, Stream output, AsyncCallback callback, object state)
        {
            // Only the stream is checked. uniqueId is passed through as given.
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            // GetMessageRangeToStreamByUniqueId gets -1L and -1 for offset and length, as in the sequence-number form.
            return BeginOperation(false, this, AsyncMethod.GetMessageRangeToStreamByUniqueId, callback, state, new object[] { uniqueId, output, -1L, -1 });
        }

        // GetMessageAsync(string uniqueId, Stream output, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="output" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="GetMessage" />
        public System.Threading.Tasks.Task<long> GetMessageAsync(string uniqueId, Stream output, object state = null)
        {
            if (output == null)
                throw new ArgumentNullException("output");

            if (!output.CanWrite)
                throw new IOException("Stream is not writable.");

            // These are the same values as in the Begin form.
            return CreateTask<long>(this, AsyncMethod.GetMessageRangeToStreamByUniqueId, state, new object[] { uniqueId, output, -1L, -1 });
        }
        #endregion

        #region GetMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="sequenceNumber" or @name="fileName" or @name="remoteOffset" or @name="length"]' />
        internal IAsyncResult BeginGetMessage(int sequenceNumber, string fileName, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            // The file name must be non-null and non-empty. Unlike the stream forms, nothing about
            // the target is checked here.
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            if (fileName.Length == 0)
                throw new ArgumentException("Path cannot be empty.", "fileName");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // ImapMessageSet.CheckSequenceNumber is given the sequence number before queuing, so anything it throws
            // reaches the caller directly.
            ImapMessageSet.CheckSequenceNumber(sequenceNumber);

            // GetMessageRangeToFile takes a file name in the slot where GetMessageRangeToStream takes a stream.
            return BeginOperation(false, this, AsyncMethod.GetMessageRangeToFile, callback, state, new object[] { sequenceNumber, fileName, remoteOffset, length });
        }

        // GetMessageAsync(int sequenceNumber, string fileName, long remoteOffset, int length, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="sequenceNumber" or @name="fileName" or @name="remoteOffset" or @name="length" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="GetMessage" />
        public System.Threading.Tasks.Task<long> GetMessageAsync(int sequenceNumber, string fileName, long remoteOffset, int length, object state = null)
        {
            // These are the same checks as in the Begin file form, in the same order, including
            // the call to ImapMessageSet.CheckSequenceNumber.
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            if (fileName.Length == 0)
                throw new ArgumentException("Path cannot be empty.", "fileName");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // This runs after the argument checks, so a null fileName is reported before any
            // problem with the sequence number.
            ImapMessageSet.CheckSequenceNumber(sequenceNumber);

            return CreateTask<long>(this, AsyncMethod.GetMessageRangeToFile, state, new object[] { sequenceNumber, fileName, remoteOffset, length });
        }
        #endregion

        #region GetMessage

        /// <include file='AsyncDoc.xml' path='doc/async_method/*[not(self::param,self::returns)]|doc/async_method/param[@name="uniqueId" or @name="fileName" or @name="remoteOffset" or @name="length"]' />
        internal IAsyncResult BeginGetMessage(string uniqueId, string fileName, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            if (fileName.Length == 0)
                throw new ArgumentException("Path cannot be empty.", "fileName");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // ImapMessageSet.CheckUniqueId is given the unique id before queuing, in the same way as the
            // sequence-number file form.
            ImapMessageSet.CheckUniqueId(uniqueId);

            // GetMessageRangeToFileByUniqueId is the unique-id counterpart of GetMessageRangeToFile.
            return BeginOperation(false, this, AsyncMethod.GetMessageRangeToFileByUniqueId, callback, state, new object[] { uniqueId, fileName, remoteOffset, length });
        }

        // GetMessageAsync(string uniqueId, string fileName, long remoteOffset, int length, object state = null)

        /// <include file='AsyncDoc.xml' path='doc/async_task_method/*[not(self::param|self::returns)]|doc/async_task_method/param[@name="uniqueId" or @name="fileName" or @name="remoteOffset" or @name="length" or @name="state"]' />
        /// <returns>A <strong>Task</strong> representing the asynchronous operation.</returns>
        /// <seealso cref="GetMessage" />
        public System.Threading.Tasks.Task<long> GetMessageAsync(string uniqueId, string fileName, long remoteOffset, int length, object state = null)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            if (fileName.Length == 0)
                throw new ArgumentException("Path cannot be empty.", "fileName");

            if (remoteOffset < 0)
                throw ArgumentExceptionHelper.CreateOutOfRange("remoteOffset", remoteOffset, "Argument is out of range of valid values.");

            // This matches the Begin form and comes after the file and offset checks.
            ImapMessageSet.CheckUniqueId(uniqueId);

            return CreateTask<long>(this, AsyncMethod.GetMessageRangeToFileByUniqueId, state, new object[] { uniqueId, fileName, remoteOffset, length });
        }
        #endregion

        #endregion

    }
}
