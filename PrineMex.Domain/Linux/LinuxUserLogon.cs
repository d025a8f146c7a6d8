using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxUserLogon
    {
        public int Id { get; set; }
        public string Port { get; set; }
        public string IpAddress { get; set; }
        public DateTime LogonTime { get; set; }
        public DateTime LastChanged { get; set; }
        public LinuxUser User { get; set; }
        public string UserName { get; set; }
    }
}
