/*
 * A label and key pair that belongs to a target.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Oid
{
  [ComVisible(false)]
  public class OidKey
  {
    public int OidKeyId { get; set; }
    public int TargetId { get; set; }
    public string Label { get; set; }
    public string Key { get; set; }
  }
}
