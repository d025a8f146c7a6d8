using PrineMex.Domain.Office365;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Office365
{
    public interface IOffice365ContactRepository : IRepositoryBase<Office365Contact>
    {
    }
}
