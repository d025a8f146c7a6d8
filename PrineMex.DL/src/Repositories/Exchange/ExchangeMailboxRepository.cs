namespace PrineMex.DL.Repositories.Exchange
{
    using System.Data;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.DL.Repositories.Exchange.SQL;
    using PrineMex.Domain.Exchange;
    using PrineMex.IDL.Exchange;

    using static PrineMex.DL.Infrastructure.DB;

    /// <summary>
    /// EF repository of <see cref="ExchangeMailbox"/> objects.
    /// </summary>
    public class ExchangeMailboxRepository :
        RepositoryBase<ExchangeMailbox>, IExchangeMailboxRepository
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="dbContextFactory"> The database context factory. </param>
        public ExchangeMailboxRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        #region Methods.Public

        /// <summary>
        /// Updates the journal recipient by database.
        /// </summary>
        /// <param name="database">   The database. </param>
        /// <param name="recipient">  The recipient. </param>
        /// <param name="connection"> The connection. </param>
        public void UpdateJournalRecipientByDatabase(string database, string recipient, IDbConnection connection)
        {
            // This runs raw SQL on the given connection outside EF, so any loaded mailbox entities
            // are not refreshed; the database name is lower-cased to match how it is compared in
            // the statement, and a null name stays null.
            Instance.ExecuteNonQuery(
                connection,
                Mailbox.Update,
                new[]
                {
                    Instance.NewDBParameter($"@{nameof(recipient)}", recipient),
                    Instance.NewDBParameter($"@{nameof(database)}", database?.ToLower())
                });
        }

        /// <summary>
        /// Updates the owa enabled and active sync enabled by identity.
        /// </summary>
        /// <param name="identity">          The identity for update. </param>
        /// <param name="owaEnabled">        If the owa is enabled for the account. </param>
        /// <param name="activeSyncEnabled"> If the active sync is enabled for the account. </param>
        /// <param name="connection">        The connection for commands. </param>
        public void UpdateOwaEnabledAndActiveSyncEnabledByIdentity(
            string identity,
            bool? owaEnabled,
            bool? activeSyncEnabled,
            IDbConnection connection)
        {
            // Parameter names come from the argument names via nameof, so renaming an argument
            // changes the SQL parameter name and must be matched in the statement; null flags are
            // passed through as null values.
            Instance.ExecuteNonQuery(
                connection,
                Mailbox.UpdateAccessToken,
                new[]
                {
                    Instance.NewDBParameter($"@{nameof(owaEnabled)}", owaEnabled),
                    Instance.NewDBParameter($"@{nameof(activeSyncEnabled)}", activeSyncEnabled),
                    Instance.NewDBParameter($"@{nameof(identity)}", identity)
                });
        }

        /// <summary>The has mailbox.</summary>
        /// <param name="serverId">The server id.</param>
        /// <param name="context">The context.</param>
        public bool HasMailbox(int serverId, IDbContext context)
        {
            // The context manager lets the check share the caller's context or use its own one.
            using (var wrapper = new ContextManager(this.DbContextFactory, context))
            {
                // Any stops at the first matching row, so this only tells whether at least one
                // mailbox exists for the server, never how many.
                return this.GetDbSet(wrapper.Context).Any(x => x.ServerId == serverId);
            }
        }

        #endregion
    }
}
