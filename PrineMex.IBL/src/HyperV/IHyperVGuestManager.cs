using Ralvorix.EF.Toolkit;
using PrineMex.Domain.HyperV;

namespace PrineMex.IBL.HyperV;

/// <summary>
/// Lookups and upkeep for Hyper-V guests and the assets they link to.
/// </summary>
public interface IHyperVGuestManager
{
    /// <summary>
    /// Get a hyperv guest by its name.
    /// </summary>
    /// <param name="name">The name of the guest.</param>
    /// <param name="hostAssetId">The Asset ID of the host of the guest.</param>
    /// <param name="context">The database context.</param>
    /// <returns>The hyper-v guest ID.</returns>
    int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context);

    /// <summary>
    /// Moves guest rows from one asset id to another, for example when a guest is matched to a
    /// different asset.
    /// </summary>
    void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context);
    /// <summary>
    /// String overload of the same move, for callers that hold the ids as text.
    /// </summary>
    void UpdateGuestAssetId(string oldGuestAssetId, string newGuestAssetId, IDbContext context);

    /// <summary>
    /// Returns null when no guest is linked to the asset.
    /// </summary>
    int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context);
    /// <summary>
    /// Batch form of the lookup above. A list of asset ids gives a list of guests.
    /// </summary>
    List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context);

    /// <summary>
    /// True when the guest asset is already linked to a guest with another instance id. Used to
    /// avoid linking one asset to two guests.
    /// </summary>
    bool IsGuestAssetLinkedToDifferentInstance(int guestAssetId, string instanceId, IDbContext context);
    /// <summary>
    /// Returns null when no asset is linked to the instance id.
    /// </summary>
    int? GetGuestAssetIdByInstanceId(string instanceId, IDbContext context);

    /// <summary>
    /// Removes the HyperV Guest with the specified hyperVGuestId, and all child objects.
    /// </summary>
    /// <param name="hyperVGuestId">The ID of the hosted guest asset.</param>
    /// <param name="context">The database context.</param>
    void RemoveByHyperVGuestId(int hyperVGuestId, IDbContext context);
}
