using System.Runtime.InteropServices;

namespace PrineMex.Domain.DriverScanning
{
    [ComVisible(false)]
    public class SystemDriverUni
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Caption { get; set; }
        public string DisplayName { get; set; }
        public DateTime CreationDate { get; set; }
        public List<SystemDriver> SystemDrivers { get; set; } = new List<SystemDriver>();
    }
}
