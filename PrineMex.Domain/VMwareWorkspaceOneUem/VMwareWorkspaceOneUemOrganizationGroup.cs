using System.Runtime.InteropServices;

namespace PrineMex.Domain.VMwareWorkspaceOneUem
{
    [ComVisible(false)]
    public partial class VMwareWorkspaceOneUemOrganizationGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int OrganizationGroupId { get; set; }
        public string LocationGroupType { get; set; }
        public string Country { get; set; }
        public string Locale { get; set; }
        public string CreatedOn { get; set; }
        public string Users { get; set; }
        public string Admins { get; set; }
        public string Devices { get; set; }
        public int LgLevel { get; set; }
        public string Uuid { get; set; }
        public DateTime LastChanged { get; set; }
        public List<VMwareWorkspaceOneUemDevice> VMwareWorkspaceOneUemDevices { get; set; } = new List<VMwareWorkspaceOneUemDevice>();
        public List<VMwareWorkspaceOneUemUser> VMwareWorkspaceOneUemUsers { get; set; } = new List<VMwareWorkspaceOneUemUser>();
    }
}
