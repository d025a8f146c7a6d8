/*
 * Holds one sound card as strings: parent, card name and vendor.
 */
namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxSoundCard
    {
        public string Parent { get; set; }
        public string Card { get; set; }
        public string Vendor { get; set; }
    }
}
