/*
 * Serves EmailAccount entities through IEmailAccountRepository with no members beyond the base
 * repository and a constructor that passes on the context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Helpdesk;
using PrineMex.IDL.Helpdesk;

namespace PrineMex.DL.Repositories.Helpdesk
{
    public sealed class EmailAccountRepository : RepositoryBase<EmailAccount>, IEmailAccountRepository
    {
        public EmailAccountRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
