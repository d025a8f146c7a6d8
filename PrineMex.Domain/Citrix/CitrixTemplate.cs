/*
 * A named template belonging to a pool.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixTemplate
  {    
    public int TemplateId { get; set; }
    public int PoolId { get; set; }
    public string Name { get; set; }
  }
}
