/*
 * Adds a lookup of a single Office 365 V2 scanning target by its integer target id.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IOffice365V2ScanningTargetRepository : IScanningTargetRepository<Office365V2ScanningTarget>
    {
        Office365V2ScanningTarget GetByTargetId(int targetId, IDbContext context);
    }
}
