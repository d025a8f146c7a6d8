using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class WindowsOs
    {
        public string OsCode { get; set; }
        public string OsName { get; set; }
        public string Image { get; set; }
        public int SortOrder { get; set; }
        public long? OsCodeNumeric { get; set; }
    }
}
