/*
 * Drives the AWS credential controls on the scanning server actions page: selecting a credential,
 * toggling its checkbox, and opening edit or add popups through startup scripts run on the client.
 * The dropdown value "0" means no credential, and every other value enables the edit and panel
 * buttons. Editing stores the selected id before the popup opens.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ralvorix;
using Ralvorix.Dal;
using Ralvorix.Elevation;
using Ralvorix.Gateway;
using Ralvorix.Mvc.ConfigurationFactory;
using Ralvorix.Common;
using Ralvorix.Common.Helpers;
using Ralvorix.Common.Types;
using Ralvorix.Common.EventsAgent;
using Ralvorix.Common.Network;
using Ralvorix.Gateway.Helpers;
using Ralvorix.Gateway.Sdk.ConfigurationFactory;
using Ralvorix.Gateway.Services;
using Ralvorix.Gateway.Services.Cloud;
using Ralvorix.Web.Services.EventsAgent.EventsAgentSettings;

public partial class Scanning_ScanningMethods_ScanningServerActions : Page
{
    #region controls

    protected void Button1_Onclick(object sender, EventArgs e)
    {
        pnlSave.Visible = true;
        pnlClose.Visible = true;
    }
    
    
    #endregion
    #region Aws Credentials
    protected void editAwsCredentialsBtn_Click(object sender, EventArgs e)
    {
        // The session and the cloud panel get the same id, so the popup edits the credential
        // chosen in the dropdown.
        Session["SelectedCloudCredential"] = AwsCredentialsDropdown.SelectedValue;
        awsCloudPanel1.CloudCredentialsId = AwsCredentialsDropdown.SelectedValue;

        if (AwsCredentialsDropdown.SelectedValue != "0")
        {
            chkAwsCredential.Checked = true;
            chkAwsCredential.Enabled = true;
        }

        // After the postback, this opens the edit popup and focuses the first visible text box
        // inside the acteditscantargetFrm form.
        ScriptManager.RegisterStartupScript(this, typeof(string), "showPopupwin", "showCredentialEditbox(); $(function() {$('#acteditscantargetFrm input:text:visible:first').focus();});", true);


    }

    protected void addAwsCredentialsBtn_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this, typeof(string), "showPopupwin", "show_popup();", true);
    }


    protected void creditCheckboxChanged(object sender, EventArgs e)
    {
        // Checking the box enables the buttons only when a real credential is selected, while
        // unchecking it always disables them.
        if (chkAwsCredential.Checked)
        {
            if (AwsCredentialsDropdown.SelectedValue != "0")
            {
                panelButton.Enabled = true;
                editAwsCredentialsBtn.Enabled = true;
            }
        }
        else
        {
            panelButton.Enabled = false;
            editAwsCredentialsBtn.Enabled = false;
        }
    }

    protected void AwsCredentialsDropdown_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The checkbox ends up checked exactly when a value other than "0" is selected, matching
        // the button states.
        chkAwsCredential.Checked = false;
        if (AwsCredentialsDropdown.SelectedValue != "0")
        {
            panelButton.Enabled = true;
            editAwsCredentialsBtn.Enabled = true;
            chkAwsCredential.Checked = true;
        }
        else
        {
            panelButton.Enabled = false;
            chkAwsCredential.Checked = false;
            editAwsCredentialsBtn.Enabled = false;
        }
    }

    #endregion
}
