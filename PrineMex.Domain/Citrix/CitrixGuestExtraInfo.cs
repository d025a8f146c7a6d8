/*
 * One key/value pair attached to a guest by GuestId and typed by InfoTypeId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixGuestExtraInfo
  {
    public int InfoId { get; set; }
    public int GuestId { get; set; }
    public int InfoTypeId { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }
  }
}
