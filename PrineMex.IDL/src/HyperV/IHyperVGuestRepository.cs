/*
 * Declares Hyper-V guest lookups and updates over the shared repository base. Guests are reached
 * by name within a host asset, by guest asset id, or by instance id. Each method works through the
 * IDbContext it is given.
 */
using PrineMex.Domain.HyperV;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.HyperV;

public interface IHyperVGuestRepository : IRepositoryBase<HyperVGuest>
{
    /// <summary>
    /// The nullable return leaves room for a name with no guest under that host asset.
    /// </summary>
    int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context);

    void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context);

    int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context);

    List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context);

    bool IsGuestAssetLinkedToDifferentInstance(int guestAssetId, string instanceId, IDbContext context);

    int? GetGuestAssetIdByInstanceId(string instanceId, IDbContext context);
}
