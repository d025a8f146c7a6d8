/*
 * A Searchfile string with its version id and an enabled flag.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public class SystemFile
  {
    public int VersionId { get; set; }
    public string Searchfile { get; set; }
    public bool Enabled { get; set; }
  }
}
