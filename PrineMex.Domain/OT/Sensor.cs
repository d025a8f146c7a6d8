using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class Sensor
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
        public string Status { get; set; }
    }
}
