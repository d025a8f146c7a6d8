using System.Collections.Generic;
using System.Data;
using LS.Models.Assets;

namespace LS.Models.ViewModels
{
    /// <summary>What the all-assets page (Assets.aspx) shows beside its grid; filled by its code-behind from
    /// LS.WS.Assets. The grid's rows come from AssetActions.aspx?action=getallassets.</summary>
    public class AssetsViewModel
    {
        /// <summary>tsysAssetTypes: AssetType, AssetTypename (the type editor's choices).</summary>
        public DataTable Assettypes;
        /// <summary>The console's licence (the cached one; an unlicensed console has no asset limit).</summary>
        public License License;
        /// <summary>The assets the licence counts (all but type 208).</summary>
        public int LicensedAssets;
        /// <summary>tsysCustomNames' fields in the order of tblAssetCustom's Custom1..Custom20.</summary>
        public List<CustomField> CustomFields;
        /// <summary>tsysASServers: Servername.</summary>
        public DataTable Scanservers;
        public List<AssetState> States;
        public bool CdrScanningInProgress;
        public bool ShowAddCredentialsBanner;
        public bool ShowMassEditInfo;
        /// <summary>Some asset has scan issues (tblErrors): the grid shows their column.</summary>
        public bool ScanningIssues;
        /// <summary>Some asset came from an SCCM scan: the grid shows its "Scanned by" and "SCCM Server" columns.</summary>
        public bool ContainsSccmScans;
    }
}
