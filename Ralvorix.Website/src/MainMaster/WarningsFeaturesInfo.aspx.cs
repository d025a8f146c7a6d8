/*
 * Builds the page's view model from LS.WS.WarningsFeaturesInfo.Load on every load, then sums its
 * new-feature, gated-feature and local-installation-notification counts into TotalCount for the
 * markup.
 */
using LS;
using LS.Models;
using LS.Models.ViewModels;
using System;
using System.Collections.Generic;

public partial class MainMaster_WarningsFeaturesInfo : System.Web.UI.Page
{
    public LS.Models.ViewModels.WarningsFeaturesInfoViewModel ViewModel;

    [Obsolete("Use ViewModel instead")]
    public LS.License Licence;
    [Obsolete("Use ViewModel instead")]
    public bool Above95Percent = false;
    [Obsolete("Use ViewModel instead")]
    public int PercentageInUse = 0;
    [Obsolete("Use ViewModel instead")]
    public bool ShowNewFeatures = false;
    [Obsolete("Use ViewModel instead")]
    public List<String[]> GatedFeatures;
    [Obsolete("Use ViewModel instead")]
    public String FeatureWarningQuerystring;
    [Obsolete("Use ViewModel instead")]
    public List<NewFeature> NewFeatures = new List<NewFeature>();
    [Obsolete("Use ViewModel instead")]
    public bool NewFeaturesShown = false;
    [Obsolete("Use ViewModel instead")]
    public bool deprecatedOffice365v1ScanningTargetsConfigured = false;
    [Obsolete("Use ViewModel instead")]
    public bool deprecatedIntunev1ScanningTargetsConfigured = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.WS.WarningsFeaturesInfo.Load(sender, e);

        // Must run after Load, since it reads the model's lists; a null model or list would throw
        // here.
        CalculateTotalCount();
    }

    private void CalculateTotalCount()
    {
        // The assignment replaces any TotalCount Load set before the notifications are added, so 2
        // new features, 1 gated feature and 3 notifications give 6.
        ViewModel.TotalCount = ViewModel.NewFeatures.Count + ViewModel.GatedFeatures.Count;
        ViewModel.TotalCount += ViewModel.LocalInstallationNotifications.Count;
    }
}
