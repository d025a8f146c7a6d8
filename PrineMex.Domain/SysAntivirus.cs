using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SysAntivirus
    {
        public int Id { get; set; }
        public string Software { get; set; }
    }
}
