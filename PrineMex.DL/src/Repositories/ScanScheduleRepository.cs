/*
 * Looks up a single scan schedule by id through a ContextManager built from the factory and the
 * caller's context; any other data access comes from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories;

public class ScanScheduleRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<ScanSchedule>(dbContextFactory), IScanScheduleRepository
{
    public ScanSchedule? GetSchedule(int scheduleId, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        // Gives null when no schedule has that id.
        return GetDbSet(contextManager.Context).FirstOrDefault(x => x.Id == scheduleId);
    }
}
