/*
 * Exposes the asynchronous Begin/End pairs of the Imap client as extension methods in the
 * Rebex.Legacy namespace, so code that imports this namespace can call them with instance-method
 * syntax. Every method is one line that passes its arguments unchanged and in the same order to a
 * same-named call on the Imap instance, and returns whatever that call returns. None of them keeps
 * state, checks arguments or adds behavior. Each BeginX hands back an IAsyncResult that the caller
 * later passes to the matching EndX on the same instance to get the outcome. The callback and
 * state objects are carried through untouched.
 */
using Rebex.Net;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Rebex.Mail;
using Rebex.Mime;
using System.IO;
using System;
using Rebex.Mime.Headers;

namespace Rebex.Legacy
{
    /// <summary>
    /// ComVisible(false) keeps this class out of the COM type library; extension methods are a C#
    /// compile-time feature, so COM callers could not use them as instance calls anyway.
    /// </summary>
    [ComVisible(false)]
    public static class ImapExtensions
    {
        /// <summary>
        /// C# overload resolution picks an applicable instance method of Imap before any extension
        /// method, so this call binds to Imap's own BeginConnect with the same parameters whenever
        /// one exists. A null instance is not checked here; the forwarded call is made on it as is.
        /// </summary>
        public static IAsyncResult BeginConnect(this Imap instance, string serverName, AsyncCallback callback, object state)
        {
            return instance.BeginConnect(serverName, callback, state);
        }

        /// <summary>
        /// The port overload forwards serverPort exactly as given, with no range check here, so
        /// values such as 0 or 70000 reach the callee unchanged.
        /// </summary>
        public static IAsyncResult BeginConnect(this Imap instance, string serverName, int serverPort, AsyncCallback callback, object state)
        {
            return instance.BeginConnect(serverName, serverPort, callback, state);
        }

        /// <summary>
        /// Browsable(false) hides the member from designer property grids, and EditorBrowsable
        /// Never hides it from IntelliSense. The Obsolete attribute has false as its second
        /// argument, so using the member is a compiler warning rather than an error and existing
        /// callers still build.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
        public static IAsyncResult BeginConnect(this Imap instance, string serverName, int serverPort, TlsParameters parameters, ImapSecurity security, AsyncCallback callback, object state)
        {
            // Forwards the explicit TlsParameters and ImapSecurity pair as it is; the non-obsolete
            // overloads below take an SslMode instead.
            return instance.BeginConnect(serverName, serverPort, parameters, security, callback, state);
        }

        /// <summary>
        /// The SslMode overload without a port leaves the choice of port entirely to the forwarded
        /// call.
        /// </summary>
        public static IAsyncResult BeginConnect(this Imap instance, string serverName, SslMode security, AsyncCallback callback, object state)
        {
            return instance.BeginConnect(serverName, security, callback, state);
        }

        public static IAsyncResult BeginConnect(this Imap instance, string serverName, int serverPort, SslMode security, AsyncCallback callback, object state)
        {
            return instance.BeginConnect(serverName, serverPort, security, callback, state);
        }

        /// <summary>
        /// Completes a connect started by any of the BeginConnect overloads above, so asyncResult
        /// must be the token one of them returned on this instance. The string result is Imap's
        /// own, passed back unchanged.
        /// </summary>
        public static string EndConnect(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndConnect(asyncResult);
        }

        /// <summary>
        /// The disconnect pair follows the same shape as connect, and EndDisconnect likewise
        /// returns Imap's string result as is.
        /// </summary>
        public static IAsyncResult BeginDisconnect(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginDisconnect(callback, state);
        }

        public static string EndDisconnect(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndDisconnect(asyncResult);
        }

        /// <summary>
        /// This deprecated Secure overload takes explicit TlsParameters and carries the same hiding
        /// and warning-only Obsolete attributes as the deprecated BeginConnect.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
        public static IAsyncResult BeginSecure(this Imap instance, TlsParameters parameters, AsyncCallback callback, object state)
        {
            return instance.BeginSecure(parameters, callback, state);
        }

        /// <summary>
        /// This parameterless Secure start is not marked obsolete, yet EndSecure below is the only
        /// Secure completion in this class.
        /// </summary>
        public static IAsyncResult BeginSecure(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginSecure(callback, state);
        }

        /// <summary>
        /// EndSecure carries the Obsolete attribute, so ending even the non-obsolete BeginSecure
        /// through this extension gives a compiler warning, not an error. Because it returns void,
        /// the only outcome a caller sees is whether the forwarded call throws.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
        public static void EndSecure(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndSecure(asyncResult);
        }

        /// <summary>
        /// The five login starts differ only in how credentials are supplied: an ImapAuthentication
        /// method alone, a GssApiProvider, a user name and password with or without a method, or a
        /// single token string with a method. All of them complete through the one EndLogin.
        /// </summary>
        public static IAsyncResult BeginLogin(this Imap instance, ImapAuthentication method, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(method, callback, state);
        }

        public static IAsyncResult BeginLogin(this Imap instance, GssApiProvider provider, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(provider, callback, state);
        }

        public static IAsyncResult BeginLogin(this Imap instance, string userName, string password, ImapAuthentication method, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(userName, password, method, callback, state);
        }

        /// <summary>
        /// The token overload has the shape (string, ImapAuthentication, callback, state) and the
        /// user-name overload has (string, string, ImapAuthentication, callback, state), so the
        /// argument count alone decides which one is bound.
        /// </summary>
        public static IAsyncResult BeginLogin(this Imap instance, string token, ImapAuthentication method, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(token, method, callback, state);
        }

        /// <summary>
        /// No ImapAuthentication is passed here, so the authentication choice is left to the
        /// forwarded call.
        /// </summary>
        public static IAsyncResult BeginLogin(this Imap instance, string userName, string password, AsyncCallback callback, object state)
        {
            return instance.BeginLogin(userName, password, callback, state);
        }

        /// <summary>
        /// There is no try block, so any exception from the forwarded EndLogin reaches the caller
        /// unchanged.
        /// </summary>
        public static void EndLogin(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndLogin(asyncResult);
        }

        /// <summary>
        /// duration is passed through as an int with no unit conversion or bound check; the
        /// overload below omits it and leaves the value to the callee.
        /// </summary>
        public static IAsyncResult BeginCheckForUpdates(this Imap instance, int duration, AsyncCallback callback, object state)
        {
            return instance.BeginCheckForUpdates(duration, callback, state);
        }

        public static IAsyncResult BeginCheckForUpdates(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginCheckForUpdates(callback, state);
        }

        /// <summary>
        /// Returns the bool from Imap's EndCheckForUpdates unchanged, for either
        /// BeginCheckForUpdates overload.
        /// </summary>
        public static bool EndCheckForUpdates(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndCheckForUpdates(asyncResult);
        }

        /// <summary>
        /// The folder name is forwarded verbatim; no encoding or hierarchy-delimiter handling is
        /// done here.
        /// </summary>
        public static IAsyncResult BeginFolderExists(this Imap instance, string folder, AsyncCallback callback, object state)
        {
            return instance.BeginFolderExists(folder, callback, state);
        }

        public static bool EndFolderExists(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndFolderExists(asyncResult);
        }

        /// <summary>
        /// mode and recursive reach the callee untouched, and the ImapFolderCollection that
        /// EndGetFolderList returns is the object the callee produced.
        /// </summary>
        public static IAsyncResult BeginGetFolderList(this Imap instance, string folder, ImapFolderListMode mode, bool recursive, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderList(folder, mode, recursive, callback, state);
        }

        public static ImapFolderCollection EndGetFolderList(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetFolderList(asyncResult);
        }

        /// <summary>
        /// purgeDeleted is forwarded as given; the second overload drops it and leaves the default
        /// to Imap. Both overloads end through EndUnselectFolder.
        /// </summary>
        public static IAsyncResult BeginUnselectFolder(this Imap instance, bool purgeDeleted, AsyncCallback callback, object state)
        {
            return instance.BeginUnselectFolder(purgeDeleted, callback, state);
        }

        public static IAsyncResult BeginUnselectFolder(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginUnselectFolder(callback, state);
        }

        public static void EndUnselectFolder(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndUnselectFolder(asyncResult);
        }

        /// <summary>
        /// readOnly is forwarded unchanged. Select, create, delete, rename, subscribe, unsubscribe
        /// and GetFolderInfo each have exactly one Begin and one End here, unlike unselect.
        /// </summary>
        public static IAsyncResult BeginSelectFolder(this Imap instance, string folder, bool readOnly, AsyncCallback callback, object state)
        {
            return instance.BeginSelectFolder(folder, readOnly, callback, state);
        }

        public static void EndSelectFolder(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndSelectFolder(asyncResult);
        }

        public static IAsyncResult BeginCreateFolder(this Imap instance, string folder, AsyncCallback callback, object state)
        {
            return instance.BeginCreateFolder(folder, callback, state);
        }

        public static void EndCreateFolder(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndCreateFolder(asyncResult);
        }

        public static IAsyncResult BeginDeleteFolder(this Imap instance, string folder, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteFolder(folder, callback, state);
        }

        public static void EndDeleteFolder(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndDeleteFolder(asyncResult);
        }

        /// <summary>
        /// The current name and newFolderName are passed in that order; both are strings, so
        /// swapped arguments at a call site still compile.
        /// </summary>
        public static IAsyncResult BeginRenameFolder(this Imap instance, string folder, string newFolderName, AsyncCallback callback, object state)
        {
            return instance.BeginRenameFolder(folder, newFolderName, callback, state);
        }

        public static void EndRenameFolder(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndRenameFolder(asyncResult);
        }

        public static IAsyncResult BeginSubscribe(this Imap instance, string folder, AsyncCallback callback, object state)
        {
            return instance.BeginSubscribe(folder, callback, state);
        }

        public static void EndSubscribe(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndSubscribe(asyncResult);
        }

        public static IAsyncResult BeginUnsubscribe(this Imap instance, string folder, AsyncCallback callback, object state)
        {
            return instance.BeginUnsubscribe(folder, callback, state);
        }

        public static void EndUnsubscribe(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndUnsubscribe(asyncResult);
        }

        /// <summary>
        /// EndGetFolderInfo below returns the ImapFolder produced by Imap's own EndGetFolderInfo.
        /// </summary>
        public static IAsyncResult BeginGetFolderInfo(this Imap instance, string folder, AsyncCallback callback, object state)
        {
            return instance.BeginGetFolderInfo(folder, callback, state);
        }

        public static ImapFolder EndGetFolderInfo(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetFolderInfo(asyncResult);
        }

        /// <summary>
        /// Takes nothing beyond the callback and state and pairs only with EndRequestCheckpoint.
        /// </summary>
        public static IAsyncResult BeginRequestCheckpoint(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginRequestCheckpoint(callback, state);
        }

        public static void EndRequestCheckpoint(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndRequestCheckpoint(asyncResult);
        }

        /// <summary>
        /// One purge overload limits the operation to an ImapMessageSet and the other passes no
        /// set; both end through EndPurge.
        /// </summary>
        public static IAsyncResult BeginPurge(this Imap instance, ImapMessageSet messageSet, AsyncCallback callback, object state)
        {
            return instance.BeginPurge(messageSet, callback, state);
        }

        public static IAsyncResult BeginPurge(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginPurge(callback, state);
        }

        public static void EndPurge(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndPurge(asyncResult);
        }

        /// <summary>
        /// The messageSet overload narrows the search scope, while the overload without it leaves
        /// the scope to Imap. The parameters array is handed over as the same array object and is
        /// not copied here.
        /// </summary>
        public static IAsyncResult BeginSearch(this Imap instance, ImapMessageSet messageSet, ImapListFields fields, ImapSearchParameter[] parameters, AsyncCallback callback, object state)
        {
            return instance.BeginSearch(messageSet, fields, parameters, callback, state);
        }

        public static IAsyncResult BeginSearch(this Imap instance, ImapListFields fields, ImapSearchParameter[] parameters, AsyncCallback callback, object state)
        {
            return instance.BeginSearch(fields, parameters, callback, state);
        }

        /// <summary>
        /// Both BeginSearch overloads end here and get back Imap's ImapMessageCollection.
        /// </summary>
        public static ImapMessageCollection EndSearch(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndSearch(asyncResult);
        }

        /// <summary>
        /// Six SetMessageFlags starts address messages in three ways: by ImapMessageSet, by int
        /// sequence number or by string unique id. Each comes with or without a keywords array, and
        /// all six end through EndSetMessageFlags.
        /// </summary>
        public static IAsyncResult BeginSetMessageFlags(this Imap instance, ImapMessageSet messageSet, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginSetMessageFlags(messageSet, action, flags, keywords, callback, state);
        }

        public static IAsyncResult BeginSetMessageFlags(this Imap instance, ImapMessageSet messageSet, ImapFlagAction action, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginSetMessageFlags(messageSet, action, flags, callback, state);
        }

        /// <summary>
        /// The int and string overloads are told apart by the static type of the first argument, so
        /// a value held in an int variable always binds to the sequence-number overload.
        /// </summary>
        public static IAsyncResult BeginSetMessageFlags(this Imap instance, int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginSetMessageFlags(sequenceNumber, action, flags, callback, state);
        }

        public static IAsyncResult BeginSetMessageFlags(this Imap instance, string uniqueId, ImapFlagAction action, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginSetMessageFlags(uniqueId, action, flags, callback, state);
        }

        public static IAsyncResult BeginSetMessageFlags(this Imap instance, int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginSetMessageFlags(sequenceNumber, action, flags, keywords, callback, state);
        }

        public static IAsyncResult BeginSetMessageFlags(this Imap instance, string uniqueId, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginSetMessageFlags(uniqueId, action, flags, keywords, callback, state);
        }

        public static void EndSetMessageFlags(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndSetMessageFlags(asyncResult);
        }

        /// <summary>
        /// Copy starts take a message set, a sequence number or a unique id, followed by
        /// destinationFolder.
        /// </summary>
        public static IAsyncResult BeginCopyMessage(this Imap instance, ImapMessageSet messageSet, string destinationFolder, AsyncCallback callback, object state)
        {
            return instance.BeginCopyMessage(messageSet, destinationFolder, callback, state);
        }

        public static IAsyncResult BeginCopyMessage(this Imap instance, int sequenceNumber, string destinationFolder, AsyncCallback callback, object state)
        {
            return instance.BeginCopyMessage(sequenceNumber, destinationFolder, callback, state);
        }

        public static IAsyncResult BeginCopyMessage(this Imap instance, string uniqueId, string destinationFolder, AsyncCallback callback, object state)
        {
            return instance.BeginCopyMessage(uniqueId, destinationFolder, callback, state);
        }

        /// <summary>
        /// The ImapCopyResult returned holds source and target unique ids in parallel lists built
        /// index by index, plus dictionaries that map each id to its counterpart. Its constructor
        /// throws ImapException when the two uid arrays differ in length.
        /// </summary>
        public static ImapCopyResult EndCopyMessage(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndCopyMessage(asyncResult);
        }

        /// <summary>
        /// Store comes in ten forms: a MimeMessage, a MailMessage, separate from/to/subject/body
        /// strings, a Stream, or a string path, each with or without a keywords array. All ten end
        /// through EndStoreMessage, which passes back Imap's string result.
        /// </summary>
        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, MimeMessage message, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, message, flags, keywords, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, MailMessage message, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, message, flags, keywords, callback, state);
        }

        /// <summary>
        /// folder, from, to, subject and body are five strings in a row, so their position is the
        /// only thing that tells them apart.
        /// </summary>
        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, string from, string to, string subject, string body, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, from, to, subject, body, flags, keywords, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, Stream input, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, input, flags, keywords, callback, state);
        }

        /// <summary>
        /// The path overload takes a string where the Stream overload takes input, so the static
        /// type of that argument decides which overload is bound.
        /// </summary>
        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, string path, ImapMessageFlags flags, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, path, flags, keywords, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, MimeMessage message, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, message, flags, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, MailMessage message, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, message, flags, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, string from, string to, string subject, string body, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, from, to, subject, body, flags, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, Stream input, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, input, flags, callback, state);
        }

        public static IAsyncResult BeginStoreMessage(this Imap instance, string folder, string path, ImapMessageFlags flags, AsyncCallback callback, object state)
        {
            return instance.BeginStoreMessage(folder, path, flags, callback, state);
        }

        public static string EndStoreMessage(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndStoreMessage(asyncResult);
        }

        /// <summary>
        /// Raw store adds a MailDateTime internalDate and accepts input only as a Stream. The
        /// stream object is passed on with no position reset or disposal here.
        /// </summary>
        public static IAsyncResult BeginStoreRawMessage(this Imap instance, string folder, Stream input, ImapMessageFlags flags, MailDateTime internalDate, string[] keywords, AsyncCallback callback, object state)
        {
            return instance.BeginStoreRawMessage(folder, input, flags, internalDate, keywords, callback, state);
        }

        public static IAsyncResult BeginStoreRawMessage(this Imap instance, string folder, Stream input, ImapMessageFlags flags, MailDateTime internalDate, AsyncCallback callback, object state)
        {
            return instance.BeginStoreRawMessage(folder, input, flags, internalDate, callback, state);
        }

        public static string EndStoreRawMessage(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndStoreRawMessage(asyncResult);
        }

        /// <summary>
        /// The command and its parameters array go out unchanged. EndSendCommand returns nothing,
        /// and in this class only the ReadResponse pair below yields an ImapResponse.
        /// </summary>
        public static IAsyncResult BeginSendCommand(this Imap instance, string command, object[] parameters, AsyncCallback callback, object state)
        {
            return instance.BeginSendCommand(command, parameters, callback, state);
        }

        public static void EndSendCommand(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndSendCommand(asyncResult);
        }

        public static IAsyncResult BeginReadResponse(this Imap instance, AsyncCallback callback, object state)
        {
            return instance.BeginReadResponse(callback, state);
        }

        public static ImapResponse EndReadResponse(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndReadResponse(asyncResult);
        }

        /// <summary>
        /// Delete and undelete each accept a message set, a sequence number or a unique id, and
        /// their End methods return nothing.
        /// </summary>
        public static IAsyncResult BeginDeleteMessage(this Imap instance, ImapMessageSet messageSet, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteMessage(messageSet, callback, state);
        }

        public static IAsyncResult BeginDeleteMessage(this Imap instance, int sequenceNumber, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteMessage(sequenceNumber, callback, state);
        }

        public static IAsyncResult BeginDeleteMessage(this Imap instance, string uniqueId, AsyncCallback callback, object state)
        {
            return instance.BeginDeleteMessage(uniqueId, callback, state);
        }

        public static void EndDeleteMessage(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndDeleteMessage(asyncResult);
        }

        public static IAsyncResult BeginUndeleteMessage(this Imap instance, ImapMessageSet messageSet, AsyncCallback callback, object state)
        {
            return instance.BeginUndeleteMessage(messageSet, callback, state);
        }

        public static IAsyncResult BeginUndeleteMessage(this Imap instance, int sequenceNumber, AsyncCallback callback, object state)
        {
            return instance.BeginUndeleteMessage(sequenceNumber, callback, state);
        }

        public static IAsyncResult BeginUndeleteMessage(this Imap instance, string uniqueId, AsyncCallback callback, object state)
        {
            return instance.BeginUndeleteMessage(uniqueId, callback, state);
        }

        public static void EndUndeleteMessage(this Imap instance, IAsyncResult asyncResult)
        {
            instance.EndUndeleteMessage(asyncResult);
        }

        /// <summary>
        /// There are eight GetMessage starts: by sequence number or unique id, to an output Stream
        /// or a fileName, with or without remoteOffset and length. remoteOffset is a long but
        /// length is an int, so one ranged request asks for at most int.MaxValue, 2147483647 bytes,
        /// whatever the offset.
        /// </summary>
        public static IAsyncResult BeginGetMessage(this Imap instance, int sequenceNumber, Stream output, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(sequenceNumber, output, remoteOffset, length, callback, state);
        }

        public static IAsyncResult BeginGetMessage(this Imap instance, string uniqueId, Stream output, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(uniqueId, output, remoteOffset, length, callback, state);
        }

        /// <summary>
        /// The whole-message variants pass no offset or length and leave the range to Imap.
        /// </summary>
        public static IAsyncResult BeginGetMessage(this Imap instance, int sequenceNumber, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(sequenceNumber, output, callback, state);
        }

        public static IAsyncResult BeginGetMessage(this Imap instance, string uniqueId, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(uniqueId, output, callback, state);
        }

        public static IAsyncResult BeginGetMessage(this Imap instance, int sequenceNumber, string fileName, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(sequenceNumber, fileName, remoteOffset, length, callback, state);
        }

        public static IAsyncResult BeginGetMessage(this Imap instance, string uniqueId, string fileName, long remoteOffset, int length, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(uniqueId, fileName, remoteOffset, length, callback, state);
        }

        public static IAsyncResult BeginGetMessage(this Imap instance, int sequenceNumber, string fileName, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(sequenceNumber, fileName, callback, state);
        }

        public static IAsyncResult BeginGetMessage(this Imap instance, string uniqueId, string fileName, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessage(uniqueId, fileName, callback, state);
        }

        /// <summary>
        /// All eight GetMessage overloads end here and get back the long from Imap's EndGetMessage.
        /// </summary>
        public static long EndGetMessage(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessage(asyncResult);
        }

        /// <summary>
        /// GetMimeMessage and GetMailMessage differ only in the type their End returns: a
        /// MimeMessage or a MailMessage.
        /// </summary>
        public static IAsyncResult BeginGetMimeMessage(this Imap instance, int sequenceNumber, AsyncCallback callback, object state)
        {
            return instance.BeginGetMimeMessage(sequenceNumber, callback, state);
        }

        public static IAsyncResult BeginGetMimeMessage(this Imap instance, string uniqueId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMimeMessage(uniqueId, callback, state);
        }

        public static MimeMessage EndGetMimeMessage(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMimeMessage(asyncResult);
        }

        public static IAsyncResult BeginGetMailMessage(this Imap instance, int sequenceNumber, AsyncCallback callback, object state)
        {
            return instance.BeginGetMailMessage(sequenceNumber, callback, state);
        }

        public static IAsyncResult BeginGetMailMessage(this Imap instance, string uniqueId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMailMessage(uniqueId, callback, state);
        }

        public static MailMessage EndGetMailMessage(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMailMessage(asyncResult);
        }

        /// <summary>
        /// The headers go to the caller's output Stream, and EndGetMessageHeaders returns a long,
        /// as EndGetMessage does.
        /// </summary>
        public static IAsyncResult BeginGetMessageHeaders(this Imap instance, int sequenceNumber, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageHeaders(sequenceNumber, output, callback, state);
        }

        public static IAsyncResult BeginGetMessageHeaders(this Imap instance, string uniqueId, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageHeaders(uniqueId, output, callback, state);
        }

        public static long EndGetMessageHeaders(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessageHeaders(asyncResult);
        }

        /// <summary>
        /// The four GetMessagePart starts name the message by sequence number or unique id, with or
        /// without an output Stream. All four end through EndGetMessagePart, which returns a byte
        /// array.
        /// </summary>
        public static IAsyncResult BeginGetMessagePart(this Imap instance, int sequenceNumber, string partId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessagePart(sequenceNumber, partId, callback, state);
        }

        public static IAsyncResult BeginGetMessagePart(this Imap instance, string uniqueId, string partId, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessagePart(uniqueId, partId, callback, state);
        }

        public static IAsyncResult BeginGetMessagePart(this Imap instance, int sequenceNumber, string partId, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessagePart(sequenceNumber, partId, output, callback, state);
        }

        public static IAsyncResult BeginGetMessagePart(this Imap instance, string uniqueId, string partId, Stream output, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessagePart(uniqueId, partId, output, callback, state);
        }

        public static byte[] EndGetMessagePart(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessagePart(asyncResult);
        }

        /// <summary>
        /// The set overload lists only the given messages; the other passes just the fields and
        /// leaves the range to Imap.
        /// </summary>
        public static IAsyncResult BeginGetMessageList(this Imap instance, ImapMessageSet messageSet, ImapListFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageList(messageSet, fields, callback, state);
        }

        public static IAsyncResult BeginGetMessageList(this Imap instance, ImapListFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageList(fields, callback, state);
        }

        public static ImapMessageCollection EndGetMessageList(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessageList(asyncResult);
        }

        /// <summary>
        /// This is the single-message counterpart of GetMessageList. The message is named by
        /// sequence number or unique id, and EndGetMessageInfo returns one ImapMessageInfo.
        /// </summary>
        public static IAsyncResult BeginGetMessageInfo(this Imap instance, int sequenceNumber, ImapListFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageInfo(sequenceNumber, fields, callback, state);
        }

        public static IAsyncResult BeginGetMessageInfo(this Imap instance, string uniqueId, ImapListFields fields, AsyncCallback callback, object state)
        {
            return instance.BeginGetMessageInfo(uniqueId, fields, callback, state);
        }

        public static ImapMessageInfo EndGetMessageInfo(this Imap instance, IAsyncResult asyncResult)
        {
            return instance.EndGetMessageInfo(asyncResult);
        }
    }
}
