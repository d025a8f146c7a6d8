/*
 * Repository for DataCenter entities that adds UpdateDatacenterIds, which takes and returns a
 * VCenter.
 */
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.vCenter
{
    public interface IDatacenterRepository : IRepositoryBase<DataCenter>, ILsGenericRepository<DataCenter>
    {
        VCenter UpdateDatacenterIds(VCenter vCenter);
    }
}
