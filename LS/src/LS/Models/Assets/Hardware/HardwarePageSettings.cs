using System.Collections.Generic;

namespace LS.Models.Assets.Hardware
{
    /// <summary>
    /// The title and column settings of one hardware sub-section (the subdet of a hardware page).
    /// </summary>
    public class HardwarePageSettings
    {
        public string SubDet { get; set; }
        public string Title { get; set; }
        public List<HardwareFieldSettings> FieldSettings { get; set; }
    }
}
