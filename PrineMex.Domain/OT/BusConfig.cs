using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class BusConfig
    {
        public Guid Id { get; set; }
        public Guid? ModuleId { get; set; }
        public Guid? MainModuleId { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int MaxSize { get; set; }
        public int ModuleStartIndex { get; set; }
        public List<Module> Modules { get; set; } = new List<Module>();
    }
}
