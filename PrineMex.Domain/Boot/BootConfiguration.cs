using System.Runtime.InteropServices;

namespace PrineMex.Domain.Boot
{
    [ComVisible(false)]
    public class BootConfiguration
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int BootConfigurationUniId { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public BootConfigurationUni BootConfigurationUni { get; set; }
    }
}
