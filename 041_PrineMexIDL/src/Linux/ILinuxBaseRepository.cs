using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Linux;

/// <summary>
/// Shared delete for Linux scan data stored per asset.
/// </summary>
public interface ILinuxBaseRepository<T>
{
    /// <summary>
    /// Returns the number of rows deleted.
    /// </summary>
    int DeleteByAssetId(int assetId, IDbContext context);
}
