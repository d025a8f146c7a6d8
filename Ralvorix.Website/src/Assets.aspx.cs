/*
 * Prepares the asset list page. Preload records where a wizard should return unless the request is
 * an edit, then enforces the ViewAssets permission. OnPreLoad gets tables, flags and a count from
 * one LS.WS.Assets.Load call and copies them, with the cached license and separate status checks,
 * into the view model.
 */
using System;
using System.Data;
using System.Web;
using LS.Models.Assets;
using LS.Models.ViewModels;

public partial class Assets : LS.ViewModelPage<AssetsViewModel>
{
    protected override void Preload()
    {
        // Any request without edit=1 overwrites the stored page, while edit=1 leaves the earlier
        // value in place.
        if (Request["edit"] == null || Request["edit"] != "1")
        {
            // The newer console's credential-free recognition wizard returns to the page kept here.
            Session["CdrWizardActivePage"] = "Assets.aspx";
        }

        // The session value is written before this check, so it is set even for users who get
        // redirected.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);
    }

    protected override void OnPreLoad(EventArgs e)
    {
        base.OnPreLoad(e);

        #region <Variables>
        DataTable customFields = null, states = null, assettypes = null, scanservers = null;
        bool showMassEditInfo = false, multipleScanservers = false;
        int licensedAssets = 0;
        // The call fills all seven locals by reference, and any it leaves unset keep their null,
        // false or zero defaults.
        LS.WS.Assets.Load(ref customFields, ref states, ref showMassEditInfo, ref multipleScanservers, ref assettypes, ref scanservers, ref licensedAssets);
        ViewModel.Assettypes = assettypes;
        ViewModel.License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        ViewModel.LicensedAssets = licensedAssets;
        ViewModel.CustomFields = CustomField.FromTable(customFields);
        ViewModel.Scanservers = scanservers;
        ViewModel.States = AssetState.FromTable(states);
        ViewModel.CdrScanningInProgress = LS.WS.Assets.CdrScanningInProgress();
        // The && chain short-circuits, so the browser test and the "CDR-Banner" lookup run only
        // when internet access is reported.
        ViewModel.ShowAddCredentialsBanner = LS.WS.Assets.CdrHasInternetAccess()
                                             && Request.Browser.Browser != "Unknown" && LS.WS.Assets.FirstValue("CDR-Banner");
        ViewModel.ShowMassEditInfo = showMassEditInfo;
        ViewModel.ScanningIssues = LS.WS.Assets.HasScanningIssues();
        ViewModel.ContainsSccmScans = LS.WS.Assets.ContainsSccmScans();
        #endregion
    }

    #region Propreties

    public bool IsCdrIage { get; set; }

    #endregion
}
