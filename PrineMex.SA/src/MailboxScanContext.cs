using System.Management.Automation;
using Ralvorix.PowerShell;
using PrineMex.Domain.Exchange;

namespace PrineMex.SA;

/// <summary>
/// Hands the objects a mailbox script returned to the handlers a mailbox scan was given: mailboxes and their
/// statistics (one script returns either kind), the databases' journal recipients and the CAS mailboxes.
/// </summary>
public class MailboxScanContext
{
    private readonly EventHandler<ExchangeMailbox>? _mailboxEventHandler;
    private readonly EventHandler<ExchangeMailboxStatistics>? _mailboxStatisticsEventHandler;
    private readonly EventHandler<JournalRecipient>? _journalRecipientEventHandler;
    private readonly EventHandler<CasMailbox>? _casMailboxEventHandler;

    public MailboxScanContext(
        EventHandler<ExchangeMailbox>? mailboxEventHandler,
        EventHandler<ExchangeMailboxStatistics>? mailboxStatisticsEventHandler,
        EventHandler<JournalRecipient>? journalRecipientEventHandler,
        EventHandler<CasMailbox>? casMailboxEventHandler)
    {
        _mailboxEventHandler = mailboxEventHandler;
        _mailboxStatisticsEventHandler = mailboxStatisticsEventHandler;
        _journalRecipientEventHandler = journalRecipientEventHandler;
        _casMailboxEventHandler = casMailboxEventHandler;
    }

    /// <summary>
    /// An object with a MailboxGuid or TotalItemSize is a mailbox's statistics (Get-MailboxStatistics), else a mailbox.
    /// </summary>
    public void HandleMailboxes(PsScriptResult result)
    {
        foreach (PSObject item in Items(result))
        {
            if (item.Properties.Any(property => property.Name is "MailboxGuid" or "TotalItemSize"))
            {
                Raise(_mailboxStatisticsEventHandler, ExchangeClient.GetMailboxStatistics(item));
            }
            else
            {
                Raise(_mailboxEventHandler, ExchangeClient.GetMailbox(item));
            }
        }
    }

    public void HandleMailboxDatabases(PsScriptResult result)
    {
        foreach (PSObject item in Items(result))
        {
            Raise(_journalRecipientEventHandler, ExchangeClient.GetJournalRecipient(item));
        }
    }

    public void HandleCasMailboxes(PsScriptResult result)
    {
        foreach (PSObject item in Items(result))
        {
            Raise(_casMailboxEventHandler, ExchangeClient.GetCasMailbox(item));
        }
    }

    private static IEnumerable<PSObject> Items(PsScriptResult result) =>
        result.Status is PsTaskStatus.Success or PsTaskStatus.ScriptSucceededWithErrors ? result.Items.Where(item => item != null) : [];

    private void Raise<T>(EventHandler<T>? handler, T? value) where T : class
    {
        if (value is not null)
        {
            handler?.Invoke(this, value);
        }
    }
}
