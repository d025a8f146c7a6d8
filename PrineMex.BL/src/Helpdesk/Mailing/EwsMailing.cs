/*
 * Checks an account's outgoing Exchange Web Services settings and opens incoming sessions with the
 * Rebex Ews client. The test connects, logs in if required and sends a message from the account's
 * address to itself; the result is false only when one of the inner handlers records an error. The
 * incoming path runs in stages (connect, login, inbox folders, archive, trash) and writes the
 * folder ids into the caller's EwsFolderClass. A failing stage logs its own EmailError code,
 * disposes the client and returns null. On success the connected client is returned and is not
 * disposed here, so the caller must dispose it.
 */
#pragma warning disable CS8620
#pragma warning disable CS8618
#pragma warning disable CS8602
#pragma warning disable CS8604

using System;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using Rebex.Net;

#pragma warning restore CS8602

namespace PrineMex.BL.Helpdesk.Mailing;

/// <summary>EwsMailing handles outgoing and incoming mail over Exchange Web Services.</summary>
/// <remarks>
///     <para>All methods make use of the Rebex.NET assembly.</para>
/// </remarks>
public class EwsMailing
{
    private readonly IHelpdeskLogging _helpdeskLogging;
    private readonly IHelpdeskConfig _helpdeskConfig;

    /// <summary>
    ///     Initialize a new EwsMailing instance.
    /// </summary>
    public EwsMailing(IHelpdeskLogging helpdeskLogging, IHelpdeskConfig helpdeskConfig)
    {
        _helpdeskLogging = helpdeskLogging;
        _helpdeskConfig = helpdeskConfig;
    }

    /// <summary>
    ///     Checks the outgoing email settings for errors.
    /// </summary>
    /// <param name="data">The EmailAccounts settings.</param>
    /// <returns>True if the settings are valid, otherwise false.</returns>
    public bool TestOutgoingEwsEmailSettings(EmailAccount data)
    {
        // Starts true and is set to false only by the inner catch blocks; an exception that
        // reaches the outer handler is logged but leaves it true.
        bool result = true;

        using Ews testEws = new();

        try
        {
            // A log writer is attached only when Debug or Info logging is enabled for
            // HelpdeskEmail.
            if (Logger.ShouldBeLogged(LogSection.HelpdeskEmail, LogLevel.Debug) || Logger.ShouldBeLogged(LogSection.HelpdeskEmail, LogLevel.Info))
            {
                testEws.LogWriter = new MailingLogWriter();
            }

            try
            {
                testEws.Connect(data.ServerOutgoing);

                // A null AuthenticationOutgoing makes this cast throw, so the general handler
                // below records a generic outgoing failure.
                if ((bool)data.AuthenticationOutgoing!)
                {
                    testEws.Login(data.UsernameOutgoing, data.PasswordOutgoing);
                }

                // Connecting and logging in are not enough: the test passes only if this send does
                // not throw.
                testEws.SendMessage(data.Address, data.Address, "Ews settings test", "Ews settings test successful");
            }
            catch (TlsException)
            {
                _helpdeskLogging.LogEmailError(data.AccountId!, EmailError.OutgoingConnection_TlsException, false);
                result = false;
            }
            catch (EwsException ex)
            {
                try
                {
                    // Only this exact EwsException message leads to one more send attempt; any
                    // other EwsException counts as a generic failure.
                    if (ex.Message == "FreeBusyGeneratedError")
                    {
                        testEws.SendMessage(data.Address, data.Address, "Ews settings test", "Ews settings test successful");
                    }
                    else
                    {
                        _helpdeskLogging.LogEmailError(data.AccountId!, EmailError.OutgoingConnection_GenericFailure, false);
                        result = false;
                    }
                }
                catch (EwsException)
                {
                    //has not worked either
                    _helpdeskLogging.LogEmailError(data.AccountId!, EmailError.OutgoingConnection_GenericFailure, false);
                    result = false;
                }
            }
            catch (Exception e)
            {
                Logger.DBG(e, "Something went wrong when connecting to outgoing email server when checking connection.");
                _helpdeskLogging.LogEmailError(data.AccountId!, EmailError.OutgoingConnection_GenericFailure, false);
                result = false;
            }
        }
        catch (Exception e)
        {
            Logger.Info(e, "Something went wrong when checking the outgoing email settings.");
        }
        finally
        {
            // Runs on success and on failure, before the using declaration disposes testEws.
            testEws.Disconnect();
        }

        return result;
    }

    /// <summary>
    ///     Reads all messages from webserver.
    /// </summary>
    /// <param name="mailSettings">The email settings.</param>
    /// <param name="folderIds">The folders id's.</param>
    /// <returns>Ews.</returns>
    public Ews IncomingEws(EmailAccount mailSettings, EwsFolderClass folderIds)
    {
        #region Folders Management

        // Not in a using block, because a successful call returns this instance; each failure path
        // below disposes it before returning null.
        Ews ews = new();

        try
        {
            // Unlike the outgoing test, Trace logging also turns on the log writer here.
            if (Logger.ShouldBeLogged(LogSection.HelpdeskEmail, LogLevel.Debug) || Logger.ShouldBeLogged(LogSection.HelpdeskEmail, LogLevel.Info) ||
                Logger.ShouldBeLogged(LogSection.HelpdeskEmail, LogLevel.Trace))
            {
                ews.LogWriter = new MailingLogWriter();
            }

            // The timeout from config is set before Connect so that it applies to every call that
            // follows.
            ews.Timeout = _helpdeskConfig.Timeout;
            try
            {
                ews.Connect(mailSettings.ServerIncoming);
            }
            catch (Exception e)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.IncomingConnection_GenericFailure, true);
                ews.Dispose();
                return null;
            }

            try
            {
                if ((bool)mailSettings.AuthenticationIncoming!)
                {
                    ews.Login(mailSettings.UsernameIncoming, mailSettings.PasswordIncoming);
                }
            }
            catch (Exception e)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.IncomingAuthentication_GenericFailure, true);
                ews.Dispose();
                return null;
            }

            try
            {
                // InboxId is overwritten on each pass, so only the last folder's id is kept: for
                // [\"Inbox\", \" Support \"] both are found or created, and InboxId ends as the id
                // of \"Support\". An empty list leaves InboxId unchanged.
                foreach (string mailFolder in mailSettings.InboxFolders!)
                {
                    EwsFolderInfo list = ews.FindFolder(EwsFolderId.Root, mailFolder.Trim());
                    // A folder is created under the root when the name is not found, or when the
                    // id that was found does not exist.
                    if (list == null || !ews.FolderExists(list.Id))
                    {
                        folderIds.InboxId = ews.CreateFolder(EwsFolderId.Root, mailFolder.Trim());
                    }
                    else
                    {
                        folderIds.InboxId = list.Id;
                    }
                }
            }
            catch (Exception e)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.IncomingInbox_NonExistingFolder, true);
                ews.Dispose();
                return null;
            }

            try
            {
                // A null ArchiveFolder throws here and is reported as
                // IncomingArchive_NonExistingFolder.
                EwsFolderInfo archive = ews.FindFolder(EwsFolderId.Root, mailSettings.ArchiveFolder!.Trim());
                if (archive == null || !ews.FolderExists(archive.Id))
                {
                    folderIds.ArchiveId = ews.CreateFolder(EwsFolderId.Root, mailSettings.ArchiveFolder.Trim());
                }
                else
                {
                    folderIds.ArchiveId = archive.Id;
                }
            }
            catch (Exception e)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.IncomingArchive_NonExistingFolder, true);
                ews.Dispose();
                return null;
            }

            try
            {
                // The trash folder is resolved the same way as the archive: it is looked up under
                // the root by its trimmed name and created if missing.
                EwsFolderInfo trash = ews.FindFolder(EwsFolderId.Root, mailSettings.TrashFolder!.Trim());
                if (trash == null || !ews.FolderExists(trash.Id))
                {
                    folderIds.TrashId = ews.CreateFolder(EwsFolderId.Root, mailSettings.TrashFolder.Trim());
                }
                else
                {
                    folderIds.TrashId = trash.Id;
                }
            }
            catch (Exception e)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.IncomingTrash_NonExistingFolder, true);
                ews.Dispose();
                return null;
            }

            // EmailError.NONE is logged for the account only after every stage has passed.
            _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.NONE, true);
        }
        catch (Exception e)
        {
            // Catches failures outside the stage handlers, such as setting the log writer or the
            // timeout.
            _helpdeskLogging.LogEmailError(mailSettings.AccountId!, EmailError.IncomingConnection_Unknown, true);
            ews.Dispose();
            return null;
        }

        #endregion

        // The client is connected, logged in if required, and its folder ids are filled in
        // folderIds.
        return ews;
    }
}
