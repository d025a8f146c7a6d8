using System.Runtime.InteropServices;

namespace PrineMex.Domain.AssetExclusion
{
    [ComVisible(false)]
    public class WindowsEventExclusion : AssetExclusion
    {
        public string EventName { get; set; }
        public string EventCode { get; set; }
        public string Comment { get; set; }
    }
}
