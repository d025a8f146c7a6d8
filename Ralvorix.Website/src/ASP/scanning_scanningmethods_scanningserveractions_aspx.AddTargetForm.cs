/*
 * Writes the HTML for an add-scanning-target form straight to an HtmlTextWriter, mixing literal
 * markup with values read from the page's base class and with child controls taken from a supplied
 * container. Data flows one way. Lookup tables and lists (asset groups, asset types, reports, AWS
 * credentials and regions, Microsoft cloud credentials) become select options or checkboxes.
 * Server controls are pulled from parameterContainer by position and rendered in place. Apart from
 * loops over that data, the markup varies only with two feature toggles and with whether the AWS
 * region list and the Microsoft cloud credential table are empty. Every other row is written
 * whatever target type is chosen, tagged with CSS classes that name the target types it belongs
 * to.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using System;
    
    #line default
    #line hidden
    
    #line 12 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using System.Data;
    
    #line default
    #line hidden
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Management;
    using System.DirectoryServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Linq;
    
    #line 26 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS;
    
    #line default
    #line hidden
    using System.Web.Configuration;
    
    #line 28 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using System.IO;
    
    #line default
    #line hidden
    
    #line 29 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    
    #line default
    #line hidden
    
    #line 30 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    #line 31 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using System.Net.Security;
    
    #line default
    #line hidden
    
    #line 32 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    
    #line default
    #line hidden
    
    #line 33 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using System.Windows.Forms;
    
    #line default
    #line hidden
    
    #line 35 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Ads;
    
    #line default
    #line hidden
    
    #line 36 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Schedule;
    
    #line default
    #line hidden
    
    #line 37 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Models;
    
    #line default
    #line hidden
    
    #line 38 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Permissions;
    
    #line default
    #line hidden
    
    #line 39 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.CF;
    
    #line default
    #line hidden
    
    #line 40 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using Models;
    
    #line default
    #line hidden
    
    #line 41 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 42 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.ScanningServerMethods;
    
    #line default
    #line hidden
    
    #line 44 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Models.Azure;
    
    #line default
    #line hidden
    
    #line 45 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Models.MicrosoftCloud;
    
    #line default
    #line hidden
    
    #line 46 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Models.Azure.Helpers;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 47 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using LS.Models.AWS;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 48 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
    using Ralvorix.FeatureToggles;
    
    #line default
    #line hidden
    using System;
    using System.Linq;
    using LS.Extensions;
    
    /// <summary>
    /// Page handler class that inherits from Scanning_ScanningMethods_ScanningServerActions and
    /// implements IHttpHandler. The data this render method reads (assetGroups, AssetTypes,
    /// Reports, AwsCredentials, AwsRegions, MicrosoftCloudServiceCredentials) is reached through
    /// that base class, so those members must be loaded before rendering starts.
    /// </summary>
    public class scanning_scanningmethods_scanningserveractions_aspx : Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler {
        
        #line 307 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
        
        /// <summary>
        /// Renders the whole form into __w in document order and returns nothing; output order is
        /// exactly call order, so moving a Write moves that markup. parameterContainer must hold at
        /// least 31 child controls, indexed 0 to 30, in the order this method expects, because each
        /// field is rendered by position. Inserting or removing a child shifts every later field
        /// into the wrong table row, and a shorter collection throws ArgumentOutOfRangeException at
        /// the first index it lacks.
        /// </summary>
        private void __Renderaddscanningtargetfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Opens a 470px fixed-layout table whose first row holds the target type picker. The
            // warning icon here carries the classes unlimitedassetswarning and hide, the same pair
            // used on the feature-error table written at the very end of the form, so both start
            // out with the hide class.
            __w.Write("\r\n        <table id=\"scanningTargetsTable\" style=\"width:470px; table-layout: fixed\">\r\n            <tr>\r\n                <td style=\"width:175px;\">\r\n                    <span style=\"margin-bottom: 10px;\">Target Type:\r\n                        <img class=\"unlimitedassetswarning hide\" alt=\"\" src=\"");
            
            #line 313 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // PathPrefix is HtmlEncoded before it goes into the src attribute, so a quote or angle
            // bracket in the prefix cannot end the attribute early; the image file name follows as
            // literal text. Every image src in this method that is built from PathPrefix is
            // encoded the same way.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // The select named ScanningTarget posts one integer code per target type. Options are
            // written alphabetically by label, not by code, and none has a selected attribute, so
            // a browser preselects the first one and a form submitted untouched posts 8, the
            // Active Directory Computer Path option.
            __w.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/>\r\n                    </span>\r\n                </td>\r\n                <td>\r\n                    <select name=\"ScanningTarget\" id=\"ScanningTarget\" style=\"width: 250px;\" class=\"selectp\">\r\n                        <option value=\"");
            
            #line 316 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // HtmlEncode(object) turns the integer into its decimal text, so this writes
            // value="8"; encoding leaves digits unchanged.
            __w.Write(System.Web.HttpUtility.HtmlEncode(8));
            
            #line default
            #line hidden
            // data-content holds an HTML fragment (a 16px icon plus a label span) inside a
            // double-quoted attribute. The fragment uses only single quotes, so it never closes
            // the outer attribute. The option's own text after the closing quote is the label a
            // plain select shows.
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 316 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // Closes the first option and opens the next in one literal. Each later option repeats
            // the same three writes: the value code, the encoded path prefix for its icon, and a
            // literal holding the icon name and label. Adding a target type means repeating that
            // trio at the right alphabetical spot.
            __w.Write("images/ou.gif'>&nbsp;<span>Active Directory Computer Path</span>\">Active Directory Computer Path</option>\r\n                        <option value=\"");
            
            #line 317 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 1 follows code 8, so list position carries no meaning for the posted value.
            // Reordering options changes only what the user sees first. The untouched-form default
            // described above moves to whichever option becomes first.
            __w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 317 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/domain.gif'>&nbsp;<span>Active Directory Domain</span>\">Active Directory Domain</option>\r\n                        <option value=\"");
            
            #line 318 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 11 labels the Eventlog-only Active Directory path. It uses event.png, the same
            // icon as the Windows Computer (Eventlog only) option further down, which posts 10.
            __w.Write(System.Web.HttpUtility.HtmlEncode(11));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 318 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/event.png'>&nbsp;<span>Active Directory Path (Eventlog only)</span>\">Active Directory Path (Eventlog only)</option>\r\n                        <option value=\"");
            
            #line 319 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(9));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 319 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/user.png'>&nbsp;<span>Active Directory User/Group Path</span>\">Active Directory User/Group Path</option>\r\n                        <option value=\"");
            
            #line 320 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 17 is labeled AirWatch. Rows tagged airwatchinfo further down hold its Server
            // URL and API Key inputs, and those rows are written whatever option is selected.
            __w.Write(System.Web.HttpUtility.HtmlEncode(17));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 320 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/AirWatch16.png'>&nbsp;<span>AirWatch</span>\">AirWatch</option>\r\n                        <option value=\"");
            
            #line 321 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Codes 4, 5 and 6 (Asset Group, Asset Type, Report) each have a matching select later
            // in the table. Those selects are filled from a DataTable rather than from literals,
            // so their choices depend on stored data at render time.
            __w.Write(System.Web.HttpUtility.HtmlEncode(4));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 321 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/tag_green.png'>&nbsp;<span>Asset Group</span>\">Asset Group</option>\r\n                        <option value=\"");
            
            #line 322 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(5));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 322 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/mapping.png'>&nbsp;<span>Asset Type</span>\">Asset Type</option>\r\n                        <option value=\"");
            
            #line 323 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 12 (AWS Region) corresponds to the awsinfo and awsregions rows, where a
            // credential is chosen or entered and regions are ticked as checkboxes.
            __w.Write(System.Web.HttpUtility.HtmlEncode(12));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 323 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/aws16.png'>&nbsp;<span>AWS Region</span>\">AWS Region</option>\r\n                        <option value=\"");
            
            #line 324 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 14 (Azure) may be followed by code 21. Lower down, the Azure subscription ID
            // label shares one row and one control with the generic Target label; only the
            // azureSubscription class tells the cells apart.
            __w.Write(System.Web.HttpUtility.HtmlEncode(14));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 324 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/azure16.png'>&nbsp;<span>Azure</span>\">Azure</option>\r\n                        ");
            
            #line 325 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             // With IsMsGraphAzureAdScanningEnabled false, the Azure Active Directory option is
             // not written at all. The list then has 18 options instead of 19, and code 21 cannot
             // be chosen from this form. The azureadinfo rows further down are written either way.
             if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                        <option value=\"");
            
            #line 326 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(21));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 326 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // The image inside data-content carries a data-cy attribute as a fixed test hook. Four
            // options have one: Azure Active Directory, Intune v2, IP Range and Microsoft 365.
            __w.Write("images/azureAd16.png' data-cy='select-scanning-target-azuread'>&nbsp;<span>Azure Active Directory</span>\">Azure Active Directory</option>\r\n                        ");
            
            #line 327 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             } 
            
            #line default
            #line hidden
            // The line break and the next option's opening tag are written outside the toggle
            // block, so the markup stays well formed whether or not the Azure AD option was
            // emitted.
            __w.Write("\r\n                        <option value=\"");
            
            #line 328 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(16));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 328 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/ChromeOs16.png'>&nbsp;<span>Chrome OS</span>\">Chrome OS</option>\r\n                        <option value=\"");
            
            #line 329 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 20 is labeled Intune v2 and its data-cy ends in intunev2. Its rows are tagged
            // intunev2info and share the Microsoft cloud credential fields with office365v2info
            // and azureadinfo.
            __w.Write(System.Web.HttpUtility.HtmlEncode(20));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 329 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/intune16.png' data-cy='select-scanning-target-intunev2'>&nbsp;<span>Intune v2</span>\">Intune v2</option>\r\n                        <option value=\"");
            
            #line 330 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 3 (IP Range) uses the IPAddress rows: start and end addresses, ping time-out,
            // five unlabeled control slots, and the SSH and SIP port fields.
            __w.Write(System.Web.HttpUtility.HtmlEncode(3));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 330 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/network.gif' data-cy='select-scanning-target-iprange'>&nbsp;<span>IP Range</span>\">IP Range</option>\r\n                        <option value=\"");
            
            #line 331 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(19));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 331 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // The Microsoft 365 label is written through HtmlEncode in both places it appears
            // instead of as literal text. The string has no characters that encoding changes, so
            // the output reads the same. Its data-cy ends in office365v2, matching the
            // office365v2info rows.
            __w.Write("images/office365_16.png' data-cy='select-scanning-target-office365v2'>&nbsp;<span>");
            
            #line 331 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
            
            #line default
            #line hidden
            __w.Write("</span>\">");
            
            #line 331 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                        <option value=\"");
            
            #line 332 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 6 (Report) relies on the report select filled from Reports. Its option values
            // are query text rather than identifiers.
            __w.Write(System.Web.HttpUtility.HtmlEncode(6));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 332 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/report.png'>&nbsp;<span>Report</span>\">Report</option>\r\n                        <option value=\"");
            
            #line 333 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 18 (SCCM) uses the sccminfo rows for a name, username and password credential,
            // plus the SCCM Server control in slot 10.
            __w.Write(System.Web.HttpUtility.HtmlEncode(18));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 333 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/sccm16.png'>&nbsp;<span>SCCM</span>\">SCCM</option>\r\n                        <option value=\"");
            
            #line 334 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Codes 7 and 10 are both Windows Computer targets. Code 10 is the Eventlog-only
            // variant and shares the event.png icon with code 11.
            __w.Write(System.Web.HttpUtility.HtmlEncode(7));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 334 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/cok.png'>&nbsp;<span>Windows Computer</span>\">Windows Computer</option>\r\n                        <option value=\"");
            
            #line 335 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(10));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 335 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/event.png'>&nbsp;<span>Windows Computer (Eventlog only)</span>\">Windows Computer (Eventlog only)</option>\r\n                        <option value=\"");
            
            #line 336 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Code 2 (Workgroup) is the last option. Its input is the control in slot 3 on the
            // Workgroup row.
            __w.Write(System.Web.HttpUtility.HtmlEncode(2));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 336 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // Closes the select and adds a help icon whose rel attribute holds tooltip text about
            // periodic domain polling and rescans. The interval fields that text refers to appear
            // further down only when IsAdDomainScanningOptionsEnabled is on. The office365error
            // row that follows is a fixed message about 64-bit scanning servers; nothing in this
            // method decides when it applies.
            __w.Write("images/workgroup.png'>&nbsp;<span>Workgroup</span>\">Workgroup</option>\r\n                    </select>\r\n                    &nbsp;<img align=\"absbottom\" class=\"ActiveScanning infoImageBalloon balloonoufilter\" style=\"cursor: help; margin-bottom: 6px;margin-top:5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"LRalvorix will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.\">\r\n                </td>\r\n            </tr>\r\n            <tr><td> &nbsp;</td><td></td></tr>\r\n            \r\n                <!-- LAN-1897 -->\r\n                <tr class=\"office365error\">\r\n                    <td colspan=\"2\">\r\n                        <img src=\"");
            
            #line 351 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // From here each input row carries one or more classes naming the target types it
            // serves: DomainAS for slot 0, AdsiPath for slot 1, DomainNetbios for slot 2,
            // Workgroup for slot 3, and so on. This method writes all of them into the markup
            // regardless of selection.
            __w.Write("images/Error32.png\" alt=\"error\"/>\r\n                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>\r\n                    </td>\r\n                </tr>\r\n\r\n                <tr class=\"ActiveScanning\"><td> &nbsp;</td><td></td></tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td><label>Domain DNS name: </label></td>\r\n                    <td>");
            
            #line 357 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 0 of parameterContainer is the Domain DNS name control. RenderControl writes
            // that control's own markup into __w at exactly this point, between the surrounding td
            // tags.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"AdsiPath\">\r\n                    <td><label >Adsi Path: </label></td>\r\n                    <td>");
            
            #line 360 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 1 renders the ADSI path input. The help balloon beside it shows an example
            // distinguished name in OU=...,dc=... form.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local\"><br class=\"clear\" /></td>\r\n                </tr>\r\n                <tr class=\"DomainNetbios\">\r\n                    <td><label>Domain (Netbios): </label></td>\r\n                    <td>");
            
            #line 364 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 2 is the NetBIOS domain name control, on its own DomainNetbios row.
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"Workgroup\">\r\n                    <td><label >Workgroup: </label></td>\r\n                    <td>");
            
            #line 367 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 3 is the workgroup name control, used by the option that posts code 2.
            parameterContainer.Controls[3].RenderControl(__w);
            
            #line default
            #line hidden
            // The asset group select gets one option per row of assetGroups, with value
            // AssetGroupID and text AssetGroup. There is no placeholder option. With zero rows the
            // select is empty and submits nothing; with rows, the browser preselects the first
            // group.
            __w.Write("</td>\r\n                </tr>\r\n               <tr class=\"assetGroup\">\r\n                    <td><label>Asset Group: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that only assets that <br/>are already in the group will be scanned \"></label></td>\r\n                    <td>\r\n                        <select id=\"assetGroupSelect\" name=\"assetGroupSelect\" style=\"width: 250px;\" class=\"selectp\">\r\n                            ");
            
            #line 373 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // assetGroups must already be filled when this runs. A null table throws
            // NullReferenceException here, and a row lacking either column name throws
            // ArgumentException from the DataRow string indexer.
            foreach (DataRow row in assetGroups.Rows) {
                
                #line default
                #line hidden
                __w.Write("\r\n                                   <option value=\"");
                
                #line 374 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                // HtmlEncode(object) converts the cell to text before encoding. An ID of 42
                // becomes value="42", and a group name containing & or < is escaped rather than
                // breaking the markup.
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"]));
                
                #line default
                #line hidden
                __w.Write("\">");
                
                #line 374 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroup"]));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                               ");
                
                #line 375 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            }
            
            #line default
            #line hidden
            // The asset type select takes its option value from the AssetType column and its icon
            // file from the Icon column, appended after images/. AssetTypename is written twice:
            // once inside data-content and once as the option text.
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"assetType\">\r\n                    <td><label>Asset Type: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started\"></label></td>\r\n                    <td><select id=\"assetType\" name=\"assetType\" style=\"width: 250px;\" class=\"selectp\">\r\n                        ");
            
            #line 388 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // This loop has the same preconditions as the asset group loop: AssetTypes must be
            // non-null and expose AssetType, Icon and AssetTypename columns.
            foreach (DataRow row in AssetTypes.Rows) {
                
                #line default
                #line hidden
                __w.Write("\r\n                               <option value=\"");
                
                #line 389 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetType"]));
                
                #line default
                #line hidden
                __w.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                
                #line 389 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                
                #line default
                #line hidden
                __w.Write("images/");
                
                #line 389 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                // Icon is encoded but otherwise used as given, so an Icon of printer.png yields
                // the src PathPrefix() followed by images/printer.png.
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["Icon"]));
                
                #line default
                #line hidden
                __w.Write("'>&nbsp;<span>");
                
                #line 389 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"]));
                
                #line default
                #line hidden
                __w.Write("</span>\">");
                
                #line 389 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"]));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                        ");
                
                #line 390 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            }
            
            #line default
            #line hidden
            // The report select uses the Reportquery column as option value and ReportName as
            // text, so the posted value is the query text itself. It is HtmlEncoded into the
            // attribute, and the browser decodes it back before submitting, so the server receives
            // the original text.
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"assetReport\">\r\n                    <td><label>Report: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be <br/>scanned if they are already in this report\"></label></td>\r\n                    <td>\r\n                        <select id=\"report\" name=\"report\" style=\"width: 250px;\" class=\"selectp\">\r\n                            ");
            
            #line 404 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Reports must be non-null with Reportquery and ReportName columns. An empty table
            // gives an empty select that submits nothing, as with asset groups.
            foreach (DataRow row in Reports.Rows) {
                
                #line default
                #line hidden
                __w.Write("\r\n                                   <option value=\"");
                
                #line 405 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["Reportquery"]));
                
                #line default
                #line hidden
                __w.Write("\">");
                
                #line 405 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ReportName"]));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                            ");
                
                #line 406 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            }
            
            #line default
            #line hidden
            // The AWS credential block starts with a Credential caption row. Slot 4 is rendered
            // just before the Choose existing caption and slot 5 just before Create a new AWS
            // credential, so each caption reads as the label of the control placed in front of it.
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                 <tr class=\"awsinfo\">\r\n                     <td style=\"vertical-align:top;\">\r\n                         <label>Credential:</label>\r\n                     </td>\r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\">\r\n                        ");
            
            #line 415 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 4 is the fifth child of the container. It must stay after the four domain and
            // workgroup inputs, or a domain control would appear in the AWS row.
            parameterContainer.Controls[4].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("Choose existing: \r\n                    </td>\r\n                    <td>\r\n                        <select id=\"awsCredential\" name=\"awsCredential\" style=\"width: 250px;\" class=\"selectp\">\r\n                                ");
            
            #line 419 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // AwsCredentials is enumerated as Credential objects, with CredId as the option value
            // and CredName as the text, both encoded. There is no empty placeholder here, so
            // whenever the list has entries the browser preselects the first credential.
            foreach (Credential cred in AwsCredentials) {
                
                #line default
                #line hidden
                __w.Write("\r\n                                       <option value=\"");
                
                #line 420 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(cred.CredId));
                
                #line default
                #line hidden
                __w.Write("\">");
                
                #line 420 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(cred.CredName));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                ");
                
                #line 421 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n                            </select>\r\r\n                    </td>                    \r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\" colspan=\"2\"> \r\n                        ");
            
            #line 428 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 5 sits beside the Create a new AWS credential caption, in a row spanning both
            // columns.
            parameterContainer.Controls[5].RenderControl(__w);
            
            #line default
            #line hidden
            // The three new-credential inputs (name, access key, secret key) are written with the
            // disabled attribute. Browsers leave disabled controls out of a submitted form, so
            // their values reach the server only if the inputs are enabled on the client first.
            // The secret key is a password input with autocomplete off, and the name is capped at
            // 100 characters.
            __w.Write("Create a new AWS credential\r\n                    </td>                    \r\n                </tr>\r\n                <tr class=\"awsinfo awscredentials\">                    \r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td> &nbsp;</td>\r\r\n                    <td></td>\r\r\n                </tr>                \r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"awscredname\" style=\"margin-left: 15px;\">Name:</label>\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"awscredname\" name=\"awscredname\" style=\"width: 250px;\" maxlength=\"100\" disabled class=\"nospecialsigns\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"accesskey\" style=\"margin-left: 15px;\">Access Key:</label>                       \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"accesskey\" name=\"accesskey\" autocomplete=\"off\" style=\"width: 250px\" disabled class=\"usernamecheck\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"secretkey\" style=\"margin-left: 15px;\">Secret Key:</label>                        \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"password\" id=\"secretkey\" name=\"secretkey\" autocomplete=\"off\" style=\"width: 250px\" disabled/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\"><td> &nbsp;</td><td></td></tr>\r\n                <tr class=\"awsregions\">\r\n                    <td valign=\"top\">AWS Region:</td>\r\n                    <td valign=\"top\">\r\n                        <table>\r\n                            ");
            
            #line 465 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             // AwsRegions must be non-null, since Count is read before the loop. When the list is
             // empty, a single row says all regions have been added and the loop below writes
             // nothing, so the region table holds only that message. When regions are present the
             // message is skipped.
             if (AwsRegions.Count == 0) {
                
                #line default
                #line hidden
                __w.Write("\r\n                                <tr><td>All AWS regions have been added.</td></tr>\r\n                            ");
                
                #line 467 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             }
            
            #line default
            #line hidden
            
            #line 468 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             // Each region becomes a checkbox whose value is RegionId and whose id is awsregionchk
             // followed by the same RegionId, with a label pointing at that id; a RegionId of 3
             // gives id awsregionchk3. The checkboxes have no name attribute, so the browser does
             // not submit them directly.
             foreach (var reg in AwsRegions) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                            <tr>\r\n                                <td>\r\n                                    <input type=\"checkbox\" value=\"");
            
            #line 470 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(reg.RegionId));
            
            #line default
            #line hidden
            __w.Write("\" class=\"awsregionchk\" id=\"awsregionchk");
            
            #line 470 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(reg.RegionId));
            
            #line default
            #line hidden
            __w.Write("\"/>\r\n                                </td>\r\n                                <td>\r\n                                    <label for=\"awsregionchk");
            
            #line 472 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(reg.RegionId));
            
            #line default
            #line hidden
            __w.Write("\">\r\n                                        <img width=\"16\" height=16 align=absbottom src=\"");
            
            #line 473 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/");
            
            #line 473 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // The region icon path is PathPrefix, images/ and the region's Icon joined in that
            // order. Icon and Name are encoded like every other data value in this method.
            __w.Write(System.Web.HttpUtility.HtmlEncode(reg.Icon));
            
            #line default
            #line hidden
            __w.Write("\">&nbsp;\r\n                                        ");
            
            #line 474 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(reg.Name));
            
            #line default
            #line hidden
            __w.Write("\r\n                                    </label>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            
            #line 477 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             } 
            
            #line default
            #line hidden
            // After the region table, a hidden input named awsregions is written with an empty
            // value. This method never fills it, so whatever it posts comes from the client side.
            // The credential rows that follow serve several target types at once: Name and
            // Username carry office365info, intuneinfo, chromeosinfo, airwatchinfo and sccminfo,
            // while the Password and Show password rows omit chromeosinfo.
            __w.Write("\r\n                    </table>\r\n                    <input type=\"hidden\" value=\"\" id=\"awsregions\" name=\"awsregions\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo chromeosinfo airwatchinfo sccminfo\">\r\n                <td><label>Credential:</label></td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo chromeosinfo airwatchinfo sccminfo\">\r\n                <td>\r\n                    <label for=\"credname\" style=\"margin-left: 15px;\">Name:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" id=\"credname\" name=\"credname\" style=\"width: 250px;\" class=\"required\" maxlength=\"100\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo chromeosinfo airwatchinfo sccminfo\">\r\n                <td>\r\n                    <label for=\"username\" style=\"margin-left: 15px;\">Username:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" id=\"username\" name=\"username\" style=\"width: 250px;\" class=\"required\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo airwatchinfo sccminfo\">\r\n                <td>\r\n                    <label for=\"password\" style=\"margin-left: 15px;\">Password:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"password\" id=\"password\" name=\"password\" style=\"width: 250px;\" class=\"required\" autocomplete=\"off\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo airwatchinfo sccminfo\">\r\n                <td></td>\r\n                <td>\r\n                    <input type=\"checkbox\" class=\"togglepassword\" id=\"togglepassword\"/>\r\n                    <label for=\"togglepassword\">Show password</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"Target azureSubscription office365v2info intunev2info azureadinfo\">\r\n                <td class=\"Target\"><label>Target: </label></td>\r\n                <td class=\"office365v2info intunev2info azureadinfo\" ><label>Target name: </label></td>\r\n                <td class=\"azureSubscription\"><label>Subscription ID: </label></td>\r\n                <td>");
            
            #line 517 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 6 is one control shared by three labels in the same row: Target, Target name
            // (for office365v2info, intunev2info and azureadinfo) and Subscription ID (for
            // azureSubscription). The cell classes decide which label applies; the control itself
            // stays the same.
            parameterContainer.Controls[6].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>&nbsp;</td>\r\n                <td></td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label>Credential: </label>\r\n                </td>\r\n            </tr>\r\n                \r\n            ");
            
            #line 525 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             // The Choose existing row is written only when MicrosoftCloudServiceCredentials has
             // at least one row. With zero rows the select is not in the page at all, so the post
             // contains no microsoftcloudservicecredentialselect field, rather than an empty one.
             if (MicrosoftCloudServiceCredentials.Rows.Count > 0) { 
            
            #line default
            #line hidden
            // The first option has an empty value and reads None Selected. The browser preselects
            // it, so a user who leaves the picker alone posts an empty string for this field.
            __w.Write("\r\n                <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                    <td>\r\n                        <label style=\"margin-left: 15px\">Choose existing: </label>\r\n                    </td>\r\n                    <td>\r\n                        <select id=\"microsoftcloudservicecredentialselect\" class=\"selectp\" data-cy=\"select-existing-mcs-credential\" name=\"microsoftcloudservicecredentialselect\" style=\"width: 250px;\">\r\n                            <option value=\"\">None Selected</option>\r\n                            ");
            
            #line 530 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                         // Each row needs CredId and CredName columns. CredId becomes the option
                         // value; CredName appears three times, twice inside data-content and once
                         // as the option text.
                         foreach (DataRow row in MicrosoftCloudServiceCredentials.Rows) {
                
            #line default
            #line hidden
            __w.Write("\r\n                                    <option value=\"");
            
            #line 531 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["CredId"]));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<span data-cy='");
            
            #line 531 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // CredName is used both as a test hook in data-cy and as the display text. Both sit in
            // data-content, which the select widget shows as HTML once the attribute is decoded,
            // so the stored name is encoded twice there.
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(row["CredName"])));
            
            #line default
            #line hidden
            __w.Write("'>");
            
            #line 531 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(row["CredName"])));
            
            #line default
            #line hidden
            __w.Write(" </span>\">");
            
            #line 531 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // The option's own text is ordinary element content that the browser decodes once, so
            // a single encoding displays the stored name as written.
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["CredName"]));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                ");
            
            #line 532 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                         }
                
            #line default
            #line hidden
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");
            
            #line 535 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             } 
            
            #line default
            #line hidden
            __w.Write("\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>&nbsp;</td>\r\n                <td></td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 15px\">\r\n                        <b>");
            
            #line 541 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // The caption uses the same count test as the block above. With two stored credentials
            // it reads Or create a new Microsoft Cloud Service credential; with none it reads
            // Create a new Microsoft Cloud Service credential. The result is one of two fixed
            // literals, so it is written without HtmlEncode.
            __w.Write(MicrosoftCloudServiceCredentials.Rows.Count > 0 ? "Or create" : "Create");
            
            #line default
            #line hidden
            __w.Write(" a new Microsoft Cloud Service credential</b>\r\n                    </label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 15px\">\r\n                        Credential name:\r\n                    </label>\r\n                </td>\r\n                <td>");
            
            #line 548 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slots 7, 8 and 9 are, in that order, the credential name, Application (client) ID
            // and Directory (tenant) ID inputs for a new Microsoft cloud credential.
            parameterContainer.Controls[7].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 15px\">\r\n                        Application (client) ID:\r\n                    </label>\r\n                </td>\r\n                <td>");
            
            #line 555 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[8].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                <td></td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 15px\">\r\n                        Directory (tenant) ID:\r\n                    </label>\r\n                </td>\r\n                <td>");
            
            #line 563 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[9].RenderControl(__w);
            
            #line default
            #line hidden
            // The authentication type select lists every value of LS.Enums.AuthenticationType, so
            // adding an enum member adds an option here with no markup change.
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 15px\">Authentication type: </label>\r\n                </td>\r\n                <td>\r\n                    <select id=\"microsoftcloudserviceauthenticationselect\" data-cy=\"dropdown-authentication-type\" class=\"selectp\" name=\"microsoftcloudserviceauthenticationselect\" style=\"width: 250px;\">\r\n                        ");
            
            #line 567 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                     // Enum.GetValues returns the defined members sorted by the unsigned magnitude
                     // of their underlying values, not in declaration order; ToList relies on
                     // System.Linq. No option is marked selected, so the first member in that
                     // sorted order is the browser's default choice.
                     var authOptions = ((LS.Enums.AuthenticationType[])Enum.GetValues(typeof(LS.Enums.AuthenticationType))).ToList(); 
            
            #line default
            #line hidden
            
            #line 568 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                     foreach (LS.Enums.AuthenticationType authType in authOptions)
                    { 
                
            #line default
            #line hidden
            __w.Write("                                \r\n                            <option value=\"");
            
            #line 570 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // The option value is the member's numeric value cast to int, so a member with value 1
            // posts "1". Renumbering a member changes what this form posts for it.
            __w.Write(System.Web.HttpUtility.HtmlEncode((int)authType));
            
            #line default
            #line hidden
            __w.Write("\" data-content=\"<span data-cy='");
            
            #line 570 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // The data-cy text comes from ScanningServerActions.GetDataCyValue for the member, and
            // the visible text comes from GetDescription on it. Each is encoded once, both inside
            // data-content and as the option text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(ScanningServerActions.GetDataCyValue(authType)));
            
            #line default
            #line hidden
            __w.Write("'>");
            
            #line 570 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(authType.GetDescription()));
            
            #line default
            #line hidden
            __w.Write("</span>\">");
            
            #line 570 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(authType.GetDescription()));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                            ");
            
            #line 571 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
                    } 
            
            #line default
            #line hidden
            // Client secret and certificate thumbprint are both password inputs with autocomplete
            // off and the microsoftCloudServiceCredRequiredField class, each with a show checkbox
            // beside it. On first render only the thumbprint row carries display-none. The Intune
            // Application ID, Chrome OS JSON Key and AirWatch rows that follow are each tagged
            // with just their own target's info class.
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\" id=\"microsoftcloudserviceclientsecretrow\">\r\n                <td style=\"position: absolute\">\r\n                    <label for=\"microsoftcloudserviceclientsecret\" style=\"margin-left: 15px;\">Client secret:\r\n                    </label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"password\" id=\"microsoftcloudserviceclientsecret\" data-cy=\"input-cred-password\" name=\"microsoftcloudserviceclientsecret\" class=\"microsoftCloudServiceCredRequiredField\" style=\"width: 250px; float: none\" autocomplete=\"off\"/>\r\n                    <div style=\"float: inherit\">\r\n                        <input type=\"checkbox\" class=\"showsecret\" id=\"showsecret\"/>\r\n                        <label for=\"showsecret\" style=\"display: block\">Show secret</label>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo display-none\" id=\"microsoftcloudservicecertificatethumbprintrow\">\r\n                <td style=\"position: absolute\">\r\n                    <label for=\"microsoftcloudservicecertificatethumbprint\" style=\"margin-left: 15px;\">Certificate thumbprint:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"password\" id=\"microsoftcloudservicecertificatethumbprint\" data-cy=\"input-cred-certificate-thumbprint\" name=\"microsoftcloudservicecertificatethumbprint\" class=\"microsoftCloudServiceCredRequiredField\" style=\"width: 250px; float: none\" autocomplete=\"off\"/>\r\n                    <div style=\"float: inherit\">\r\n                        <input type=\"checkbox\" class=\"showcertificatethumbprint\" id=\"showcertificatethumbprint\"/>\r\n                        <label for=\"showcertificatethumbprint\" style=\"display: block\">Show thumbprint</label>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"intuneinfo\">\r\n                <td>\r\n                    <label for=\"applicationId\" style=\"margin-left: 15px;\">Application ID:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" id=\"applicationId\" name=\"applicationId\" style=\"width: 250px;\" class=\"required\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"chromeosinfo\">\r\n                <td style=\"vertical-align: top\">\r\n                     <label for=\"jsonkey\" style=\"margin-left: 15px;\">JSON Key:</label>\r\n                </td>\r\n                <td>\r\n                    <textarea name=\"jsonKey\" id=\"jsonKey\" class=\"required json\" rows=\"13\" style=\"width: 250px\"> </textarea>\r\n                    <img class=\"jsonKeyInfoIcon\" width=\"16\" height=\"16\" title=\"\" src=\"");
            
            #line 604 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/unknown16.png\" style=\"cursor: help; vertical-align: top;\" alt=\"\">\r\n                </td>\r\n            </tr>\r\n            <tr class=\"airwatchinfo\">\r\n                <td><label for=\"apiurlvalue\" style=\"margin-left: 15px;\">Server URL:</label></td>\r\n                <td><input type=\"text\" name=\"apiurl\" id=\"apiurl\" class=\"url required\" autocomplete=\"off\" placeholder=\"https://\" style=\"width: 250px;\"/></td>\r\n            </tr>\r\n            <tr class=\"airwatchinfo\">\r\n                <td style=\"vertical-align: top;\"><label for=\"apiurlvalue\" style=\"margin-left: 15px;\">API Key:</label></td>\r\n                <td><textarea name=\"apikey\" id=\"apikey\" class=\"required\" rows=\"13\" style=\"width: 250px\"> </textarea></td>\r\n            </tr>\r\n            <tr class=\"sccm sccminfo\">\r\n                <td><label style=\"margin-left: 15px;\" >SCCM Server: </label></td>\r\n                <td>");
            
            #line 613 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 10 is the SCCM server field. The balloon beside it says it accepts an FQDN, a
            // computer name or an IP address.
            parameterContainer.Controls[10].RenderControl(__w);
            
            #line default
            #line hidden
            // The div with id scanTime is written empty. It sits absolutely positioned, with a
            // negative top margin, inside a relatively positioned row, so anything placed in it
            // overlays the space just above the IP rows.
            __w.Write("&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"<FQDN, Computer Name or IP address\"><br class=\"clear\" /></td>\r\n            </tr>\r\n            <tr style=\"position:relative;\"><td>&nbsp;</td><td><div style=\"position: absolute; left:23px;margin-bottom:10px; margin-top: -15px;\" id=\"scanTime\"></div></td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP Start: </label></td>\r\n                <td>");
            
            #line 617 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slots 11 and 12 are the IP Start and IP End controls, on consecutive IPAddress rows.
            parameterContainer.Controls[11].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP End: </label></td>\r\n                <td>");
            
            #line 620 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[12].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>Ping Time-out: </label></td>\r\n                <td>");
            
            #line 623 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 13 is the ping time-out, followed by a seconds label, so the number entered is
            // presented to the user as seconds.
            parameterContainer.Controls[13].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("<label style=\"padding: 3px;\"> seconds</label></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td>");
            
            #line 626 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slots 14 to 18 fill five IPAddress rows whose left cells hold only a non-breaking
            // space. The only visible text on those rows is whatever the controls in those slots
            // render.
            parameterContainer.Controls[14].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            
            #line 629 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[15].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            
            #line 632 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[16].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            
            #line 635 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[17].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            parameterContainer.Controls[18].RenderControl(__w);
            // The description textarea is named Description, with id description, capped at 1000
            // characters and tagged nospecialsigns. It is written for every target type.
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n                <td style=\"vertical-align: top\">Target description:</td>\r\n                <td><textarea id=\"description\" name=\"Description\" style=\"width: 250px;height: 100px;\" class=\"nospecialsigns\" maxlength=\"1000\"></textarea></td>\r\n            </tr>\r\n\r\n            ");
            
            #line 639 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             // With IsAdDomainScanningOptionsEnabled off, the Check Interval and Min./Max. time
             // rows are omitted entirely, so intervalRescanSpn and the four hour/day spinners are
             // not posted. With it on, they start at a 15-minute interval, a minimum of 20 hours
             // and 0 days, and a maximum of 0 hours and 2 days.
             if (FeatureTogglesProvider.IsAdDomainScanningOptionsEnabled) { 
            
            #line default
            #line hidden
            // The min and max attributes bound the spinners: the interval runs 15 to 240 minutes,
            // the hour fields 0 to 24, and the day fields start at 0 with no upper bound written.
            // The red strong elements domainAsIntervalError, minRescanError and maxRescanError
            // start empty.
            __w.Write("\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td style=\"vertical-align: top\"><label style=\"width: 225px;\">Check Interval:</label></td>\r\n                                <td>\r\n                                    <input id=\"intervalRescanSpn\" name=\"intervalRescanSpn\" class=\"spinner\" min=\"15\" max=\"240\" value=\"15\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Min(s)</label><strong id=\"domainAsIntervalError\" style=\"color: red; margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Min.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    <input id=\"minHourRescanSpn\" name=\"minHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" value=\"20\" style=\"height: 15px;\" /><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"minDayRescanSpn\" name=\"minDayRescanSpn\" class=\"spinner\" min=\"0\" value=\"0\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"minRescanError\" style=\"color: red; margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Max.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    <input id=\"maxHourRescanSpn\" name=\"maxHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" value=\"0\" style=\"height: 15px;\" /><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"maxDayRescanSpn\" name=\"maxDayRescanSpn\" class=\"spinner\" min=\"0\" value=\"2\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"maxRescanError\" style=\"color: red; margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            ");
            
            #line 686 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
             } 
            
            #line default
            #line hidden
            // The SSH and SIP port fields come from slots 19 and 20. Like the other IPAddress
            // rows, they are written whether or not the toggle block above was emitted.
            __w.Write("\r\n\r\n                <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n                <tr class=\"IPAddress\">\r\n                    <td><label style=\"width:90px;\">SSH port: </label></td>\r\n                    <td>");
            
            #line 690 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[19].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"IPAddress\">\r\n                    <td><label style=\"width:90px;\">SIP port: </label></td>\r\n                    <td>");
            
            #line 693 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[20].RenderControl(__w);
            
            #line default
            #line hidden
            // The OU, site and resource group filter buttons are plain anchors. Rows with class
            // dummy and axis values resourcegroupvalues, ouvalues and sitevalues hold empty text
            // inputs named resourcegroups, ous and sites. The main table closes here, and the
            // schedule table begins with seven day rows.
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"addbuttons\"><td><a title=\"OU filter\" class=\"btn AddForm AddOUFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add OU Filter</a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add OU filters, Ralvorix will only scan the specified OUs and any sub-OUs contained within. <br/> Format example: OU=windows,OU=vista,DC=ralvorix,DC=local\"></td></tr>\r\n                <tr><td><a title=\"Site filter\" class=\"btn AddForm AddSiteFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Site Filter</a></td></tr>\r\n            \r\n                <tr class=\"azureResourceGroup\">\r\n                    <td style=\"white-space: nowrap\">\r\n                        <a title=\"Resource group filter\" class=\"btn AddForm AddResourceGroupFilter\">\r\n                            <img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Resource Group Filter\r\n                        </a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonsubscriptionfilter\"  style=\"cursor: help; margin-bottom: 5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add resource group name filters, Ralvorix will only scan the specified resource groups and its resources.\">\r\n                    </td>\r\n                </tr>\r\n            \r\n                <tr class=\"azureResourceGroup\"><td><div style=\"margin-bottom: 5px\"></div></td></tr>\r\n                <tr class=\"dummy\" axis=\"resourcegroupvalues\"><td><input type=\"text\" name=\"resourcegroups\"/></td></tr>\r\n                <tr class=\"dummy\" axis=\"ouvalues\"><td><input type=\"text\" name=\"ous\" /></td></tr>\r\n                <tr class=\"dummy\" axis=\"sitevalues\"><td><input type=\"text\" name=\"sites\" /></td></tr>\r\n            </table>\r\n\r\n            <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"Schedule\">\r\n            <tr><td>Target schedule:</td></tr>\r\n                <tr><td>&nbsp;</td></tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\" width=\"100\">");
            
            #line 750 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slots 21 to 27 are the Monday to Sunday day controls, each paired with a time box
            // from txtMon to txtSun preset to 12:00. Keeping slot order aligned with weekday order
            // is what places each control beside its own day's time box.
            parameterContainer.Controls[21].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td> <input type=\"text\" id=\"txtMon\" name=\"txtMon\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            
            #line 754 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[22].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td> <input type=\"text\" id=\"txtTue\" name=\"txtTue\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            
            #line 758 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[23].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtWed\" name=\"txtWed\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            
            #line 761 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[24].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtThu\" name=\"txtThu\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            
            #line 764 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[25].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtFri\" name=\"txtFri\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            
            #line 767 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[26].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtSat\" name=\"txtSat\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            
            #line 770 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[27].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtSun\" name=\"txtSun\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n            </table>\r\n\r\n            <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n                <tr>\r\n                    <td style=\"width: 300px;\">\r\n                        <input type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\"/>\r\n                        <label for=\"chRecurring\">Recurring every </label>\r\n                        ");
            
            #line 777 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slot 28 is the recurrence amount next to the chRecurring checkbox. The minhourip
            // select beside it posts Minutes or Hour as the unit and defaults to Minutes, having
            // no selected attribute, so an amount of 30 with the default unit posts 30 alongside
            // Minutes.
            parameterContainer.Controls[28].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n                        <select style=\"float: left; width: 77px; margin-left: 10px;\" id=\"minhourip\" name=\"minhourip\">\r\n                            <option value=\"Minutes\">Minutes</option>\r\n                            <option value=\"Hour\">Hour</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n\r\n            <table style=\"margin-left: -6px; margin-top: 5px;\" class=\"checkboxedend\">\r\n            \r\n                <tr class=\"assetCollection\">\r\n                    <td>");
            
            #line 789 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Slots 29 and 30 fill the assetCollection and enabled rows of the closing table. Slot
            // 30 is the highest container index this method reads.
            parameterContainer.Controls[29].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n                <tr class=\"enabled\">\r\n                    <td>");
            
            #line 793 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            parameterContainer.Controls[30].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n            </table>\r\n\r\n            <table class=\"unlimitedassetswarning hide\" style=\"width: 100%; margin-bottom: 5px;\">\r\n                <tr>\r\n                    <td>\r\n                        ");
            
            #line 799 "C:\GitRepos\Web\scanning\scanningmethods\service.scanningserveractions.aspx"
            // Server.Execute runs the FeatureError.aspx page within the current request, with
            // query feature=13 appended as text. For a PathPrefix of / the path is
            // /FeatureError.aspx?feature=13. The executed page writes to the response output
            // rather than through __w, and it runs on every render even though its surrounding
            // table starts with the hide class.
            base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 13);
            
            #line default
            #line hidden
            // Closes the warning table, which is the last markup the form writes.
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n    ");
        }
        
        #line default
        #line hidden
    }
}
#pragma warning restore 1591
