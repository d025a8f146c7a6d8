/*
 * Exposes Hyper-V guest lookups, guest-asset relinking and guest removal to callers, passing each
 * call straight to the injected guest repository with the caller's database context. No state is
 * kept beyond the repository reference, so calls can come in any order and every read or write
 * happens in whatever context the caller supplies.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.HyperV;
using PrineMex.IBL.HyperV;
using PrineMex.IDL.HyperV;

namespace PrineMex.BL.HyperV
{
  public class HyperVGuestManager : IHyperVGuestManager
  {
    private readonly IHyperVGuestRepository _hyperVGuestRepository;

    public HyperVGuestManager(IHyperVGuestRepository hyperVGuestRepository)
    {
      // A null repository is rejected here, so no method below needs to check it.
      _hyperVGuestRepository = hyperVGuestRepository ?? throw new System.ArgumentNullException("hyperVGuestRepository");
    }

    public int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context)
    {
      return _hyperVGuestRepository.GetHyperVGuestIdByGuestAssetId(assetId, context);
    }

    public List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context)
    {
      return _hyperVGuestRepository.GetHyperVGuestByGuestAssetId(assetIds, context);
    }

    public int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context)
    {
      return _hyperVGuestRepository.GetHyperVGuestIdByName(name, hostAssetId, context);
    }

    public bool IsGuestAssetLinkedToDifferentInstance(int guestAssetId, string instanceId, IDbContext context)
    {
      return _hyperVGuestRepository.IsGuestAssetLinkedToDifferentInstance(guestAssetId, instanceId, context);
    }

    public int? GetGuestAssetIdByInstanceId(string instanceId, IDbContext context)
    {
      return _hyperVGuestRepository.GetGuestAssetIdByInstanceId(instanceId, context);
    }

    public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
    {
      _hyperVGuestRepository.UpdateGuestAssetId(oldGuestAssetId, newGuestAssetId, context);
    }

    public void UpdateGuestAssetId(string oldGuestAssetId, string newGuestAssetId, IDbContext context)
    {
      // Convert.ToInt32 turns a null string into 0 and throws FormatException for non-numeric
      // text, before the repository is called.
      UpdateGuestAssetId(System.Convert.ToInt32(oldGuestAssetId), System.Convert.ToInt32(newGuestAssetId), context);
    }

    public void RemoveByHyperVGuestId(int hyperVGuestId, IDbContext context)
    {
      // Matches on the guest row's own Id, not on the guest's asset id.
      _hyperVGuestRepository.RemoveBy((HyperVGuest guest) => guest.Id == hyperVGuestId, context);
    }
  }
}
