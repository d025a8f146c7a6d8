/*
 * Turns fetched IMAP mail into helpdesk records and tidies the mailbox afterwards. Each message
 * address is resolved to a user id, and a user is created in the database when no match is found.
 * Message parts are hashed with SHA-512, so identical content is stored on disk once and linked to
 * a ticket through database rows. When configured, a network folder is connected before parts are
 * written and released afterwards. The IMAP helpers copy, delete and purge messages, pausing ten
 * seconds and retrying on protocol errors; two loaders gather ticket and user ids from queries
 * bound to an interval.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Data;
using Rebex.Mail;
using Rebex.Net;
using Attachment = Rebex.Mail.Attachment;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager
{
    /// <summary>
    /// Moves a processed message out of its folder according to the account's chosen action. The
    /// copy always runs before the delete, so if the copy throws, the delete is never reached and
    /// the message stays where it was.
    /// </summary>
    private static void ApplyEmailAction(EmailAccount emailAccount, EmailAction emailAction, ImapMessageInfo imapMessageInfo, Imap imap)
    {
        if (emailAction == EmailAction.Archive)
        {
            Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Message archive: " + imapMessageInfo.Subject);
            CopyMessageToFolder(imap, imapMessageInfo.UniqueId, emailAccount.ArchiveFolder);
            DeleteMessageWithRetry(imap, imapMessageInfo.UniqueId);
        }
        else
        {
            Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Message trash: " + imapMessageInfo.Subject);
            // Delete removes the message outright, while every action other than Archive and
            // Delete first copies it to the trash folder.
            if (emailAction != EmailAction.Delete)
            {
                CopyMessageToFolder(imap, imapMessageInfo.UniqueId, emailAccount.TrashFolder);
            }

            DeleteMessageWithRetry(imap, imapMessageInfo.UniqueId);
        }
    }

    /// <summary>
    /// Treats ts as a number of hours and renders the largest unit that fits, taking fractional
    /// values from TimeSpan's Total properties.
    /// </summary>
    private static string FormatDuration(int ts)
    {
        var result = new TimeSpan(ts, 0, 0);
        var str = string.Empty;
        // Examples: ts=5 is about 0.21 days, so the result is "5 hours". ts=36 gives "1.5 day(s)".
        // ts=0 fails the hour check and gives "0 minutes", and ts=-2 gives "-120 minutes".
        if (result.TotalDays < 1)
        {
            str = (result.TotalHours >= 1 ? $"{result.TotalHours} hours" : $"{result.TotalMinutes} minutes");
        }
        else
        {
            str = $"{result.TotalDays} day(s)";
        }

        return str;
    }

    /// <summary>
    /// Validate and add Users
    /// </summary>
    /// <param name="addresses">The email addresses collection</param>
    /// <returns>a list containing the ids of the users involved</returns>
    private List<int> ResolveMailAddressIds(IEnumerable<Rebex.Mime.Headers.MailAddress> addresses)
    {
        // Ids are appended in address order with no de-duplication, so an address listed twice
        // yields its id twice. Any exception ends the whole loop, and the ids gathered so far are
        // still returned.
        var ret = new List<int>();
        try
        {
            foreach (var address in addresses)
            {
                var mailAddress = address.Address.Trim();
                // Before the ignore comparison, both the address and the display name are lowered
                // and stripped of every non-letter character, so punctuation or digits do not stop
                // a match. Each regex run is capped at 200 ms.
                var displayName = address.DisplayName.Trim();
                
                //If we are ignoring this address, skipt it.
                if(string.IsNullOrWhiteSpace(mailAddress)
                || string.Equals(Regex.Replace(mailAddress.ToLowerInvariant(), "[^A-Z]", string.Empty, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)), StringTable.bfa(1317136985), StringComparison.OrdinalIgnoreCase)
                || string.Equals(Regex.Replace(displayName.ToLowerInvariant(), "[^A-Z]", string.Empty, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)), StringTable.bfa(1317136985), StringComparison.OrdinalIgnoreCase)) continue;
                
                
                // Addresses matching a configured alias, the helpdesk's own incoming/outgoing
                // account, or an assignee address are skipped and never become requesting users.
                if (helpdeskConfig.AccountsAliasEmail.Any(alias => alias.CanBeUsedFor(mailAddress)))
                {
                    Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "User address: " + mailAddress + " found in submission shortcuts");
                    continue;
                }

                if (helpdeskConfig.AccountsIncomingOutgoingEmail.Any(outgoingEmail => outgoingEmail.CanBeUsedFor(mailAddress)))
                {
                    Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "User address: " + mailAddress + " is the helpdesk sender address");
                    continue;
                }

                // The comparer is already case-insensitive, so lowering the address first does not
                // change the result.
                if (helpdeskConfig.AccountsEmail.Contains(mailAddress.ToLowerInvariant(), StringComparer.InvariantCultureIgnoreCase))
                {
                    Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "User address: " + mailAddress + " is a assignee");
                    continue;
                }

                // Two lookups are tried in turn. A DB null or a missing row becomes 0 through
                // FixDbNullInt, and 0 is the "not found" signal for the rest of the loop.
                int userid = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(StringTable.bfa(1317123559), DB.Instance.NewDBParameter(StringTable.bfa(1317123506), mailAddress)));
                if (userid == 0) userid = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(StringTable.bfa(1317123460), DB.Instance.NewDBParameter(StringTable.bfa(1317123506), mailAddress)));

                // When no user exists, a third query may supply a name, email and phone for a
                // fuller insert. Otherwise a minimal user is created from the address and the
                // untrimmed display name. Both inserts pass the configured default language.
                if (userid == 0)
                {
                    using var tbl = DB.Instance.ExecuteDataset(StringTable.bfa(1317137271), DB.Instance.NewDBParameter(StringTable.bfa(1317123506), mailAddress));
                    if (tbl.Rows.Count > 0)
                    {
                        var userName = Utils.FixDbNull<string>(tbl.Rows[0][StringTable.bfa(1317017701)]);
                        var email = Utils.FixDbNull<string>(tbl.Rows[0][StringTable.bfa(1317137190)]);
                        var phone = Utils.FixDbNull<string>(tbl.Rows[0][StringTable.bfa(1317137175)]);
                        DB.Instance.ExecuteNonQuery(StringTable.bfa(1317137158), 
                            DB.Instance.NewDBParameter(StringTable.bfa(1317123506), mailAddress), 
                            DB.Instance.NewDBParameter(StringTable.bfa(1317137283), string.IsNullOrWhiteSpace(userName)?mailAddress:userName), 
                            DB.Instance.NewDBParameter(StringTable.bfa(1317137527), email),
                            DB.Instance.NewDBParameter(StringTable.bfa(1317137511), phone), 
                            DB.Instance.NewDBParameter(StringTable.bfa(1317119371), helpdeskConfig.DefaultLanguage));
                    }
                    else
                    {
                        DB.Instance.ExecuteNonQuery(StringTable.bfa(1317137489), DB.Instance.NewDBParameter(StringTable.bfa(1317123506), mailAddress),
                            DB.Instance.NewDBParameter(StringTable.bfa(1317137283), string.IsNullOrWhiteSpace(address.DisplayName) ? mailAddress : address.DisplayName),
                            DB.Instance.NewDBParameter(StringTable.bfa(1317119371), helpdeskConfig.DefaultLanguage));
                    }

                    // After the insert, the id is read back with the first lookup query. If that
                    // still returns 0, the address is only logged and left out of the result.
                    userid = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(StringTable.bfa(1317123559), DB.Instance.NewDBParameter(StringTable.bfa(1317123506), mailAddress)));
                }
                
                if (userid != 0)
                {
                    ret.Add(userid);
                }
                else
                {
                    Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Message sender not added");
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, StringTable.bfa(1317137608));
        }

        return ret;
    }
    
    /// <summary>
    /// Saves a message's parts for ticket ti in a fixed order: HTML alternate views, then linked
    /// resources, then ordinary attachments. The network folder is used only if the feature is
    /// enabled, the login and password are both non-empty, and the message carries at least one
    /// resource or attachment. HTML views alone never trigger a connection.
    /// </summary>
    private void SaveMailMessageParts(IDateTimeService dt, MailMessage message, int ti, MessageInfoWrapper info, IFolderConnecter folderConnecter)
    {
        int connectionResult = 0;
        bool useCustomFolder = helpdeskConfig.UseCustomFolder && !string.IsNullOrWhiteSpace(helpdeskConfig.FolderLogin)
            && !string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(helpdeskConfig.FolderPass)) && (message.Resources.Count > 0 || message.Attachments.Count > 0);


        if (useCustomFolder)
        {
            connectionResult = folderConnecter.Connect(helpdeskConfig.AttachmentsFolder!, helpdeskConfig.FolderLogin, helpdeskConfig.FolderPass, scanConfig.ThisServer);
        }
        
        // connectionResult stays 0 when no custom folder is used, so saving proceeds without a
        // connection. 1219 means the share is already connected for this user; parts are still
        // saved, but the cleanup below does not dispose a connection this call did not open.
        if (connectionResult == 0 || connectionResult == 1219) //connect OK or folder already connected
        {
            //look for html message attachments first
            foreach (AlternateView altView in message.AlternateViews)
            {
                // Only alternate views whose media type equals the configured type are stored,
                // under a fixed name from the string table. If an attachment filter matches the
                // message info, the view is stored as an unindexed placeholder.
                if (altView.ContentType.MediaType == StringTable.bfa(1317137576))
                {
                    //this is the html body
                    SaveAttachment(dt, altView, StringTable.bfa(1317120053), ti, helpdeskConfig.AttachmentFilters.Any(f => f.MatchesEmailAlternateView(info)));
                }
            }

            //then linked attachments
            foreach (var res in message.Resources)
            {
                Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Found resource: \t\t" + (!string.IsNullOrWhiteSpace(res.FileName) ? res.FileName : StringTable.bfa(1317130266)) );

                // When any footer filter exists, a resource is saved only if it matches one of
                // them; with no footer filters every resource is saved. The separate
                // AttachmentFilters list only decides the forceUnindexed flag.
                if (helpdeskConfig.FooterAttachmentFilters.Any())
                {
                    Logger.LogSection(LogSection.DEBUG, LogLevel.NORMAL, $"There is {helpdeskConfig.FooterAttachmentFilters.Count()} attachment filter" + StringTable.bfa(1317137748));

                    if (helpdeskConfig.FooterAttachmentFilters.Any(f => f.MatchesAttachment(res)))
                    {
                        Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, StringTable.bfa(1317137712) + (!string.IsNullOrWhiteSpace(res.FileName) ? res.FileName : StringTable.bfa(1317130266)) + StringTable.bfa(1317137687));
                        SaveAttachment(dt, res, res.FileName, ti, helpdeskConfig.AttachmentFilters.Any(f => f.MatchesAttachment(res)));
                    }
                }
                else
                {
                    Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, StringTable.bfa(1317137712) + (!string.IsNullOrWhiteSpace(res.FileName) ? res.FileName : StringTable.bfa(1317130266)) + StringTable.bfa(1317137918));
                    SaveAttachment(dt, res, res.FileName, ti, helpdeskConfig.AttachmentFilters.Any(f => f.MatchesAttachment(res)));
                }
            }

            //and last the normal attachments
            foreach (var att in message.Attachments)
            {
                Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Found attachment: \t" + (!string.IsNullOrWhiteSpace(att.FileName) ? att.FileName : StringTable.bfa(1317130266)));

                // Attachments follow the same rule as resources: a non-empty footer filter list
                // makes saving opt-in, one attachment at a time.
                if (helpdeskConfig.FooterAttachmentFilters.Any())
                {
                    Logger.LogSection(LogSection.DEBUG, LogLevel.NORMAL, $"There is {helpdeskConfig.FooterAttachmentFilters.Count()} attachment filter" + StringTable.bfa(1317137748));

                    if (helpdeskConfig.FooterAttachmentFilters.Any(f => f.MatchesAttachment(att)))
                    {
                        Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, StringTable.bfa(1317137837) + (!string.IsNullOrWhiteSpace(att.FileName) ? att.FileName : StringTable.bfa(1317130266)) + StringTable.bfa(1317137687));
                        SaveAttachment(dt, att, att.FileName, ti, helpdeskConfig.AttachmentFilters.Any(f => f.MatchesAttachment(att)));
                    }
                }
                else
                {
                    Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, StringTable.bfa(1317137837) + (!string.IsNullOrWhiteSpace(att.FileName) ? att.FileName : StringTable.bfa(1317130266)) + StringTable.bfa(1317137918));
                    SaveAttachment(dt, att, att.FileName, ti, helpdeskConfig.AttachmentFilters.Any(f => f.MatchesAttachment(att)));
                }
            }
        }

        // Only a connection opened by this call (result 0) is disposed. Any other code except 1219
        // is logged with its Win32 message, and in that case no parts were saved.
        if (useCustomFolder)
        {
            if (connectionResult == 0)
            {
                folderConnecter.Dispose(helpdeskConfig.AttachmentsFolder!);
            }
            else if (connectionResult != 1219) // Multiple connections to a server or shared resource by the same user, using more than one user name, are not allowed. Disconnect all previous connections to the server or shared resource and try again.
            {
                Logger.Info(StringTable.bfa(1317133129) + helpdeskConfig.FolderLogin +
                            StringTable.bfa(1317133072) + new System.ComponentModel.Win32Exception(connectionResult).Message);
            }
        }
    }

    /// <summary>
    /// Hashes the part, makes sure its content is on disk, then links it to the ticket. Errors are
    /// logged and swallowed, so one bad part does not stop the caller's loops over the remaining
    /// parts.
    /// </summary>
    private void SaveAttachment(IDateTimeService dt, AttachmentBase att, string? attName, int ti, bool forceUnindexed)
    {
        try
        {
            // When forced, the message part is replaced by a new Attachment object and the name
            // gets an "-unindexed" suffix. The hash, stored file, Content-ID and media type then
            // all come from that new object, not from the mail content.
            if (forceUnindexed)
            {
                Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Using custom attachment for: " + (!string.IsNullOrWhiteSpace(attName) ? attName : StringTable.bfa(1317130266)));
                att = new Attachment();
                attName += "-unindexed";
            }
            
            string sha512;
            // The SHA-512 digest is written as 128 lowercase hex characters, two per byte. This
            // string is the content key used both here and in StoreAttachmentFile.
            using (SHA512 mySHA512 = SHA512.Create())
            {
                using (var stream = att.GetContentStream())
                {
                    {
                        var sBuilder = new StringBuilder();

                        foreach (byte b in mySHA512.ComputeHash(stream))
                        {
                            sBuilder.Append(b.ToString("x2").ToLower());
                        }

                        sha512 = sBuilder.ToString();
                    }
                }
            }

            // StoreAttachmentFile runs before the lookup below because it inserts the row for
            // content not yet seen. In the other order, the lookup would return 0 for a first-seen
            // file.
            StoreAttachmentFile(sha512, att, dt);
            
            //make sure the same file is not already in db!
            int at = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(StringTable.bfa(1317137991), DB.Instance.NewDBParameter(StringTable.bfa(1317137945), sha512)));

            // When the name equals the part's Content-ID and contains '@', only the text before
            // the first '@' is kept. For example, "image001.png@01D0" becomes "image001.png".
            if (attName != null && attName.Contains('@') && null != att.ContentId && attName == att.ContentId.Id)
            {
                attName = attName.Split('@')[0] + (forceUnindexed ? "-unindexed" : string.Empty);
            }
            Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, StringTable.bfa(1317137837) + (!string.IsNullOrWhiteSpace(attName) ? attName : StringTable.bfa(1317130266)) + StringTable.bfa(1317137934));

            // The link row stores the ticket id, the stored-file id, the Content-ID (or DBNull
            // when there is none), the media type and the display name.
            DB.Instance.ExecuteNonQuery(StringTable.bfa(1317138156),
                DB.Instance.NewDBParameter(StringTable.bfa(1317139899), ti),
                DB.Instance.NewDBParameter(StringTable.bfa(1317138281), at),
                DB.Instance.NewDBParameter(StringTable.bfa(1317138271), att.ContentId != null ? att.ContentId.Id : DBNull.Value),
                DB.Instance.NewDBParameter(StringTable.bfa(1317138254), att.ContentType.MediaType),
                DB.Instance.NewDBParameter(StringTable.bfa(1317138226), attName));
        }
        catch (Exception ex)
        {
            Logger.Info(StringTable.bfa(1317138210) + ex);
        }
    }

    /// <summary>
    /// Makes sure one file per hash exists in the attachments folder. The file name is appended
    /// directly to the folder string with no separator inserted, so files land inside the folder
    /// only if that value ends with a separator.
    /// </summary>
    private void StoreAttachmentFile(string sha512, AttachmentBase at, IDateTimeService dt)
    {
        string fullpath = Utils.FixDbNull<string>(DB.Instance.ExecuteScalar(StringTable.bfa(1317138185), 
            DB.Instance.NewDBParameter(StringTable.bfa(1317137945), sha512)));

        string? path = helpdeskConfig.AttachmentsFolder;

        Logger.LogSection(LogSection.INFO, LogLevel.NORMAL, "Writing in folder: \t\t" + (!string.IsNullOrWhiteSpace(path) ? path : StringTable.bfa(1317138362)));
        //not in shared memory
        if (string.IsNullOrWhiteSpace(fullpath))
        {
            // No stored name exists for this hash yet. A fresh GUID name is saved until
            // File.Exists confirms the file, then the name and the database time are recorded
            // against the hash.
            Directory.CreateDirectory(path!);

            // On the first pass fullpath is empty, so the check tests the bare folder path.
            // File.Exists returns false for a directory, which guarantees at least one save.
            while (!File.Exists(path + fullpath))
            {
                fullpath = Guid.NewGuid().ToString();
                at.Save(path + fullpath);
            }

            DB.Instance.ExecuteNonQuery(StringTable.bfa(1317138344),
                DB.Instance.NewDBParameter(StringTable.bfa(1317134406), dt.GetDatabaseDateTime()),
                DB.Instance.NewDBParameter(StringTable.bfa(1317134390), fullpath),
                DB.Instance.NewDBParameter(StringTable.bfa(1317137945), sha512));
        }
        else if (!File.Exists(path + fullpath))
        {
            // The hash is known but its file is missing on disk, so the content is written again
            // under the recorded name. No new database row is added.
            Directory.CreateDirectory(path!);
            at.Save(path + fullpath);
        } // otherwise do nothing, the file is already in the memory
    }

    /// <summary>
    /// Loads the related ticket ids.
    /// </summary>
    /// <param name="interval">The interval.</param>
    /// <returns>Ticket ids</returns>
    [SuppressMessage("Style", "IDE0047:Remove unnecessary parentheses", Justification = "More clear code")]
    [SuppressMessage("ReSharper", "IDE0047")]
    private static List<int> LoadRelatedTicketIds(int interval)
    {
        var tickets = new List<int>();
        // Three queries are concatenated into one list in query order. The same ticket id can
        // appear more than once, and missing values become 0.
        using (var dt = DB.Instance.ExecuteDataset(StringTable.bfa(1317134395), DB.Instance.NewDBParameter(StringTable.bfa(1317059962), interval)))
        {
            tickets.AddRange(dt.Rows.Cast<DataRow>().Select(dr => dr.FixDbNullInt(StringTable.bfa(1317017296))));
        }

        using (var dt = DB.Instance.ExecuteDataset(StringTable.bfa(1317134549), DB.Instance.NewDBParameter(StringTable.bfa(1317059962), interval)))
        {
            tickets.AddRange(dt.Rows.Cast<DataRow>().Select(dr => dr.FixDbNullInt(StringTable.bfa(1317017296))));
        }

        // This query binds interval to a different parameter name than the first two.
        using (var dt = DB.Instance.ExecuteDataset(StringTable.bfa(1317134665), DB.Instance.NewDBParameter(StringTable.bfa(1317120370), interval)))
        {
            tickets.AddRange(dt.Rows.Cast<DataRow>().Select(dr => dr.FixDbNullInt(StringTable.bfa(1317017296))));
        }

        return tickets;
    }

    /// <summary>
    /// Loads the related user ids.
    /// </summary>
    /// <param name="interval">The interval.</param>
    /// <returns>User ids</returns>
    [SuppressMessage("Style", "IDE0047:Remove unnecessary parentheses", Justification = "More clear code")]
    [SuppressMessage("ReSharper", "IDE0047")]
    private static List<int> LoadRelatedUserIds(int interval)
    {
        var tickets = new List<int>();

        // Follows the same pattern as LoadRelatedTicketIds, using two queries; results are
        // appended without removing duplicates.
        using (var dt = DB.Instance.ExecuteDataset(StringTable.bfa(1317134602), DB.Instance.NewDBParameter(StringTable.bfa(1317120370), interval)))
        {
            tickets.AddRange(from DataRow dr in dt.Rows select dr.FixDbNullInt(StringTable.bfa(1317017296)));
        }

        using (var dt = DB.Instance.ExecuteDataset(StringTable.bfa(1317134959), DB.Instance.NewDBParameter(StringTable.bfa(1317120370), interval)))
        {
            tickets.AddRange(from DataRow dr in dt.Rows select dr.FixDbNullInt(StringTable.bfa(1317017296)));
        }

        return tickets;
    }

    /// <summary>
    /// Copies the message to a other folder
    /// </summary>
    /// <param name="imap">The imap client</param>
    /// <param name="uid">message</param>
    /// <param name="folder">The folder</param>
    private static void CopyMessageToFolder(Imap imap, string uid, string folder)
    {
        // A protocol error earns one retry after a 10-second pause. Any other failure, or a
        // failure on the retry, is rethrown wrapped, keeping the original as the inner exception
        // along with its status.
        try
        {
            imap.CopyMessage(uid, folder);
        }
        catch (ImapException ex)
        {
            if (ex.Status == ImapExceptionStatus.ProtocolError)
            {
                Thread.Sleep(10000);
                try
                {
                    imap.CopyMessage(uid, folder);
                }
                catch (ImapException ex1)
                {
                    throw new ImapException(StringTable.bfa(1317135041), ex1, ex1.Status);
                }
                
            }
            else
            {
                throw new ImapException(StringTable.bfa(1317135041), ex, ex.Status );
            }
            
        }
    }

    /// <summary>
    /// Deletes the email.
    /// </summary>
    /// <param name="imap">The imap.</param>
    /// <param name="uid">The uid.</param>
    private static void DeleteMessageWithRetry(Imap imap, string uid)
    {
        // Makes up to three attempts, pausing 10 seconds after each protocol error. After three
        // protocol errors the loop ends and the method returns without throwing. Other errors are
        // wrapped without carrying over the IMAP status.
        for (var i = 0; i < 3; i++)
        {
            try
            {
                imap.DeleteMessage(uid);
                break;
            }
            catch (ImapException ex)
            {
                if (ex.Status == ImapExceptionStatus.ProtocolError)
                {
                    Thread.Sleep(10000);
                    continue;
                }

                throw new ImapException("Failed to DELETE email", ex);
            }
        }
    }

    /// <summary>
    /// Purge deleted messages.
    /// </summary>
    /// <param name="imap">The imap client</param>
    private static void PurgeDeletedMessages(Imap imap)
    {
        // Purges deleted messages from the folder on the server. Any failure is rethrown wrapped,
        // keeping the original status.
        try
        {
            imap.Purge();
        }
        catch (ImapException ex)
        {
            throw new ImapException($"Failed to purge: ", ex, ex.Status);
        }
    }
}
