/*
 * Describes one desktop monitor by its PNP device ID, manufacturer and model strings.
 */
namespace PrineMex.Utilities.BaseClasses
{
    public class DesktopMonitor
    {
        public string PNPDEviceID { get; set; }
        public string MonitorManufacturer { get; set; }
        public string Model { get; set; }
    }
}
