using System.Runtime.InteropServices;

namespace PrineMex.Domain.Boot
{
    [ComVisible(false)]
    public class BootConfigurationUni
    {
        public int Id { get; set; }
        public string BootDirectory { get; set; }
        public string Caption { get; set; }
        public string ConfigurationPath { get; set; }
        public string ScratchDirectory { get; set; }
        public string TempDirectory { get; set; }
        public string Hash { get; set; }
        public DateTime CreationDate { get; set; }
        public List<BootConfiguration> BootConfigurations { get; set; } = new List<BootConfiguration>();
    }
}
