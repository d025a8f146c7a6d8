/*
 * Repository for Office365Mailbox records with no members of its own; its operations are inherited
 * from RepositoryBase, which is built from the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;

namespace PrineMex.DL.Repositories.Office365;

public class Office365MailboxRepository : RepositoryBase<Office365Mailbox>, IOffice365MailboxRepository
{
    public Office365MailboxRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
