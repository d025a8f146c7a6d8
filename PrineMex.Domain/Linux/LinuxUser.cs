using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public partial class LinuxUser
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public string Type { get; set; }
        public string UserName { get; set; }
        public string Comment { get; set; }
        public string HomeDirectory { get; set; }
        public string LoginShell { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public LinuxUserLogon UserLogon { get; set; }
    }
}
