using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class ModuleExtendedInformation
    {
        public int Id { get; set; }
        public Guid ModuleId { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public Guid MainModuleId { get; set; }
        public string Name { get; set; }
        public string SpaceType { get; set; }
        public string Description { get; set; }
    }
}
