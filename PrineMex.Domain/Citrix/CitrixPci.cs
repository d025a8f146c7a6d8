/*
 * One PCI device of a host, stored as string id and name pairs for vendor, device, class and
 * subclass, plus its address.
 */
namespace PrineMex.Domain.Citrix
{
  public class CitrixPci
  {    
    public int PciId { get; set; }
    public int HostId { get; set; }
    public string VendorId { get; set; }
    public string VendorName { get; set; }
    public string DeviceId { get; set; }
    public string DeviceName { get; set; }
    public string ClassId { get; set; }
    public string ClassName { get; set; }
    public string SubClassId { get; set; }
    public string SubClassName { get; set; }
    public string Address { get; set; }
  }
}
