using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using OperatingSystem = PrineMex.Domain.OperatingSystem;

namespace PrineMex.IBL.OperatingSystems;

/// <summary>
/// Read access to operating system data for analytics.
/// </summary>
public interface IOperatingSystemManager
{
    #region Analytics

    /// <summary>
    /// Retrieves a list of operating systems for the specified asset ID.
    /// </summary>
    /// <param name="assetId">The ID of the asset.</param>
    /// <param name="dbContext">The database context.</param>
    /// <returns>A list of operating systems for the specified asset ID.</returns>
    IEnumerable<OperatingSystem> GetOperatingSystemsForAsset(int assetId, IDbContext dbContext);

    #endregion
}
