using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface IAntivirusRepository : IRepositoryBase<Antivirus>
    {
    }
}
