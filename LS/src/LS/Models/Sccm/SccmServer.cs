using System;
using System.Collections.Generic;

namespace LS.Models.Sccm
{
    /// <summary>An SCCM server the scanning service read (Sccm_Servers), with its sites.</summary>
    public class SccmServer
    {
        public int SccmServerId { get; set; }
        public int? AssetId { get; set; }
        public DateTime? LastScanDate { get; set; }
        public string ServerName { get; set; }
        public string Domain { get; set; }
        public List<SccmSite> SccmSites { get; set; } = new List<SccmSite>();
    }
}
