namespace LS.Models.Sccm
{
    /// <summary>A site of an SCCM server (Sccm_Sites).</summary>
    public class SccmSite
    {
        public int SccmSiteId { get; set; }
        public int SccmServerId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public int? BuildNumber { get; set; }
        public string Status { get; set; }
    }
}
