using PrineMex.Domain.vCenter;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Vmware
{
    public interface IDatacenterRepository : IRepositoryBase<DataCenter>
    {
    }
}
