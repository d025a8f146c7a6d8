using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class ModuleFirmwareHistory
    {
        public Guid Id { get; set; }
        public string Firmware { get; set; }
        public DateTime? From { get; set; }
        public DateTime Until { get; set; }
        public Guid MainModuleId { get; set; }
        public Guid ModuleId { get; set; }
        public string Name { get; set; }
        public string SpaceType { get; set; }
        public DateTime? DateApplied { get; set; }
    }
}
