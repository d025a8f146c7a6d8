using Ralvorix.EF.Toolkit;
using PrineMex.Domain.QuickFixes;

namespace PrineMex.IBL.QuickFixes;

/// <summary>
/// Bulk removal of QuickFixEngineeringInstalledBy rows.
/// </summary>
public interface IQuickFixEngineeringInstalledByManager
{
    /// <summary>
    /// Removes and saves multiple QuickFixEngineeringInstalledBy items.
    /// </summary>
    /// <param name="quickFixEngineeringInstalledBys">A collection of QuickFixEngineeringInstalledBy objects to remove and save.</param>
    /// <param name="dbContext">The database context.</param>
    void RemoveAndSaveMultiple(IEnumerable<QuickFixEngineeringInstalledBy> quickFixEngineeringInstalledBys, IDbContext dbContext);
}
