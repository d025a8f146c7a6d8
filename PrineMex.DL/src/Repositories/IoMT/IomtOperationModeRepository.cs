/*
 * Reads and deletes operation-mode rows that belong to one IoMT device, passing the caller's
 * context to the base repository helpers.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IoMT;
using PrineMex.IDL.IoMT;

namespace PrineMex.DL.Repositories.IoMT
{
    public class IomtOperationModeRepository : RepositoryBase<IomtOperationMode>, IIomtOperationModeRepository
    {
        public IomtOperationModeRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<IomtOperationMode> GetByDeviceId(int deviceId, IDbContext context)
        {
            // Materialized with ToList, so a device with no operation modes gives an empty list.
            return FindByAsEnumerable(x => x.IomtDeviceId == deviceId, context).ToList();
        }

        public void RemoveByDeviceId(int deviceId, IDbContext context)
        {
            RemoveBy(x => x.IomtDeviceId == deviceId, context);
        }
    }
}
