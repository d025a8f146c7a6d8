using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxMemoryModule
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Socket { get; set; }
        public string BankConnections { get; set; }
        public string CurrentSpeed { get; set; }
        public string Type { get; set; }
        public string InstalledSize { get; set; }
        public string EnabledSize { get; set; }
        public string ErrorStatus { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public string Locator { get; set; }
    }
}
