using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface IScanScheduleRepository : IRepositoryBase<ScanSchedule>
    {
        ScanSchedule? GetSchedule(int scheduleId, IDbContext context);
    }
}
