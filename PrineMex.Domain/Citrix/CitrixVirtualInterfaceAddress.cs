/*
 * One IP address of a virtual interface, stored as text together with its IP version number.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixVirtualInterfaceAddress
  {
    public int AddressId { get; set; }
    public int InterfaceId { get; set; }
    public int IpVersion { get; set; }
    public string Ip { get; set; }
  }
}
