/*
 * Adds a lookup of a single Intune V2 scanning target by its integer target id.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IIntuneV2ScanningTargetRepository : IScanningTargetRepository<IntuneV2ScanningTarget>
    {
        IntuneV2ScanningTarget GetByTargetId(int targetId, IDbContext context);
    }
}
