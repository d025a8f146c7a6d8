using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

public partial class Asset_Bitlocker : NoViewStatePage {
    /// <summary>
    /// Last Active Directory scan timestamp
    /// </summary>
    public DateTime? LastScan;

    /// <summary>
    /// Recovery keys that was retrieved from Active Directory
    /// </summary>
    public List<BitLockerRecoveryKey> Keys = new List<BitLockerRecoveryKey>();

    /// <summary>
    /// Page load action
    /// load bitlocker keys and last scan timestamp
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Empty event args</param>
    protected void Page_Load(object sender, EventArgs e) {
        // The page repeats this role check before rendering, so without the role Keys stays empty
        // and LastScan null and nothing is shown.
        if (LS.User.Current().IsInRole(Permission.ViewBitLockerKeys)) {
            // A missing or non-numeric AssetID throws here; there is no fallback.
            var assetID = int.Parse(Request["AssetID"]);
            var adController = new ActiveDirectoryController(new ActiveDirectoryRepository());
            Keys = adController.GetBitLockerRecoveryKeys(assetID);
            LastScan = adController.GetLastScan(assetID);
        }
    }
}
