using System.Runtime.InteropServices;

namespace PrineMex.Domain.VMwareWorkspaceOneUem
{
    [ComVisible(false)]
    public partial class VMwareWorkspaceOneUemUser
    {
        public int Id { get; set; }
        public string Uuid { get; set; }
        public int VMwareWorkspaceOneUemOrganizationGroupId { get; set; }
    }
}
