using System.Runtime.InteropServices;

namespace PrineMex.Domain.AssetExclusion
{
    [ComVisible(false)]
    public class WindowsEventExclusion : ICloud
    {
        public int Id { get; set; }
        public string EventName { get; set; }
        public string EventCode { get; set; }
        public string Comment { get; set; }
        public string CloudId { get; set; }
    }
}
