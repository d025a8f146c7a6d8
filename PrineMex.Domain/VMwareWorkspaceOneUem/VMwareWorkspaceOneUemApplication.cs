using System.Runtime.InteropServices;

namespace PrineMex.Domain.VMwareWorkspaceOneUem
{
    [ComVisible(false)]
    public partial class VMwareWorkspaceOneUemApplication
    {
        public int Id { get; set; }
        public int VMwareWorkspaceOneUemDeviceId { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string BuildVersion { get; set; }
        public string Status { get; set; }
        public long? Size { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string Type { get; set; }
        public bool? IsManaged { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
