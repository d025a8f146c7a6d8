/*
 * Declares helpdesk email error logging, with separate concurrent maps of incoming and outgoing
 * errors keyed by int.
 */
using PrineMex.Domain.Helpdesk.Enums;
using System.Collections.Concurrent;
using System.Data;

namespace PrineMex.IBL.Helpdesk
{
    /// <summary>
    /// Provides access to logging for the helpdesk feature
    /// </summary>
    public interface IHelpdeskLogging
    {
        ConcurrentDictionary<int, EmailError> IncomingErrors { get; }
        ConcurrentDictionary<int, EmailError> OutgoingErrors { get; }
        /// <summary>
        /// Both methods default incoming to false, and only LogEmailError also takes an optional
        /// connection.
        /// </summary>
        void LogEmailError(int accountId, EmailError error, bool incoming = false, IDbConnection? conn = null);
        void SetMailErrors(int accountId, EmailError error, bool incoming = false);
    }
}
