/*
 * Holds server-side handles to the page's confirmation, prerequisite and add-configuration forms
 * and inputs. On load it fills ViewModel from LS.CF.CloudOptions.LoadActions for the markup.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models;
using LS.Models.ViewModels;

using System;

public partial class configuration_LinkWithCloudSite_LinkWithCloudSiteActions : NoViewStatePage
{
    /// <summary>
    /// ASP.NET binds these protected fields to markup controls with matching ids, since the
    /// designer partial declares none.
    /// </summary>
    protected HtmlForm confirmunlinkinstallationForm;
    protected HtmlForm confirmretryinitialpushForm;
    protected HtmlForm CheckPrerequisitesForm;
    protected HtmlInputText displayName;
    protected HtmlInputText description;
    protected HtmlInputHidden selectedDuplicateSiteKeys;
    protected HtmlInputCheckBox enableAutoUpdateCheckbox;
    protected HtmlForm addCloudConfigurationForm;

    public CloudOptionsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.CF.CloudOptions.LoadActions();
    }
}
