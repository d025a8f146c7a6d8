/*
 * Holds one appliance's id, pool id, name and description, together with the list of guests that
 * belong to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixAppliance
  {    
    public int ApplianceId { get; set; }
    public int PoolId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    public List<CitrixGuest> Guests { get; set; }
  }
}
