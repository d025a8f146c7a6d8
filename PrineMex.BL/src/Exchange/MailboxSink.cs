using System.Data;
using PrineMex.DL;
using PrineMex.Domain.Exchange;
using PrineMex.IDL.Exchange;
using PrineMex.Logging;
using PrineMex.Utilities.Data;

namespace PrineMex.BL
{
    /// <summary>
    /// Takes the mailboxes and mailbox statistics a mailbox scan of one Exchange server streams and stores each as
    /// it comes, under that server, each on its own connection (the scan's handlers run while the scan goes on).
    /// A statistics record belongs to the stored mailbox of the same identity; one whose mailbox was not stored
    /// is logged and left out.
    /// </summary>
    public class MailboxSink
    {
        private readonly ExchangeServer exchangeServer;
        private readonly IExchangeMailboxRepository exchangeMailboxRepository;
        private readonly IExchangeMailboxStatisticsRepository exchangeMailboxStatisticsRepository;
        private readonly IDatabase db;
        private readonly Dictionary<string, int> mailboxIdsByIdentity = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly object storeLock = new object();

        public MailboxSink(ExchangeServer exchangeServer, IExchangeMailboxRepository exchangeMailboxRepository, IExchangeMailboxStatisticsRepository exchangeMailboxStatisticsRepository, IDatabase db)
        {
            this.exchangeServer = exchangeServer ?? throw new ArgumentNullException(nameof(exchangeServer));
            this.exchangeMailboxRepository = exchangeMailboxRepository ?? throw new ArgumentNullException(nameof(exchangeMailboxRepository));
            this.exchangeMailboxStatisticsRepository = exchangeMailboxStatisticsRepository ?? throw new ArgumentNullException(nameof(exchangeMailboxStatisticsRepository));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
        }

        public void HandleObject(object sender, ExchangeMailbox mailbox)
        {
            lock (storeLock)
            {
                mailbox.ServerId = exchangeServer.Id;
                Store(context => exchangeMailboxRepository.AddAndSave(mailbox, context));
                if (mailbox.Id != 0 && !string.IsNullOrEmpty(mailbox.Identity))
                {
                    mailboxIdsByIdentity[mailbox.Identity] = mailbox.Id;
                }
            }
        }

        public void HandleObject(object sender, ExchangeMailboxStatistics statistics)
        {
            lock (storeLock)
            {
                if (string.IsNullOrEmpty(statistics.Identity) || !mailboxIdsByIdentity.TryGetValue(statistics.Identity, out int mailboxId))
                {
                    Logger.LogSection(LogSection.Exchange, LogLevel.Debug, $"No stored mailbox of server {exchangeServer.Id} for the statistics of '{statistics.Identity}'; they are not saved.");
                    return;
                }

                statistics.MailboxId = mailboxId;
                Store(context => exchangeMailboxStatisticsRepository.AddAndSave(statistics, context));
            }
        }

        private void Store(Action<DatabaseContext> save)
        {
            using IDbConnection connection = db.NewDbConnection();
            db.OpenConn(connection);
            using DatabaseContext context = new DatabaseContext(connection);
            save(context);
        }
    }
}
