namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One installed package as the package manager reported it.
    /// </summary>
    public class LinuxSoftware
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Release { get; set; }
        public string Architecture { get; set; }
        public string InstallDate { get; set; }
        public string Description { get; set; }
    }
}
