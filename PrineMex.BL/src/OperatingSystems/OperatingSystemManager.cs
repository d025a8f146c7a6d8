/*
 * Looks up the operating systems recorded for one asset by passing the asset id and the caller's
 * database context straight to a repository, adding no filtering or mapping of its own.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using OperatingSystem = PrineMex.Domain.OperatingSystem;
using PrineMex.IBL.OperatingSystems;
using PrineMex.IDL;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.OperatingSystems
{
  public class OperatingSystemManager : IOperatingSystemManager
  {
    private IOperatingSystemRepository _operatingSystemRepository;

    public OperatingSystemManager(IOperatingSystemRepository operatingSystemRepository)
    {
      // A null repository is accepted here and only fails once a lookup is made.
      _operatingSystemRepository = operatingSystemRepository;
    }

    /// <summary>
    /// Returns the repository result unchanged. AsEnumerable only changes the static type.
    /// </summary>
    public IEnumerable<OperatingSystem> GetOperatingSystemsForAsset(int assetId, IDbContext dbContext)
    {
      // The caller supplies the database context; this manager holds none of its own.
      return _operatingSystemRepository.GetByAssetId(assetId, dbContext).AsEnumerable();
    }
  }
}
