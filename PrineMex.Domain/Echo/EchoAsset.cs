/*
 * Ties an asset to an Echo group by EchoGroupID and tracks its status, ComputerUnique string,
 * version, and created, changed and deleted times.
 */
using System;
using PrineMex.Domain.Enums;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoAsset : EntityBase
  {
    #region Properties

    public EchoAssetStatus Status { get; set; }
    public string ComputerUnique { get; set; }
    public DateTime Created { get; set; }
    public DateTime LastChanged { get; set; }
    public DateTime? DeletedDate { get; set; }
    public Guid EchoGroupID { get; set; }
    public int? AssetID { get; set; }

    public Asset Asset { get; set; }

    #endregion 

    #region Constructors

    /// <summary>
    /// Reads DateTime.Now twice, so Created and LastChanged can differ by a few ticks.
    /// </summary>
    public EchoAsset()
    {
      Created = System.DateTime.Now;
      LastChanged = System.DateTime.Now;
    }

    #endregion
    public string Version { get; set; }
  }
}
