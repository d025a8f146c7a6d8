using System;
using System.Collections.Generic;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using Rebex.Net;

namespace PrineMex.BL.Helpdesk.Mailing;

/// <summary>
/// This class is used for traditional email protocols. When using reconnect functionality to poll every few seconds
/// a connection is maintained and a quit is never sent. Instead of this behavior we close the connection with Dispose()
/// inside a using statement. 
/// </summary>
public class TraditionalMailing(IHelpdeskLogging helpdeskLogging, IHelpdeskConfig helpdeskConfig)
{
    private readonly IHelpdeskLogging _helpdeskLogging = helpdeskLogging;
    private readonly IHelpdeskConfig _helpdeskConfig = helpdeskConfig;

    /// <summary>
    /// Sets up the imap connection and sends errors if there are any incorrect details in the emailSettings object.
    /// </summary>
    /// <param name="mailSettings"></param>
    /// <returns>null if connection fails, imap client if connection is succesful</returns>
    public Imap IncomingImap(EmailAccount mailSettings)
    {
        Imap client = new Imap();
        try
        {
            if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Dbg) || Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Warn))
            {
                var logWriter = new MailingLogWriter();
                client.LogWriter = logWriter;
            }
            client.Settings.IgnoreUnparsableSignatures = true;
            client.Settings.IgnoreUnparsableHeaders = true;
            client.Timeout = _helpdeskConfig.Timeout;
            try
            {
                client.Connect(mailSettings.ServerIncoming, mailSettings.ServerPortIncoming, MailingUtility.GetSslMode(mailSettings.SslIncoming!.Value));
            }
            catch (Exception)
            {
                // A connection failure is reported under the IMAP error code. The client is
                // disposed before returning, so the caller gets either null or a connected client.
                _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.CantConnectToImapServer, true);
                client.Dispose();
                return null;
            }

            try
            {
                // Login is skipped when authentication is off; a null flag throws here and, like
                // any failure, ends up as a credentials error.
                if(mailSettings.AuthenticationIncoming!.Value)
                {
                    client.Login(mailSettings.UsernameIncoming, mailSettings.PasswordIncoming);
                }

            }
            catch (Exception)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.IncomingCredentialsAreNotCorrect, true);
                client.Dispose();
                return null;
            }

            // Missing folders are created and then selected. The trash folder is selected last and
            // stays selected on the returned client. A folder failure returns null, since
            // GetImapFolder has already disposed the client.
            if (!GetImapFolder(client, mailSettings.InboxFolders, EmailError.InboxFolderWasNotFound, mailSettings.AccountId)
                || !GetImapFolder(client, [mailSettings.ArchiveFolder], EmailError.ArchiveFolderWasNotFound, mailSettings.AccountId)
                || !GetImapFolder(client, [mailSettings.TrashFolder], EmailError.TrashFolderWasNotFound, mailSettings.AccountId))
            {
                return null;
            }
        }
        catch (Exception)
        {
            _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.ErrorDuringPolling, true);
            client.Dispose();
            return null;
        }

        return client;
    }

    /// <summary>
    /// Blank names are skipped and names are trimmed. On any failure it records the given error and
    /// disposes the client, which the caller still holds.
    /// </summary>
    public bool GetImapFolder(Imap client, IEnumerable<string> folders, EmailError error, int id)
    {
        try
        {
            foreach (var folderName in folders)
            {
                if (string.IsNullOrWhiteSpace(folderName)) continue;

                var cleanFolderName = folderName.Trim();

                if (!client.FolderExists(cleanFolderName))
                {
                    client.CreateFolder(cleanFolderName);
                }

                client.SelectFolder(cleanFolderName);
            }
        }
        catch (Exception)
        {
            _helpdeskLogging.LogEmailError(id, error, true);
            client.Dispose();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets up the pop connection and sends errors if there are any incorrect details in the emailSettings object.
    /// </summary>
    /// <param name="mailSettings"></param>
    /// <returns>null if connection fails, pop client if connection is succesful</returns>
    public Pop3 IncomingPop(EmailAccount mailSettings)
    {
        Pop3 client = new Pop3();

        try
        {
            if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Dbg) || Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Warn))
            {
                var logWriter = new MailingLogWriter();
                client.LogWriter = logWriter;
            }
            client.Settings.IgnoreUnparsableSignatures = true;
            client.Settings.IgnoreUnparsableHeaders = true;
            client.Timeout = _helpdeskConfig.Timeout;
            try
            {
                client.Connect(mailSettings.ServerIncoming, mailSettings.ServerPortIncoming, MailingUtility.GetSslMode(mailSettings.SslIncoming!.Value));
            }
            catch (Exception)
            {
                // The POP3 path reuses the IMAP connect error code.
                _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.CantConnectToImapServer, true);
                client.Dispose();
                return null;
            }

            try
            {
                if (mailSettings.AuthenticationIncoming!.Value)
                {
                    client.Login(mailSettings.UsernameIncoming, mailSettings.PasswordIncoming);
                }

            }
            catch (Exception)
            {
                _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.IncomingCredentialsAreNotCorrect, true);
                client.Dispose();
                return null;
            }
            // Clears the account's error state once POP3 login succeeds. The IMAP path never does
            // this.
            _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.NoError, true);
        }
        catch (Exception)
        {
            _helpdeskLogging.LogEmailError(mailSettings.AccountId, EmailError.ErrorDuringPolling, true);
            client.Dispose();
            return null;
        }
        return client;
    }

    /// <summary>
    /// Test the email configuration of the emailAccount passed to it, 
    /// returns true if there where no errors in the rebex Smtp object.
    /// </summary>
    /// <param name="emailAccount">Account containing the configuration</param>
    /// <returns>bool indicating if the setup was succesful</returns>
    public bool TestOutgoingSmtpEmailSettings(EmailAccount emailAccount)
    {
        // Stays true if an exception other than SmartHostMismatch escapes from the client setup or
        // the disconnect, because the outer catch only writes to the log.
        bool success = true;
        Rebex.ILogWriter logWriter = null;
        try
        {
            if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Dbg) || Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Warn))
            {
                logWriter = new MailingLogWriter();
            }

            var client = new Smtp
            {
                Settings = new SmtpSettings(),
                LogWriter = logWriter,
            };
            using var smartClient = client;
            try
            {
                success = connectSmartHost(emailAccount, smartClient);
            }
            catch (SmartHostMismatch smartHostEx)
            {
                // This retry client omits the AUTH extension, so the server is not offered AUTH
                // during the second attempt.
                var imapSmtpSmartClient = new Smtp
                {
                    Settings = new SmtpSettings(),
                    LogWriter = logWriter,
                    EnabledExtensions = SmtpExtensions.Pipelining
                                        //AUTH doesnt exist in IMAP/SMTP
                                        | SmtpExtensions.ChunkingBdat | SmtpExtensions.DeliveryStatusNotification
                                        | SmtpExtensions.StartTls | SmtpExtensions.Utf8SenderAndRecipient
                                        | SmtpExtensions.Utf8Headers | SmtpExtensions.Utf8Subjects
                };
                using var imapSmtpSmartHostClient = imapSmtpSmartClient;
                try
                {
                    success = connectSmartHost(emailAccount, imapSmtpSmartHostClient);
                }
                catch
                {
                    _helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.SmartHostError, false);
                    success = false;
                }
                finally
                {
                    // Disconnect runs even after a failed connect; an exception thrown here goes
                    // to the outer catch and the result is kept.
                    imapSmtpSmartHostClient.Disconnect();
                }
            }
            finally
            {
                smartClient.Disconnect();
            }
        }
        catch (Exception ex)
        {
            PrineMex.Logging.Logger.Info(ex, "Testing smtp connection:");
        }
        return success;
    }

    /// <summary>
    /// Uses the smtp object to connect to the smart host and login into the account
    /// </summary>
    /// <param name="emailAccount">Account containing the configuration</param>
    /// <param name="smartClient">SMTP client executing the actions</param>
    /// <returns>false if a custom error is generated, true on a succesfull connection</returns>
    private bool connectSmartHost(EmailAccount emailAccount, Smtp smartClient)
    {
        bool success = true;
        try
        {
            smartClient.Connect(emailAccount.ServerOutgoing, emailAccount.ServerPortOutgoing, MailingUtility.GetSslMode(emailAccount.SslOutgoing!.Value));
            if (emailAccount.AuthenticationOutgoing!.Value)
            {
                smartClient.Login(emailAccount.UsernameOutgoing, emailAccount.PasswordOutgoing);
            }
            smartClient.Send(emailAccount.Address, emailAccount.Address, "Test", "This is a test message. You can ignore this E-mail.");
        }
        catch (TlsException)
        {
            _helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.HostSslConfigurationIncorrect, false);
            success = false;
        }
        catch (SmtpException ex)
        {
            // A mismatch is detected by comparing the exact message text with a constant, so a
            // different server wording falls through to the generic smart-host error.
            if (ex.Message == Consts.SmartHostMismatch)
            {
                // This exception is thrown on purpose so that the caller can retry without AUTH;
                // every other failure is logged here and returns false.
                throw new SmartHostMismatch();
            }
            else if(ex.Response is not null && ex.Response.Code == 535)
            {
                _helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.OutgoingCredentialsAreNotCorrect, false);
                success = false;
            }
            else
            {
                _helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.SmartHostError, false);
                success = false;
            }

        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Testing smtp server configuration");
            _helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.SmartHostError, false);
            success = false;
        }

        return success;
    }
}
