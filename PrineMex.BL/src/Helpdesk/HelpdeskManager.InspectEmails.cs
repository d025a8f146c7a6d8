/*
 * Polls incoming mailboxes over IMAP, Microsoft Graph or EWS and hands each fetched message to
 * HandleIncomingMailAsync. For IMAP and EWS, the EmailAction that call returns is then applied to
 * the source message. Graph messages go to ProcessGraphMessageAsync instead. A failure on one
 * message is logged and skipped, while a failure of the whole pass is recorded for the account
 * through LogEmailError. CheckMailFiltersAsync picks the action for a message from the block and
 * sender filters, and TestEmailAccountAsync probes an account's incoming and outgoing settings,
 * clearing its Failed flag and stored errors on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralvorix.Scanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using Microsoft.Graph;
using Rebex.Net;
using MailMessage = Rebex.Mail.MailMessage;
using Utils = PrineMex.Utilities.Utils;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
	/// <summary>
	/// Walks every configured inbox folder in turn: it selects the folder, searches it, handles
	/// each message by UniqueId, then purges that folder before moving to the next.
	/// </summary>
	private async System.Threading.Tasks.Task InspectEmailsContinueAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount emailAccount)
	{
		using (Imap client = this.traditionalMailing.IncomingImap(emailAccount))
		{
			if (client != null)
			{
				try
				{
					foreach (string folder in emailAccount.InboxFolders)
					{
						Logger.LogSection(LogSection.Email, LogLevel.Debug, "Email: Folder: " + folder, LoggingType.File);
						client.SelectFolder(folder);
						// Messages already flagged Deleted are excluded, so ones marked in this or
						// an earlier pass but not yet purged are not handled again.
						ImapMessageCollection messageInfoCollection = client.Search(new ImapSearchParameter[]
						{
							ImapSearchParameter.HasFlagsNoneOf(ImapMessageFlags.Deleted)
						});
						Logger.LogSection(LogSection.Email, LogLevel.Debug, "Email: Unanswered Email Count: " + messageInfoCollection.Count.ToString(), LoggingType.File);
						foreach (ImapMessageInfo messageInfo in messageInfoCollection)
						{
							MailMessage email = new MailMessage();
							try
							{
								// If one message cannot be fetched, it is logged and left
								// untouched, so the next search finds it again.
								email = client.GetMailMessage(messageInfo.UniqueId);
							}
							catch (Exception ex)
							{
								Logger.Info("Failed to get mail message, next message. Error: " + (ex?.ToString()));
								continue;
							}
							EmailAction thisAction = await this.HandleIncomingMailAsync(email, emailAccount, folderConnecter, dateTimeService).ConfigureAwait(false);
							HelpdeskManager.ApplyEmailAction(emailAccount, thisAction, messageInfo, client);
						}
						// A failed purge is retried once after a 10 second pause; if the retry
						// also throws, the outer catch ends the pass for all remaining folders.
						try
						{
							HelpdeskManager.PurgeDeletedMessages(client);
						}
						catch (Exception)
						{
							Thread.Sleep(10000);
							HelpdeskManager.PurgeDeletedMessages(client);
						}
					}
				}
				catch (Exception ex2)
				{
					// Any exception escaping the folder loop, including one from
					// HandleIncomingMailAsync or ApplyEmailAction, is recorded as ConnectFailed.
					this.helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.ConnectFailed, true, default(IDbConnection));
					Logger.Info(ex2);
				}
				finally
				{
					if (client != null)
					{
						client.Disconnect();
						client.Dispose();
					}
				}
			}
			else
			{
				Logger.LogSection(LogSection.Email, LogLevel.Debug, "Could not create email connection", LoggingType.File);
			}
		}
	}

	/// <summary>
	/// Runs only when the incoming client, tenant and Azure user ids are all set; otherwise it
	/// returns without logging anything. All messages from the inbox folders are fetched in one
	/// call, and a null GraphEndpointIncoming is cast from 0.
	/// </summary>
	private async System.Threading.Tasks.Task InspectEmailsMsGraphAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount emailAccount)
	{
		try
		{
			Guid? num = emailAccount.ClientIdIncoming;
			if (num.HasValue)
			{
				num = emailAccount.TenantIdIncoming;
				if (num.HasValue)
				{
					num = emailAccount.AzureUserIdIncoming;
					if (num.HasValue)
					{
						foreach (Message email in await this.msGraphMailing.GetEmailsAsync(emailAccount.ClientIdIncoming.Value, emailAccount.TenantIdIncoming.Value, emailAccount.ClientSecretIncoming, emailAccount.AzureUserIdIncoming.Value, emailAccount.InboxFolders, (ExchangeEnvironmentName)emailAccount.GraphEndpointIncoming.GetValueOrDefault()).ConfigureAwait(false))
						{
							try
							{
								// Catching per message keeps one bad message from stopping the
								// rest of the list.
								await this.ProcessGraphMessageAsync(folderConnecter, dateTimeService, emailAccount, email);
							}
							catch (Exception ex)
							{
								Logger.Info(ex);
							}
						}
					}
				}
			}
		}
		catch (Exception ex2)
		{
			Exception ex3 = ex2;
			// Errors whose text contains the description of EmailError.GeneralError are stored as
			// GeneralError; every other failure counts as ConnectFailed.
			if (ex3.Message.Contains(EnumHelper.GetDescription<EmailError>(EmailError.GeneralError)))
			{
				Logger.LogSection(LogSection.MsGraph, LogLevel.Info, ex3.Message, LoggingType.File);
				this.helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.GeneralError, true, default(IDbConnection));
			}
			else
			{
				this.helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.ConnectFailed, true, default(IDbConnection));
				Logger.Info(ex3);
			}
		}
	}

	/// <summary>
	/// The same EwsFolderClass instance is passed to IncomingEws, read for InboxId and later handed
	/// to MoveOrDeleteEwsItem. That keeps listing and moving tied to the same folder data.
	/// </summary>
	private async System.Threading.Tasks.Task InspectEmailsEwsAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount emailAccount)
	{
		EwsFolderClass ewsFolderClass = new EwsFolderClass();
		using (Ews ewsConnection = this.ewsMailing.IncomingEws(emailAccount, ewsFolderClass))
		{
			if (ewsConnection != null)
			{
				try
				{
					// The list is one indexed page starting at 0 with room for 200 entries, so a
					// pass handles at most 200 messages.
					foreach (EwsMessageInfo messageInfo in ewsConnection.GetMessageList(ewsFolderClass.InboxId, EwsPageView.CreateIndexed(0, 200)))
					{
						MailMessage email = new MailMessage();
						try
						{
							email = ewsConnection.GetMailMessage(messageInfo.Id);
						}
						catch (Exception ex)
						{
							Logger.Info("Failed to get mail message, next message. Error: " + (ex?.ToString()));
							continue;
						}
						EmailAction thisAction = await this.HandleIncomingMailAsync(email, emailAccount, folderConnecter, dateTimeService).ConfigureAwait(false);
						HelpdeskManager.MoveOrDeleteEwsItem(thisAction, messageInfo, ewsConnection, ewsFolderClass);
					}
				}
				catch (Exception ex)
				{
					this.helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.ConnectFailed, true, default(IDbConnection));
					Logger.Info(ex);
				}
				finally
				{
					ewsConnection.Disconnect();
				}
			}
			else
			{
				Logger.LogSection(LogSection.Email, LogLevel.Debug, "Could not create email connection", LoggingType.File);
			}
		}
	}

	/// <summary>
	/// Returns DeleteMail unless a ticket is created. The flag starts true and is set false just
	/// before ProcessMessageAsync. If that call throws, the result is (DeleteMail, false); if a
	/// filter throws, it is (DeleteMail, true).
	/// </summary>
	private async Task<(EmailAction thisAction, bool emailSuccesfullyConnected)> CheckMailFiltersAsync(MailMessage mail, IDateTimeService dateTimeService, EmailAccount emailAccount)
	{
		EmailAction thisAction = EmailAction.DeleteMail;
		bool successfullyConnected = true;
		Logger.LogSection(LogSection.Email, LogLevel.Info, "***********************************************************", LoggingType.File);
		Logger.LogSection(LogSection.EmailProcessing, LogLevel.Info, mail.Subject, LoggingType.File);
		try
		{
			// The bool from Any is held as a TriState; a match from any block filter makes it true
			// and skips the sender filter.
			TriState triState = this.helpdeskConfig.BlacklistFilters.Any((IMailFilter x) => (bool)x.IsMatch(mail));
			// A message is turned into a ticket when no block filter matches and the combined sender
			// filter matches it; otherwise the default DeleteMail action stands.
			if (!(triState ? true : false) && this.helpdeskConfig.CombinedEmailFilter.IsMatch(mail, (AddNewClientType)this.helpdeskConfig.AddNewClient, this.helpdeskConfig.DomainFilters))
			{
				successfullyConnected = false;
				await this.ProcessMessageAsync(dateTimeService, new MailMessageInfo(mail)).ConfigureAwait(false);
				Logger.LogSection(LogSection.Email, LogLevel.Info, "Exists as of: ", LoggingType.File);
				// POP accounts get MarkAsRead; IMAP, EWS and Graph accounts get MoveToFolder.
				if (emailAccount.Protocol == IncomingMailProtocol.POP)
				{
					thisAction = EmailAction.MarkAsRead;
				}
				else
				{
					thisAction = EmailAction.MoveToFolder;
				}
			}
		}
		catch (Exception ex)
		{
			Logger.Info(ex);
		}
		return (thisAction, successfullyConnected);
	}

	/// <summary>
	/// For IMAP, POP and EWS, a connection is opened and disposed at once, and a null connection
	/// counts as failure.
	/// </summary>
	private async System.Threading.Tasks.Task TestEmailAccountAsync(ICachedData<int> cachedAccount)
	{
		DatabaseCache.HtblEmailAccountsCachedRow emailAccountRow = (DatabaseCache.HtblEmailAccountsCachedRow)(object)cachedAccount;
		EmailAccount emailAccount = this.MapEmailAccount(emailAccountRow, EmailError.NoError, EmailError.NoError);
		bool incomingstatus = true;
		// With NoIncoming set, no probe runs and incomingstatus stays true, so the Failed reset
		// below still happens.
		if (!emailAccountRow.NoIncoming)
		{
			switch (emailAccountRow.ProtocolIncoming)
			{
			case IncomingMailProtocol.IMAP:
			{
				Imap imap = this.traditionalMailing.IncomingImap(emailAccount);
				if (imap != null)
				{
					imap.Dispose();
					break;
				}
				incomingstatus = false;
				break;
			}
			case IncomingMailProtocol.POP:
			{
				Pop3 pop = this.traditionalMailing.IncomingPop(emailAccount);
				if (pop != null)
				{
					pop.Dispose();
					break;
				}
				incomingstatus = false;
				break;
			}
			case IncomingMailProtocol.EWS:
			{
				EwsFolderClass folderClass = new EwsFolderClass();
				Ews ews = this.ewsMailing.IncomingEws(emailAccount, folderClass);
				if (ews != null)
				{
					ews.Dispose();
					break;
				}
				incomingstatus = false;
				break;
			}
			case IncomingMailProtocol.MSGraph:
				// A missing client, tenant or user id makes .Value throw inside this try, so it is
				// counted as a failed probe.
				try
				{
					await this.msGraphMailing.GetEmailsAsync(emailAccount.ClientIdIncoming.Value, emailAccount.TenantIdIncoming.Value, emailAccount.ClientSecretIncoming, emailAccount.AzureUserIdIncoming.Value, emailAccount.InboxFolders, (ExchangeEnvironmentName)emailAccount.GraphEndpointIncoming.GetValueOrDefault()).ConfigureAwait(false);
				}
				catch
				{
					incomingstatus = false;
				}
				break;
			}
		}
		// Only success writes anything: Failed is set to 0 and the incoming error is reset (true
		// selects incoming). A failed probe leaves the stored values as they were.
		if (incomingstatus)
		{
			DB.Instance.ExecuteNonQuery("UPDATE tblEmailAccounts SET Failed = 0 WHERE AccountId = @accountId", new IDbDataParameter[]
			{
				DB.Instance.NewDBParameter("@accountId", emailAccountRow.Id)
			});
			this.helpdeskLogging.SetMailErrors(emailAccountRow.Id, EmailError.NoError, true);
		}
		// Outgoing works the same way; an unmatched protocol or NoOutgoing leaves outgoingStatus
		// true.
		bool outgoingStatus = true;
		if (!emailAccountRow.NoOutgoing)
		{
			switch (emailAccountRow.ProtocolOutgoing)
			{
			case OutgoingMailProtocol.EWS:
				if (!this.ewsMailing.TestOutgoingEwsEmailSettings(emailAccount))
				{
					outgoingStatus = false;
				}
				break;
			case OutgoingMailProtocol.SMTP:
				if (!this.traditionalMailing.TestOutgoingSmtpEmailSettings(emailAccount))
				{
					outgoingStatus = false;
				}
				break;
			case OutgoingMailProtocol.MsGraph:
				if (!await this.msGraphMailing.TestOutgoingMsGraphEmailSettingsAsync(emailAccount).ConfigureAwait(false))
				{
					outgoingStatus = false;
				}
				break;
			}
		}
		if (outgoingStatus)
		{
			DB.Instance.ExecuteNonQuery("UPDATE tblEmailAccounts SET Failed = 0 WHERE AccountId = @accountId", new IDbDataParameter[]
			{
				DB.Instance.NewDBParameter("@accountId", emailAccountRow.Id)
			});
			// The false argument selects the outgoing error, matching the true used for incoming
			// above.
			this.helpdeskLogging.SetMailErrors(emailAccountRow.Id, EmailError.NoError, false);
		}
		// LastTried is re-read from the database into the cached row, and a DBNull result becomes
		// null through FixDbNull.
		object tried = DB.Instance.ExecuteScalar("SELECT LastTried FROM tblEmailAccounts WHERE AccountId = @accountId", new object[]
		{
			DB.Instance.NewDBParameter("@accountId", emailAccountRow.Id)
		});
		emailAccountRow.LastTried = Utils.FixDbNull<DateTime?>(tried);
	}
}
