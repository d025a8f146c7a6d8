/*
 * Renders the HTML form for adding a scanning target: a target-type dropdown, then table rows
 * whose class tokens tie each row to one or more target types, then schedule, recurrence and
 * option tables. Static markup goes straight to the HtmlTextWriter, and every value this method
 * writes itself passes through HttpUtility.HtmlEncode first. Server controls are not built here:
 * they come in through parameterContainer and are rendered by index 0 to 32 at fixed spots, so the
 * container's child order is part of the contract. The lists come from base-page members
 * (assetGroups, AssetTypes, Reports, AwsCredentials, AwsRegions,
 * MicrosoftCloudServiceCredentials), which must be filled before this runs.
 */
#region Using Directives
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.AWS;
using Ralvorix.FeatureToggles;

#endregion

namespace ASP
{
public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Writes the whole form into __w in document order, so the order of the Write and
    /// RenderControl calls is the order of the markup. parameterContainer must hold at least 33
    /// child controls: the highest index used is 32, and ControlCollection throws
    /// ArgumentOutOfRangeException for an index past its count. Indexes 7 and 8 are used only when
    /// MicrosoftCloudServiceCredentials has entries; every other index is rendered on every call.
    /// Moving a child control within the container moves it to a different row of the form.
    /// </summary>
    private void __Renderaddscanningtargetfrm(HtmlTextWriter __w, Control parameterContainer)
    {
#line 228 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 
#line default
#line hidden
        // With table-layout fixed, the browser takes column widths from the 470px table width and
        // the first row's cells. The 175px label column therefore keeps its size however long a
        // label or control gets. The warning image in this cell carries the unlimitedassetswarning
        // and hide classes, the same pair that sits on the table written near the end of this
        // method, so the two share one class hook.
        __w.Write("\r\n        <table id=\"scanningTargetsTable\" style=\"width:470px; table-layout: fixed\">\r" +
                "\n            <tr>\r\n                <td style=\"width:175px;\">\r\n                    <span sty" +
                "le=\"margin-bottom: 10px;\">Target Type:\r\n                        <img class=\"unlimite" +
                "dassetswarning hide\" alt=\"\" src=\"");
#line 234 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Image sources are built by writing PathPrefix() and then a literal such as
// "images/Warning16.png" right after it, so the prefix has to end with a path separator. For
// example, a prefix of "../../" gives src="../../images/Warning16.png". The same
// prefix-plus-literal pattern is repeated for every icon below that uses PathPrefix.
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/>\r\n" +
                "                    </span>\r\n                </td>\r\n                <td>\r\n" +
                "                    <select name=\"ScanningTarget\" id=\"ScanningTarget\" style=\"width: 250px;\" class=\"selectp\">\r\n" +
                "                        <option value=\"");
#line 240 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Passing an int to HtmlEncode writes its digits unchanged, so this option posts the number 8 as
// the ScanningTarget value. The options are listed by label text, not by number, which is why the
// values jump around (8, 1, 11, 9, 17, and so on). No option carries a selected attribute, so a
// browser shows this first option until the user picks another.
__w.Write(HttpUtility.HtmlEncode(8));

#line default
#line hidden
        // data-content holds a small HTML fragment (icon plus span) that the select widget shows
        // in place of the plain option text. The attribute is delimited by double quotes, so the
        // fragment uses single quotes for its own attributes. A double quote inside the fragment
        // would end the attribute early.
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 240 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/ou.gif'>&nbsp;<span>Active Directory Computer Path</span>\">Active Directory Computer Path</option>\r\n" +
                "                        <option value=\"");
#line 241 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Each option writes its label twice: once inside the data-content span and once as the option's
// plain text. A label change has to be made in both places, or the widget display and the native
// option text will differ.
__w.Write(HttpUtility.HtmlEncode(1));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 241 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/domain.gif'>&nbsp;<span>Active Directory Domain</span>\">Active Directory Domain</option>\r\n" +
                "                        <option value=\"");
#line 242 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(11));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 242 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/event.png'>&nbsp;<span>Active Directory Path (Eventlog only)</span>\">Active Directory Path (Eventlog only)</option>\r\n" +
                "                        <option value=\"");
#line 243 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(9));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 243 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/user.png'>&nbsp;<span>Active Directory User/Group Path</span>\">Active Directory User/Group Path</option>\r\n" +
                "                        <option value=\"");
#line 244 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Value 17 sits between 9 and 4 in the list because of label order. A new target type must be
// inserted at its alphabetical place with its own unique number, since the posted value is the
// only thing that identifies the chosen type.
__w.Write(HttpUtility.HtmlEncode(17));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 244 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/AirWatch16.png'>&nbsp;<span>AirWatch</span>\">AirWatch</option>\r\n" +
                "                        <option value=\"");
#line 245 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(4));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 245 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/tag_green.png'>&nbsp;<span>Asset Group</span>\">Asset Group</option>\r\n" +
                "                        <option value=\"");
#line 246 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(5));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 246 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/mapping.png'>&nbsp;<span>Asset Type</span>\">Asset Type</option>\r\n" +
                "                        <option value=\"");
#line 247 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(12));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 247 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/aws16.png'>&nbsp;<span>AWS Region</span>\">AWS Region</option>\r\n" +
                "                        <option value=\"");
#line 248 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(14));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 248 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/azure16.png'>&nbsp;<span>Azure</span>\">Azure</option>\r\n" +
                "                        ");
#line 249 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled is read at render time. When it is false,
// the option with value 21 is not written at all, so the browser cannot post that value. Counting
// the options in this select, the list has 19 entries with the toggle on and 18 with it off.
if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { 
#line default
#line hidden
        __w.Write("\r\n                        <option value=\"");
#line 250 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// This value is written only inside the toggle block. The surrounding option markup is split so
// that the option's opening text lands inside the block; moving a Write across the closing brace
// would leave a half-written option when the toggle is off.
__w.Write(HttpUtility.HtmlEncode(21));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 250 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        // The data-cy attributes here and on other options give fixed hooks for locating specific
        // entries in the rendered page. They sit inside data-content, not on the option element,
        // so they appear only in the widget's rendered fragment and are never posted with the
        // form.
        __w.Write("images/azureAd16.png' data-cy='select-scanning-target-azuread'>&nbsp;<span>Azure Active Directory</span>\">Azure Active Directory</option>\r\n" +
                "                        ");
#line 251 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        // The literal text resumes after the toggle block with its own line break and option
        // opening. Because of that, the markup stays well formed whether or not the block ran.
        __w.Write("\r\n                        <option value=\"");
#line 252 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(16));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 252 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/ChromeOs16.png'>&nbsp;<span>Chrome OS</span>\">Chrome OS</option>\r\n" +
                "                        <option value=\"");
#line 253 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(20));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 253 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/intune16.png' data-cy='select-scanning-target-intunev2'>&nbsp;<span>Intune</span>\">Intune</option>\r\n" +
                "                        <option value=\"");
#line 254 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(3));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 254 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/network.gif' data-cy='select-scanning-target-iprange'>&nbsp;<span>IP Range</span>\">IP Range</option>\r\n" +
                "                        <option value=\"");
#line 255 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(19));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 255 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/office365_16.png' data-cy='select-scanning-target-office365v2'>&nbsp;<span>");
#line 255 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The label is written through HtmlEncode even though it is a constant. It contains no characters
// that need escaping, so it comes out unchanged, both inside the data-content span here and as the
// visible option text below.
__w.Write(HttpUtility.HtmlEncode("Microsoft 365"));

#line default
#line hidden
        __w.Write("</span>\">");
#line 255 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode("Microsoft 365"));

#line default
#line hidden
        __w.Write("</option>\r\n                        <option value=\"");
#line 256 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(6));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 256 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/report.png'>&nbsp;<span>Report</span>\">Report</option>\r\n" +
                "                        <option value=\"");
#line 257 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(18));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 257 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/sccm16.png'>&nbsp;<span>SCCM</span>\">SCCM</option>\r\n" +
                "                        <option value=\"");
#line 258 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(7));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 258 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/cok.png'>&nbsp;<span>Windows Computer</span>\">Windows Computer</option>\r\n" +
                "                        <option value=\"");
#line 259 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(10));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 259 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/event.png'>&nbsp;<span>Windows Computer (Eventlog only)</span>\">Windows Computer (Eventlog only)</option>\r\n" +
                "                        <option value=\"");
#line 260 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The last option closes the list. The select's name, ScanningTarget, is the form field that
// carries one of these numbers when the form is posted.
__w.Write(HttpUtility.HtmlEncode(2));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 260 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        // The help icon after the select carries the ActiveScanning and balloonoufilter class
        // tokens, which also appear on other rows and icons. Any code that selects elements by
        // those classes will reach this icon too. Its rel attribute holds tooltip markup,
        // including br tags, inside a double-quoted value.
        __w.Write("images/workgroup.png'>&nbsp;<span>Workgroup (Deprecated)</span>\">Workgroup (Deprecated)</option>\r\n" +
                "                    </select>\r\n" +
                "                    &nbsp;<img align=\"absbottom\" class=\"ActiveScanning infoImageBalloon balloonoufilter\" style=\"cursor: help; margin-bottom: 6px;margin-top:5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"LInventra will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. " +
                "<br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.\">\r\n" +
                "                </td>\r\n            </tr>\r\n            <tr><td> &nbsp;</td><td></td></tr>\r\n            \r\n" +
                "                <!-- LAN-1897 -->\r\n                <tr class=\"office365error\">\r\n" +
                "                    <td colspan=\"2\">\r\n                        <img src=\"");
#line 299 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The row that warns about 64-bit operating systems is written on every render. Nothing in this
// method checks the operating system, so showing it or not is decided only through its
// office365error class.
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/Error32.png\" alt=\"error\"/>\r\n" +
                "                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>\r\n" +
                "                    </td>\r\n                </tr>\r\n\r\n" +
                "                <tr class=\"ActiveScanning\"><td> &nbsp;</td><td></td></tr>\r\n" +
                "                <tr class=\"DomainAS\">\r\n" +
                "                    <td><label>Domain DNS name: </label></td>\r\n                    <td>");
#line 310 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[0] is rendered inside the DomainAS row, next to the static "Domain DNS name" label.
// RenderControl writes the control's markup into __w at exactly this point, between the two
// literal fragments.
parameterContainer.Controls[0].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"AdsiPath\">\r\n" +
                "                    <td><label >Adsi Path: </label></td>\r\n                    <td>");
#line 314 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[1] fills the AdsiPath row. The help balloon that follows shows the expected
// distinguished-name format of OU and DC components separated by commas.
parameterContainer.Controls[1].RenderControl(__w);

#line default
#line hidden
        __w.Write("&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local\"><br class=\"clear\" /></td>\r\n" +
                "                </tr>\r\n                <tr class=\"DomainNetbios\">\r\n" +
                "                    <td><label>Domain (Netbios): </label></td>\r\n                    <td>");
#line 318 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[2] sits in the DomainNetbios row and Controls[3] (below) in the Workgroup row. Indexes
// 0 to 3 must therefore stay in the order DNS name, ADSI path, NetBIOS name, workgroup.
parameterContainer.Controls[2].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"Workgroup\">\r\n" +
                "                    <td><label >Workgroup: </label></td>\r\n                    <td>");
#line 322 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[3].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n                </tr>\r\n               <tr class=\"assetGroup\">\r\n" +
                "                    <td><label>Asset Group: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"PPlease keep in mind that only assets that <br/>are already in the group will be scanned \"></label></td>\r\n" +
                "                    <td>\r\n" +
                "                        <select id=\"assetGroupSelect\" name=\"assetGroupSelect\" style=\"width: 250px;\" class=\"selectp\">\r\n" +
                "                            ");
#line 330 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // One option is written per row of assetGroups, in the table's row order. If the table has no
 // rows, the select is still written but empty. If assetGroups is null, the Rows access throws
 // before any option is written.
 foreach (DataRow row in assetGroups.Rows) { 
#line default
#line hidden
        __w.Write("\r\n                                   <option value=\"");
#line 331 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The option value is the AssetGroupID cell and the text is the AssetGroup cell. The DataRow
// string indexer throws ArgumentException if either column is missing from the table.
__w.Write(HttpUtility.HtmlEncode(row["AssetGroupID"]));

#line default
#line hidden
        __w.Write("\">");
#line 331 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(row["AssetGroup"]));

#line default
#line hidden
        __w.Write("</option>\r\n                               ");
#line 332 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        __w.Write("\r\n                        </select>\r\n                    </td>\r\n" +
                "                </tr>\r\n                <tr class=\"assetType\">\r\n" +
                "                    <td><label>Asset Type: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started\"></label></td>\r\n" +
                "                    <td><select id=\"assetType\" name=\"assetType\" style=\"width: 250px;\" class=\"selectp\">\r\n" +
                "                        ");
#line 338 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // AssetTypes must supply the AssetType, Icon and AssetTypename columns. AssetType becomes the
 // posted value, and AssetTypename is shown twice: once in the widget fragment and once as plain
 // option text.
 foreach (DataRow row in AssetTypes.Rows) { 
#line default
#line hidden
        __w.Write("\r\n                               <option value=\"");
#line 339 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(row["AssetType"]));

#line default
#line hidden
        __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
#line 339 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/");
#line 339 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The Icon cell is written right after "images/", so it must be a file name relative to that
// folder. For example, a cell of "server.png" with a prefix of "../../" gives
// src='../../images/server.png'.
__w.Write(HttpUtility.HtmlEncode(row["Icon"]));

#line default
#line hidden
        __w.Write("'>&nbsp;<span>");
#line 339 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(row["AssetTypename"]));

#line default
#line hidden
        __w.Write("</span>\">");
#line 339 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(row["AssetTypename"]));

#line default
#line hidden
        __w.Write("</option>\r\n                        ");
#line 340 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        __w.Write("\r\n                        </select>\r\n                    </td>\r\n" +
                "                </tr>\r\n                <tr class=\"assetReport\">\r\n" +
                "                    <td><label>Report: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"PPlease keep in mind that assets will only be <br/>scanned if they are already in this report\"></label></td>\r\n" +
                "                    <td>\r\n" +
                "                        <select id=\"report\" name=\"report\" style=\"width: 250px;\" class=\"selectp\">\r\n" +
                "                            ");
#line 347 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // Reports follows the same one-option-per-row pattern. An empty table gives an empty report
 // select, but the assetReport row is still written.
 foreach (DataRow row in Reports.Rows) { 
#line default
#line hidden
        __w.Write("\r\n                                   <option value=\"");
#line 348 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The option value is the Reportquery cell, not an identifier. The posted "report" field therefore
// carries the query text itself, and ReportName is used only as the visible label.
__w.Write(HttpUtility.HtmlEncode(row["Reportquery"]));

#line default
#line hidden
        __w.Write("\">");
#line 348 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(row["ReportName"]));

#line default
#line hidden
        __w.Write("</option>\r\n                            ");
#line 349 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        __w.Write("\r\n                        </select>\r\n                    </td>\r\n" +
                "                </tr>\r\n                 <tr class=\"awsinfo\">\r\n" +
                "                     <td style=\"vertical-align:top;\">\r\n" +
                "                         <label>Credential:</label>\r\n" +
                "                     </td>\r\n                </tr> \r\n" +
                "                <tr class=\"awsinfo awscredentials\">\r\n" +
                "                    <td style=\"vertical-align:top;\">\r\n                        ");
#line 358 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[4] is rendered directly before the "Choose existing:" text in the same cell, and
// Controls[5] before "Create a new AWS credential". Together they label the choice between an
// existing credential from the select and the new-credential fields below.
parameterContainer.Controls[4].RenderControl(__w);

#line default
#line hidden
        __w.Write("Choose existing: \r\n                    </td>\r\n                    <td>\r\n" +
                "                        <select id=\"awsCredential\" name=\"awsCredential\" style=\"width: 250px;\" class=\"selectp\">\r\n" +
                "                                ");
#line 362 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // One option is written per entry in AwsCredentials, using CredId as the value and CredName as
 // the text. Unlike the MicrosoftCloudServiceCredentials block further down, there is no Count
 // check here. With no entries, the "Choose existing" row is still shown with an empty select.
 foreach (var cred in AwsCredentials) { 
#line default
#line hidden
        __w.Write("\r\n                                       <option value=\"");
#line 363 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(cred.CredId));

#line default
#line hidden
        __w.Write("\">");
#line 363 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(cred.CredName));

#line default
#line hidden
        __w.Write("</option>\r\n                                ");
#line 364 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        __w.Write("\r\n                            </select>\r\r\n" +
                "                    </td>                    \r\n                </tr> \r\n" +
                "                <tr class=\"awsinfo awscredentials\">\r\n" +
                "                    <td style=\"vertical-align:top;\" colspan=\"2\"> \r\n                        ");
#line 369 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[5] starts the new-credential path. The name, access key and secret key inputs that
// follow belong to the same awsinfo class group.
parameterContainer.Controls[5].RenderControl(__w);

#line default
#line hidden
        // The name, access key and secret key inputs are written with the disabled attribute.
        // Browsers do not submit disabled inputs, so these values reach the server only after the
        // inputs are enabled. The name is capped at 100 characters, and the secret key uses a
        // password input with autocomplete off.
        __w.Write("Create a new AWS credential\r\n" +
                "                    </td>                    \r\n                </tr>\r\n" +
                "                <tr class=\"awsinfo awscredentials\">                    \r\n                </tr>\r\n" +
                "                <tr class=\"awsinfo\">\r\n                    <td> &nbsp;</td>\r\r\n" +
                "                    <td></td>\r\r\n                </tr>                \r\n" +
                "                <tr class=\"awsinfo\">\r\n                    <td>\r\n" +
                "                        <label for=\"awscredname\" style=\"margin-left: 15px;\">Name:</label>\r\n" +
                "                    </td>\r\n                    <td>\r\n" +
                "                        <input type=\"text\" id=\"awscredname\" name=\"awscredname\" style=\"width: 250px;\" maxlength=\"100\" disabled class=\"nospecialsigns\"/>\r\n" +
                "                    </td>\r\n                </tr>\r\n" +
                "                <tr class=\"awsinfo\">\r\n                    <td>\r\n" +
                "                        <label for=\"accesskey\" style=\"margin-left: 15px;\">Access Key:</label>                       \r\n" +
                "                    </td>\r\n                    <td>\r\n" +
                "                        <input type=\"text\" id=\"accesskey\" name=\"accesskey\" autocomplete=\"off\" style=\"width: 250px\" disabled class=\"usernamecheck\"/>\r\n" +
                "                    </td>\r\n                </tr>\r\n" +
                "                <tr class=\"awsinfo\">\r\n                    <td>\r\n" +
                "                        <label for=\"secretkey\" style=\"margin-left: 15px;\">Secret Key:</label>                        \r\n" +
                "                    </td>\r\n                    <td>\r\n" +
                "                        <input type=\"password\" id=\"secretkey\" name=\"secretkey\" autocomplete=\"off\" style=\"width: 250px\" disabled/>\r\n" +
                "                    </td>\r\n                </tr>\r\n" +
                "                <tr class=\"awsinfo\"><td> &nbsp;</td><td></td></tr>\r\n" +
                "                <tr class=\"awsregions\">\r\n" +
                "                    <td valign=\"top\">AWS Region:</td>\r\n" +
                "                    <td valign=\"top\">\r\n" +
                "                        <table>\r\n                            ");
#line 403 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // With no regions left in AwsRegions, a single message row is written instead of checkboxes. The
 // foreach below still runs but writes nothing. For example, with 3 regions there is no message
 // row and there are three checkbox rows.
 if (AwsRegions.Count == 0) { 
#line default
#line hidden
        __w.Write("\r\n                                <tr><td>All AWS regions have been added.</td></tr>\r\n" +
                "                            ");
#line 405 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
                        // Each region gets a checkbox and a label in its own table row. The label
                        // wraps the region icon and name, so clicking the name toggles the
                        // checkbox.
                        foreach (var item in AwsRegions) { 
#line default
#line hidden
        __w.Write("\r\n                            <tr>\r\n                                <td>\r\n" +
                "                                    <input type=\"checkbox\" value=\"");
#line 409 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// RegionId is used three times: as the checkbox value, as the suffix of its id (awsregionchk plus
// the id), and in the label's for attribute. Ids need to be unique across regions. If two regions
// share an id, both labels point at the first checkbox with that id.
__w.Write(HttpUtility.HtmlEncode(item.RegionId));

#line default
#line hidden
        __w.Write("\" class=\"awsregionchk\" id=\"awsregionchk");
#line 409 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(item.RegionId));

#line default
#line hidden
        __w.Write("\"/>\r\n                                </td>\r\n                                <td>\r\n" +
                "                                    <label for=\"awsregionchk");
#line 412 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(item.RegionId));

#line default
#line hidden
        __w.Write("\">\r\n                                        <img width=\"16\" height=16 align=absb" +
                "ottom src=\"");
#line 413 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        __w.Write("images/");
#line 413 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(item.Icon));

#line default
#line hidden
        __w.Write("\">&nbsp;\r\n                                        ");
#line 414 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(item.Name));

#line default
#line hidden
        __w.Write("\r\n                                    </label>\r\n                                </td>\r\n" +
                "                            </tr>\r\n                        ");
#line 417 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        // The region checkboxes carry no name attribute, so they are not posted. The hidden
        // awsregions input is the only named field in this block, so the chosen regions reach the
        // server only through its value, which starts empty. The rows after it list several class
        // tokens, so each row belongs to several target groups. The password rows leave out
        // chromeosinfo, which means that group gets a name and username but uses the JSON key row
        // instead of a password.
        __w.Write("\r\n                    </table>\r\n" +
                "                    <input type=\"hidden\" value=\"\" id=\"awsregions\" name=\"awsregions\"/>\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365info intuneinfo chromeosinfo airwatchinfo sccminfo\">\r\n" +
                "                <td><label>Credential:</label></td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365info intuneinfo chromeosinfo airwatchinfo sccminfo\">\r\n" +
                "                <td>\r\n" +
                "                    <label for=\"credname\" style=\"margin-left: 15px;\">Name:</label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <input type=\"text\" id=\"credname\" name=\"credname\" style=\"width: 250px;\" class=\"required\" maxlength=\"100\"/>\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365info intuneinfo chromeosinfo airwatchinfo sccminfo\">\r\n" +
                "                <td>\r\n" +
                "                    <label for=\"username\" style=\"margin-left: 15px;\">Username:</label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <input type=\"text\" id=\"username\" name=\"username\" style=\"width: 250px;\" class=\"required\"/>\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365info intuneinfo airwatchinfo sccminfo\">\r\n" +
                "                <td>\r\n" +
                "                    <label for=\"password\" style=\"margin-left: 15px;\">Password:</label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <input type=\"password\" id=\"password\" name=\"password\" style=\"width: 250px;\" class=\"required\" autocomplete=\"off\"/>\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365info intuneinfo airwatchinfo sccminfo\">\r\n" +
                "                <td></td>\r\n                <td>\r\n" +
                "                    <input type=\"checkbox\" class=\"togglepassword\" id=\"togglepassword\"/>\r\n" +
                "                    <label for=\"togglepassword\">Show password</label>\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"Target azureSubscription office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td class=\"Target\"><label>Target: </label></td>\r\n" +
                "                <td class=\"office365v2info intunev2info azureadinfo\" ><label>Target name: </label></td>\r\n" +
                "                <td class=\"azureSubscription\"><label>Subscription ID: </label></td>\r\n" +
                "                <td>");
#line 475 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// One control, Controls[6], serves three label cells with different classes (Target, target name
// for the v2 and azuread groups, and azureSubscription). Which label applies depends on which
// class group is showing. The row's own class list covers all three groups.
parameterContainer.Controls[6].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td>&nbsp;</td>\r\n                <td></td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td>\r\n                    <label>Credential: </label>\r\n" +
                "                </td>\r\n            </tr>\r\n                \r\n            ");
#line 485 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // The existing-credential row is written only when MicrosoftCloudServiceCredentials has at least
 // one entry. The same condition is checked again further down. If the list is empty, both
 // Controls[7] and Controls[8] are skipped and only the new-credential fields are offered.
 if (MicrosoftCloudServiceCredentials.Count > 0) {
#line default
#line hidden
        __w.Write("\r\n                <tr class=\"office365v2info intunev2info azureadinfo\">\n");
        __w.Write("                    <td style=\"vertical-align:top;\">\r\n                        ");
#line 487 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[7] sits before the "Choose existing:" text, mirroring how Controls[4] is placed for the
// awsinfo rows.
parameterContainer.Controls[7].RenderControl(__w);

#line default
#line hidden
        __w.Write("\n                        Choose existing: \r\n                    </td>\r\n" +
                "                    <td>\r\n" +
                "                        <select id=\"microsoftcloudservicecredentialselect\" class=\"selectp\" data-cy=\"select-existing-mcs-credential\" name=\"microsoftcloudservicecredentialselect\" style=\"width: 250px;\">\r\n" +
                "                            ");
#line 490 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // One option per saved credential, with CredId as the posted value of
 // microsoftcloudservicecredentialselect.
 foreach (var cred in MicrosoftCloudServiceCredentials) { 
#line default
#line hidden
        __w.Write("\n                                    <option value=\"");
#line 491 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The CredName is written twice, into the data-cy attribute and as visible text. Both sit in
// data-content, which the select widget shows as HTML once the attribute is decoded, so the name
// is encoded twice each time.
__w.Write(HttpUtility.HtmlEncode(cred.CredId));

#line default
#line hidden
        __w.Write("\" data-content=\"<span data-cy='select-credential-");
#line 491 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(cred.CredName)));

#line default
#line hidden
        __w.Write("'>");
#line 491 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(cred.CredName)));

#line default
#line hidden
        __w.Write(" </span>\"/>\n                                ");
#line 492 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
                        
#line default
#line hidden
        __w.Write("\r\n                        </select>\r\n                    </td>\r\n" +
                "                </tr>\r\n            ");
#line 496 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        __w.Write(" \r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\n" +
                "                <td style=\"vertical-align:top;\" colspan=\"2\">\n                    ");
#line 499 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// This repeats the Count check from the block above. The two conditions must stay the same, so
// that Controls[8] is rendered exactly when Controls[7] and the existing-credential select are.
if (MicrosoftCloudServiceCredentials.Count > 0) {
                        // Controls[8] is rendered before the "Create a new" text, pairing it with
                        // Controls[7] as the two choices.
                        parameterContainer.Controls[8].RenderControl(__w);
        __w.Write("\n                        Create a new Microsoft Cloud Service credential\n" +
                "                    ");
#line 501 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
} else {
        // With no saved credentials there is nothing to choose between, so the text is written as
        // a plain label. Its 25px left margin lines it up with the field labels below.
        __w.Write("\n                    <label style=\"margin-left: 25px\">\n" +
                "                        Create a new Microsoft Cloud Service credential\r\n" +
                "                    </label>\n                    ");
#line 504 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        __w.Write("\r\n                </td>  \r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td>\r\n                    <label style=\"margin-left: 25px\">\r\n" +
                "                        Credential name:\r\n                    </label>\r\n" +
                "                </td>\r\n                <td>");
#line 511 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[9], [10] and [11] hold the credential name, application (client) ID and directory
// (tenant) ID, in that order. Each one is rendered in its own row of the same three-class group.
parameterContainer.Controls[9].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td>\r\n                    <label style=\"margin-left: 25px\">\r\n" +
                "                        Application (client) ID:\r\n                    </label>\r\n" +
                "                </td>\r\n                <td>");
#line 517 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[10].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n                <td></td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td>\r\n                    <label style=\"margin-left: 25px\">\r\n" +
                "                        Directory (tenant) ID:\r\n                    </label>\r\n" +
                "                </td>\r\n                <td>");
#line 523 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[11].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n" +
                "                <td>\r\n" +
                "                    <label style=\"margin-left: 25px\">Authentication type: </label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <select id=\"microsoftcloudserviceauthenticationselect\" data-cy=\"dropdown-authentication-type\" class=\"selectp\" name=\"microsoftcloudserviceauthenticationselect\" style=\"width: 250px;\" >\r\n" +
                "                        ");
#line 528 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
 // Enum.GetValues returns the AuthenticationType members sorted by their underlying values, and
 // one option is written per member. A member added to the enum appears here without any change to
 // this markup. It then also needs a data-cy value and a description from the two calls below.
 var authTypes = Enum.GetValues(typeof(AuthenticationType)).Cast<AuthenticationType>().ToList();
                        foreach (var authType in authTypes) { 
#line default
#line hidden
        __w.Write("                                \r\n                            <option value" +
                "=\"");
#line 531 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The cast writes the member's integer value, so the posted
// microsoftcloudserviceauthenticationselect field is a number. For example, a member with value 1
// posts "1". Renumbering the enum changes what existing forms post.
__w.Write(HttpUtility.HtmlEncode((int)authType));

#line default
#line hidden
        __w.Write("\" data-content=\"<span data-cy='");
#line 531 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The data-cy text comes from LS.CF.ScanningServerActions.GetDataCyValue for each member. It is
// encoded once and placed in single quotes inside the double-quoted data-content attribute.
__w.Write(HttpUtility.HtmlEncode(LS.CF.ScanningServerActions.GetDataCyValue(authType)));

#line default
#line hidden
        __w.Write("'>");
#line 531 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// GetDescription supplies the visible text. It is written twice, inside the widget fragment and as
// the plain option text, so both show the same description.
__w.Write(HttpUtility.HtmlEncode(authType.GetDescription()));

#line default
#line hidden
        __w.Write("</span>\">");
#line 531 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
__w.Write(HttpUtility.HtmlEncode(authType.GetDescription()));

#line default
#line hidden
        __w.Write("</option>\r\n                            ");
#line 532 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
        
#line default
#line hidden
        // The client-secret row has no hidden class, while the certificate-thumbprint row carries
        // display-none. On first render the secret field therefore shows and the thumbprint field
        // does not. Both are password inputs sharing the microsoftCloudServiceCredRequiredField
        // class, as does the applicationId input in the intuneinfo row.
        __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo\" id=\"microsoftcloudserviceclientsecretrow\">\r\n" +
                "                <td style=\"position: absolute\">\r\n" +
                "                    <label for=\"microsoftcloudserviceclientsecret\" style=\"margin-left: 25px;\">Client secret:\r\n" +
                "                    </label>\r\n                </td>\r\n                <td>\r\n" +
                "                    <input type=\"password\" id=\"microsoftcloudserviceclientsecret\" data-cy=\"input-cred-password\" name=\"microsoftcloudserviceclientsecret\" class=\"microsoftCloudServiceCredRequiredField\" style=\"width: 250px; float: none\" autocomplete=\"off\"/>\r\n" +
                "                    <div style=\"float: inherit\">\r\n" +
                "                        <input type=\"checkbox\" class=\"showsecret\" id=\"showsecret\"/>\r\n" +
                "                        <label for=\"showsecret\" style=\"display: block\">Show secret</label>\r\n" +
                "                    </div>\r\n                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"office365v2info intunev2info azureadinfo display-none\" id=\"microsoftcloudservicecertificatethumbprintrow\">\r\n" +
                "                <td style=\"position: absolute\">\r\n" +
                "                    <label for=\"microsoftcloudservicecertificatethumbprint\" style=\"margin-left: 22px;\">Certificate thumbprint:</label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <input type=\"password\" id=\"microsoftcloudservicecertificatethumbprint\" data-cy=\"input-cred-certificate-thumbprint\" name=\"microsoftcloudservicecertificatethumbprint\" class=\"microsoftCloudServiceCredRequiredField\" style=\"width: 250px; float: none\" autocomplete=\"off\"/>\r\n" +
                "                    <div style=\"float: inherit\">\r\n" +
                "                        <input type=\"checkbox\" class=\"showcertificatethumbprint\" id=\"showcertificatethumbprint\"/>\r\n" +
                "                        <label for=\"showcertificatethumbprint\" style=\"display: block\">Show thumbprint</label>\r\n" +
                "                    </div>\r\n                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"intuneinfo\">\r\n                <td>\r\n" +
                "                    <label for=\"applicationId\">Application ID:</label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <input type=\"text\" id=\"applicationId\" name=\"applicationId\" style=\"width: 250px;\" class=\"microsoftCloudServiceCredRequiredField\"/>\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"chromeosinfo\">\r\n" +
                "                <td style=\"vertical-align: top\">\r\n" +
                "                     <label for=\"jsonkey\" style=\"margin-left: 15px;\">JSON Key:</label>\r\n" +
                "                </td>\r\n                <td>\r\n" +
                "                    <textarea name=\"jsonKey\" id=\"jsonKey\" class=\"required json\" rows=\"13\" style=\"width: 250px\"> </textarea>\r\n" +
                "                    <img class=\"jsonKeyInfoIcon\" width=\"16\" height=\"16\" title=\"\" src=\"");
#line 587 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// The JSON key help icon gets its path from PathPrefix, while several other help icons in this
// form use the fixed path "/images/unknown16.png". Either way, each of these resolves to an image
// named unknown16.png.
__w.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));

#line default
#line hidden
        // The airwatchinfo rows ask for a server URL (classes url and required, with an https
        // placeholder) and an API key in a 13-row textarea. The SCCM row follows, and its server
        // field is a rendered control rather than literal markup.
        __w.Write("images/unknown16.png\" style=\"cursor: help; vertical-align: top;\" alt=\"\">\r\n" +
                "                </td>\r\n            </tr>\r\n" +
                "            <tr class=\"airwatchinfo\">\r\n" +
                "                <td><label for=\"apiurlvalue\" style=\"margin-left: 15px;\">Server URL:</label></td>\r\n" +
                "                <td><input type=\"text\" name=\"apiurl\" id=\"apiurl\" class=\"url required\" autocomplete=\"off\" placeholder=\"https://\" style=\"width: 250px;\"/></td>\r\n" +
                "            </tr>\r\n" +
                "            <tr class=\"airwatchinfo\">\r\n" +
                "                <td style=\"vertical-align: top;\"><label for=\"apiurlvalue\" style=\"margin-left: 15px;\">API Key:</label></td>\r\n" +
                "                <td><textarea name=\"apikey\" id=\"apikey\" class=\"required\" rows=\"13\" style=\"width: 250px\"> </textarea></td>\r\n" +
                "            </tr>\r\n" +
                "            <tr class=\"sccm sccminfo\">\r\n" +
                "                <td><label style=\"margin-left: 15px;\" >SCCM Server: </label></td>\r\n" +
                "                <td>");
#line 600 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[12] is the SCCM server field. Its help balloon lists the accepted forms: a fully
// qualified domain name, a computer name or an IP address.
parameterContainer.Controls[12].RenderControl(__w);

#line default
#line hidden
        // The scanTime div is written empty and positioned absolutely inside a row marked
        // position:relative, so anything placed in it is offset from that row.
        __w.Write("&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"<FQDN, Computer Name or IP address\"><br class=\"clear\" /></td>\r\n" +
                "            </tr>\r\n" +
                "            <tr style=\"position:relative;\"><td>&nbsp;</td><td><div style=\"position: absolute; left:23px;margin-bottom:10px; margin-top: -15px;\" id=\"scanTime\"></div></td></tr>\r\n" +
                "            <tr class=\"IPAddress\">\r\n" +
                "                <td><label>IP Start: </label></td>\r\n" +
                "                <td>");
#line 604 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[13] and Controls[14] hold the start and end of the IP range, each in its own IPAddress
// row.
parameterContainer.Controls[13].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n" +
                "                <td><label>IP End: </label></td>\r\n                <td>");
#line 608 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[14].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n" +
                "                <td><label>Ping Time-out: </label></td>\r\n                <td>");
#line 612 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[15] is followed by a "seconds" label, so the ping time-out value is read as seconds.
parameterContainer.Controls[15].RenderControl(__w);

#line default
#line hidden
        __w.Write("<label style=\"padding: 3px;\"> seconds</label></td>\r\n            </tr>\r\n" +
                "            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n" +
                "            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td>");
#line 615 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[16] through [20] each get an IPAddress row with a blank label column, placed in index
// order. Swapping two of these controls in the container swaps their rows in the form.
parameterContainer.Controls[16].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n" +
                "                <td width=\"90\">&nbsp;</td>\r\n                <td>");
#line 619 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[17].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n" +
                "                <td width=\"90\">&nbsp;</td>\r\n                <td>");
#line 623 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[18].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n" +
                "                <td width=\"90\">&nbsp;</td>\r\n                <td>");
#line 627 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[19].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n" +
                "                <td width=\"90\">&nbsp;</td>\r\n                <td>");
#line 631 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[20].RenderControl(__w);

#line default
#line hidden
        // The description textarea posts under the name Description (capital D) and is capped at
        // 1000 characters. The spinners that follow start at these defaults: check interval 15
        // minutes (range 15 to 240), minimum rescan 0 days plus 20 hours, and maximum rescan 2
        // days plus 0 hours. For example, the defaults give a 20-hour minimum against a 48-hour
        // maximum (2 × 24 + 0). The day spinners have no max attribute, while the hour spinners
        // stop at 24.
        __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n" +
                "                <td style=\"vertical-align: top\">Target description:</td>\r\n" +
                "                <td><textarea id=\"description\" name=\"Description\" style=\"width: 250px;height: 100px;\" class=\"nospecialsigns\" maxlength=\"1000\"></textarea></td>\r\n" +
                "            </tr>\r\n\r\n" +
                "            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n" +
                "                <tr class=\"DomainAS\">\r\n" +
                "                    <td colspan=\"2\">\r\n" +
                "                        <table>\r\n" +
                "                            <tr>\r\n" +
                "                                <td style=\"vertical-align: top\"><label style=\"width: 225px;\">Check Interval:</label></td>\r\n" +
                "                                <td>\r\n" +
                "                                    <input id=\"intervalRescanSpn\" name=\"intervalRescanSpn\" class=\"spinner\" min=\"15\" max=\"240\" value=\"15\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Min(s)</label><strong id=\"domainAsIntervalError\" style=\"color: red; margin-left: 10px\"></strong>\r\n" +
                "                                </td>\r\n" +
                "                            </tr>\r\n" +
                "                        </table>\r\n" +
                "                    </td>\r\n" +
                "                </tr>\r\n" +
                "                <tr class=\"DomainAS\">\r\n" +
                "                    <td colspan=\"2\">\r\n" +
                "                        <table>\r\n" +
                "                            <tr>\r\n" +
                "                                <td>\r\n" +
                "                                    <label style=\"width: 225px;\"><strong>Min.</strong> Time Between Scan (per Asset)</label>\r\n" +
                "                                </td>\r\n" +
                "                                <td>\r\n" +
                "                                    <input id=\"minHourRescanSpn\" name=\"minHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" value=\"20\" style=\"height: 15px;\" /><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"minDayRescanSpn\" name=\"minDayRescanSpn\" class=\"spinner\" min=\"0\" value=\"0\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"minRescanError\" style=\"color: red; margin-left: 10px\"></strong>\r\n" +
                "                                </td>\r\n" +
                "                            </tr>\r\n" +
                "                        </table>\r\n" +
                "                    </td>\r\n" +
                "                </tr>\r\n" +
                "                <tr class=\"DomainAS\">\r\n" +
                "                    <td colspan=\"2\">\r\n" +
                "                        <table>\r\n" +
                "                            <tr>\r\n" +
                "                                <td>\r\n" +
                "                                    <label style=\"width: 225px;\"><strong>Max.</strong> Time Between Scan (per Asset)</label>\r\n" +
                "                                </td>\r\n" +
                "                                <td>\r\n" +
                "                                    <input id=\"maxHourRescanSpn\" name=\"maxHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" value=\"0\" style=\"height: 15px;\" /><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"maxDayRescanSpn\" name=\"maxDayRescanSpn\" class=\"spinner\" min=\"0\" value=\"2\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"maxRescanError\" style=\"color: red; margin-left: 10px\"></strong>\r\n" +
                "                                </td>\r\n" +
                "                            </tr>\r\n" +
                "                        </table>\r\n" +
                "                    </td>\r\n" +
                "                </tr>\r\n" +
                "                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n\r\n" +
                "                <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n" +
                "                <tr class=\"IPAddress\">\r\n" +
                "                    <td><label style=\"width:90px;\">SSH port: </label></td>\r\n" +
                "                    <td>");
#line 683 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[21] and Controls[22] are the SSH and SIP port fields. They sit in IPAddress rows after
// the DomainAS interval rows, so they belong to the same class group as the IP range fields.
parameterContainer.Controls[21].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"IPAddress\">\r\n" +
                "                    <td><label style=\"width:90px;\">SIP port: </label></td>\r\n" +
                "                    <td>");
#line 687 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[22].RenderControl(__w);

#line default
#line hidden
        // The add-filter links carry no href. The three "dummy" rows that close the table each
        // hold one named text input (resourcegroups, ous, sites), and their axis attribute labels
        // which filter list the row belongs to. The ous and sites names are the fields through
        // which OU and site filters are posted.
        __w.Write("</td>\r\n                </tr>\r\n" +
                "                <tr class=\"addbuttons\"><td><a title=\"OU filter\" class=\"btn AddForm AddOUFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add OU Filter</a>&nbsp;" +
                "<img align=\"absbottom\" class=\"infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"IIf you add OU filters, Inventra will only scan the specified OUs and any sub-OUs contained within. <br/> Format example: OU=windows,OU=vista,DC=inventra,DC=local\"></td></tr>\r\n" +
                "                <tr><td><a title=\"Site filter\" class=\"btn AddForm AddSiteFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Site Filter</a></td></tr>\r\n" +
                "            \r\n" +
                "                <tr class=\"azureResourceGroup\">\r\n" +
                "                    <td style=\"white-space: nowrap\">\r\n" +
                "                        <a title=\"Resource group filter\" class=\"btn AddForm AddResourceGroupFilter\">\r\n" +
                "                            <img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Resource Group Filter\r\n" +
                "                        </a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonsubscriptionfilter\"  style=\"cursor: help; margin-bottom: 5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" " +
                "rel=\"IIf you add resource group name filters, Inventra will only scan the specified resource groups and its resources.\">\r\n" +
                "                    </td>\r\n" +
                "                </tr>\r\n" +
                "            \r\n" +
                "                <tr class=\"azureResourceGroup\"><td><div style=\"margin-bottom: 5px\"></div></td></tr>\r\n" +
                "                <tr class=\"dummy\" axis=\"resourcegroupvalues\"><td><input type=\"text\" name=\"resourcegroups\"/></td></tr>\r\n" +
                "                <tr class=\"dummy\" axis=\"ouvalues\"><td><input type=\"text\" name=\"ous\" /></td></tr>\r\n" +
                "                <tr class=\"dummy\" axis=\"sitevalues\"><td><input type=\"text\" name=\"sites\" /></td></tr>\r\n" +
                "            </table>\r\n\r\n" +
                "            <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"Schedule\">\r\n" +
                "            <tr><td>Target schedule:</td></tr>\r\n" +
                "                <tr><td>&nbsp;</td></tr>\r\n" +
                "                <tr>\r\n" +
                "                    <td class=\"scheduleDay\" width=\"100\">");
#line 718 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[23] to Controls[29] fill the scheduleDay cells for Monday through Sunday, in that
// order. Each is followed by a time input (txtMon to txtSun) that defaults to 12:00. Reordering
// these seven controls would pair a day control with the wrong day's time box.
parameterContainer.Controls[23].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td> <input type=\"text\" id=\"txtMon\" name=\"txtMon\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/>\r\n" +
                "                    </td>\r\n                </tr>\r\n                <tr>\r\n" +
                "                    <td class=\"scheduleDay\">");
#line 721 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[24].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td> <input type=\"text\" id=\"txtTue\" name=\"txtTue\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/>\r\n" +
                "                    </td>\r\n                </tr>\r\n                <tr>\r\n" +
                "                    <td class=\"scheduleDay\">");
#line 724 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[25].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td><input type=\"text\" id=\"txtWed\" name=\"txtWed\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n" +
                "                </tr>\r\n                <tr>\r\n" +
                "                    <td class=\"scheduleDay\">");
#line 727 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[26].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td><input type=\"text\" id=\"txtThu\" name=\"txtThu\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n" +
                "                </tr>\r\n                <tr>\r\n" +
                "                    <td class=\"scheduleDay\">");
#line 730 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[27].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td><input type=\"text\" id=\"txtFri\" name=\"txtFri\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n" +
                "                </tr>\r\n                <tr>\r\n" +
                "                    <td class=\"scheduleDay\">");
#line 733 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[28].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td><input type=\"text\" id=\"txtSat\" name=\"txtSat\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n" +
                "                </tr>\r\n                <tr>\r\n" +
                "                    <td class=\"scheduleDay\">");
#line 736 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[29].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n" +
                "                    <td><input type=\"text\" id=\"txtSun\" name=\"txtSun\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n" +
                "                </tr>\r\n            </table>\r\n\r\n" +
                "            <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n" +
                "                <tr>\r\n" +
                "                    <td style=\"width: 300px;\">\r\n" +
                "                        <input type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\"/>\r\n" +
                "                        <label for=\"chRecurring\">Recurring every </label>\r\n" +
                "                        ");
#line 742 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[30] sits between the "Recurring every" checkbox label and the Minutes/Hour select. The
// posted minhourip value, either "Minutes" or "Hour", gives the unit for whatever value that
// control holds.
parameterContainer.Controls[30].RenderControl(__w);

#line default
#line hidden
        __w.Write("\r\n                        <select style=\"float: left; width: 77px; margin-left: 10px;\" id=\"minhourip\" name=\"minhourip\">\r\n" +
                "                            <option value=\"Minutes\">Minutes</option>\r\n" +
                "                            <option value=\"Hour\">Hour</option>\r\n" +
                "                        </select>\r\n" +
                "                    </td>\r\n" +
                "                </tr>\r\n" +
                "            </table>\r\n\r\n" +
                "            <table style=\"margin-left: -6px; margin-top: 5px;\" class=\"checkboxedend\">\r\n" +
                "            \r\n" +
                "                <tr class=\"assetCollection\">\r\n" +
                "                    <td>");
#line 750 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Controls[31] is rendered in the assetCollection row and Controls[32] in the enabled row. These
// two are the highest indexes used, so the container needs at least 33 children.
parameterContainer.Controls[31].RenderControl(__w);

#line default
#line hidden
        __w.Write("</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n" +
                "                <tr class=\"enabled\">\r\n                    <td>");
#line 753 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
parameterContainer.Controls[32].RenderControl(__w);

#line default
#line hidden
        // This row carries the Workgroup class, the same class as the row that holds Controls[3],
        // so the deprecation notice belongs to the same group as the workgroup field. It is
        // written on every render.
        __w.Write("</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\n" +
                "                <tr class=\"Workgroup\">\n" +
                "                <td><p style=\"margin-left: 3px; margin-top: 10px; color: red;\">This scanning target has been deprecated. <a href=\"https://www.inventra.example/knowledgebase/scanning-with-workgroup-scanning/\" target=\"_blank\">Read more</a></p></td>\n" +
                "                <td>&nbsp;</td>\r\n" +
                "            </tr>\r\n" +
                "            </table>\r\n\r\n" +
                "            <table class=\"unlimitedassetswarning hide\" style=\"width: 100%; margin-bottom: 5px;\">\r\n" +
                "                <tr>\r\n" +
                "                    <td>\r\n" +
                "                        ");
#line 768 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
// Server.Execute runs the FeatureError page inside the current request and passes 13 as the
// feature query value. The call sits inside a table with the unlimitedassetswarning and hide
// classes, the same pair used on the warning icon beside the target-type label.
base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 13);

#line default
#line hidden
        // The closing literal ends the warning table. That is the last markup the method writes.
        __w.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n    ");
#line 771 "..\..\..\Views\Scanning\ScanningMethods\ScanningServerActions.aspx"
}
    }
}
#pragma warning restore 1591
