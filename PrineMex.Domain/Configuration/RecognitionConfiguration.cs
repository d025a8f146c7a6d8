using System.Runtime.InteropServices;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class RecognitionConfiguration
    {
        public int Id { get; set; }
        public Enums.ConfigurationEnvironment Environment { get; set; }
        public string Token { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime? LastCatalogBrandModelOsUpdate { get; set; }
        public DateTime? LastCatalogSoftwareUpdate { get; set; }
        public bool HasInternetAccess { get; set; }
        public DateTime LastInternetAccessCheck { get; set; }
    }
}
