/*
 * Plain data holder for one monitor's device ID, manufacturer and model.
 */
namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class DesktopMonitor
    {
        public string PNPDEviceID { get; set; }

        public string MonitorManufacturer { get; set; }

        public string Model { get; set; }
    }
}
