using PrineMex.Domain.Helpdesk;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Helpdesk
{
    public interface IEmailAccountRepository : IRepositoryBase<EmailAccount>
    {
    }
}
