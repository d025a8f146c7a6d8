/*
 * A serial entry for a product: registry key, value, enabled and variations flags, and a decimal
 * SerialId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public class SystemSerial
  {
    public string Product { get; set; }
    public string Regkey { get; set; }
    public bool Enabled { get; set; }
    public decimal SerialId { get; set; }
    public string Value { get; set; }
    public bool Variations { get; set; }
  }
}
