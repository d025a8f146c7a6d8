/*
 * Links a guest to a disk image by their ids, with a mode, a bootable flag, a user device and a
 * uuid.
 */
using System.ComponentModel.DataAnnotations;

namespace PrineMex.Domain.Citrix
{
  public class CitrixVirtualBlockDevice
  {    
    public int BlockDeviceId { get; set; }
    public int DiskImageId { get; set; }
    public int GuestId { get; set; }
    public bool Bootable { get; set; }
    public string Mode { get; set; }
    public string UserDevice { get; set; }
    public string Uuid { get; set; }
  }
}
