/*
 * One network in a pool, with its bridge, an optional MTU, tags, and the physical and virtual
 * interfaces attached to it.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixNetwork
  {
    public int NetworkId { get; set; }    
    public int PoolId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Bridge { get; set; }
    public long? Mtu { get; set; }
    public string Tags { get; set; }
    public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }
    public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
  }
}
