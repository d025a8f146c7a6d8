using PrineMex.Domain.Office365;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Office365
{
    public interface IOffice365MailboxRepository : IRepositoryBase<Office365Mailbox>
    {
    }
}
