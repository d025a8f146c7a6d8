/*
 * Reads and deletes extended-information rows by their owning IoMT device ID, handing both tasks
 * and the caller's context to base repository helpers.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IoMT;
using PrineMex.IDL.IoMT;

namespace PrineMex.DL.Repositories.IoMT
{
    public class IomtDeviceExtendedInfoRepository : RepositoryBase<IomtDeviceExtendedInformation>, IIomtDeviceExtendedInfoRepository
    {
        public IomtDeviceExtendedInfoRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<IomtDeviceExtendedInformation> GetByDeviceId(int deviceId, IDbContext context)
        {
            // ToList materializes the results, and a device with no rows gives an empty list.
            return FindByAsEnumerable(x => x.IomtDeviceId == deviceId, context).ToList();
        }

        public void RemoveByDeviceId(int deviceId, IDbContext context)
        {
            RemoveBy(x => x.IomtDeviceId == deviceId, context);
        }
    }
}
