/*
 * Counts the devices attached to risk insights of one CPE type by loading each matching insight's
 * device collection through the caller's context and adding up the collection sizes.
 */
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using System.Linq;

namespace PrineMex.DL.Repositories.Recognition;

[System.CLSCompliant(false)]
public class RiskInsightRepository : RepositoryBase<RiskInsight>, IRiskInsightRepository
{
    public RiskInsightRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

    /// <summary>
    /// ToList pulls the collections into memory, so Sum runs there rather than in the query; with
    /// no matching insights the sum is zero.
    /// </summary>
    public int GetCountByType(CpeType type, IDbContext context) => GetDbSet(context)
        .AsSingleQuery()
        .Include(x => x.RiskInsightDevices)
        .Where(x => x.CPEType == (int)type)
        .Select(x => x.RiskInsightDevices)
        .ToList()
        .Sum(x => x.Count);
}
