using PrineMex.Domain.AlertMailing;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AlertMailing
{
    public interface IMailConfigRepository : IRepositoryBase<MailConfig>
    {
    }
}
