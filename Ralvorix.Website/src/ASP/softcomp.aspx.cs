/*
 * Renders an asset's software detail view inside the asset.master page. It writes a tab bar and
 * then at most one of five sections (installed software, Windows features, recovered license keys,
 * antivirus, SQL Server information), chosen by the URL-decoded "maindet" request value. The
 * constructor records the file dependencies once per type. FrameworkInitialize then builds the
 * control tree, which sets the master page and binds two content templates whose render delegates
 * write all markup straight to the HtmlTextWriter. Row data, the selected software filter, license
 * state and the feature-gating query string all come from members inherited from global::softcomp,
 * so they must be populated before rendering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LS;
using LS.Enums;
using LS.Models.SQL_Server;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP {

/// <summary>
/// Deriving from global::softcomp supplies every data member read while rendering.
/// IRequiresSessionState makes ASP.NET load read-write session state for each request this handler
/// serves.
/// </summary>
public class softcomp_aspx : global::softcomp, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

    /// <summary>
    /// Shared by every instance of the page. It stays false until the first constructor run has
    /// built __fileDependencies, and after that later instances skip that work.
    /// </summary>
    private static bool __initialized;

    /// <summary>
    /// Wrapped dependency list built once in the constructor and passed to
    /// AddWrappedFileDependencies during every FrameworkInitialize, so all instances share one
    /// object.
    /// </summary>
    private static object __fileDependencies;

    [System.Diagnostics.DebuggerNonUserCode()]
    public softcomp_aspx() {
        string[] dependencies;
        // Assigned before the static check, so every page object carries its own app-relative path
        // whether or not it is the first instance.
        this.AppRelativeVirtualPath = "~/softcomp.aspx";
        if ((global::ASP.softcomp_aspx.__initialized == false)) {
            // The array length must equal the number of paths assigned below: the page markup,
            // both master pages with their code files, and the page's own code file. Adding a
            // dependency means growing this size as well.
            dependencies = new string[6];
            dependencies[0] = "~/softcomp.aspx";
            dependencies[1] = "~/asset.master";
            dependencies[2] = "~/asset.master.cs";
            dependencies[3] = "~/main.master";
            dependencies[4] = "~/main.master.cs";
            dependencies[5] = "~/softcomp.aspx.cs";
            // GetWrappedFileDependencies turns the virtual paths into the object that
            // FrameworkInitialize later hands back to the framework. The flag is set only after
            // this assignment, so an exception here leaves it false and the next instance tries
            // again.
            global::ASP.softcomp_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            global::ASP.softcomp_aspx.__initialized = true;
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        // No child controls are created for the "assethead" content. Rendering that container just
        // invokes __RenderContent1.
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent1));
    }

    /// <summary>
    /// Writes the head content: a change handler for the software filter select, and the CSS used
    /// by the tables that __RenderContent2 writes.
    /// </summary>
    private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The handler is bound on document rather than on the select, so it still fires even
            // though #softwareFilter is written later in the body and only in the software
            // section. `$(document).on` requires a jQuery-compatible library on the page.
            __w.Write("\r\n    <script>\r\n        $(document).on(\"change\", \"#softwareFilter\", function (e) {\r\n            window.location.href = \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("softcomp.aspx?AssetID=");
            // AssetID is URL-encoded before it goes into the script's string literal. For example,
            // an & in the value becomes %26, so it stays part of AssetID instead of starting a new
            // parameter. A missing value writes nothing.
            __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["AssetID"]));
            // The filter number is appended in the browser from the chosen option. The 0, 1 or 2
            // written as option values in __RenderContent2 therefore arrive as the filter
            // parameter, and the new URL always returns to maindet=software. stopPropagation ends
            // further bubbling of the change event once this handler has run.
            __w.Write("&maindet=software&Title=Software%20:%20Software&filter=\" + e.target.value;\r\n            e.stopPropagation();\r\n        })\r\n    </script>\r\n    <style type=\"text/css\">\r\n        #softtbl a \r\n        {\r\n            color: #0084b4;\r\n        }\r\n        #softtbl a:hover \r\n        {\r\n            color: #ff6600;   \r\n        }\r\n        #tblfeat a {\r\n            color: #0084b4;\r\n        }\r\n        #tblfeat a:hover{\r\n            color: #ff6600;   \r\n        }\r\n        .sqlServerTableTr {\r\n            border-right: 1px dotted #E1E1E1;\r\n            border-bottom: none;\r\n        }\r\n        .sqlServerTable {\r\n            margin-top: 10px; \r\n            border-top:1px solid #CCCCCC;\r\n            border-right: 1px dotted #E1E1E1;\r\n        }\r\n        .popup:hover {\r\n            color: #ff6600 !important;\r\n        }\r\n        .softwareTitle, .softwarePublisher {\r\n            white-space: nowrap;\r\n            width: 300px;\r\n            text-overflow: ellipsis;\r\n            overflow: hidden;\r\n            display: inline-block;\r\n        }\r\n        #softwareFilter {\r\n            margin: 5px;\r\n        }\r\n    </style>\r\n");
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
        // Same wiring for the "assetdetail" content, whose markup comes entirely from
        // __RenderContent2.
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent2));
    }

    /// <summary>
    /// Writes the tab bar, then at most one section. Each branch compares the URL-decoded "maindet"
    /// value with a fixed lowercase key using ordinal, case-sensitive equality. So "Software" or a
    /// missing value (UrlDecode of null is null) selects none of the five sections.
    /// </summary>
    private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Every tab links back to softcomp.aspx with the same asset and a different maindet
            // key. The same key is passed to LS.General.getSubclass to produce that link's class
            // attribute.
            __w.Write("\r\n<table width=\"100%\" >\r\n    <tr><td>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n  <tr>\r\n    <td><table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n      <tr>\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
            // Image and link URLs are all prefixed with LS.General.PathPrefix(), so they resolve
            // against that prefix rather than the current request path.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/software.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("softcomp.aspx?AssetID=");
            // The value is read here as "assetid", while the head script reads "AssetID". The
            // request indexer searches the query string, form, cookies and server variables, and
            // those name lookups ignore case, so both read the same value.
            __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
            // The software tab sends filter=1, the same value as the second option of the filter
            // select below, whatever filter was chosen before.
            __w.Write("&amp;maindet=software&amp;cfgname=Software&amp;subdet=Pointing&amp;long=1&amp;Title=Software : Software&amp;filter=1\" class=\"");
            __w.Write(LS.General.getSubclass("software"));
            __w.Write("\">Software</a></td>\r\n        ");
                // Casting this.Master to assetmaster requires the master set by MasterPageFile in
                // __BuildControlTree to be of that type, otherwise InvalidCastException is thrown
                // during rendering. The Features tab is left out when IsVistaOrLater is false.
                if (((global::assetmaster)(this.Master)).IsVistaOrLater) {
                    __w.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/features.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("softcomp.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
                    __w.Write("&amp;maindet=features&amp;cfgname=Features&amp;subdet=Pointing&amp;long=1&amp;Title=Features : Features\" class=\"");
                    __w.Write(LS.General.getSubclass("features"));
                    __w.Write("\">Features</a></td>\r\n        ");
                }
                // The License Keys tab is written only when IsInRole accepts the combined Software
                // | LicenseKeys permission value. The same check later decides whether the key
                // scan settings link appears.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Software | LS.Enums.Permission.LicenseKeys)) {
                    __w.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/key.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("softcomp.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
                    __w.Write("&amp;maindet=licenses&amp;cfgname=Licenses&amp;subdet=Pointing&amp;long=1&amp;Title=Licenses : Licenses\" class=\"");
                    __w.Write(LS.General.getSubclass("licenses"));
                    __w.Write("\">License Keys</a></td>\r\n        ");
                }
                // The Antivirus and SQL Server tabs have no condition and are written for every
                // request.
                __w.Write("\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/bug16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("softcomp.aspx?AssetID=");
                __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
                __w.Write("&amp;maindet=antivirus&amp;cfgname=Antivirus&amp;subdet=Pointing&amp;long=1&amp;Title=Antivirus : Antivirus\" class=\"");
                __w.Write(LS.General.getSubclass("antivirus"));
                __w.Write("\">Antivirus</a></td>\r\n        <td align=\"left\" valign=\"middle\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("softcomp.aspx?AssetID=");
                __w.Write(System.Web.HttpUtility.UrlEncode(base.Request["assetid"]));
                __w.Write("&amp;maindet=sqlserverinfo&amp;cfgname=Sqlserverinfo&amp;subdet=Pointing&amp;long=1&amp;Title=SQL Server Info : SQL Server Info\" class=\"");
                __w.Write(LS.General.getSubclass("sqlserverinfo"));
                __w.Write("\">SQL Server Information</a></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n</td></tr>\r\n</table>\r\n\r\n");
                // Software section. Only this branch writes the #softwareFilter select that the
                // head script listens to.
                if (((string)(System.Web.HttpUtility.UrlDecode(base.Request["maindet"])) == "software")) {
                    __w.Write("\r\n       <div>\r\n            <select id=\"softwareFilter\">\r\n                <option value=\"");
                    // Option values 0, 1 and 2 are the numbers the head script copies into the
                    // filter parameter.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(0));
                    __w.Write("\" ");
                    // The option whose enum member equals SoftwareFilter gets the selected
                    // attribute. If SoftwareFilter matches none of the three compared members, no
                    // option is marked and the browser shows the first.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((this.SoftwareFilter == LS.Enums.WindowsSoftwareFilterType.SoftwareOnWindows)
                                    ? "selected"
                                    : "")));
                    __w.Write(">\r\n                    Show All Software\r\n                </option>\r\n                <option value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(1));
                    __w.Write("\" ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((this.SoftwareFilter == LS.Enums.WindowsSoftwareFilterType.Windows32OnlyOnWindows64)
                                    ? "selected"
                                    : "")));
                    __w.Write(">\r\n                    Show desktop apps\r\n                </option>\r\n                <option value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(2));
                    __w.Write("\" ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((this.SoftwareFilter ==
                                      LS.Enums.WindowsSoftwareFilterType.MsStoreAppsOnWindows10)
                                         ? "selected"
                                         : "")));
                    __w.Write(">\r\n                    Show Microsoft Store apps\r\n                </option>\r\n            </select>\r\n        </div>\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"softtbl\">\r\n    <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><span class=\"stippel\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // The header has ten cells, matching the ten cells written per data row:
                    // search icon, approval icon, installer icon, name, version, type, publisher,
                    // install date, per-user icon and a filler. The last header cell holds the
                    // export links instead of a title.
                    __w.Write("images/software.png\" hspace=\"1\" align=\"absbottom\" /></span>Installed software </strong></td>\r\n  </tr>\r\n          <td valign=\"top\">\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n\r\n    <tr>\r\n        <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Software</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Version</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Type</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Publisher</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"min-width: 66px;\">Install Date</td>\r\n        <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n        \r\n        <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    // The export links name the web50softwarescreen definition and pass the asset
                    // as @assetid, once each for xls, csv and xml.
                    __w.Write("export.aspx?export=xls&amp;det=web50softwarescreen&amp;@assetid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                    __w.Write("\">\r\n                <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n            </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("export.aspx?export=csv&amp;det=web50softwarescreen&amp;@assetid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                    __w.Write("\">\r\n                <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("export.aspx?export=xml&amp;det=web50softwarescreen&amp;@assetid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                    __w.Write("\">\r\n                <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n            </a>\r\n            &nbsp;&nbsp;\r\n        </td>\r\n    </tr>\r\n            ");
                    // DsSoftware must be non-null here, since Rows is read directly. With zero
                    // rows, a single "No information found" row replaces the list.
                    if ((this.DsSoftware.Rows.Count > 0)) {
                        // The counter starts at 1, so even-numbered rows get class "ne". With
                        // three rows, only row 2 is marked.
                        int i3 = 1;
                        foreach (DataRow r3 in this.DsSoftware.Rows) {
                            __w.Write("\r\n            <tr ");
                            if (((i3 % 2) 
                                        == 0)) {
                                __w.Write("class=\"ne\"\r\n                ");
                            }
                            // The first cell opens a web search for the software name in a new
                            // window. The name is URL-encoded so spaces and symbols survive in the
                            // q parameter.
                            __w.Write(">\r\n                <td class=\"lef\" style=\"white-space: nowrap\"><span class=\"stippel\"><a href=\"http://www.google.com/search?q=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["software"].ToString()));
                            __w.Write("\" target=\"_blank\">\r\n                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/google10.png\" title=\"Google software\" border=\"0\" width=\"14px\" /></a></span></td>\r\n                <td class=\"lef\" style=\"white-space: nowrap\">");
                            // Cell text "0" shows the unrated icon and "1" shows approved.
                            // Anything else shows not approved, including a DBNull cell, whose
                            // ToString is empty.
                            if ((r3["approved"].ToString() == "0")) {
                                __w.Write("\r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n                    ");
                            }
                            else {
                                if ((r3["approved"].ToString() == "1")) {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n                    ");
                                }
                                else {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/nok.png\" title=\"Not approved\" hspace=\"1\" vspace=\"2\" />\r\n                    ");
                                }
                            }
                            __w.Write("\r\n                </td>\r\n                <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\">\r\n                    ");
                            // Store apps are checked first. The MsStore column's existence is
                            // tested before it is read, so a result set without that column falls
                            // through to the MSI check instead of throwing on an unknown column.
                            // The cell goes through LS.Utils.FixDbNull<bool> before the test.
                            if ((this.DsSoftware.Columns.Contains("MsStore") 
                                        && LS.Utils.FixDbNull<bool>(r3["MsStore"]))) {
                                __w.Write("\r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/windows-store-app.png\" title=\"Microsoft Store app\" hspace=\"1\" width=\"16\" height=\"16\" />\r\n                    ");
                            }
                            else {
                                // DBNull is ruled out before the direct (bool) cast, so a null msi
                                // cell shows the custom installer icon. The && short-circuit keeps
                                // the cast from ever seeing DBNull.
                                if ((r3["msi"] != System.DBNull.Value 
                                            && ((bool)(r3["msi"])))) {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/msi.png\" title=\"Windows (MSI) installer\" hspace=\"1\" width=\"16\" height=\"16\" />\r\n                    ");
                                }
                                else {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/software.png\" title=\"Custom (non-MSI) installer\" hspace=\"1\" width=\"16\" height=\"16\" />\r\n                    ");
                                }
                            }
                            __w.Write("\r\n                </td>\r\n                <td class=\"stippel\"><a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            // The name links to the full software report, passing the URL-encoded
                            // name as @soft and repeating it in the report title.
                            __w.Write("Report/report.aspx?det=Web50FindsoftwareFull&amp;@soft=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["software"].ToString()));
                            __w.Write("&amp;title=Software report for ");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["software"].ToString()));
                            __w.Write("\" class=\"clicklink softwareTitle\" title=\"");
                            // A DataRow lookup by column name falls back to a case-insensitive
                            // match when no exact match exists. So "Software" here and "software"
                            // above read the same column when the table holds only one such
                            // column.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(r3["Software"]));
                            __w.Write("\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(r3["Software"]));
                            __w.Write("</a></td>\r\n                <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            // The version link narrows the report to one software and version. A
                            // row named A with version 2.1 produces @soft=A&@v=2.1, both
                            // URL-encoded.
                            __w.Write("Report/report.aspx?det=Web50FindsoftwareFullVersion&amp;@soft=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["software"].ToString()));
                            __w.Write("&amp;@v=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["version"].ToString()));
                            __w.Write("&amp;title=Software report for ");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["software"].ToString()));
                            __w.Write(" ");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["Version"].ToString()));
                            __w.Write("\" class=\"clicklink\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(r3["Version"]));
                            __w.Write("</a></td>\r\n                <td class=\"lef\" style=\"white-space: nowrap\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(r3["Type"]));
                            __w.Write("</td>\r\n                <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=");
                            // The publisher link passes the URL-encoded publisher as @publisher.
                            // The visible text and tooltip use the HTML-encoded value.
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["Publisher"].ToString()));
                            __w.Write("&amp;title=Software by publisher ");
                            __w.Write(System.Web.HttpUtility.UrlEncode(r3["Publisher"].ToString()));
                            __w.Write("\" class=\"clicklink softwarePublisher\" title=\"");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(r3["Publisher"]));
                            __w.Write("\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(r3["Publisher"]));
                            __w.Write("</a></td>\r\n                <td class=\"lef\" style=\"white-space: nowrap\">");
                            // The cell stays empty when the cast fails, for example on a DBNull or
                            // string cell, or when the user's DateFormat is not a valid DateTime
                            // format. The empty catch swallows every exception so one bad row does
                            // not stop the table.
                            try {
                                __w.Write(((System.DateTime)(r3["install date"]))
                                                .ToString(LS.User.Current().DateFormat));
                            }
                            catch {
                            }
                            __w.Write("</td>\r\n                <td class=\"lef\" style=\"white-space: nowrap\">\r\n                    ");
                            // Per-user installs get a user icon. CurrentUser is passed through
                            // LS.Utils.FixDbNull<bool> before the test.
                            if (LS.Utils.FixDbNull<bool>(r3["CurrentUser"])) {
                                __w.Write("\r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/user.png\" title=\"This software is not installed for the whole computer but only for specific user accounts on the computer.\" hspace=\"1\" />\r\n                    ");
                            }
                            __w.Write("\r\n                </td>\r\n                <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n            </tr>\r\n            ");
                            // Advanced after each row, so the striping follows the row order of
                            // DsSoftware.
                            i3 = (i3 + 1);
                        }
                    }
                    else {
                        __w.Write("\r\n            <tr>\r\n                <tr><td><br /> &nbsp;No information found<br /></td></tr>\r\n            </tr>\r\n            ");
                    }
                    __w.Write("\r\n      </table></td>\r\n  </table><br />\r\n\r\n");
                }
                else {
                    // Features section: rows come from DsFeatures without striping and export
                    // under the web50hwfeatures definition with fixed title values per format.
                    if (((string)(System.Web.HttpUtility.UrlDecode(base.Request["maindet"])) == "features")) {
                        __w.Write("\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"tblfeat\">\r\n    <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><span class=\"stippel\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/features.png\" hspace=\"1\" align=\"absbottom\" /></span>Installed features</strong></td>\r\n  </tr>\r\n        <td valign=\"top\">\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n        <tr>\r\n            <td valign=\"middle\" class=\"tblcell\" ></td>\r\n            <td valign=\"middle\" class=\"tblcell\">Feature name</td>\r\n            <td valign=\"middle\" class=\"tblcell\">Feature caption</td>\r\n            <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n                &nbsp;\r\n                <a class=\"clicklink exportlink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("export.aspx?export=xls&amp;det=web50hwfeatures&amp;@assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                        __w.Write("&amp;title=ExportFeaturesXLS\">\r\n                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n                </a>\r\n                &nbsp;\r\n                <a class=\"clicklink exportlink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("export.aspx?export=csv&amp;det=web50hwfeatures&amp;@assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                        __w.Write("&amp;title=ExportFeaturesCSV\">\r\n                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n                </a>\r\n                &nbsp;\r\n                <a class=\"clicklink exportlink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("export.aspx?export=xml&amp;det=web50hwfeatures&amp;@assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                        __w.Write("&amp;title=ExportFeaturesXML\">\r\n                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n                </a>\r\n                &nbsp;&nbsp;\r\n            </td>\r\n        </tr>\r\n                ");
                        // When there are rows, each feature gets two report links. One is keyed by
                        // featurename through web50FeaturesRep and the other by featureCaption
                        // through web50FeaturesRepCapt, and each link's title uses the other
                        // field.
                        if ((this.DsFeatures.Rows.Count > 0)) {
                            foreach (DataRow r2 in this.DsFeatures.Rows) {
                                __w.Write("\r\n             <tr>\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/feature.png\" alt=\"feature\" width=\"16px\" height=\"16px\"/></td>\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=web50FeaturesRep&amp;@feat=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(r2["featurename"].ToString()));
                                __w.Write("&amp;title=Feature report for ");
                                __w.Write(System.Web.HttpUtility.UrlEncode(r2["featureCaption"].ToString()));
                                __w.Write("\" class=\"clicklink\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(r2["featureCaption"]));
                                __w.Write("</a></td>\r\n                 <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=web50FeaturesRepCapt&amp;@feat=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(r2["featureCaption"].ToString()));
                                __w.Write("&amp;title=Feature report for ");
                                __w.Write(System.Web.HttpUtility.UrlEncode(r2["featurename"].ToString()));
                                __w.Write("\" class=\"clicklink\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(r2["featureName"]));
                                __w.Write("</a></td>\r\n                 <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n             </tr>\r\n         \r\n            ");
                            }
                            __w.Write("\r\n            </table></td>\r\n        ");
                        }
                        else {
                            // With no rows, the message row is written in place of the list.
                            __w.Write("<tr><td><br /> &nbsp;No information found<br /></td></tr>\r\n        ");
                        }
                        __w.Write("\r\n    </table>  \r\n\r\n    ");
                    }
                    else {
                        // License keys section: every row of DsSerials is listed, with no
                        // empty-list message, so zero rows leave only the header. The export links
                        // pass the asset as @comp to the web50hwSerials definition.
                        if (((string)(System.Web.HttpUtility.UrlDecode(base.Request["maindet"])) == "licenses")) {
                            __w.Write("\r\n       \r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n  <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><span class=\"stippel\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/key.png\" hspace=\"1\" align=\"absbottom\" /></span> Recovered license keys</strong></td>\r\n  </tr>\r\n  <tr>\r\n    <td valign=\"top\">\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n      <tr>\r\n        <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Product</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Product ID</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Product Key</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Changed</td>\r\n        <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("export.aspx?export=xls&amp;det=web50hwSerials&amp;@comp=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                            __w.Write("&amp;title=ExportFeaturesXLS\">\r\n                <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n            </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("export.aspx?export=csv&amp;det=web50hwSerials&amp;@comp=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                            __w.Write("&amp;title=ExportFeaturesCSV\">\r\n                <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("export.aspx?export=xml&amp;det=web50hwSerials&amp;@comp=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                            __w.Write("&amp;title=ExportFeaturesXML\" >\r\n                <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n            </a>\r\n            &nbsp;&nbsp;\r\n        </td>\r\n      </tr>\r\n      ");
                            // Same 1-based striping as the software list. i4 is its own counter,
                            // so the count starts fresh here.
                            int i4 = 1;
                            foreach (DataRow r15 in this.DsSerials.Rows) {
                                __w.Write("\r\n      <tr ");
                                if (((i4 % 2) 
                                            == 0)) {
                                    __w.Write("class=\"ne\"");
                                }
                                __w.Write(">\r\n        <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/key.png\" align=\"absbottom\" /></td>\r\n        <td class=\"stippel\" style=\"white-space: nowrap\">");
                                // Product, ProductID and Productkey are HTML-encoded. A trailing
                                // &nbsp; keeps each cell non-empty when the value is blank.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(r15["Product"]));
                                __w.Write("&nbsp;</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(r15["ProductID"]));
                                __w.Write("&nbsp;</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(r15["Productkey"]));
                                __w.Write("&nbsp;</td>\r\n        <td align=\"right\" class=\"lef\">");
                                // lastchanged is cast to DateTime and formatted with the current
                                // user's DateFormat. A DBNull cell or a format error leaves the
                                // cell blank.
                                try {
                                    __w.Write(((System.DateTime)(r15["lastchanged"]))
                                                    .ToString(LS.User.Current().DateFormat));
                                    __w.Write("\r\n          ");
                                }
                                catch {
                                }
                                __w.Write("</td>\r\n        <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n      </tr>\r\n      ");
                                i4 = (i4 + 1);
                            }
                            // The note about limited key scanning follows the table for every
                            // viewer. Only the link after it is permission-gated.
                            __w.Write("\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n<span style=\"font-style: italic;display:inline-block; margin-top:10px;color:rgb(0, 90, 255)\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/evinformation.png\" style=\"margin: 0 3px;  vertical-align: bottom;\"/>Only a limited number of keys are scanned by default. You can manually enable scanning of additional keys </span>\r\n");
                            // Same combined-permission check as the License Keys tab, so users who
                            // see the tab also get the link to Software/ProductKeys.
                            if (LS.User.Current().IsInRole(LS.Enums.Permission.Software | LS.Enums.Permission.LicenseKeys)) {
                                __w.Write("\r\n      <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Software/ProductKeys\" style=\"color:orange; text-decoration: underline;font-style: italic;\">here</a>\r\n");
                            }
                            __w.Write("\r\n<br/>\r\n<br/>\r\n");
                        }
                        else {
                            // Antivirus section: merges two tables into one list, first the
                            // DsAntivirus rows with a bug icon, then the DsAntivirusSoftware rows
                            // with a software icon.
                            if (((string)(System.Web.HttpUtility.UrlDecode(base.Request["maindet"])) == "antivirus")) {
                                __w.Write("\r\n       <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n              <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><strong><span class=\"stippel\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/bug16.png\" hspace=\"1\" align=\"absbottom\" /></span> Antivirus</strong></td>\r\n  </tr>\r\n           <tr>\r\n            <td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n              <tr>\r\n                <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Name</td>\r\n                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Changed</td>\r\n                <td align=\"right\" valign=\"middle\" class=\"tblcell\">\r\n                    &nbsp;\r\n                    <a class=\"clicklink exportlink\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("export.aspx?export=xls&amp;det=web50hwantivirus&amp;@assetid=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                                __w.Write("&amp;title=ExportFeaturesXLS\">\r\n                        <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n                    </a>\r\n                    &nbsp;\r\n                    <a class=\"clicklink exportlink\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("export.aspx?export=csv&amp;det=web50hwantivirus&amp;@assetid=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                                __w.Write("&amp;title=ExportFeaturesCSV\">\r\n                        <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n                    </a>\r\n                    &nbsp;\r\n                    <a class=\"clicklink exportlink\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("export.aspx?export=xml&amp;det=web50hwantivirus&amp;@assetid=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["assetid"]));
                                __w.Write("&amp;title=ExportFeaturesXML\">\r\n                        <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n                    </a>\r\n                    &nbsp;&nbsp;\r\n                </td>\r\n              </tr>\r\n  ");
                                // The message is shown only when both tables are empty. If either
                                // one has rows, the list is written and the other simply
                                // contributes none.
                                if (((this.DsAntivirus.Rows.Count == 0) 
                                            && (this.DsAntivirusSoftware.Rows.Count == 0))) {
                                    __w.Write("\r\n            <tr><td><br/> &nbsp;No information found<br/></td></tr>\r\n    ");
                                }
                                else {
                                    // One counter spans both loops, so striping continues across
                                    // the join. After two antivirus rows (1 and 2), the first
                                    // software row is number 3 and stays unmarked.
                                    int i3;
                                    i3 = 1;
                                    foreach (DataRow row in this.DsAntivirus.Rows) {
                                        __w.Write("\r\n                <tr ");
                                        if (((i3 % 2) 
                                                    == 0)) {
                                            __w.Write("class=\"ne\"");
                                        }
                                        __w.Write(">\r\n                    <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/bug16.png\" align=\"absbottom\" /></td>\r\n                    <td class=\"stippel\" style=\"white-space: nowrap\">");
                                        // DsAntivirus rows supply DisplayName, while the software
                                        // loop below reads SoftwareName.
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["DisplayName"]));
                                        __w.Write("&nbsp;</td>\r\n                    <td align=\"right\" class=\"lef\">");
                                        try {
                                            // Both loops use the same cast, format or leave-blank
                                            // pattern. The column is spelled "LastChanged" here
                                            // and "Lastchanged" below, which DataRow's
                                            // case-insensitive fallback accepts.
                                            __w.Write(((System.DateTime)(row["LastChanged"]))
                                                            .ToString(LS.User.Current().DateFormat));
                                            __w.Write("\r\n                        ");
                                        }
                                        catch {
                                        }
                                        __w.Write("</td>\r\n                    <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                </tr>\r\n              ");
                                        i3 = (i3 + 1);
                                    }
                                    foreach (DataRow row in this.DsAntivirusSoftware.Rows) {
                                        __w.Write("\r\n                <tr ");
                                        if (((i3 % 2) 
                                                    == 0)) {
                                            __w.Write("class=\"ne\"");
                                        }
                                        __w.Write(">\r\n                    <td width=\"16\" align=\"center\" valign=\"middle\" class=\"stippel\"><img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/software.png\" align=\"absbottom\" /></td>\r\n                    <td class=\"stippel\" style=\"white-space: nowrap\">");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["SoftwareName"]));
                                        __w.Write("&nbsp;</td>\r\n                    <td align=\"right\" class=\"lef\">");
                                        try {
                                            __w.Write(((System.DateTime)(row["Lastchanged"]))
                                                            .ToString(LS.User.Current().DateFormat));
                                            __w.Write("\r\n                        ");
                                        }
                                        catch {
                                        }
                                        __w.Write("</td>\r\n                    <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                </tr>\r\n              ");
                                        i3 = (i3 + 1);
                                    }
                                    __w.Write(" \r\n              \r\n            </table></td>\r\n          </tr>\r\n     ");
                                }
                                __w.Write("\r\n</table>\r\n       \r\n");
                            }
                            else {
                                // SQL Server section: one block per distinct SqlServerId in
                                // SqlServers, each with optional services, databases and cluster
                                // node tables. Several values are gated by
                                // License.HasAccessToFeatures and replaced by an "Information not
                                // scanned" link when access is missing.
                                if (((string)(System.Web.HttpUtility.UrlDecode(base.Request["maindet"])) == "sqlserverinfo")) {
                                    __w.Write("\r\n<div style=\"height:4px\"></div>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" id=\"sqlServerTable\">\r\n        <tr>\r\n            <td valign=\"middle\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\">\r\n                <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/sqlserver16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />\r\n                <strong> SQL Server Information</strong>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
                                    // Stays empty when the license grants access. Without access,
                                    // the inner table gets a top border and the FeatureError page
                                    // is run first.
                                    string sqlServerTableBorderCss = "";
                                    if ((!this.License.HasAccessToFeatures())) {
                                        sqlServerTableBorderCss = "border-top:1px solid #CCCCCC;";
                                        // Server.Execute runs FeatureError.aspx within this
                                        // request, passing assetpage=1 and the
                                        // ScanSqlServerClusterInfo member cast to its integer
                                        // value as the feature parameter.
                                        this.Server.Execute((((LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=") 
                                                        + ((int)(LS.Enums.Feature.ScanSqlServerClusterInfo)))));
                                    }
                                    __w.Write("\r\n\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServerTableBorderCss));
                                    __w.Write("\">\r\n                    ");
                                    // When SqlServers is empty, the message is written and the
                                    // loop below runs zero times.
                                    if ((this.SqlServers.Count == 0)) {
                                        __w.Write("\r\n                        <br />&nbsp; No SQL server information found\r\n                    ");
                                    }
                                    // _instances holds the ids already rendered, as strings. An
                                    // entry whose SqlServerId repeats an earlier one is skipped
                                    // entirely, so ids 5, 7, 5 produce two blocks, for 5 and then
                                    // 7.
                                    System.Collections.Generic.List<string> _instances = new System.Collections.Generic.List<string>();
                                    // Index loop from 0 to Count - 1. An empty list gives a bound
                                    // of -1 and no iteration.
                                    for (int i = 0; (i <= (this.SqlServers.Count - 1)); i++) {
                                        SqlServer sqlServer = this.SqlServers[i];
                                        if ((!_instances.Contains(sqlServer.SqlServerId.ToString()))) {
                                            _instances.Add(sqlServer.SqlServerId.ToString());
                                            __w.Write("\r\n                            <tr class=\"sml\" >\r\n                                <td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">SQL Instance</td>\r\n\r\n                                <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td width=\"20\" align=\"center\" valign=\"top\" ><img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/server_database.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lef sqlServerTableTr\" style=\"white-space: nowrap\">\r\n                                    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                        <tr>\r\n                                            <td  align=\"right\"><strong>Edition:&nbsp;</strong></td>\r\n                                            <td class=\"stippel\">");
                                            // The Edition row joins DisplayVersion and SkuName
                                            // with a space. The License row below repeats SkuName
                                            // alone.
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.DisplayVersion));
                                            __w.Write(" ");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.SkuName));
                                            __w.Write("</td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td  align=\"right\"><strong>License:&nbsp;</strong></td>\r\n                                            <td class=\"stippel\">");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.SkuName));
                                            __w.Write("</td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td  align=\"right\"><strong>Service name:&nbsp;</strong></td>\r\n                                            <td class=\"stippel\">");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.ServiceName));
                                            __w.Write("</td>\r\n                                        </tr>\r\n                                        ");
                                            // The InstanceName and InstanceId rows appear only
                                            // when the value is non-empty. A blank value hides the
                                            // row even for licensed users.
                                            if (!string.IsNullOrEmpty(sqlServer.InstanceName)) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td  align=\"right\"><strong> Cluster network name:&nbsp;</strong></td>\r\n                                                ");
                                                if (this.License.HasAccessToFeatures()) {
                                                    __w.Write("\r\n                                                    <td class=\"stippel\">");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.InstanceName));
                                                    __w.Write("</td>\r\n                                                ");
                                                }
                                                else {
                                                    // Without feature access, the value is replaced by
                                                    // an external link that carries
                                                    // FeatureGatingQuerystring, HTML-encoded, in its
                                                    // data parameter. The same replacement cell is used
                                                    // for each gated field below.
                                                    __w.Write("\r\n                                                    <td><a href=\"https://www.product.example/sql-server-cluster-scanning/?data=");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                                    __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n                                                ");
                                                }
                                                __w.Write("\r\n                                            </tr>\r\n                                        ");
                                            }
                                            if (!string.IsNullOrEmpty(sqlServer.InstanceId)) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td  align=\"right\"><strong>Instance ID:&nbsp;</strong></td>\r\n                                                ");
                                                if (this.License.HasAccessToFeatures()) {
                                                    __w.Write("\r\n                                                    <td class=\"stippel\">");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.InstanceId));
                                                    __w.Write("</td>\r\n                                                ");
                                                }
                                                else {
                                                    __w.Write("\r\n                                                    <td><a href=\"https://www.product.example/sql-server-cluster-scanning/?data=");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                                    __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n                                                ");
                                                }
                                                __w.Write("\r\n                                            </tr>\r\n                                        ");
                                            }
                                            __w.Write("\r\n                                        <tr>\r\n                                            <td  align=\"right\"><strong>Version:&nbsp;</strong></td>\r\n                                            <td class=\"stippel\">");
                                            // The Version and Service Pack rows are written for
                                            // every instance even when empty. File version, Wow64,
                                            // Language, Install path and Data path rows each
                                            // depend on their own value check.
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.Version));
                                            __w.Write("</td>\r\n                                        </tr>\r\n                                        ");
                                            if (!string.IsNullOrEmpty(sqlServer.FileVersion)) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td  align=\"right\"><strong>File version:&nbsp;</strong></td>\r\n                                                <td class=\"stippel\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.FileVersion));
                                                __w.Write("</td>\r\n                                            </tr>\r\n                                        ");
                                            }
                                            __w.Write("\r\n                                        <tr>\r\n                                            <td  align=\"right\"><strong>Service Pack:&nbsp;</strong></td>\r\n                                            <td class=\"stippel\">");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.SpLevel));
                                            __w.Write("</td>\r\n                                        </tr> \r\n                                        ");
                                            // IsWow64 is compared with null below, so it is
                                            // nullable. A null value's ToString is empty and hides
                                            // the row. Any other value shows the row, with True
                                            // only for 1, so 0 or 2 print False.
                                            if (!string.IsNullOrEmpty(sqlServer.IsWow64.ToString())) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td  align=\"right\"><strong>Wow64:&nbsp;</strong></td>\r\n                                                <td class=\"stippel\">");
                                                if (((sqlServer.IsWow64 == 1) 
                                                            && (sqlServer.IsWow64 != null))) {
                                                    __w.Write("True");
                                                }
                                                else {
                                                    __w.Write("False");
                                                }
                                                __w.Write("</td>\r\n                                            </tr>\r\n                                        ");
                                            }
                                            if (!string.IsNullOrEmpty(sqlServer.LanguageName)) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td  align=\"right\"><strong>Language:&nbsp;</strong></td>\r\n                                                <td class=\"stippel\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.LanguageName));
                                                __w.Write("</td>\r\n                                            </tr>\r\n                                        ");
                                            }
                                            if (!string.IsNullOrEmpty(sqlServer.InstallPath)) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td  align=\"right\"><strong>Install path:&nbsp;</strong></td>\r\n                                                <td class=\"stippel\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.InstallPath));
                                                __w.Write("</td>\r\n                                            </tr>\r\n                                        ");
                                            }
                                            if (!string.IsNullOrEmpty(sqlServer.DataPath)) {
                                                __w.Write("\r\n                                            <tr>    \r\n                                                <td align=\"right\"><strong>Data path:&nbsp;</strong></td>\r\n                                                <td class=\"stippel\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.DataPath));
                                                __w.Write("</td>\r\n                                            </tr>\r\n                                        ");
                                            }
                                            __w.Write("\r\n                                        <tr>\r\n                                            <td  align=\"right\"><strong>Authentication:&nbsp;</strong></td>\r\n                                            ");
                                            if (this.License.HasAccessToFeatures()) {
                                                __w.Write("\r\n                                                <td class=\"stippel\">");
                                                // Authentication equal to 1 prints the description
                                                // of WindowsAuthentication. Every other value,
                                                // including null, prints MixedMode's description.
                                                // Both texts come from
                                                // LS.Extensions.EnumExtension.GetDescription.
                                                __w.Write((sqlServer.Authentication == 1)
                                                                ? LS.Extensions.EnumExtension.GetDescription<LS.Enums.SqlServerAuthentication>(
                                                                        LS.Enums.SqlServerAuthentication.WindowsAuthentication)
                                                                : LS.Extensions.EnumExtension.GetDescription<LS.Enums.SqlServerAuthentication>(
                                                                        LS.Enums.SqlServerAuthentication.MixedMode));
                                                __w.Write("</td>\r\n                                            ");
                                            }
                                            else {
                                                __w.Write("\r\n                                                <td><a href=\"https://www.product.example/sql-server-cluster-scanning/?data=");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                                __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n                                            ");
                                            }
                                            __w.Write("\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td align=\"right\"><strong>Clustered:&nbsp;</strong></td>\r\n                                            ");
                                            if (this.License.HasAccessToFeatures()) {
                                                __w.Write("\r\n                                                <td class=\"stippel\">");
                                                // IsClustered goes through HtmlEncode(object), which
                                                // prints the boolean as True or False.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.IsClustered));
                                                __w.Write("</td>\r\n                                            ");
                                            }
                                            else {
                                                __w.Write("\r\n                                                <td><a href=\"https://www.product.example/sql-server-cluster-scanning/?data=");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                                __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n                                            ");
                                            }
                                            __w.Write("\r\n                                        </tr>\r\n                                        ");
                                            // The Cluster name row requires both a non-null
                                            // Cluster and IsClustered true. A Cluster object on a
                                            // non-clustered instance is not named here, though its
                                            // nodes can still be listed further down.
                                            if (((sqlServer.Cluster != null) 
                                                        && sqlServer.IsClustered)) {
                                                __w.Write("\r\n                                            <tr>\r\n                                                <td align=\"right\"><strong>Cluster name:&nbsp;</strong></td>\r\n                                                ");
                                                if (this.License.HasAccessToFeatures()) {
                                                    __w.Write("\r\n                                                    <td class=\"stippel\">");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(sqlServer.Cluster.Name));
                                                    __w.Write("</td>\r\n                                                ");
                                                }
                                                else {
                                                    __w.Write("\r\n                                                    <td><a href=\"https://www.product.example/sql-server-cluster-scanning/?data=");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                                    __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n                                                ");
                                                }
                                                __w.Write("\r\n                                            </tr>\r\n                                        ");
                                            }
                                            __w.Write("\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        \r\n                            ");
                                            // The services table is written only when the instance
                                            // has at least one service. A null Name, or a
                                            // StartupType or State without a value, prints as an
                                            // empty cell.
                                            if (sqlServer.Services.Any()) {
                                                __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" >&nbsp;</td>\r\n                                    <td class=\"lef sqlServerTableTr\" style=\"white-space: nowrap\">\r\n                                        <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"sqlServerTable\">  \r\n                                            <tr>\r\n                                                <td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Service Name</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Start Mode</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">State</td>\r\n                                            </tr>\r\n\r\n                                            ");
                                                foreach (SqlServerService service in sqlServer.Services) {
                                                    __w.Write("\r\n                                                <tr>\r\n                                                    <td><img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/services.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                                    <td class=\"stippel\">");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(((service.Name != null) 
                                                                        ? service.Name
                                                                        : "")));
                                                    __w.Write("</td>\r\n                                                    <td class=\"stippel\" align=\"right\">");
                                                    // For a nullable value, ToString returns the
                                                    // underlying value's text once HasValue has been
                                                    // confirmed.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode((service.StartupType.HasValue
                                                                        ? service.StartupType.ToString()
                                                                        : "")));
                                                    __w.Write("</td>\r\n                                                    <td class=\"stippel\" align=\"right\">");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode((service.State.HasValue
                                                                        ? service.State.ToString()
                                                                        : "")));
                                                    __w.Write("</td>\r\n                                                </tr>\r\n                                            ");
                                                }
                                                __w.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                                            }
                                            // The database table header is written whenever
                                            // Databases has any entry. Rows whose Name fails the
                                            // LS.Strings.IsDBNullOrEmpty check are skipped, so a
                                            // list of only unnamed databases shows just the
                                            // header.
                                            if (sqlServer.Databases.Any()) {
                                                __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" >&nbsp;</td>\r\n                                    <td class=\"lef sqlServerTableTr\" style=\"white-space: nowrap\">\r\n                                        <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"sqlServerTable\">  \r\n                                            <tr>\r\n                                                <td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Database</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Data size (Kb)</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Log size (Kb)</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Log used (Kb)</td>\r\n                                            </tr>\r\n\r\n                                            ");
                                                foreach (SqlServerDatabase database in sqlServer.Databases) {
                                                    if (!LS.Strings.IsDBNullOrEmpty(database.Name)) {
                                                        __w.Write("\r\n                                                    <tr>\r\n                                                    <td><img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/database_SQL.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                                    <td class=\"stippel\">");
                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(database.Name));
                                                        __w.Write("</td>\r\n                                                    <td class=\"stippel\" align=\"right\">");
                                                        try {
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToDouble(database.DataFilesSizeKb).ToString("##,#")));
                                                        }
                                                        catch {
                                                        }
                                                        __w.Write("</td>\r\n                                                    <td class=\"stippel\" align=\"right\">");
                                                        try {
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToDouble(database.LogFilesSizeKb).ToString("##,#")));
                                                        }
                                                        catch {
                                                        }
                                                        __w.Write("</td>\r\n                                                    <td class=\"stippel\" align=\"right\">");
                                                        try {
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Convert.ToDouble(database.LogFilesUsedSizeKb).ToString("##,#")));
                                                        }
                                                        catch {
                                                        }
                                                        __w.Write("</td>\r\n                                                    </tr>\r\n                                                ");
                                                    }
                                                }
                                                __w.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                                            }
                                            // The cluster node table requires a non-null Cluster
                                            // with at least one node. The && short-circuit keeps
                                            // ClusterNodes from being read when Cluster is null.
                                            if (((sqlServer.Cluster != null) 
                                                        && sqlServer.Cluster.ClusterNodes.Any())) {
                                                __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" >&nbsp;</td>\r\n                                    <td class=\"lef sqlServerTableTr\" style=\"white-space: nowrap; border-bottom: 1px dotted #E1E1E1;\">\r\n                                        <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"sqlServerTable\">  \r\n                                            <tr>\r\n                                                <td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Cluster node</td>\r\n                                            </tr>\r\n                                            ");
                                                // Licensed users see every node. Others get a single
                                                // placeholder row with the external link instead of
                                                // the list.
                                                if (this.License.HasAccessToFeatures()) {
                                                    foreach (SqlServerClusterNode node in sqlServer.Cluster.ClusterNodes) {
                                                        __w.Write("\r\n                                                    <tr>\r\n                                                        <td><img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/cluster16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                                        ");
                                                        // A node links to its asset page only when
                                                        // LinkedAssetId has a value greater than zero. The
                                                        // id fills both href and rel, and the popup class
                                                        // picks up the hover colour from the head styles.
                                                        // Otherwise the node name is written as plain text.
                                                        if ((node.LinkedAssetId.HasValue 
                                                                    && (0 < node.LinkedAssetId))) {
                                                            __w.Write("\r\n                                                               <td class=\"stippel\">\r\n                                                                   <a href=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("asset.aspx?AssetId=");
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(node.LinkedAssetId));
                                                            __w.Write("\" class=\"popup\" rel=\"");
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(node.LinkedAssetId));
                                                            __w.Write("\">");
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(node.Name));
                                                            __w.Write("</a>\r\n                                                               </td>\r\n                                                           ");
                                                        }
                                                        else {
                                                            __w.Write("\r\n                                                               <td class=\"stippel\">");
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(node.Name));
                                                            __w.Write("</td>\r\n                                                           ");
                                                        }
                                                        __w.Write("\r\n                                                    </tr>\r\n                                                ");
                                                    }
                                                }
                                                else {
                                                    __w.Write("\r\n                                                <tr>\r\n                                                    <td><img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/cluster16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                                    <td>\r\n                                                        <a href=\"https://www.product.example/sql-server-cluster-scanning/?data=");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                                    __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            ");
                                                }
                                                __w.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                                            }
                                        }
                                    }
                                    // Closes the inner SQL Server table that follows the optional
                                    // FeatureError output.
                                    __w.Write("\r\n                </table>\r\n                ");
                                }
                                // Written whenever maindet is not software, features, licenses or
                                // antivirus, right after the SQL Server branch when that branch
                                // ran.
                                __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
                            }
                        }
                    }
                }
        }

    /// <summary>
    /// Configures the page before its lifecycle continues: asset.master as master, UTF-8 responses,
    /// no view state and no event validation, then culture setup and the two content templates. The
    /// names "assethead" and "assetdetail" must match ContentPlaceHolder IDs in the master, since
    /// content with an unmatched name makes the master raise an error.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(softcomp_aspx __ctrl) {
        __ctrl.MasterPageFile = "~/asset.master";
        __ctrl.ResponseEncoding = "utf-8";
        // View state can stay off because the visible output comes from render delegates, with no
        // server controls whose values must round-trip between requests.
        __ctrl.EnableViewState = false;
        __ctrl.EnableEventValidation = false;
        // Culture is initialized before the templates are attached, so it is in place by the time
        // the render delegates format values.
        this.InitializeCulture();
        this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
        this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // These two line-break literals are the only parsed children of the page itself. All
        // visible content lives in the two templates.
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
    }

    /// <summary>
    /// Order matters: base initialization first, then the control tree (which sets MasterPageFile
    /// before the master is loaded), then the shared dependencies, and finally ValidateInput.
    /// ValidateInput makes later reads of the query string, form and cookie collections subject to
    /// request validation, so a value that looks like markup raises HttpRequestValidationException
    /// when first read.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
        this.AddWrappedFileDependencies(global::ASP.softcomp_aspx.__fileDependencies);
        this.Request.ValidateInput();
    }

    /// <summary>
    /// Returns a fixed constant instead of computing a hash, so every instance of this page type
    /// reports the same value.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        return -522023358;
    }

    /// <summary>
    /// Hands the request straight to the base page, which runs the full page lifecycle and, through
    /// it, the render delegates above.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}

}
