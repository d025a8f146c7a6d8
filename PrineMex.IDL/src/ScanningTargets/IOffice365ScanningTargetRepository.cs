/*
 * Adds a lookup of a single Office 365 scanning target by its integer target id.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IOffice365ScanningTargetRepository : IScanningTargetRepository<Office365ScanningTarget>
    {
        Office365ScanningTarget GetByTargetId(int targetId, IDbContext context);
    }
}
