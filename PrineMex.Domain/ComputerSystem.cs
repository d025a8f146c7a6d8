using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class ComputerSystem
    {
        public int ComputerSystemId { get; set; }
        public int AssetId { get; set; }
        public int? DomainRole { get; set; }
    }
}
