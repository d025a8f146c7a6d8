namespace LS.Models.Assets.Hardware
{
    /// <summary>
    /// A column of a hardware sub-section: the header shown instead of the field name and its
    /// tooltip.
    /// </summary>
    public class HardwareFieldSettings
    {
        public string Field { get; set; }
        public string AlternateName { get; set; }
        public string Tooltip { get; set; }
    }
}
