using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class WebsiteClick
    {
        public int Id { get; set; }
        public string WebsiteSection { get; set; }
        public string ClickType { get; set; }
        public DateTime Added { get; set; }
        public DateTime AddedUtc { get; set; }
    }
}
