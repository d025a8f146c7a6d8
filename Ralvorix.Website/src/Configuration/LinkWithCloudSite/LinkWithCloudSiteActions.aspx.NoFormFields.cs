/*
 * Each page load replaces the public ViewModel with the result of CF.CloudOptions.LoadActions.
 */
using System;
using CF = LS.CF;
using LS;
using LS.Models.ViewModels;

public partial class configuration_LinkWithCloudSite_LinkWithCloudSiteActions : LS.NoViewStatePage
{
    #region Events
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = CF.CloudOptions.LoadActions();   
    }
    #endregion

    /// <summary>
    /// Null until Page_Load first runs.
    /// </summary>
    public CloudOptionsViewModel ViewModel;
}
