/*
 * Exposes RepositoryBase data access for MailConfig entities under IMailConfigRepository; the
 * class is sealed and adds nothing else.
 */
namespace PrineMex.DL.Repositories.AlertMailing;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.AlertMailing;
using PrineMex.Domain.AlertMailing;

public sealed class MailConfigRepository : RepositoryBase<MailConfig>, IMailConfigRepository
{
    public MailConfigRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
