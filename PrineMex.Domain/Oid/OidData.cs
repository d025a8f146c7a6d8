/*
 * One labelled key and data value for an asset under a target; the constructor sets LastChanged to
 * DateTime.Now.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Oid
{
  [ComVisible(false)]
  public class OidData
  {
    public OidData()
    {
      LastChanged = DateTime.Now;
    }

    public int OidDataId { get; set; }
    public int AssetId { get; set; }
    public int TargetId { get; set; }
    public string Label { get; set; }
    public string Key { get; set; }
    public string Data { get; set; }
    public DateTime LastChanged { get; set; }

    // Navigation Properties
    public Asset Asset { get; set; }
  }
}
