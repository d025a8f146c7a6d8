/*
 * Renders the scanning scope settings block as raw HTML written straight to the response, and
 * writes nothing when the request's action is saveoptions. Render emits fixed markup fragments in
 * order. Between them it calls WriteCheckboxState, which turns ScanningOptions values into checked
 * or disabled attributes, and the two help-icon writers, which emit popup images whose rel
 * attribute carries a help id. The Azure Active Directory section is added inside the same outer
 * div only when the MS Graph Azure AD scanning toggle is on. Many fragments end inside an open tag
 * that the next call fills in, so the writes must stay in their present sequence.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ralvorix;
using Ralvorix.FeatureToggles;


public partial class Scanning_ScanningMethods_ScanningScope
{
    #region Init event

    /// <summary>
    /// The page keeps no view state.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        // View state is switched off before base.OnInit runs. The inputs here are plain HTML
        // written by Render, so their state comes from ScanningOptions on every request.
        EnableViewState = false;
        base.OnInit(e);
    }
    #endregion

    #region Rendering

    /// <summary>
    /// Render the scanning scope options, unless options are being saved.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Request["action"] searches the query string, form, cookies and server variables. The
        // match ignores case, so "SaveOptions" also suppresses output. A missing action gives
        // null, which compares unequal, so rendering goes ahead.
        if (string.Equals(Request["action"], "saveoptions", StringComparison.InvariantCultureIgnoreCase))
        {
            // Returning here writes nothing at all, not even the outer div, so a save request gets
            // no markup from this Render.
            return;
        }

        writer.Write("\r\n    <div id=\"scanningScopeConfigBlock\" class=\"configblock\" style=\"margin-top: 15px;\">\r\n        <strong>Scanning Scope</strong>\r\n        &nbsp;\r\n        ");
        WriteSectionHelpIcon(writer, 1);
        // The fragment stops inside the input tag after its attributes and a trailing space. The
        // next call appends checked or disabled there, and the following write closes the tag with
        // "/>".
        writer.Write("\r\n        <div class=\"settingsseparator\"></div>\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"ScanDisabledComputers\" name=\"ScanDisabledComputers\" data-cy=\"server-options-saddcomp\" ");
        // Turning on removal of disabled computers forces the box unchecked and greys it out;
        // otherwise the box mirrors ScanDisabledComputers. With Scan true and Remove false, only
        // checked is written; with Scan true and Remove true, only disabled is written. The two
        // flags can never both be true here, so the two attributes, which have no space between
        // them, are never written together.
        WriteCheckboxState(writer,
            ScanningOptions.ScanDisabledComputers && !ScanningOptions.RemoveDisabledComputers,
            ScanningOptions.RemoveDisabledComputers);
        writer.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for=\"ScanDisabledComputers\">Scan computers that are disabled in on-premises Active Directory.</label>&nbsp;\r\n                    ");
        WriteRowHelpIcon(writer, 2);
        writer.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"ScanDisabledUsers\" name=\"ScanDisabledUsers\" ");
        WriteCheckboxState(writer,
            ScanningOptions.ScanDisabledUsers && !ScanningOptions.RemoveDisabledUsers,
            ScanningOptions.RemoveDisabledUsers);
        writer.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for=\"ScanDisabledUsers\">Scan users that are disabled in on-premises Active Directory.</label>&nbsp;\r\n                    ");
        WriteRowHelpIcon(writer, 3);
        writer.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"ScanLastLogon\" name=\"ScanLastLogon\" ");
        // The disabled flag is fixed at false because no removal setting overrides this option, so
        // at most checked is written.
        WriteCheckboxState(writer, ScanningOptions.ScanLastLogon, false);
        writer.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for=\"ScanLastLogon\">Scan LastLogon attribute of users in on-premises Active Directory.</label>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"RefreshComputerDetails\" name=\"RefreshComputerDetails\" ");
        WriteCheckboxState(writer, ScanningOptions.RefreshComputerDetails, false);
        writer.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for=\"RefreshComputerDetails\">Refresh on-premises Active Directory computer details (OU,description,... ).</label>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"RefreshUserDetails\" name=\"RefreshUserDetails\" ");
        WriteCheckboxState(writer, ScanningOptions.RefreshUserDetails, false);
        writer.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for=\"RefreshUserDetails\">Refresh on-premises Active Directory user details (Department, telephone,... ) in the Ralvorix database.</label>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <br class=\"clear\"/>\r\n\r\n        ");

        // The Azure section is written before the closing div on the next write, so when the
        // toggle is on it appears inside scanningScopeConfigBlock.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            RenderAzureAdOptions(writer);
        }

        // Closes the div opened at the start of Render. It must come after the optional Azure
        // section.
        writer.Write("\r\n    </div>\r\n");
    }

    /// <summary>
    /// Render the Azure Active Directory scanning options.
    /// </summary>
    private void RenderAzureAdOptions(HtmlTextWriter writer)
    {
        // Writes a configbar header followed by its own section title and help icon, then a table
        // that uses the Azure-specific ScanningOptions values.
        writer.Write("\r\n            <div class=\"configblock\">\r\n                <div class=\"configbar\">Azure Active Directory Scanning Options</div>\r\n            </div>\r\n            <strong>Scanning Scope</strong>\r\n            &nbsp;\r\n            ");
        WriteSectionHelpIcon(writer, 4);
        writer.Write("\r\n            <div class=\"settingsseparator\"></div>\r\n            <table>\r\n                <!-- Commented out as part of LAN-12995 as Azure AD Device scanning has to be reworked\r\n                    <tr>\r\n                    <td>\r\n                        <input type=\"checkbox\" id=\"ScanDisabledAzureAdDevices\" name=\"ScanDisabledAzureAdDevices\" ");
        WriteCheckboxState(writer,
            ScanningOptions.ScanDisabledAzureAdDevices && !ScanningOptions.RemoveDisabledAzureAdDevices,
            ScanningOptions.RemoveDisabledAzureAdDevices);
        writer.Write("/>\r\n                    </td>\r\n                    <td>\r\n                        <label for=\"ScanDisabledAzureAdDevices\">Scan devices that are disabled in Azure Active Directory.</label>&nbsp;\r\n                        ");
        WriteRowHelpIcon(writer, 5);
        writer.Write("\r\n                    </td>\r\n                </tr> -->\r\n                <tr>\r\n                    <td>\r\n                        <input type=\"checkbox\" id=\"ScanDisabledAzureAdUsers\" name=\"ScanDisabledAzureAdUsers\" ");
        // Follows the same rule as the on-premises users row: RemoveDisabledAzureAdUsers unchecks
        // and disables the box, so only one attribute is written.
        WriteCheckboxState(writer,
            ScanningOptions.ScanDisabledAzureAdUsers && !ScanningOptions.RemoveDisabledAzureAdUsers,
            ScanningOptions.RemoveDisabledAzureAdUsers);
        writer.Write("/>\r\n                    </td>\r\n                    <td>\r\n                        <label for=\"ScanDisabledAzureAdUsers\">Scan users that are disabled in Azure Active Directory.</label>&nbsp;\r\n                        ");
        WriteRowHelpIcon(writer, 6);
        writer.Write("\r\n                    </td>\r\n                </tr>\r\n                <!-- Commented out as part of LAN-12995 as Azure AD Device scanning has to be reworked\r\n                    <tr>\r\n                    <td>\r\n                        <input type=\"checkbox\" id=\"RefreshAzureAdDeviceDetails\" name=\"RefreshAzureAdDeviceDetails\" ");
        WriteCheckboxState(writer, ScanningOptions.RefreshAzureAdDeviceDetails, false);
        writer.Write("/>\r\n                    </td>\r\n                    <td>\r\n                        <label for=\"RefreshAzureAdDeviceDetails\">Refresh Azure Active Directory device details (OU, description,... ).</label>\r\n                    </td>\r\n                </tr> -->\r\n                <tr>\r\n                    <td>\r\n                        <input type=\"checkbox\" id=\"RefreshAzureAdUserDetails\" name=\"RefreshAzureAdUserDetails\" ");
        WriteCheckboxState(writer, ScanningOptions.RefreshAzureAdUserDetails, false);
        writer.Write("/>\r\n                    </td>\r\n                    <td>\r\n                        <label for=\"RefreshAzureAdUserDetails\">Refresh Azure Active Directory user details (Department, telephone,... ).</label>\r\n                    </td>\r\n                </tr>\r\n                <!-- Commented out as part of LAN-12995 as Azure AD Device scanning has to be reworked\r\n                <tr>\r\n                    <td>\r\n                        <input class=\"ConfirmationPopUp\" type=\"checkbox\" id=\"MergeAzureAdDevice\" name=\"MergeAzureAdDevice\" ");
        WriteCheckboxState(writer, ScanningOptions.MergeAzureAdDevice, false);
        writer.Write(" />\r\n                    </td>\r\n                    <td>\r\n                        <label for=\"MergeAzureAdDevice\">Merge Azure Active Directory devices if they have the same asset name.</label>&nbsp;\r\n                        ");
        WriteRowHelpIcon(writer, 8);
        writer.Write("\r\n                    </td>\r\n                </tr> -->\r\n            </table>\r\n            <br class=\"clear\"/>\r\n        ");
    }

    /// <summary>
    /// Write the checked and disabled attributes of a checkbox.
    /// </summary>
    private static void WriteCheckboxState(HtmlTextWriter writer, bool isChecked, bool isDisabled)
    {
        // Neither attribute gets a leading space, so callers end their fragment with a space
        // before the call. For example, name="ScanLastLogon" followed by checked="checked"/> gives
        // a well-formed tag.
        if (isChecked)
        {
            writer.Write("checked=\"checked\"");
        }
        // Checked and disabled are independent here. Calls that pass the same option to both flags
        // negate it in the first argument, so the two never appear together.
        if (isDisabled)
        {
            writer.Write("disabled=\"disabled\"");
        }
    }

    /// <summary>
    /// Write the help icon next to a section title.
    /// </summary>
    private static void WriteSectionHelpIcon(HtmlTextWriter writer, int helpId)
    {
        writer.Write("<img align=\"absmiddle\" class=\"popup\" style=\"cursor: help;\" src=\"");
        // PathPrefix is HTML-encoded before it goes into src, so a quote or ampersand in it is
        // written as an entity instead of ending the attribute.
        writer.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));
        writer.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"hpt||");
        // Invariant culture keeps the id as plain digits whatever the thread's culture is. For
        // example, helpId 1 gives rel="hpt||1".
        writer.Write(helpId.ToString(CultureInfo.InvariantCulture));
        writer.Write("\"/>");
    }

    /// <summary>
    /// Write the help icon next to an option, bound to the requested server.
    /// </summary>
    private void WriteRowHelpIcon(HtmlTextWriter writer, int helpId)
    {
        // This is a smaller 14-pixel icon without the align attribute, used beside an option label
        // rather than a section title.
        writer.Write("<img class=\"popup\" style=\"cursor: help;\" src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"hpt||");
        writer.Write(helpId.ToString(CultureInfo.InvariantCulture));
        // The row icon's rel has three parts, the third being the Server value, so the help popup
        // can tell which server it concerns.
        writer.Write("||");
        // Server is HTML-encoded so a quote in it is written as an entity and does not end the rel
        // attribute. For example, helpId 3 with Server=srv01 gives rel="hpt||3||srv01".
        writer.Write(HttpUtility.HtmlEncode(Request["Server"]));
        writer.Write("\" />");
    }
    #endregion

}
