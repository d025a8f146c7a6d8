using System;
using System.Web;
using LS.Models.Assets;
using LS.Models.Enums;
using LS.Models.Properties;
using LS.Models.Systems;
using LS.Models.Utilities;
using LS.Utility;

public partial class Assets : MasterPage
{
    protected override void Preload()
    {
        if (Request["edit"] == null || Request["edit"] != "1")
        {
            CommonPurpose.SaveActivePageForCdrWizard(Request, CommonPurpose.AssetPage, HttpContext.Current);
        }

        LS.User.Current().CheckPermission(LS.Enums.Permission.ViewAssets, Response);
    }

    protected override void OnPreLoad(EventArgs e)
    {
        base.OnPreLoad(e);

        #region <Variables>
        ViewModel.Assettypes = Systems.GetAssetTypes();
        ViewModel.License = ApplicationLicense.LicenseInstance().Scope("Customize License");
        ViewModel.LicensedAssets = Systems.GetAssetNumber();
        ViewModel.CustomFields = Systems.GetCustomfields();
        ViewModel.Scanservers = Systems.GetScanserversNames();
        ViewModel.States = AssetState.GetAssetStates();
        ViewModel.CdrScanningInProgress = ScanningServer.CheckCdrScanningInProgress(App.CurrentCompanyId);
        ViewModel.ShowAddCredentialsBanner = IpRange.CheckCdrHasInternetAccess() && !Settings.IpRange.CaptureServerBannersOnly()
                                             && Request.Browser.Browser != LS.Enums.WebBrowser.UnknownBrowser && FirstValue.CheckFirstValue("CDR-Banner");
        ViewModel.ShowMassEditInfo = FirstValue.CheckFirstValue("Mass_Edit_Info");
        #endregion
    }

    #region Propreties

    public bool IsCdrIage { get; set; }

    #endregion
}
