using PrineMex.Domain.IoMT;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.IoMT
{
    public interface IIomtCatalogOsRepository : IRepositoryBase<IomtDeviceCatalogOs>
    {
    }
}
