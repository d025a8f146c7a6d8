/*
 * Configures one scanned item interval type with wait days, an enabled flag, optional change
 * tracking and an optional ScanItemMode. It is keyed by a settable OnPremId, which CfgCode narrows
 * to int.
 */
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class ScannedItemIntervalDto : ICloudDto
    {
        public int CfgCode
        {
            // Returns 0 when OnPremId is null or outside int range; for example, 42 gives 42, but
            // 3000000000 fails TryParse and gives 0.
            get { return OnPremId.HasValue && int.TryParse(OnPremId.ToString(), out var cfgCode) ? cfgCode : 0; }
        }

        public string ScannedItemIntervalType { get; set; }
        public decimal WaitDays { get; set; }
        public bool? Trackchanges { get; set; }
        public bool Enabled { get; set; }
        public ScanItemMode? Mode { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId { get; set; }
    }
}
