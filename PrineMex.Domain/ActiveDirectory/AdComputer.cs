using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class AdComputer
    {
        public int Id { get; set; }
        public int AdObjectId { get; set; }
        public int AssetId { get; set; }
        public string Ou { get; set; }
        public Guid? ObjectGUID { get; set; }
    }
}
