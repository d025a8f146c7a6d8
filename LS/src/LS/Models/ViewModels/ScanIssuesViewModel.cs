using System;
using System.Data;

namespace LS.Models.ViewModels
{
    /// <summary>What the asset's scan issues (Asset/ScanIssues.aspx) show; filled by LS.WS.ScanIssues.Load.</summary>
    public class ScanIssuesViewModel
    {
        public int AssetId;
        /// <summary>Set by popup=1: the asset list's hover loads the issues into its pop-up (div.scanIssuesPopup).</summary>
        public bool IsPopup;
        /// <summary>The asset's rows of tblErrors: ErrorType, Errorname (tsysErrorType's name), ErrorText, Lastchanged.</summary>
        public DataTable Issues = new DataTable();
    }
}
