using System.Runtime.InteropServices;

namespace PrineMex.Domain.ExtendedDisplay
{
    [ComVisible(false)]
    public class ExtendedDisplayUni
    {
        public int Id { get; set; }
        public decimal? SizeInInch { get; set; }
        public string MaxResolution { get; set; }
        public string AspectRatio { get; set; }
        public decimal? ResponseTimeInMs { get; set; }
        public string HDType { get; set; }
        public string DisplayTech { get; set; }
        public decimal RefreshRate { get; set; }
        public string Panel { get; set; }
        public decimal? HeightInCm { get; set; }
        public decimal? WidthInCm { get; set; }
        public decimal? DiagonalInCm { get; set; }
        public bool? HasSpeakers { get; set; }
        public bool? HasCamera { get; set; }
        public bool? HasUsbHub { get; set; }
        public string UsbUpstream { get; set; }
        public int? NrOfUsbUpstream { get; set; }
        public string UsbTypeADownstream { get; set; }
        public int? NrOfVGA { get; set; }
        public int? NrOfDVI { get; set; }
        public int? NrOfHdmi { get; set; }
        public string HDMIVersion { get; set; }
        public int? NumberOfDisplayPorts { get; set; }
        public string DisplayPortVersion { get; set; }
        public string EnergyClass { get; set; }
        public decimal? SDRPer1000u { get; set; }
        public decimal? AverageWattUsage { get; set; }
        public decimal? StandByWattUsage { get; set; }
        public decimal? MaxWattUsage { get; set; }
        public decimal? WattUsageWhenOff { get; set; }
        public decimal? WattPowerSave { get; set; }
        public string ACVoltage { get; set; }
        public string ACFreqInHz { get; set; }
        public decimal? CurrentInA { get; set; }
        public DateTime CreationDate { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public List<AssetCustom> AssetCustoms { get; set; } = new List<AssetCustom>();

        /// <summary>
        /// A copy whose changes (and saving) leave this instance alone: its values and a list of its own.
        /// </summary>
        public ExtendedDisplayUni DeepClone()
        {
            var clone = (ExtendedDisplayUni)MemberwiseClone();
            clone.AssetCustoms = new List<AssetCustom>(AssetCustoms);
            return clone;
        }
    }
}
