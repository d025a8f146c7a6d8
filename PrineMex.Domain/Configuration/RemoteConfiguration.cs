using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class RemoteConfiguration
    {
        public int Id { get; set; }
        public ConfigurationCategory Category { get; set; }
        public string Environment { get; set; }
        public string ConfigurationKey { get; set; }
        public string ConfigurationValueInternal { get; set; }
        public string ConfigurationValue { get; set; }
        public DateTime? LastChanged { get; set; }
    }
}
