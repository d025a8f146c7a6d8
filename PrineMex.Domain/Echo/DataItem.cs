/*
 * A single key/value string pair.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class DataItem
  {
    public string Key { get; set; }
    public string Value { get; set; }
  }
}
