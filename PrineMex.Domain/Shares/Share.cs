using System.Runtime.InteropServices;

namespace PrineMex.Domain.Shares
{
    [ComVisible(false)]
    public class Share
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int ShareUniqueId { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public ShareUni ShareUni { get; set; }
    }
}
