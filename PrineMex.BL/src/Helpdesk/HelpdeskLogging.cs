/*
 * Tracks the latest email error per account, keeping separate thread-safe maps for incoming and
 * outgoing errors and mirroring each value into the account's database row. LogEmailError first
 * updates the map through SetMailErrors, then runs the UPDATE either through the shared DB
 * instance or on the connection the caller passes in.
 */
namespace PrineMex.BL.Helpdesk
{
    using System.Collections.Concurrent;
    using System.Data;
    using PrineMex.DL.Infrastructure;

    using IHelpdeskLogging = PrineMex.IBL.Helpdesk.IHelpdeskLogging;
    using EmailError = PrineMex.Domain.Helpdesk.Enums.EmailError;

    public class HelpdeskLogging : IHelpdeskLogging
    {
        /// <summary>
        /// Keyed by account ID, so each account holds only its most recent error.
        /// </summary>
        private readonly ConcurrentDictionary<int, EmailError> _incomingErrors = new ConcurrentDictionary<int, EmailError>();
        private readonly ConcurrentDictionary<int, EmailError> _outgoingErrors = new ConcurrentDictionary<int, EmailError>();
        public ConcurrentDictionary<int, EmailError> IncomingErrors => _incomingErrors;
        public ConcurrentDictionary<int, EmailError> OutgoingErrors => _outgoingErrors;

        /// <summary>
        /// The incoming flag picks both map and column: true writes LastImapError, the default
        /// false writes LastSmtpError.
        /// </summary>
        public void LogEmailError(int accountId, EmailError error, bool incoming = false, IDbConnection conn = null)
        {
            // The map changes before the database write, so it stays updated even if the UPDATE
            // throws.
            SetMailErrors(accountId, error, incoming);
            if (conn == null)
            {
                DB.Instance.ExecuteNonQuery(@"UPDATE Admin_Email_Accounts SET " + (incoming ? @"LastImapError" : @"LastSmtpError") + @" = @LinkedItemError WHERE ID = @id",
                    DB.Instance.NewDBParameter(@"@LinkedItemError", error),
                    DB.Instance.NewDBParameter(@"@id", accountId));
            }
            else
            {
                // Runs on the caller's own connection rather than one the DB instance supplies.
                DB.Instance.ExecuteNonQuery(conn, @"UPDATE Admin_Email_Accounts SET " + (incoming ? @"LastImapError" : @"LastSmtpError") + @" = @LinkedItemError WHERE ID = @id",
                    DB.Instance.NewDBParameter(@"@LinkedItemError", error),
                    DB.Instance.NewDBParameter(@"@id", accountId));
            }
        }


        /// <summary>
        /// Indexer assignment adds or replaces, so a second error for account 5 overwrites the
        /// first.
        /// </summary>
        public void SetMailErrors(int accountId, EmailError error, bool incoming = false)
        {
            if (incoming)
            {
                IncomingErrors[accountId] = error;
            }
            else
            {
                OutgoingErrors[accountId] = error;
            }
        }
    }
}
