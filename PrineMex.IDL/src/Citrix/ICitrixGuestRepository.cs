using PrineMex.Domain.Citrix;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Citrix
{
    public interface ICitrixGuestRepository : IRepositoryBase<CitrixGuest>
    {
    }
}
