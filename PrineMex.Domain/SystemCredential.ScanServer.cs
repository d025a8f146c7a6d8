using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain
{
  public partial class SystemCredential
  {
    /// <summary>
    /// The scanning server a credential is kept for (the Workspace ONE rescan takes a credential without one or with
    /// this server's name). No credential table holds one: it stays null, so a credential serves every server.
    /// </summary>
    [NotMapped]
    public string ScanServer { get; set; }
  }
}
