using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class AssetState : ICloud
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime LastChanged { get; set; }
        public string CloudId { get; set; }
        public bool PreserveOnRescan { get; set; }
    }
}
