using System.Runtime.InteropServices;

namespace PrineMex.Domain.Autorun
{
    [ComVisible(false)]
    public class Autorun
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int AutorunUniId { get; set; }
        public int AutorunLocationId { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public AutorunUni AutorunUni { get; set; }
        public AutorunLoc AutorunLoc { get; set; }
    }
}
