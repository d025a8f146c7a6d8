using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxFileScanning
    {
        public int Id { get; set; }
        public string FilePath { get; set; }
        public bool Enabled { get; set; }
    }
}
