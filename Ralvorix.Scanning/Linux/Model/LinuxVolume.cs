/*
 * Holds one volume as strings: type, size, mounted state, device path, mount point and label.
 */
using System;
namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxVolume
    {
        public string Type { set; get; }
        public string Size { get; set; }
        public string Mounted { get; set; }
        public string Path { get; set; }
        public string MountPoint { get; set; }
        public string label { get; set; }
    }
}
