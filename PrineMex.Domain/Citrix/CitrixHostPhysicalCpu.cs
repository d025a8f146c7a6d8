/*
 * One physical CPU entry of a host, linked by HostId. The numeric fields are plain longs, so unset
 * values read zero rather than null.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixHostPhysicalCpu
  {    
    public int CpuId { get; set; }
    public int HostId { get; set; }
    public long Family { get; set; }    
    public string Features { get; set; }    
    public string Flags { get; set; }
    public long Model { get; set; }
    public string ModelName { get; set; }
    public long NumberOfCpus { get; set; }
    public long Speed { get; set; }
    public string Stepping { get; set; }
    public string Vendor { get; set; }
  }
}
