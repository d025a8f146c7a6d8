using System.Collections.Generic;

namespace LS.Models.Assets.Hardware
{
    /// <summary>
    /// The settings of the sub-sections of one hardware section (the maindet of a hardware page).
    /// </summary>
    public class HardwareSettings
    {
        public string MainDet { get; set; }
        public List<HardwarePageSettings> SubDetSettings { get; set; }
    }
}
