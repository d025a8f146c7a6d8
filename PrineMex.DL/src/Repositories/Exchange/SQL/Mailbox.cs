using PrineMex.DL.Mappings;
using PrineMex.Utilities.Sql;

namespace PrineMex.DL.Repositories.Exchange.SQL;

/// <summary>
/// SQL that ExchangeMailboxRepository runs outside EF, on the table ExchangeMailboxMap maps (the
/// same schema and table constants).
/// </summary>
internal static class Mailbox
{
    private static readonly string Table = SqlUtils.QuoteName(DbSchemaNames.dbo) + "." + SqlUtils.QuoteName(TableNames.ExchangeMailboxes);

    /// <summary>
    /// Sets the journal recipient of every mailbox in a database; @database comes lower-cased.
    /// </summary>
    public static readonly string Update =
        $"UPDATE {Table} SET [JournalRecipient] = @recipient WHERE LOWER([Database]) = @database";

    /// <summary>
    /// Sets the OWA and ActiveSync flags of the mailbox with the given identity.
    /// </summary>
    public static readonly string UpdateAccessToken =
        $"UPDATE {Table} SET [OWAEnabled] = @owaEnabled, [ActiveSyncEnabled] = @activeSyncEnabled WHERE [Identity] = @identity";
}
