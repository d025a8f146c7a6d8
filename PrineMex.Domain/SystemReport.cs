/*
 * A report's query and title together with audit fields.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public class SystemReport
  {
    public string Reportquery { get; set; }
    public string Reporttitle { get; set; }

    /// <summary>
    /// Copies only Reportquery and Reporttitle; ChangedBy, CreatedBy, Created and LastChanged stay
    /// null in the copy.
    /// </summary>
    public SystemReport Clone()
    {
      var systemReport = new SystemReport
      {
        Reportquery = Reportquery,
        Reporttitle = Reporttitle
      };

      return systemReport;
    }
    public string ChangedBy { get; set; }
    public DateTime? Created { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? LastChanged { get; set; }
  }
}
