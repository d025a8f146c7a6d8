using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SystemPackage
    {
        public int Id { get; set; }
        public string PackageName { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public DateTime? Lastchanged { get; set; }
        public string Createdby { get; set; }
        public string Changedby { get; set; }
        public bool Enabled { get; set; }
        public string ShutdownOption { get; set; }
        public DateTime? ShutdownTime { get; set; }
        public int Timeout { get; set; }
        public bool Rescan { get; set; }
        public string RunMode { get; set; }
    }
}
