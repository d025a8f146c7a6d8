using PrineMex.Domain.WebUsers;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.WebUsers
{
    public interface IWebTabRepository : IRepositoryBase<WebTab>
    {
    }
}
