using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class LogonInfo
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Username { get; set; }
        public string Domain { get; set; }
        public string IpAddress { get; set; }
        public DateTime? LogonTime { get; set; }
    }
}
