/*
 * A target defined by manufacturer and model, with flags, optional links to an asset, group or IP
 * range, and its keys and stored data.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.Oid
{
  [ComVisible(false)]
  public class OidTarget
  {
    /// <summary>
    /// Starts both lists empty so keys and data can be added at once; the navigation references
    /// stay null.
    /// </summary>
    public OidTarget()
    {
      OidKeys = new List<OidKey>();
      OidDatas = new List<OidData>();
    }

    public int OidTargetId { get; set; }
    public OidTargetType TargetType { get; set; }
    public string Manufacturer { get; set; }
    public string Model { get; set; }
    public bool Enabled { get; set; }
    public bool DeleteOnRescan { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Each link is a nullable int, so a target can carry any mix of asset, asset type, group and
    /// range, or none of them.
    /// </summary>
    public int? AssetId { get; set; }
    public int? AssetType { get; set; }
    public int? AssetGroupId { get; set; }
    public int? IprangeId { get; set; }

    public string Reportquery { get; set; }

    // Navigation properties
    public Asset Asset { get; set; }
    public AssetGroup AssetGroup { get; set; }
    public IpScanRange IpScanRange { get; set; }
    public List<OidKey> OidKeys { get; set; }
    public List<OidData> OidDatas { get; set; }
    public IpRangeScanningTarget IpRangeScanningTarget { get; set; }
  }
}
