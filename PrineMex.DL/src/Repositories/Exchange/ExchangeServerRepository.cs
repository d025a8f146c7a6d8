/*
 * Loads Exchange server records from the database through Entity Framework Core, either with their
 * users, groups, mailboxes, licenses and ActiveSync devices eagerly loaded or, for the asset
 * lookup only, as the bare server row. Both lookups return null when no server matches.
 */
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;
using PrineMex.IDL.Exchange;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Exchange;

public class ExchangeServerRepository : RepositoryBase<ExchangeServer>, IExchangeServerRepository
{
    public ExchangeServerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) {}

    /// <summary>
    /// The mailserverId argument is compared against the server's own Id key.
    /// </summary>
    public ExchangeServer GetByMailserverId(int mailserverId, IDbContext context)
    {
        using ContextManager db = new ContextManager(DbContextFactory, context);
        // Mailboxes is included twice because each ThenInclude extends only one path, so
        // statistics and addresses each need their own chain.
        return GetDbSet(db.Context)
            .Include(server => server.Users)
            .Include(server => server.Groups).ThenInclude(group => group.GroupMembers)
            .Include(server => server.Mailboxes).ThenInclude(mailbox => mailbox.Statistics)
            .Include(server => server.Mailboxes).ThenInclude(mailbox => mailbox.Addresses)
            .Include(server => server.Licenses)
            .Include(server => server.ActiveSyncDevices)
            .FirstOrDefault(server => server.Id == mailserverId);
    }

    public ExchangeServer GetByAssetId(int assetId, IDbContext context, bool full = true)
    {
        using ContextManager db = new ContextManager(DbContextFactory, context);
        // With full set to false, the query below skips all eager loading, so related collections
        // are not fetched by this call.
        if (full)
        {
            return GetDbSet(db.Context)
                .Include(server => server.Users)
                .Include(server => server.Groups).ThenInclude(group => group.GroupMembers)
                .Include(server => server.Mailboxes).ThenInclude(mailbox => mailbox.Statistics)
                .Include(server => server.Mailboxes).ThenInclude(mailbox => mailbox.Addresses)
                .Include(server => server.Licenses)
                .Include(server => server.ActiveSyncDevices)
                .FirstOrDefault(server => server.AssetId == assetId);
        }
        return GetDbSet(db.Context)
            .FirstOrDefault(server => server.AssetId == assetId);
    }
}
