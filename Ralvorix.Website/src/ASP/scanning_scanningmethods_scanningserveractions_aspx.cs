/*
 * Serves the pop-up forms of a scanning settings screen: each GET names one form in its "action"
 * query value, and only that form's markup is written back. Construction loads a shared string
 * resource once. FrameworkInitialize then points the page at that resource, builds nine HtmlForm
 * objects through the __BuildControl methods, and attaches render methods to the page and to most
 * of the forms. At render time __Render__control1 chooses a form and calls RenderControl on it by
 * its Controls index, which passes control to that form's own render method. The form render
 * methods splice resource slices, query values, database rows and child controls, reached by
 * index, into the output, and read inherited members such as AssetTypes, CurrentInformation and
 * AwsRegions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.Models;
using LS.Extensions;
using System.IO;
using Newtonsoft.Json;

namespace ASP
{
    /// <summary>
    /// Page class for ScanningServerActions.aspx. Each GET request picks one pop-up form through
    /// the "action" query value and renders only that form's markup.
    /// </summary>
    public class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Every construction sets the virtual path. The static block below runs only until
        /// __initialized becomes true, so later instances reuse the resource and the dependency
        /// list that the first instance read, without reading them again.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public scanning_scanningmethods_scanningserveractions_aspx()
        {
            // The path must name the .aspx that this class renders. It is the same path as the
            // first file dependency registered below, and the two must be changed together.
            this.AppRelativeVirtualPath = "~/Scanning/ScanningMethods/ScanningServerActions.aspx";
            // The string resource and the file dependencies are static and shared by every
            // instance. They are loaded once, on the first construction of the page type.
            if (!scanning_scanningmethods_scanningserveractions_aspx.@__initialized)
            {
                // WriteUTF8ResourceString and CreateResourceBasedLiteralControl take their markup
                // from this one resource by offset and length. It therefore has to be loaded
                // before any build or render method in this class runs.
                scanning_scanningmethods_scanningserveractions_aspx.@__stringResource = this.ReadStringResource();
                // These two paths are the files whose change invalidates this page type, so they
                // must match the real .aspx and code-behind paths.
                string[] dependencies = new string[2];
                dependencies[0] = "~/Scanning/ScanningMethods/ScanningServerActions.aspx";
                dependencies[1] = "~/Scanning/ScanningMethods/ScanningServerActions.aspx.cs";
                // The wrapped list is kept in a static field. FrameworkInitialize hands it to
                // AddWrappedFileDependencies for each instance, so every page object carries the
                // same two dependencies.
                scanning_scanningmethods_scanningserveractions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after both static fields have their values, so any later
                // construction that finds it true also finds the resource and the dependency list
                // filled.
                scanning_scanningmethods_scanningserveractions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Renders the scanning-text upload form. Controls[0] is FileText and Controls[1] is btnOK,
        /// in the order __BuildControlfrmUploadScanningText adds them.
        /// </summary>
        private void __RenderfrmUploadScanningText(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                // The resource offset and length select a fixed slice of static markup. They must
                // stay paired with the string resource, or the output is cut mid-tag.
                this.WriteUTF8ResourceString(__w, 1208, 270, true);
                // Controls[0] is the FileText upload box. It lands between the resource slice that
                // opens the form's table and the literal that closes the cell, row and table
                // around it.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write(@"</td>
           
             </tr>
        </table>
        
        <span style=""color: red;"">");
                // The "error" query value is echoed under the upload box, so it is HTML-encoded. A
                // missing value renders as an empty span.
                __w.Write(Server.HtmlEncode(Request["error"]));
                __w.Write(@"</span>
   
        <div style=""visibility: hidden"">
            ");
                // The Upload button stays in the markup so the form can post, but it sits in a
                // hidden div so the pop-up's own buttons drive the submit.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write(@"
        </div>

        <div style=""visibility:hidden; text-align: center; vertical-align: central"" id=""loading"" >
            <img src=""");
                // PathPrefix is written in front of every image and page path in these forms, so
                // each path is built from the same prefix. The loading block starts hidden, with a
                // spinner image and a Processing File caption, and its id is loading.
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/loading.gif"" />
            <br class=""clear""/>
            <span>Processing File ...</span>
        </div>
    ");
            }
        }

        /// <summary>
        /// Renders the add-exclusion form: asset-type checkboxes, the event log source list, and
        /// the scan-server picker. Controls[0] is the excludewindows text box.
        /// </summary>
        private void __RenderForm6(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                // Form6's output is built from five resource slices with live values spliced in
                // between them. The order of the writes below is therefore the order of the
                // markup, and moving a write moves that value to a different place in the form.
                __w.Write(@"
    ");
                // Every scan server is read up front, because the row count decides below whether
                // a picker or a single hidden field is emitted.
                DataTable assetlist = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
                // Each slice starts where the previous one ended: 1894 + 2243 = 4137, 4137 + 554 =
                // 4691 and 4691 + 612 = 5303. To insert new output, a slice is split, and the two
                // halves must still cover the same range.
                this.WriteUTF8ResourceString(__w, 1894, 2243, true);
                __w.Write(global::LS.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 4137, 554, true);
                // The excludewindows text box is the only server control that __BuildControlForm6
                // adds, so 0 is the only index that exists in this form's Controls.
                parameterContainer.Controls[0].RenderControl(__w);
                this.WriteUTF8ResourceString(__w, 4691, 612, true);

                // AssetTypes must have the AssetType, AssetTypeIcon16 and AssetTypename columns,
                // because all three are read by name for every row that is written. A row whose
                // AssetType prints as -1 is skipped before any of them is read.
                foreach (DataRow dr in AssetTypes.Rows)
                {
                    // AssetType "-1" is never offered as an exclusion choice.
                    if (!dr["AssetType"].ToString().Equals("-1"))
                    {

                        __w.Write(@"
                                <tr>
                                    <td>
                                        <label><input type=""checkbox"" class=""chkbxTypeExclusion"" value=""");
                        // The checkbox value is the AssetType of the row, encoded for the
                        // attribute. The icon file name and the display name come from the same
                        // row, so a checkbox, its icon and its text always match.
                        __w.Write(HttpUtility.HtmlEncode(dr["AssetType"]));
                        __w.Write(@""">
                                        <img alt="""" width=""16"" height=""16"" align=""absbottom"" src=""");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write(@"images/");
                        __w.Write(HttpUtility.HtmlEncode(dr["AssetTypeIcon16"]));
                        __w.Write(@"""/>&nbsp;");
                        __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"]));
                        // Each written row also adds a hidden input named excludedTypes with an
                        // empty value. A list that offers five asset types therefore carries five
                        // such inputs, one per row.
                        __w.Write(@"</label>
                                    </td>
                                    <td><input type=""hidden"" id=""excludedTypes"" name=""excludedTypes"" value=""""></td>
                                </tr>
                            ");
                    }


                }

                // 5303 + 1847 = 7150, which is where the next slice begins, after the event source
                // rows. The slice at 5303 therefore covers the markup between the asset type list
                // and the event source table.
                this.WriteUTF8ResourceString(__w, 5303, 1847, true);

                // Event sources are grouped by source, type and code, with the most frequent
                // combination first. The count column shows how many log entries each row covers.
                DataTable dtbl = DB.ExecuteDataset(@"SELECT DISTINCT tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename,tblNtlog.Eventtype, tblNtlog.Eventcode ORDER BY total DESC");
                // The query returns one row per distinct combination of source, type and code. A
                // source that logs two different event codes therefore shows up as two rows, each
                // with its own count.
                foreach (System.Data.DataRow dr in dtbl.Rows)
                {
                    __w.Write(@"
    
                    <tr title=""");
                    // The source name is written twice: as the row's tooltip here and as the
                    // visible second cell further down. Both copies are HTML-encoded.
                    __w.Write(HttpUtility.HtmlEncode(dr["Sourcename"]));
                    __w.Write(@""" id=""");
                    // The event code is written as the row's id attribute and again as the visible
                    // third cell.
                    __w.Write(HttpUtility.HtmlEncode(dr["Eventcode"]));
                    __w.Write(@""">
                        <td><img src=""");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"images/");
                    // getEventIcon returns an image file name for the event type and is written
                    // without encoding.
                    __w.Write(LS.General.getEventIcon(dr["Eventtype"]));
                    __w.Write(@""" /></td>
                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(dr["Sourcename"]));
                    __w.Write(@"</td>
                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(dr["Eventcode"]));
                    __w.Write(@"</td>
                        <td style=""text-align:right"">");
                    // total is the COUNT of EventlogID values for the row's combination. Because
                    // of ORDER BY total DESC, a combination with 120 log entries is listed above
                    // one with 7.
                    __w.Write(HttpUtility.HtmlEncode(dr["total"]));
                    __w.Write(@"</td>
                        <td class=""dummy"">");
                    // SourcenameID sits in a "dummy" cell, which keeps it hidden while still
                    // readable by script.
                    __w.Write(HttpUtility.HtmlEncode(dr["SourcenameID"]));
                    __w.Write(@"</td>
                    </tr>
    

  
                ");

                }

                // 7150 + 667 = 7817, which is the start of the slice that is written only when the
                // server picker is shown. This slice is written in both branches.
                this.WriteUTF8ResourceString(__w, 7150, 667, true);
                // With more than one scan server the user picks servers from a checkbox list. With
                // one or none, a hidden "server<name>" field stands in for a checked box.
                if (assetlist.Rows.Count > 1)
                {

                    // This slice opens the picker table and runs only when there is more than one
                    // server. The rows below follow it, and the literal after the loop closes the
                    // table, div, cell, row and outer table.
                    this.WriteUTF8ResourceString(__w, 7817, 884, true);
                    // Servers come in Servername order from the query at the top of this method,
                    // and every one of them gets a checkbox row, whether or not it opened the
                    // pop-up.
                    foreach (System.Data.DataRow dr in assetlist.Rows)
                    {
                        __w.Write(@"
                                <tr ");
                        // The server that opened the pop-up is highlighted and pre-checked.
                        if (dr["Servername"].ToString() == Request["Servername"])
                        {
                            __w.Write(@"style=""background: lightblue;""");
                        }
                        __w.Write(@">
                                    <td style=""vertical-align: top;"">
                                        <input type=""checkbox"" name=""server");
                        // The field name is "server" followed by the encoded server name. A ticked
                        // box for a server named SCAN1 therefore posts serverSCAN1=on, since on is
                        // the value a checkbox posts when it has no value attribute.
                        __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                        __w.Write(@""" id=""server");
                        __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                        __w.Write(@""" style=""margin-top: 2px;"" ");
                        // This test repeats the highlight test, so a highlighted row is always a
                        // checked row. A missing Servername query value matches no server, which
                        // leaves every box unticked and no row highlighted.
                        if (dr["Servername"].ToString() == Request["Servername"])
                        {
                            __w.Write(@"checked=""checked""");
                        }
                        __w.Write(@"/>
                                    </td>
                                    <td style=""vertical-align: top;""><label for=""server");
                        __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                        __w.Write(@""">");
                        __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                        __w.Write(@"</label></td>
                                </tr>
                            ");
                    }
                    __w.Write(@"
                        </table>
                    </div>
                </td>
            </tr>
        </table>
    ");
                }
                else
                {
                    // The hidden input's value is "on", the same value a ticked checkbox posts.
                    // With Servername=SCAN1 the form posts serverSCAN1=on, just as if the picker
                    // had been shown with that box ticked. A missing Servername produces a field
                    // named only "server".
                    __w.Write(@"
        <input type=""hidden"" value=""on"" name=""server");
                    __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                    __w.Write(@""" id=""server");
                    __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                    __w.Write(@"""/>
    ");
                }
            }
        }

        /// <summary>
        /// Renders the add-scan-target form. Controls[0..24] follow the order in
        /// __BuildControladdscanningtargetfrm: Target, DomDNS, Adsi, DomNetbios, WorkgroupTxt,
        /// txtIpStart, txtIpend, txtPingTimeout, chPing, savePingedId, chWindows, chNewWindowsOnly,
        /// chNoSSH, SSHPort, SIPPort, chMon to chSun, txtRecurr, DNSCheck and enabledcheck.
        /// </summary>
        private void __Renderaddscanningtargetfrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                // The add form writes most of its inputs as fixed markup. Only the 25 server
                // controls in its Controls collection are reached by index, and the fixed markup
                // between them is the same for every request.
                __w.Write(@"
        <table id=""scanningTargetsTable"" style=""width:470px; table-layout: fixed"">
            <tr>
                <td style=""width:175px;"">
                    <span style=""margin-bottom: 10px;"">Target Type:
                        <img class=""unlimitedassetswarning hide"" alt="""" src=""");
                // The warning icon starts with the hide class, so it stays hidden unless something
                // removes that class from every element marked unlimitedassetswarning.
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/Warning16.png"" width=""16"" height=""16"" align=""right""/>
                    </span>
                </td>
                <td>
                    <select name=""ScanningTarget"" id=""ScanningTarget"" style=""width: 250px;"" class=""selectp"">
                        <option value=""8"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                // Each option value is a ScanningTargetType number, and client script keys the
                // visible rows on it. Changing a value here also changes which rows show. The
                // data-content attribute holds icon markup for the select widget.
                __w.Write(@"images/ou.gif'>&nbsp;<span>Active Directory Computer Path</span>"">Active Directory Computer Path</option>
                        <option value=""1"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/domain.gif'>&nbsp;<span>Active Directory Domain</span>"">Active Directory Domain</option>
                        <option value=""11"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/event.png'>&nbsp;<span>Active Directory Path (Eventlog only)</span>"">Active Directory Path (Eventlog only)</option>
                        <option value=""9"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/user.png'>&nbsp;<span>Active Directory User/Group Path</span>"">Active Directory User/Group Path</option>
                        <option value=""4"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/tag_green.png'>&nbsp;<span>Asset Group</span>"">Asset Group</option>
                        <option value=""5"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/mapping.png'>&nbsp;<span>Asset Type</span>"">Asset Type</option>
                        ");
                // The AWS Region choice is offered only while the server still lacks some regions.
                if (!ServerHasAllAwsRegions)
                {
                    __w.Write(@"
                            <option value=""12"" data-content=""<img width='16' height='16' align='absbottom' src='");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"images/aws16.png'>&nbsp;<span>AWS Region</span>"">AWS Region</option>
                        ");
                }
                // The options are listed alphabetically by label, not by value. The AWS Region
                // option falls into that order only in the requests where it is written.
                __w.Write(@"
                        <option value=""14"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/azure16.png'>&nbsp;<span>Azure</span>"">Azure</option>
                        <option value=""15"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/intune16.png'>&nbsp;<span>Intune</span>"">Intune</option>
                        <option value=""3"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/network.gif'>&nbsp;<span>IP Range</span>"">IP Range</option>
                        <option value=""13"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/office365_16.png'>&nbsp;<span>Office 365</span>"">Office 365</option>
                        <option value=""6"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/report.png'>&nbsp;<span>Report</span>"">Report</option>
                        <option value=""7"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/cok.png'>&nbsp;<span>Windows Computer</span>"">Windows Computer</option>
                        <option value=""10"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/event.png'>&nbsp;<span>Windows Computer (Eventlog only)</span>"">Windows Computer (Eventlog only)</option>
                        <option value=""2"" data-content=""<img width='16' height='16' align='absbottom' src='");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/workgroup.png'>&nbsp;<span>Workgroup (Deprecated)</span>"">Workgroup (Deprecated)</option>
                    </select>
                    &nbsp;<img align=""absbottom"" class=""ActiveScanning infoImageBalloon balloonoufilter"" style=""cursor: help; margin-bottom: 6px;margin-top:5px;"" src=""/images/unknown16.png"" width=""12"" height=""12"" rel=""LRalvorix will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups."">
                </td>
            </tr>
            <tr><td> &nbsp;</td><td></td></tr>
            
                <!-- LAN-1897 -->
                <tr class=""office365error"">
                    <td colspan=""2"">
                        <img src=""");
                // The error row is written on every request. Nothing in this method hides or shows
                // it, and it carries only the office365error class.
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/Error32.png"" alt=""error""/>
                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>
                    </td>
                </tr>

                <tr class=""ActiveScanning""><td> &nbsp;</td><td></td></tr>
            <tr class=""Target azureSubscription office365v2info intunev2info azureadinfo"">
                <td class=""Target""><label>Target: </label></td>
                <td class=""office365v2info intunev2info azureadinfo"" ><label>Target name: </label></td>
                <td class=""azureSubscription""><label>Subscription ID: </label></td>
                <td>");
                // Controls[0] is the Target box, a single input shared by the Target, Target name
                // and Subscription ID rows. The classes on the row and on its label cells decide
                // which label is shown next to it.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write(@"</td>
                </tr>
                <tr class=""DomainAS"">
                    <td><label>Domain DNS name: </label></td>
                    <td>");
                // Controls[1] through [4] are DomDNS, Adsi, DomNetbios and WorkgroupTxt, in that
                // order. Each sits in its own row, and the row's class names the kind of target it
                // belongs to.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write(@"</td>
                </tr>
                <tr class=""AdsiPath"">
                    <td><label >Adsi Path: </label></td>
                    <td>");
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write(@"&nbsp;&nbsp;<img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""/images/unknown16.png"" width=""12"" height=""12"" rel=""<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local""><br class=""clear"" /></td>
                </tr>
                <tr class=""DomainNetbios"">
                    <td><label>Domain (Netbios): </label></td>
                    <td>");
                // The DomainNetbios row holds DomNetbios, the fourth control added by the add-form
                // builder. It is distinct from the Netbiosdomain input that the edit form writes
                // as plain markup.
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write(@"</td>
                </tr>
                <tr class=""Workgroup"">
                    <td><label >Workgroup: </label></td>
                    <td>");
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write(@"</td>
                </tr>
               <tr class=""assetGroup"">
                    <td><label>Asset Group: &nbsp;&nbsp;<img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""/images/unknown16.png"" width=""12"" height=""12"" rel=""PPlease keep in mind that only assets that <br/>are already in the group will be scanned ""></label></td>
                    <td>
                        <select id=""assetGroupSelect"" name=""assetGroupSelect"" style=""width: 250px;"" class=""selectp"">
                            ");

                // Asset groups fill the group select; the value posted is AssetGroupID.
                foreach (System.Data.DataRow dr in assetGroups.Rows)
                {
                    // Each asset group becomes one option, and no option is pre-selected. The
                    // browser therefore shows the first group until the user picks another.
                    __w.Write(@"
                                   <option value=""");
                    __w.Write(HttpUtility.HtmlEncode(dr["AssetGroupID"]));
                    __w.Write(@""">");
                    __w.Write(HttpUtility.HtmlEncode(dr["AssetGroup"]));
                    __w.Write(@"</option>
                               ");
                }

                __w.Write(@"
                        </select>
                    </td>
                </tr>
                <tr class=""assetType"">
                    <td><label>Asset Type: &nbsp;&nbsp;<img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""/images/unknown16.png"" width=""12"" height=""12"" rel=""PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started""></label></td>
                    <td><select id=""assetType"" name=""assetType"" style=""width: 250px;"" class=""selectp"">
                        ");
                // This loop reads the Icon column, while Form6 reads AssetTypeIcon16. The
                // AssetTypes table must carry both columns for the two forms to render. Unlike
                // Form6, this loop offers every row, including an AssetType of -1.
                foreach (System.Data.DataRow dr in AssetTypes.Rows)
                {
                    __w.Write(@"
                               <option value=""");
                    // The option value is the AssetType number. The data-content attribute holds
                    // the icon and name markup, with the name encoded once inside it and once
                    // again as the option's plain text.
                    __w.Write(HttpUtility.HtmlEncode(dr["AssetType"]));
                    __w.Write(@""" data-content=""<img width='16' height='16' align='absbottom' src='");

                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"images/");
                    __w.Write(HttpUtility.HtmlEncode(dr["Icon"]));
                    __w.Write(@"'>&nbsp;<span>");
                    __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"]));
                    __w.Write(@"</span>"">");
                    __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"]));
                    __w.Write(@"</option>
                        ");
                }
                __w.Write(@"
                        </select>
                    </td>
                </tr>
                <tr class=""assetReport"">
                    <td><label>Report: &nbsp;&nbsp;<img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""/images/unknown16.png"" width=""12"" height=""12"" rel=""PPlease keep in mind that assets will only be <br/>scanned if they are already in this report""></label></td>
                    <td>
                        <select id=""report"" name=""report"" style=""width: 250px;"" class=""selectp"">
                            ");
                // For reports the option value is the report query itself, not an id.
                foreach (System.Data.DataRow dr in Reports.Rows)
                {
                    __w.Write(@"
                                   <option value=""");
                    __w.Write(HttpUtility.HtmlEncode(dr["Reportquery"]));
                    __w.Write(@""">");
                    __w.Write(HttpUtility.HtmlEncode(dr["ReportName"]));
                    __w.Write(@"</option>
                            ");
                }
                __w.Write(@"
                        </select>
                    </td>
                </tr>
                <tr class=""awsregions"">
                    <td valign=""top"">AWS Region:</td>
                    <td valign=""top"">
                        <table>
                            ");
                // An empty AwsRegions list shows a notice instead of checkboxes. The loop below
                // then writes nothing.
                if (AwsRegions.Count == 0)
                {
                    __w.Write(@"
                                <tr><td>All regions have been added.</td></tr>
                            ");
                }
                // Each region supplies RegionId, Icon and Name, and all three are HTML-encoded
                // before they are written. The hidden awsregions input that follows the loop
                // starts empty.
                foreach (var awsRegion in AwsRegions)
                {
                    __w.Write(@"
                            <tr>
                                <td>
                                    <input type=""checkbox"" value=""");
                    // Checkbox ids are built from RegionId, so each region's label points at its
                    // own box.
                    __w.Write(HttpUtility.HtmlEncode(awsRegion.RegionId));
                    __w.Write(@""" class=""awsregionchk"" id=""awsregionchk");
                    __w.Write(HttpUtility.HtmlEncode(awsRegion.RegionId));
                    __w.Write(@"""/>
                                </td>
                                <td>
                                    <label for=""awsregionchk");
                    __w.Write(HttpUtility.HtmlEncode(awsRegion.RegionId));
                    __w.Write(@""">
                                        <img width=""16"" height=16 align=absbottom src=""");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"images/");
                    // The region icon path is built from PathPrefix, images/ and the encoded Icon
                    // value, the same pattern the asset type icons use.
                    __w.Write(HttpUtility.HtmlEncode(awsRegion.Icon));
                    __w.Write(@""">&nbsp;
                                        ");
                    __w.Write(HttpUtility.HtmlEncode(awsRegion.Name));
                    __w.Write(@"
                                    </label>
                                </td>
                            </tr>
                        ");

                }

                // From here on, each RenderControl index must match its position in the build
                // order. Adding a control to the form shifts every later index.
                __w.Write(@"
                    </table>
                    <input type=""hidden"" value="""" id=""awsregions"" name=""awsregions""/>
                </td>
            </tr>
            <tr class=""office365info intuneinfo chromeosinfo airwatchinfo sccminfo"">
                <td><label>Credential:</label></td>
            </tr>
            <tr class=""office365info intuneinfo chromeosinfo airwatchinfo sccminfo"">
                <td>
                    <label for=""credname"" style=""margin-left: 15px;"">Name:</label>
                </td>
                <td>
                    <input type=""text"" id=""credname"" name=""credname"" style=""width: 250px;"" class=""required"" maxlength=""100""/>
                </td>
            </tr>
            <tr class=""office365info intuneinfo chromeosinfo airwatchinfo sccminfo"">
                <td>
                    <label for=""username"" style=""margin-left: 15px;"">Username:</label>
                </td>
                <td>
                    <input type=""text"" id=""username"" name=""username"" style=""width: 250px;"" class=""required""/>
                </td>
            </tr>
            <tr class=""office365info intuneinfo airwatchinfo sccminfo"">
                <td>
                    <label for=""password"" style=""margin-left: 15px;"">Password:</label>
                </td>
                <td>
                    <input type=""password"" id=""password"" name=""password"" style=""width: 250px;"" class=""required"" autocomplete=""off""/>
                </td>
            </tr>
            <tr class=""office365info intuneinfo airwatchinfo sccminfo"">
                <td></td>
                <td>
                    <input type=""checkbox"" class=""togglepassword"" id=""togglepassword""/>
                    <label for=""togglepassword"">Show password</label>
                </td>
            </tr>
            <tr class=""intuneinfo"">
                <td>
                    <label for=""applicationId"">Application ID:</label>
                </td>
                <td>
                    <input type=""text"" id=""applicationId"" name=""applicationId"" style=""width: 250px;"" class=""microsoftCloudServiceCredRequiredField""/>
                </td>
            </tr>
                <tr class=""azureResourceGroup"">
                    <td><label>[string 13151]</label></td>
                    <td><input type=""text"" id=""ResourceGroupFilter"" name=""ResourceGroupFilter"" style=""width: 250px;"" class=""nospecialsigns""/></td>
                </tr>
            <tr style=""position:relative;""><td>&nbsp;</td><td><div style=""position: absolute; left:23px;margin-bottom:10px; margin-top: -15px;"" id=""scanTime""></div></td></tr>
            <tr class=""IPAddress"">
                <td><label>IP Start: </label></td>
                <td>");
                // Controls[5] and [6] are txtIpStart and txtIpend. __Render__control1 writes their
                // ClientID values into script, so renaming either control also changes the
                // selectors that script builds.
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write(@"</td>
            </tr>    
            <tr class=""IPAddress"">
                <td><label>IP End: </label></td>
                <td>");
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write(@"</td>
            </tr>
            <tr class=""IPAddress"">
                <td><label>Ping Time-out: </label></td>
                <td>");
                // Controls[7] is txtPingTimeout. The word "seconds" after it is a plain label
                // written by this method, not part of the control.
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write(@"<label style=""padding: 3px;""> seconds</label></td>
            </tr>
            <tr class=""IPAddress""><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr class=""IPAddress"">
                <td>&nbsp;</td>
                <td>");
                // Controls[8] to [12] are chPing, savePingedId, chWindows, chNewWindowsOnly and
                // chNoSSH. Each is a CheckBox that writes its own label from its Text property, so
                // the markup here holds only the table cells around them.
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write(@"</td>
            </tr>
            <tr class=""IPAddress"">
                <td width=""90"">&nbsp;</td>
                <td>");
                parameterContainer.Controls[9].RenderControl(__w);
                __w.Write(@"</td>
            </tr>
            <tr class=""IPAddress"">
                <td width=""90"">&nbsp;</td>
                <td>");
                parameterContainer.Controls[10].RenderControl(__w);
                __w.Write(@"</td>
            </tr>
            <tr class=""IPAddress"">
                <td width=""90"">&nbsp;</td>
                <td>");
                parameterContainer.Controls[11].RenderControl(__w);
                __w.Write(@"</td>
            </tr>
            <tr class=""IPAddress"">
                <td width=""90"">&nbsp;</td>
                <td>");
                // Controls[12], chNoSSH, is the last of the IP option checkboxes. The Target
                // description textarea after it is plain markup with the name Description.
                parameterContainer.Controls[12].RenderControl(__w);
                __w.Write(@"</td>
            </tr>
            <tr class=""Description"">
                <td style=""vertical-align: top"">Target description:</td>
                <td><textarea id=""description"" name=""Description"" style=""width: 250px;height: 100px;"" class=""nospecialsigns"" maxlength=""1000""></textarea></td>
            </tr>

            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>
                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>

                <tr class=""IPAddress""><td>&nbsp;</td><td>&nbsp;</td></tr>
                <tr class=""IPAddress"">
                    <td><label style=""width:90px;"">SSH port: </label></td>
                    <td>");
                // Controls[13] and [14] are SSHPort and SIPPort, which their builders prefill with
                // 22 and 5060. Both rows carry the IPAddress class, like the other IP range
                // fields.
                parameterContainer.Controls[13].RenderControl(__w);
                __w.Write(@"</td>
                </tr>
                <tr class=""IPAddress"">
                    <td><label style=""width:90px;"">SIP port: </label></td>
                    <td>");
                // Right after SIPPort come the OU filter and site filter buttons and two hidden
                // dummy rows named ous and sites. None of these are server controls, so they do
                // not shift any index.
                parameterContainer.Controls[14].RenderControl(__w);
                __w.Write(@"</td>
                </tr>
                <tr class=""addbuttons""><td><a title=""OU filter"" class=""btn AddForm AddOUFilter""><img src=""../../images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px"">&nbsp;Add OU Filter</a>&nbsp;<img align=""absbottom"" class=""infoImageBalloon balloonoufilter""  style=""cursor: help; margin-bottom: 5px;"" src=""/images/unknown16.png"" width=""12"" height=""12"" rel=""IIf you add OU filters, Ralvorix will only scan the specified OUs and any sub-OUs contained within. <br/> Format example: OU=windows,OU=vista,DC=ralvorix,DC=local""></td></tr>
                <tr><td><a title=""Site filter"" class=""btn AddForm AddSiteFilter""><img src=""../../images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px"">&nbsp;Add Site Filter</a></td></tr>
                <tr class=""dummy"" axis=""ouvalues""><td><input type=""text"" name=""ous"" /></td></tr>
                <tr class=""dummy"" axis=""sitevalues""><td><input type=""text"" name=""sites"" /></td></tr>
            </table>

            <table border=""0"" cellspacing=""0"" cellpadding=""0"" class=""Schedule"">
            <tr><td>Target schedule:</td></tr>
                <tr><td>&nbsp;</td></tr>
                <tr>
                    <td class=""scheduleDay"" width=""100"">");
                parameterContainer.Controls[15].RenderControl(__w);
                // The time boxes are plain inputs with a 12:00 default. Only the day checkboxes
                // are server controls.
                __w.Write(@"</td>
                    <td> <input type=""text"" id=""txtMon"" name=""txtMon"" class=""time"" value=""12:00"" style=""width: 60px;""/>
                    </td>
                </tr>
                <tr>
                    <td class=""scheduleDay"">");
                // Controls[16] to [21] carry on with the weekdays from Tuesday to Sunday. Each is
                // paired with a plain time box named after its day, such as txtTue, that starts at
                // 12:00.
                parameterContainer.Controls[16].RenderControl(__w);
                __w.Write(@"</td>
                    <td> <input type=""text"" id=""txtTue"" name=""txtTue"" class=""time"" value=""12:00"" style=""width: 60px;""/>
                    </td>
                </tr>
                <tr>
                    <td class=""scheduleDay"">");
                parameterContainer.Controls[17].RenderControl(__w);
                __w.Write(@"</td>
                    <td><input type=""text"" id=""txtWed"" name=""txtWed"" class=""time"" value=""12:00"" style=""width: 60px;""/></td>
                </tr>
                <tr>
                    <td class=""scheduleDay"">");
                parameterContainer.Controls[18].RenderControl(__w);
                __w.Write(@"</td>
                    <td><input type=""text"" id=""txtThu"" name=""txtThu"" class=""time"" value=""12:00"" style=""width: 60px;""/></td>
                </tr>
                <tr>
                    <td class=""scheduleDay"">");
                parameterContainer.Controls[19].RenderControl(__w);
                __w.Write(@"</td>
                    <td><input type=""text"" id=""txtFri"" name=""txtFri"" class=""time"" value=""12:00"" style=""width: 60px;""/></td>
                </tr>
                <tr>
                    <td class=""scheduleDay"">");
                parameterContainer.Controls[20].RenderControl(__w);
                __w.Write(@"</td>
                    <td><input type=""text"" id=""txtSat"" name=""txtSat"" class=""time"" value=""12:00"" style=""width: 60px;""/></td>
                </tr>
                <tr>
                    <td class=""scheduleDay"">");
                parameterContainer.Controls[21].RenderControl(__w);
                __w.Write(@"</td>
                    <td><input type=""text"" id=""txtSun"" name=""txtSun"" class=""time"" value=""12:00"" style=""width: 60px;""/></td>
                </tr>
            </table>

            <table style="" margin-top: 5px;"" class=""Recurring"">
                <tr>
                    <td style=""width: 300px;"">
                        <input type=""checkbox"" id=""chRecurring"" name=""chRecurring""/>
                        <label for=""chRecurring"">Recurring every </label>
                        ");
                // Controls[22] is txtRecurr, an HtmlInputText that holds the interval number. The
                // unit comes from the plain minhourip select beside it, which offers Minutes and
                // Hour and has no option pre-selected.
                parameterContainer.Controls[22].RenderControl(__w);
                __w.Write(@"
                        <select style=""float: left; width: 77px; margin-left: 10px;"" id=""minhourip"" name=""minhourip"">
                            <option value=""Minutes"">Minutes</option>
                            <option value=""Hour"">Hour</option>
                        </select>
                    </td>
                </tr>
            </table>

            <table style=""margin-left: -6px; margin-top: 5px;"" class=""checkboxedend"">
            
                <tr class=""assetCollection"">
                    <td>");
                // Controls[23] is DNSCheck, which posts under the name chDNSg. Controls[24],
                // written next, is enabledcheck, which its builder ticks by default.
                parameterContainer.Controls[23].RenderControl(__w);
                __w.Write(@"</td>
                    <td>&nbsp;</td>
                </tr>
                <tr class=""enabled"">
                    <td>");
                parameterContainer.Controls[24].RenderControl(__w);
                __w.Write(@"</td>
                    <td>&nbsp;</td>
                </tr>
            </table>

            <table class=""unlimitedassetswarning hide"" style=""width: 100%; margin-bottom: 5px;"">
                <tr>
                    <td>
                        ");
                // Server.Execute writes the feature notice straight into the response at this
                // point. The table stays hidden ("hide") until script removes the class.
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 13);
                __w.Write(@"
                    </td>
                </tr>
            </table>
    ");
            }
        }

        /// <summary>
        /// Renders the edit form for an existing scan target. The "type" query value selects which
        /// fields are filled from CurrentInformation, so each field below only reads the columns
        /// that type's row holds.
        /// </summary>
        private void __RenderacteditscantargetFrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                // Unlike the add form, this form has no child controls. Every input is plain
                // markup with its current value written into place, and the values come from the
                // single CurrentInformation row.
                __w.Write(@"
        <table style=""width:500px"">
            <tr>
                <td style=""width:162px;"">
                    <span style=""margin-bottom: 10px;"">Scanning Type:
                        <img class=""unlimitedassetswarning hide"" alt="""" src=""");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/Warning16.png"" width=""16"" height=""16"" align=""right""/>
                    </span>
                </td>
                <td>
                    <div id=""EditType"" style=""float:left;"">
                        ");
                // int.Parse throws when "type" is missing or not numeric, so every edit request
                // must carry a numeric type.
                LS.Enums.ScanningTargetType scanningTargetType = (LS.Enums.ScanningTargetType)int.Parse((string)Request["type"]);
                __w.Write(@"
                        <img alt="""" width=""16"" height=""16"" src=""");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write(@"images/");
                // Casting an int to the enum accepts any number, so a type that is not a defined
                // member still reaches GetIcon and GetDescription. The icon file name and the
                // description are both HTML-encoded.
                __w.Write(HttpUtility.HtmlEncode(LS.Enums.ScanningTargetTypeMethods.GetIcon(scanningTargetType)));
                __w.Write(@""" align=""absbottom""/>
                        <span>");
                __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription(scanningTargetType)));
                // The next slice, which comes after the Adsi value, starts at 19206 + 1189 =
                // 20395. The cells for types 7, 10 and 14 and the domain DNS row are written
                // between the two slices.
                this.WriteUTF8ResourceString(__w, 19206, 1189, true);
                // Types 7 and 10 edit a single computer name, and the current value goes into
                // "target".
                if (Request["type"] == "7" || Request["type"] == "10")
                {
                    __w.Write(@"<td>
                   <input type=""text"" class=""required"" name=""target"" style=""width: 250px;"" value=""");

                    // For types 7 and 10, the Scantarget column holds the computer name. It is
                    // written into the same target input that types 14 and 1 fill from other
                    // columns.
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
                    __w.Write(@"""  />
                    ");
                    if (Request["type"] == "7")
                    {
                        // UniqueInformation carries the key of the record being edited, so the
                        // post can find it even after the visible fields change. For type 7 the
                        // key is ScheduleID.
                        __w.Write(@"
                        <input type=""hidden"" name=""UniqueInformation"" value=""");
                        __w.Write(HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                        __w.Write(@""" />
                    ");
                    }
                    __w.Write(@"
                </td>
                ");
                }
                // Type 14 reads its target from the Name column instead of Scantarget, and its
                // input has the id editAzureTarget. Client script can find it by that id.
                if (Request["type"] == "14")
                {
                    __w.Write(@"<td>
                    <input type=""text"" class=""required"" name=""target"" id=""editAzureTarget"" style=""width: 250px;"" value=""");

                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Name"]));
                    __w.Write(@"""  />
                </td>
                ");
                }
                __w.Write(@"

            </tr>
            <tr class=""DomainAS"">
                <td><label>Domain DNS name: </label></td>
                ");
                // For a domain (type 1), the key joins the DNS name and the upper-cased NetBIOS
                // name. Domainname corp.local with Netbiosname corp gives the key
                // corp.local(CORP).
                if (Request["type"] == "1")
                {
                    __w.Write(@"
                <td><input type=""text"" class=""required dns"" name=""DomDNS"" style=""width: 250px;"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
                    __w.Write(@"""/></td>
                <input type=""hidden"" name=""UniqueInformation"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
                    __w.Write(@"(");
                    // ToString runs before ToUpper, so a DBNull Netbiosname becomes an empty
                    // string, and the key then ends in empty parentheses, for example
                    // corp.local().
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"].ToString().ToUpper()));
                    __w.Write(@")"" />
                ");
                }
                __w.Write(@"
            </tr>
            <tr class=""AdsiPath"">
                <td><label >Adsi Path: </label></td>
                <td>
                    <input type=""text"" class=""required adsi"" name=""adsi"" style=""width: 250px;"" value=""");

                // Types 8, 9 and 11 are path-based targets, and they keep the path in Scantarget.
                if (Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "11")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
                }
                this.WriteUTF8ResourceString(__w, 20395, 273, true);
                // Type 8 places its ScheduleID key here, after the Adsi path, in the same way
                // types 7, 10 and 11 place theirs in their own cells.
                if (Request["type"] == "8")
                {
                    __w.Write(@"
                        <input type=""hidden"" name=""UniqueInformation"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                    __w.Write(@""" />
                    ");
                }
                __w.Write(@"
                </td>
            </tr>
            
            <tr class=""DomainNetbios"">
                <td><label>Domain");
                // The label reads "Domain/Workgroup" for single-computer types, because such a
                // computer may belong to a workgroup.
                if (int.Parse(Request["type"]) == 7 || int.Parse(Request["type"]) == 10)
                {
                    __w.Write("/Workgroup");
                }
                __w.Write(@" (Netbios): </label></td>
                <td>
                    <input type=""text"" class=""required netbios"" name=""Netbiosdomain"" style=""width: 250px;"" value=""");

                // The NetBIOS box takes Netbiosdomain for path and computer types, but Netbiosname
                // for domains.
                if (Request["type"] == "8" || Request["type"] == "7" || Request["type"] == "9" || Request["type"] == "10" || Request["type"] == "11")
                {
                    // Type 1 fills this box from Netbiosname, while the path and computer types
                    // fill it from Netbiosdomain. Workgroups (type 2) and the other types leave it
                    // empty.
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosdomain"]));
                }
                else if (Request["type"] == "1")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"]));
                }
                __w.Write(@"""/>
                    ");
                // Types 10 and 11 place their ScheduleID key inside the NetBIOS cell, because that
                // is the first cell where both types have their own field.
                if (Request["type"] == "10" || Request["type"] == "11")
                {
                    __w.Write(@"
                    <input type=""hidden"" name=""UniqueInformation"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                    __w.Write(@""" />
                    ");
                }
                __w.Write(@"
                </td>

            </tr>
            <tr class=""Workgroup"">
                <td><label >Workgroup: </label></td>
                ");
                // For a workgroup (type 2), the Workgroup column is the only value this row reads.
                // Its input is 230px wide, not the 250px used elsewhere.
                if (Request["type"] == "2")
                {
                    __w.Write(@"
                <td><input type=""text"" name=""workgroup"" class=""required"" style=""width: 230px;"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
                    // For workgroups (type 2) the workgroup name is both the visible value and the
                    // record key.
                    __w.Write(@""" /> <input type=""hidden"" name=""UniqueInformation"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
                    __w.Write(@""" /></td>
                ");
                }
                // 20668 + 343 = 21011, which is the start of the slice that follows the type 4
                // cell. The slices keep their order whether or not a type's cell is written
                // between them.
                this.WriteUTF8ResourceString(__w, 20668, 343, true);
                if (Request["type"] == "4")
                {
                    __w.Write(@"
                <td>
                    <select id=""assetGroupSelect"" name=""assetGroupSelect"" style=""width: 250px;"" class=""selectp"">
                        ");
                    // The group list is the same assetGroups table that the add form uses. If no
                    // AssetGroupID matches the stored one, no option is selected and the browser
                    // shows the first group.
                    foreach (System.Data.DataRow dr in assetGroups.Rows)
                    {
                        // The current group is marked selected by comparing ids as strings.
                        if (CurrentInformation["AssetGroupID"].ToString() == dr["AssetGroupID"].ToString())
                        {
                            __w.Write(@"
                            <option value=""");
                            __w.Write(HttpUtility.HtmlEncode(dr["AssetGroupID"]));
                            __w.Write(@""" ");
                            __w.Write(@" selected >");
                            __w.Write(HttpUtility.HtmlEncode(dr["AssetGroup"]));
                            __w.Write(@"</option>
                        ");
                        }
                        else
                        {
                            __w.Write(@"
                               <option value=""");
                            __w.Write(HttpUtility.HtmlEncode(dr["AssetGroupID"]));
                            __w.Write(@""" ");
                            __w.Write(@"  >");
                            __w.Write(HttpUtility.HtmlEncode(dr["AssetGroup"]));
                            __w.Write(@"</option>
                        ");
                        }
                    }
                    __w.Write(@"   
                    </select>
                    <input type=""hidden"" name=""UniqueInformation"" value=""");

                    // Asset group, asset type and report targets (4, 5, 6) all use
                    // AssetGroupScanID as their record key.
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                    __w.Write(@""" />
                </td>
                ");
                }
                this.WriteUTF8ResourceString(__w, 21011, 363, true);
                // Type 5 adds selected="selected" inside a single option write, whereas type 4
                // writes the selected and unselected options in two separate branches.
                if (Request["type"] == "5")
                {
                    __w.Write(@"
                <td>
                    
                    <select id=""assetType"" name=""assetType"" ");
                     __w.Write(@" style=""width: 250px;""");
                    __w.Write(@"class=""selectp"">
                    ");
                    foreach (System.Data.DataRow dr in AssetTypes.Rows)
                    {

                        __w.Write(@"
                        <option value=""");
                        __w.Write(HttpUtility.HtmlEncode(dr["AssetType"]));
                        __w.Write(@""" ");
                        // AssetType values are compared as strings, so a stored 12 matches the row
                        // whose AssetType prints as 12. A DBNull stored value prints as an empty
                        // string and matches no row.
                        if (CurrentInformation["AssetType"].ToString() == dr["AssetType"].ToString())
                        {
                            __w.Write(@"selected=""selected""");
                        }

                        __w.Write(@" data-content=""<img width='16' height='16' align='absbottom' src='");

                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write(@"images/");
                        __w.Write(HttpUtility.HtmlEncode(dr["Icon"]));
                        __w.Write(@"'>&nbsp;<span>");
                        __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"]));
                        __w.Write(@"</span>"">");
                        __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"]));
                        __w.Write(@"</option>
                    ");
                    }
                    __w.Write(@"
                    </select>
                    <input type=""hidden"" name=""UniqueInformation"" value=""");

                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                    __w.Write(@""" />
                </td>
                ");
                }
                this.WriteUTF8ResourceString(__w, 21374, 342, true);
                // Type 6 reads the stored report from the Report column and matches it against
                // each row's Reportquery, since the option values here are queries, not ids.
                if (Request["type"] == "6")
                {
                    __w.Write(@"
                <td>
                    <select id=""report"" name=""report"" ");
                    __w.Write(@" style=""width: 250px;""");
                    __w.Write(@"class=""selectp"">
                        ");
                    foreach (System.Data.DataRow dr in Reports.Rows)
                    {
                        // The stored report is matched against Reportquery, the same value the
                        // option posts.
                        if (CurrentInformation["Report"].ToString() == dr["Reportquery"].ToString())
                        {
                            __w.Write(@"
                               <option value=""");
                            __w.Write(HttpUtility.HtmlEncode(dr["Reportquery"]));
                            __w.Write(@""" ");
                            __w.Write(@"selected");
                            __w.Write(@">");
                            __w.Write(HttpUtility.HtmlEncode(dr["ReportName"]));
                            __w.Write(@"</option>
                        ");
                        }
                        else
                        {
                            __w.Write(@"
                               <option value=""");
                            __w.Write(HttpUtility.HtmlEncode(dr["Reportquery"]));
                            __w.Write(@"""");

                            __w.Write(@">");
                            __w.Write(HttpUtility.HtmlEncode(dr["ReportName"]));
                            __w.Write(@"</option>
                        ");
                        }
                    }
                    __w.Write(@"
                    </select>
                    <input type=""hidden"" name=""UniqueInformation"" value=""");

                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                    __w.Write(@""" />
                </td>
                ");
                }
                __w.Write(@"
            </tr>
            ");
                // The edit form offers AwsRegions as a single select named awsregions. The add
                // form, by contrast, used checkboxes that sit next to a hidden awsregions input.
                if (Request["type"] == "12")
                {
                    __w.Write(@"
                <tr class=""awsregions"">
                    <td>AWS Region:</td>
                    <td>
                        <select id=""awsregions"" name=""awsregions"" style=""width: 250px;"" class=""selectp"">
                            ");
                    // Each region's option carries its icon markup in data-content and its encoded
                    // Name as text. The same AwsRegions list supplies the add form's checkboxes.
                    foreach (var awsRegion in AwsRegions)
                    {
                        __w.Write(@"
                                <option value=""");
                        __w.Write(HttpUtility.HtmlEncode(awsRegion.RegionId));
                        __w.Write(@""" data-content=""<img width='16' height='16' align='absbottom' src='");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write(@"images/");
                        __w.Write(HttpUtility.HtmlEncode(awsRegion.Icon));
                        __w.Write(@"'>&nbsp;<span>");
                        __w.Write(HttpUtility.HtmlEncode(awsRegion.Name));
                        __w.Write(@"</span>"" ");

                        // The current AWS region is pre-selected by comparing RegionId as a
                        // string.
                        if (CurrentInformation["RegionId"].ToString() == awsRegion.RegionId.ToString())
                        {
                            __w.Write(@"selected=""selected""");
                        }
                        __w.Write(@">");
                        __w.Write(HttpUtility.HtmlEncode(awsRegion.Name));
                        __w.Write(@"</option>
                            ");
                    }
                    __w.Write(@"
                        </select>
                    </td>
                </tr>
            ");
                }

                if (Request["type"] == "13")
                {
                    __w.Write(@"
                <tr>
                    <td>Target (credential):</td>
                    <td>
                        <img alt="""" width=""16"" height=""16"" src=""");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"images/");
                    // Office 365 and Intune targets are tied to a credential. Its name is shown
                    // read-only, with a link to the credentials page for changes.
                    __w.Write(HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.Office365)));
                    __w.Write(@""" align=""absbottom""/>
                        ");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                    __w.Write(@"
                        <a href=""");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"Scanning/Credentials/"" target=""_blank"">edit</a>
                    </td>
                </tr>
            ");
                }

                // Type 15 mirrors type 13, but it shows the MicrosoftGraphApi credential icon.
                // Both read the credential's name from the Credname column.
                if (Request["type"] == "15")
                {
                    __w.Write(@"
                <tr>
                    <td>Target (credential):</td>
                    <td>
                        <img alt="""" width=""16"" height=""16"" src=""");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"images/");
                    __w.Write(HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.MicrosoftGraphApi)));
                    __w.Write(@""" align=""absbottom""/>
                        ");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                    __w.Write(@"
                        <a href=""");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(@"Scanning/Credentials/"" target=""_blank"">edit</a>
                    </td>
                </tr>
            ");
                }
                // The scanTimeEdit div is the edit form's counterpart to the scanTime div in the
                // add form. Both are empty when written.
                __w.Write(@"
            <tr style=""position:relative;""><td>&nbsp;</td><td><div style="""" id=""scanTimeEdit""></div></td></tr>
            <tr class=""IPAddress"">
                <td><label>IP Start: </label></td>
                ");
                if (Request["type"] == "3")
                {
                    __w.Write(@"
                <td><input type=""text"" name=""IpStart"" id=""IpstartEdit""  style=""width: 250px;"" class=""required ipv4 startip"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["IpStart"].ToString().Trim()));
                    __w.Write(@"""  /></td>
                <input type=""hidden"" name=""UniqueInformation"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["IpStart"]));
                    __w.Write(@"-");
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
                    __w.Write(@""" style=""width: 230px;""/>
                ");
                }
                __w.Write(@"
            </tr>    
            <tr class=""IPAddress"">
                <td><label>IP End: </label></td>
                <td><input type=""text"" id=""IpendEdit"" name=""Ipend"" style=""width: 250px;"" class=""required ipv4 endip"" value=""");

                // IpendEdit and PingTimeoutEdit, together with IpstartEdit, are the ids that the
                // scan time request in __Render__control1 reads with jQuery.
                if (Request["type"] == "3")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
                }
                __w.Write(@"""/></td>
            </tr>
            <tr class=""IPAddress"">
                <td><label>Ping Time-out: </label></td>
                <td><input type=""text"" class=""required digits"" name=""PingTimeout"" id=""PingTimeoutEdit"" value=""");

                if (Request["type"] == "3")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["PingTimeout"]));
                }
                // 21716 + 352 = 22068. The checkbox slices that follow continue the chain at
                // 22068, 22357, 22622 and 22901, each one starting where the one before it ended.
                this.WriteUTF8ResourceString(__w, 21716, 352, true);
                // The description textarea is filled for every type, not only IP ranges.
                __w.Write(HttpUtility.HtmlEncode(CurrentInformation["Description"]));
                __w.Write(@"</textarea></td>
            </tr>
            <tr class=""IPAddress""><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr class=""IPAddress"">
                <td>&nbsp;</td>
                <td><input type=""checkbox"" name=""chPing"" id=""chPingId"" ");

                // Bit columns render as "True" or "False" through ToString, so each flag is
                // compared to the string "True".
                if (Request["type"] == "3" && CurrentInformation["DontPing"].ToString() == "True")
                {
                    __w.Write(@" checked=""checked"" ");
                }
                this.WriteUTF8ResourceString(__w, 22068, 289, true);
                // SavePingedIP decides the save-pinged box, whose attributes are written between
                // the slices at 22068 and 22357.
                if (Request["type"] == "3" && CurrentInformation["SavePingedIP"].ToString() == "True")
                {
                    __w.Write(@" 
                                checked=""checked""
                          ");
                }
                this.WriteUTF8ResourceString(__w, 22357, 265, true);
                // IPIgnoreWindows and IPIgnoreKnownWindows decide the two Windows boxes. The
                // second box is the one labeled Scan New Windows Only.
                if (Request["type"] == "3" && CurrentInformation["IPIgnoreWindows"].ToString() == "True")
                {
                    __w.Write(@" checked=""checked"" ");
                }
                this.WriteUTF8ResourceString(__w, 22622, 279, true);
                if (Request["type"] == "3" && CurrentInformation["IPIgnoreKnownWindows"].ToString() == "True")
                {
                    __w.Write(@" checked=""checked"" ");
                }
                __w.Write(@"/>
                    <label for=""NewWindows"">Scan New Windows Only</label>
                </td>
            </tr>
            <tr class=""IPAddress"">
                <td width=""90"">&nbsp;</td>
                <td><input type=""checkbox"" name=""chNoSSH""  ");

                // NoSSH, SSHport and SIPport are read only for type 3, so the port boxes are empty
                // for every other type.
                if (Request["type"] == "3" && CurrentInformation["NoSSH"].ToString() == "True")
                {
                    __w.Write(@" checked=""checked"" ");
                }
                this.WriteUTF8ResourceString(__w, 22901, 361, true);
                if (Request["type"] == "3")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["SSHport"]));
                }
                __w.Write(@"""  style=""width:30px;"" /></td>
            </tr>
            <tr class=""IPAddress"">
                <td><label style=""width:90px;"">SIP port: </label></td>
                <td><input type=""text""  class=""required digits"" name=""SIPport"" value=""");

                if (Request["type"] == "3")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["SIPport"]));
                }
                __w.Write(@"""  style=""width:60px;"" /></td>
            </tr>
            ");

                // For domains, each stored OU and site filter gets its own input row. The hidden
                // "ous" and "sites" rows are where script gathers the values before posting.
                if (Request["type"] == "1")
                {
                    this.WriteUTF8ResourceString(__w, 23262, 550, true);
                    // Each stored OU filter gets a text input named OUFilter with a delete link. A
                    // domain with no filters writes none, and the hidden rows at the end are still
                    // written.
                    foreach (DataRow dr in OUFilters.Rows)
                    {
                        __w.Write(@"
                    <tr ><td>OU Filter</td><td><input type=""text"" name=""OUFilter"" style=""width: 230px;"" class=""OUFilter nospecialsigns"" value=""");
                        __w.Write(HttpUtility.HtmlEncode(dr["OU"]));
                        __w.Write(@"""/>&nbsp;<a href=""#"" class=""deleteinputfieldrow""><img src=""../../images/delete16.png""/></a></td></tr>
                ");
                    }
                    __w.Write(@"

                <tr><td><a title=""Site filter"" class=""btn AddForm AddSiteFilter""><img src=""../../images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px"">&nbsp;Add Site Filter</a></td></tr>
            
                ");
                    // Site filters follow the same pattern as OU filters, with SiteFilter inputs
                    // filled from the Sitename column.
                    foreach (DataRow dr in SiteFilters.Rows)
                    {
                        __w.Write(@"
                    <tr><td>Site Filter</td><td><input type=""text"" name=""SiteFilter"" style=""width: 230px;"" class=""SiteFilter nospecialsigns"" value=""");
                        __w.Write(HttpUtility.HtmlEncode(dr["Sitename"]));
                        __w.Write(@"""/> <a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>
                ");
                    }
                    __w.Write(@"

                <tr class=""dummy"" axis=""ouvalues""><td><input type=""text"" name=""ous"" /></td></tr>
                <tr class=""dummy"" axis=""sitevalues""><td><input type=""text"" name=""sites"" /></td></tr>
            ");
                }
                // Request lookups ignore key case, so "Type" reads the same value as "type".
                if (Request["Type"] == "14")
                {
                    this.WriteUTF8ResourceString(__w, 23812, 695, true);
                    // Each string in ResourceGroupFilter.Filters becomes one input. An empty list
                    // writes none and leaves only the hidden resourcegroups row.
                    foreach (string resourcegroupfilter in ResourceGroupFilter.Filters)
                    {
                        __w.Write(@"
                    <tr>
                        <td>Resource Group Filter</td>
                        <td><input type=""text"" name=""ResourceGroupFilter"" style=""width: 230px;"" class=""ResourceGroupFilter nospecialsigns"" value=""");
                        __w.Write(HttpUtility.HtmlEncode(resourcegroupfilter));
                        __w.Write(@"""/>&nbsp;<a href=""#"" class=""deleteinputfieldrow""><img src=""../../images/delete16.png""/></a></td>
                    </tr>
                ");
                    }
                    __w.Write(@"
            
                <tr class=""dummy"" axis=""resourcegroupvalues""><td><input type=""text"" name=""resourcegroups""/></td></tr>
                <tr><td><div style=""margin-bottom: 5px""></div></td></tr>
            ");
                }
                // 24507 is where 23812 + 695 ends. This slice opens the schedule table and stops
                // inside Monday's checkbox tag, so the disabled, name and checked attributes below
                // are written into that tag.
                this.WriteUTF8ResourceString(__w, 24507, 292, true);
                // When the row has a Recurring column and it is True, the day checkboxes are
                // disabled, because the target runs on an interval instead of weekdays.
                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chMon"" ");
                // Only these types keep per-day schedule columns (Day1..Day7 and
                // Day1Time..Day7Time). For the others the boxes start unchecked and the times
                // empty.
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // Day1 through Day7 map to Monday through Sunday, and Day1Time through
                    // Day7Time hold the matching times.
                    if (CurrentInformation["Day1"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chMon"">Monday</label>
                </td>
                <td> <input type=""text"" style=""width: 60px;"" id=""txtMon"" name=""txtMon"" class=""time"" value=""");
                // For the listed types, DateTime.Parse needs a parseable value in each DayNTime
                // column. An empty or DBNull value throws while the form is being written.
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // Stored times carry a date part. Only the hour and minute are shown, so
                    // "1900-01-01 14:30:00" renders as "14:30".
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day1Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@"""  />
                </td>
            </tr>
            <tr>
                <td class=""scheduleDay"" width=""100""><input id=""chTue"" type=""checkbox"" ");

                // The Recurring test is repeated for each of the seven day boxes. All seven are
                // therefore disabled together or none are.
                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chTue"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // Tuesday repeats Monday's pattern with Day2 and Day2Time, and the same
                    // pattern holds through Sunday with Day7 and Day7Time.
                    if (CurrentInformation["Day2"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chTue"">Tuesday</label>
                </td>
                <td> <input type=""text"" style=""width: 60px;"" id=""txtTue"" name=""txtTue"" class=""time"" value=""");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day2Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@""" />
                </td>
            </tr>
            <tr>
                <td class=""scheduleDay"" width=""100""><input id=""chWed"" type=""checkbox"" ");

                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chWed"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // Wednesday uses Day3 and Day3Time, under the same type list as the other
                    // days.
                    if (CurrentInformation["Day3"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chWed"">Wednesday</label>
                </td>
                <td><input type=""text"" style=""width: 60px;"" id=""txtWed"" name=""txtWed"" class=""time"" value=""");

                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day3Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@""" /></td>
            </tr>
            <tr>
                <td class=""scheduleDay"" width=""100""><input id=""chThu"" type=""checkbox"" ");

                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chThu"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    if (CurrentInformation["Day4"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chThu"">Thursday</label>
                </td>
                <td><input type=""text"" style=""width: 60px;"" id=""txtThu"" name=""txtThu"" class=""time"" value=""");

                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day4Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@""" /></td>
            </tr>
            <tr>
                <td class=""scheduleDay"" width=""100""><input id=""chFri"" type=""checkbox"" ");

                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chFri"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // Friday uses Day5 and Day5Time.
                    if (CurrentInformation["Day5"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chFri"">Friday</label>
                </td>
                <td><input type=""text"" style=""width: 60px;"" id=""txtFri"" name=""txtFri"" class=""time"" value=""");

                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day5Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@""" /></td>
            </tr>
            <tr>
                <td class=""scheduleDay"" width=""100""><input id=""chSat"" type=""checkbox"" ");

                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chSat"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    if (CurrentInformation["Day6"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chSat"">Saturday</label>
                </td>
                <td><input type=""text"" style=""width: 60px;"" id=""txtSat"" name=""txtSat"" class=""time"" value=""");

                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day6Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@""" /></td>
            </tr>
            <tr>
                <td class=""scheduleDay"" width=""100""><input id=""chSun"" type=""checkbox"" ");

                if (CurrentInformation.Table.Columns.Contains("Recurring") && (CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(@"disabled=""disabled""");
                }
                __w.Write(@" name=""chSun"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // Sunday uses Day7 and Day7Time, the last pair in the row.
                    if (CurrentInformation["Day7"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label for=""chSun"">Sunday</label>
                </td>
                <td><input type=""text"" style=""width: 60px;"" id=""txtSun"" name=""txtSun"" class=""time"" value=""");

                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "7" || Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day7Time"].ToString()).ToString("HH:mm")));
                }
                __w.Write(@""" /></td>
            </tr>
        </table>

        <table style="" margin-top: 5px;"" class=""Recurring"">
            <tr>
                <td style=""width: 300px;"">
                    ");
                // Types 10 and 11 have no Recurring checkbox. Their interval comes from
                // EveryXValue and EveryX instead of WaitTime and Minutes.
                if (Request["type"] != "10" && Request["type"] != "11")
                {
                    __w.Write(@" 
                        <input type=""checkbox"" id=""chRecurring"" name=""chRecurring"" style=""margin-left: 1px;""  ");

                    // Types 1, 2, 7, 8 and 9 are left out of this list, so their Recurring box is
                    // written unchecked. Every listed type's row must have a Recurring column,
                    // because this read has no Columns.Contains guard.
                    if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                    {
                        if (CurrentInformation["Recurring"].ToString() == "True")
                        {
                            __w.Write(@" checked=""checked"" ");
                        }
                    }
                    __w.Write(@"/>
                    ");
                }
                __w.Write(@"
                    <label for=""chRecurring"">Recurring every</label>
                    <input type=""text"" name=""txtRecurr"" class=""number"" value=""");

                // WaitTime holds the interval for the listed types, and EveryXValue holds it for
                // types 10 and 11. All other types get an empty box.
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["WaitTime"]));
                }
                else if (Request["type"] == "10" || Request["type"] == "11")
                {
                    __w.Write(HttpUtility.HtmlEncode(CurrentInformation["EveryXValue"]));
                }
                __w.Write(@""" style=""float:left;margin-left: 10px; width: 35px;"" autocomplete=""off""/>
                    <select style=""");

                // When no option is selected, as for the types in neither list, the browser shows
                // the first option, Minutes.
                __w.Write(@" width: 77px; margin-left: 10px;"" name=""minhourip"">
                        <option value=""Minutes"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // FixDbNull<bool> turns a null Minutes column into a value usable as a bool.
                    // Minutes selects the Minutes unit, and anything else selects Hour.
                    if (LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"]))
                    {
                        __w.Write(@" selected=""selected"" ");
                    }
                }
                else if (Request["type"] == "10" || Request["type"] == "11")
                {
                    // For event log types the unit is stored as a letter: "M" for minutes and "H"
                    // for hours.
                    if (CurrentInformation["EveryX"].ToString() == "M")
                    {
                        __w.Write(@" selected=""selected"" ");
                    }
                }
                __w.Write(@">Minutes</option>
                        <option value=""Hour"" ");
                if (Request["type"] == "3" || Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6" || Request["type"] == "12" || Request["type"] == "13" || Request["type"] == "14" || Request["type"] == "15")
                {
                    // This test is the inverse of the Minutes test, so for the listed types
                    // exactly one option is selected. For types 10 and 11, an EveryX other than M
                    // or H selects neither option.
                    if (!LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"]))
                    {
                        __w.Write(@" selected=""selected"" ");
                    }
                }
                else if (Request["type"] == "10" || Request["type"] == "11")
                {
                    if (CurrentInformation["EveryX"].ToString() == "H")
                    {
                        __w.Write(@" selected=""selected"" ");
                    }
                }
                // 24799 = 24507 + 292. This slice stops inside the Use DNS name checkbox tag,
                // which is where the DNS flag is added.
                this.WriteUTF8ResourceString(__w, 24799, 286, true);
                // Only asset group, asset type and report targets keep a DNS column.
                if (Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6")
                {
                    if (CurrentInformation["DNS"].ToString() == "True")
                    {
                        __w.Write(@" checked=""checked"" ");
                    }
                }
                __w.Write(@"/>
                    <label>Use DNS name</label>
                </td>
                <td>&nbsp;</td>
            </tr>
            <tr class=""enabled"">
                <td><input type=""checkbox"" id=""enabled"" name=""enabled"" ");

                // Enabled is read for every type, so every CurrentInformation row needs that
                // column.
                if (CurrentInformation["Enabled"].ToString() == "True")
                {
                    __w.Write(@" checked=""checked"" ");
                }
                // 25085 + 272 = 25357, which is where the edit-exclusion slices begin.
                this.WriteUTF8ResourceString(__w, 25085, 272, true);
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 13);
                __w.Write(@"
                </td>
            </tr>
        </table>
    ");
            }
        }

        /// <summary>
        /// Renders the preferred domain controller form for both add and edit. The hidden "id"
        /// holds the current DNS name when editing and 0 when adding, so the post handler can tell
        /// the two apart.
        /// </summary>
        private void __Render__control2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                __w.Write(@"
    ");
                // Any other action, including AddPreferredDomainController, leaves the text fields
                // empty and writes 0 as the id.
                bool editingEnabled = Request["action"] == "EditPreferredDomainController";
                __w.Write(@"
    <input type=""hidden"" name=""servername"" value=""");

                // The hidden servername field carries the Servername query value into the post.
                __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                __w.Write(@"""/>
    <input type=""hidden"" name=""id"" value=""");

                if (editingEnabled)
                {
                    // When editing, the current DNS name fills both the hidden id and the dns box,
                    // so the post carries the old name alongside a name that may have been
                    // changed.
                    Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainControllerDns"]));
                }
                else
                {
                    Response.Write(0);
                }
                __w.Write(@"""/>
        <table>
            <tr>
                <td>Domain Controller DNS name</td>
                <td style=""padding-left: 10px""><input type=""text"" name=""dns"" style=""width: 200px;"" class=""stylish required"" value=""");

                if (editingEnabled)
                {
                    Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainControllerDns"]));
                }
                __w.Write(@"""/></td>
            </tr>
            <tr>
                <td>Domain Netbios</td>
                <td style=""padding-left: 10px""><input type=""text"" name=""netbios"" style=""width: 200px;"" class=""stylish required netbios netbiosvalid"" value=""");

                if (editingEnabled)
                {
                    // DomainNetbios is the only other CurrentDomainController column read here.
                    Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainNetbios"]));
                }
                __w.Write(@"""/></td>
            </tr>
        </table>
    ");
            }
        }

        /// <summary>
        /// Renders the per-server editor for one exclusion. The type selects the exclusion table: 1
        /// for asset name, 2 for domain, 3 for asset type and 4 for IP address. "target" is the
        /// excluded value.
        /// </summary>
        private void __RendereditExclusionfrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                __w.Write(@"
        ");
                // Every scan server is listed, whether or not it holds this exclusion.
                DataTable assetList = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");

                // A missing type, or one that no case matches, leaves this empty table in place.
                // The map is then empty, every server row is written unticked with an empty
                // comment, and the all-servers box is ticked only when there are no servers.
                DataTable dtbl = new DataTable();
                string type;
                // Each query returns ServerName first and Comment second, because the map built
                // below reads the fields by position. ToDictionary throws if a server name appears
                // twice in the result.
                switch (Request["type"])
                {
                    case "1":
                        // The target value is passed as a parameter in every query, never joined
                        // into the SQL text.
                        dtbl = DB.ExecuteDataset("SELECT ServerName, Comment FROM TsysDonotscan WHERE AssetName = @assetname", DB.NewDBParameter("@assetname", Request["target"]));
                        break;
                    case "2":
                        dtbl = DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysDomainExclude WHERE DomainName = @domainname", DB.NewDBParameter("@domainname", Request["target"]));
                        break;
                    case "3":
                        // An asset type exclusion is stored by type id, so the type name in
                        // "target" is first looked up. The name must exist, because ToString on a
                        // missing scalar throws.
                        type = DB.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename", DB.NewDBParameter("@assettypename", Request["target"])).ToString();
                        dtbl = DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysAssetTypeExclude WHERE AssetType = @assettype", DB.NewDBParameter("@assettype", type));
                        break;
                    case "4":
                        dtbl = DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysIPExclude WHERE IPAddress = @ipaddress", DB.NewDBParameter("@ipaddress", Request["target"]));
                        break;

                }
                //this map contains only customized servers with key = servername and value = comment
                Dictionary<string, string> detailMap = dtbl.AsEnumerable().ToDictionary<DataRow, string, string>(row => row.Field<string>(0),
                                row => row.Field<string>(1));
                // 25357 + 752 = 26109. The all-servers attribute is written between these two
                // slices.
                this.WriteUTF8ResourceString(__w, 25357, 752, true);
                // The "all servers" box starts checked only when every scan server already has
                // this exclusion.
                if (dtbl.Rows.Count == assetList.Rows.Count)
                {
                    __w.Write(@"checked=""checked""");
                }
                // With three servers and three matching rows, the all-servers box is ticked. With
                // three servers and two rows, it is not.
                this.WriteUTF8ResourceString(__w, 26109, 416, true);
                // Servers that are in the map are highlighted, ticked and given their stored
                // comment. The others are written plain, unticked and with an empty comment.
                foreach (System.Data.DataRow dr in assetList.Rows)
                {
                    __w.Write(@"
                                <tr ");
                    if (detailMap.ContainsKey(dr["Servername"].ToString()) == true)
                    {
                        __w.Write(@"style=""background: lightblue;""");
                    }

                    __w.Write(@">
                                    <td>
                                        <input type=""checkbox"" name=""server");
                    __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                    __w.Write(@""" id=""server");
                    __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));

                    __w.Write(@""" style=""margin-top: 2px;"" ");
                    if (detailMap.ContainsKey(dr["Servername"].ToString()) == true)
                    {
                        __w.Write(@"checked=""checked""");
                    }
                    __w.Write(@"/>
                                    </td>
                                    <td><label for=""server");

                    __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                    __w.Write(@""">");
                    __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                    __w.Write(@"</label></td>
                                    <td><textarea id=""comment");
                    // Each comment box is named comment plus the server name, which pairs it with
                    // the checkbox named server plus the same name.
                    __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                    __w.Write(@""" name=""comment");
                    __w.Write(HttpUtility.HtmlEncode(dr["Servername"]));
                    __w.Write(@""" rows=""3"" cols=""17"" style=""width: 250px"" class=""nospecialsigns"">");
                    // Servers without the exclusion get an empty comment box.
                    __w.Write(HttpUtility.HtmlEncode(detailMap.ContainsKey(dr["Servername"].ToString()) == true ? detailMap[dr["Servername"].ToString()] : ""));
                    __w.Write(@"</textarea></td>
                                </tr>
                            ");

                }
                __w.Write(@"
                        </table>
                    </div>
                </td>
            </tr>
        </table>
    ");
            }
        }

        /// <summary>
        /// Renders the delete confirmation for an exclusion. The type codes match the edit form,
        /// plus 5, which only ever asks about all servers.
        /// </summary>
        private void __RenderdelExcludefrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                __w.Write(@"
        ");
                // This list is used only for its row count.
                DataTable assetList = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
                // With a single scan server there is nothing to choose, so a plain confirmation is
                // shown.
                if (assetList.Rows.Count == 1)
                {
                    __w.Write(@"
            Are you sure you want to delete this scanning exclusion?    
        ");
                }
                else if (Request["type"] == "5")
                {
                    __w.Write(@"
                Are you sure you want to delete this scanning exclusion for all scanservers?    
            ");
                    return;
                }
                else
                {



                    // A type outside 1 to 4 leaves the count at 0 and falls through to the plain
                    // question.
                    int allRowsCount = 0;
                    // These are the same per-type queries as in the edit form, but here only the
                    // row count is kept.
                    switch (Request["type"])
                    {

                        case "1":
                            DataTable dtbl1 = DB.ExecuteDataset("SELECT ServerName, Comment FROM TsysDonotscan WHERE AssetName = @assetname", DB.NewDBParameter("@assetname", Request["target"]));
                            allRowsCount = dtbl1.Rows.Count;
                            break;
                        case "2":
                            DataTable dtbl2 = DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysDomainExclude WHERE DomainName = @domainname", DB.NewDBParameter("@domainname", Request["target"]));
                            allRowsCount = dtbl2.Rows.Count;
                            break;
                        case "3":
                            var type = DB.ExecuteScalar("SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @assettypename", DB.NewDBParameter("@assettypename", Request["target"])).ToString();
                            DataTable dtbl3 = DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysAssetTypeExclude WHERE AssetType = @assettype", DB.NewDBParameter("@assettype", type));
                            allRowsCount = dtbl3.Rows.Count;
                            break;
                        case "4":
                            DataTable dtbl4 = DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysIPExclude WHERE IPAddress = @ipaddress", DB.NewDBParameter("@ipaddress", Request["target"]));
                            allRowsCount = dtbl4.Rows.Count;
                            break;
                    }
                    // The choice between all servers and just this one is offered only when more
                    // than one server holds the exclusion.
                    if (allRowsCount > 1)
                    {
                        __w.Write(@"
                    Do you want to delete this scanning exclusion for all scanservers or just ");
                        __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                        // 26525 + 518 = 27043. The server name appears once in the question and
                        // once after this slice, just before the closing " only" label.
                        this.WriteUTF8ResourceString(__w, 26525, 518, true);
                        __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                        __w.Write(@" only</label></td>
                        </tr>
                    </table>
                ");
                    }
                    else
                    {
                        __w.Write(@"
                    Are you sure you want to delete this scanning exclusion?
                ");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the page's control tree. The order of the forms added here sets the Controls
        /// indices used by __Render__control1: 0 upload text, 1 Form4, 2 importForm, 3 Form6, 4 add
        /// target, 5 edit target, 6 domain controller, 7 edit exclusion and 8 delete exclusion.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(scanning_scanningmethods_scanningserveractions_aspx @__ctrl)
        {
            // The response is declared UTF-8, the same encoding that WriteUTF8ResourceString
            // writes the slices in.
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off because these forms are fetched and posted
            // by script, not round-tripped as Web Forms postbacks.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before any form is built.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__control3 = this.@__BuildControlfrmUploadScanningText();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // AddParsedSubObject appends to the page's Controls in call order. That order is what
            // gives each form the index that __Render__control1 uses.
            @__parser.AddParsedSubObject(@__control3);
            System.Web.UI.HtmlControls.HtmlForm @__control4 = this.__BuildControlForm4();
            @__parser.AddParsedSubObject(@__control4);
            System.Web.UI.HtmlControls.HtmlForm @__control5 = this.__BuildControlimportForm();
            @__parser.AddParsedSubObject(@__control5);
            System.Web.UI.HtmlControls.HtmlForm @__control6 = this.__BuildControlForm6();
            @__parser.AddParsedSubObject(@__control6);
            System.Web.UI.HtmlControls.HtmlForm @__control7 = this.__BuildControladdscanningtargetfrm();
            @__parser.AddParsedSubObject(@__control7);
            System.Web.UI.HtmlControls.HtmlForm @__control8 = this.__BuildControlacteditscantargetFrm();
            @__parser.AddParsedSubObject(@__control8);
            System.Web.UI.HtmlControls.HtmlForm @__control9 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(@__control9);
            System.Web.UI.HtmlControls.HtmlForm @__control10 = this.__BuildControleditExclusionfrm();
            @__parser.AddParsedSubObject(@__control10);
            System.Web.UI.HtmlControls.HtmlForm @__control11 = this.__BuildControldelExcludefrm();
            @__parser.AddParsedSubObject(@__control11);
            // With a render method set, the page writes only what __Render__control1 emits,
            // instead of rendering each child in turn. Forms that are not chosen therefore produce
            // no output.
            @__ctrl.SetRenderMethodDelegate(this.__Render__control1);
        }

        /// <summary>
        /// Picks the one form to render from "action". Every branch checks !IsPostBack, so a post
        /// renders no form markup here.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            {
                // These headers stop browsers and proxies from reusing an earlier pop-up. The same
                // URL returns different content depending on the current data.
                Response.CacheControl = "no-cache";
                Response.AddHeader("Pragma", "no-cache");
                // Setting Expires to -1 marks the response as already expired.
                Response.Expires = -1;

                // This branch does not return, so the later action checks still run after the
                // upload form is written.
                if (!IsPostBack && Action == "addscanningtext")
                {
                    // This check reads the Action member, while the later checks read
                    // Request["action"] directly.
                    parameterContainer.Controls[0].RenderControl(__w);
                    __w.Write(@"
  ");
                }

                // frmaddexclusion renders Form4. Form4 has no render method, so its literal, text
                // box and resource literal render in the order they were built.
                if (!IsPostBack && Request["action"] == "frmaddexclusion")
                {
                    parameterContainer.Controls[1].RenderControl(__w);
                    __w.Write(@"

  ");
                    return;
                }

                // The slice from 27043, 3210 characters long, comes before importForm. importForm
                // also renders its children in built order.
                if (Request["action"] == "loadimportranges" && !IsPostBack)
                {
                    this.WriteUTF8ResourceString(__w, 27043, 3210, true);
                    parameterContainer.Controls[2].RenderControl(__w);
                    __w.Write(@"   
  ");
                    return;
                }

                // 30253 + 764 = 31017 and 31017 + 3589 = 34606, with a PathPrefix value between
                // each pair of slices. After that, Form6 is rendered at index 3.
                if (!IsPostBack && Request["action"] == "acteditexclusion")
                {
                    this.WriteUTF8ResourceString(__w, 30253, 764, true);
                    __w.Write(global::LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 31017, 3589, true);
                    __w.Write(global::LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 34606, 3275, true);
                    parameterContainer.Controls[3].RenderControl(__w);
                    __w.Write(@"

  ");
                    return;
                }

                if (!IsPostBack && Request["action"] == "actaddscanningtarget")
                {
                    // has64BitScanningService is true only when CurrentScanServer is not null and
                    // Is64bit is false. With no current server, it is false.
                    __w.Write(@"
<script type=""text/javascript"">

    var has64BitScanningService = ");
                    // JsonConvert turns the bool into a JavaScript true or false literal.
                    // HtmlEncode leaves those unchanged.
                    __w.Write(HttpUtility.HtmlEncode(JsonConvert.SerializeObject(CurrentScanServer != null && !CurrentScanServer.Is64bit)));
                    __w.Write(@";
    var hasAccessToFeatures = ");
                    // hasAccessToFeatures is set to the negation of
                    // LsLicense.HasAccessToFeatures(), so it is true when that call returns false.
                    __w.Write(HttpUtility.HtmlEncode(JsonConvert.SerializeObject(!LsLicense.HasAccessToFeatures())));

                    // 37881 + 11769 = 49650. The ClientID values written next complete a selector
                    // string whose opening comes from this slice.
                    this.WriteUTF8ResourceString(__w, 37881, 11769, true);
                    // The client ids of the IP boxes are written into the script. Typing a space
                    // in either box is blocked.
                    __w.Write(txtIpStart.ClientID);
                    __w.Write(", #");
                    __w.Write(txtIpend.ClientID);
                    __w.Write(@""").keydown(function (event) {
            if (event.keyCode == 32) {
                event.preventDefault();
            }
        });

        $(""#");
                    // The same two ids are written again, to attach a second handler to the same
                    // boxes.
                    __w.Write(txtIpStart.ClientID);
                    __w.Write(", #");
                    __w.Write(txtIpend.ClientID);
                    __w.Write(@""");
    // [string 49650]
</script>
");
                    // Controls[4] is the add form, which is rendered after the script.
                    parameterContainer.Controls[4].RenderControl(__w);
                    __w.Write("\n");
                    return;
                }

                if (!IsPostBack && Request["action"] == "actEditScanTarget")
                {
                    // The type from the query is HTML-encoded into the script twice, once on each
                    // side of the 52225 slice.
                    this.WriteUTF8ResourceString(__w, 51825, 400, true);
                    __w.Write(HttpUtility.HtmlEncode(Request["type"]));
                    this.WriteUTF8ResourceString(__w, 52225, 2406, true);
                    __w.Write(HttpUtility.HtmlEncode(Request["type"]));
                    this.WriteUTF8ResourceString(__w, 54631, 909, true);
                    __w.Write(global::LS.General.PathPrefix());
                    // The scan time estimate is fetched with the edit form's start, end and
                    // timeout values for the current server.
                    __w.Write(@"Scanning/ScanningMethods/ScanningServerActions.aspx"", { action: ""getscantime"", ipstart: $('#IpstartEdit').val(), ipend: $('#IpendEdit').val(), timeout: $('#PingTimeoutEdit').val(), servername: """);
                    // Servername is HTML-encoded as it is placed inside the string literal of the
                    // getscantime request.
                    __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                    this.WriteUTF8ResourceString(__w, 55540, 3015, true);
                    // The same unlimited-assets warning toggle is written into several script
                    // blocks inside the resource markup, one for each type change handler.
                    if (!LsLicense.HasAccessToFeatures())
                    {
                        __w.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                    }
                    // Each of the four toggles writes the same class removal, and only when
                    // LsLicense.HasAccessToFeatures() returns false.
                    this.WriteUTF8ResourceString(__w, 58555, 296, true);
                    if (!LsLicense.HasAccessToFeatures())
                    {
                        __w.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                    }
                    this.WriteUTF8ResourceString(__w, 58851, 316, true);
                    if (!LsLicense.HasAccessToFeatures())
                    {
                        __w.Write(@"
                    $('.unlimitedassetswarning').removeClass('hide');
                    ");
                    }
                    this.WriteUTF8ResourceString(__w, 59167, 296, true);
                    if (!LsLicense.HasAccessToFeatures())
                    {
                        __w.Write(@"
                    $('.unlimitedassetswarning').removeClass('hide');
                    ");
                    }
                    // 59463 + 5273 = 64736, where the slice of the changeExclusionServers branch
                    // starts.
                    this.WriteUTF8ResourceString(__w, 59463, 5273, true);
                    parameterContainer.Controls[5].RenderControl(__w);
                    __w.Write(@"

    
");
                    return;
                }

                // Add and edit share one form; __Render__control2 tells them apart by the action.
                if (!IsPostBack)
                {
                    // Either preferred domain controller action renders index 6.
                    if (Request["action"] == "AddPreferredDomainController" || Request["action"] == "EditPreferredDomainController")
                    {

                        parameterContainer.Controls[6].RenderControl(__w);
                        __w.Write("\n");
                        return;
                    }
                }

                // changeExclusionServers writes a 1249-character slice from 64736 before the
                // edit-exclusion form.
                if (!IsPostBack && Request["action"] == "changeExclusionServers")
                {
                    this.WriteUTF8ResourceString(__w, 64736, 1249, true);
                    parameterContainer.Controls[7].RenderControl(__w);
                    __w.Write("\n");
                    return;
                }

                // delExclude is the last branch. When no action matches, only the cache headers
                // are set and nothing is written.
                if (!IsPostBack && Request["action"] == "delExclude")
                {
                    parameterContainer.Controls[8].RenderControl(__w);
                    __w.Write("\n");
                }

            }
        }

        /// <summary>
        /// The string resource pointer must be set before the control tree is built, because the
        /// build methods read literal markup from it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // base.FrameworkInitialize runs first, followed by the resource pointer, the tree
            // build and the dependencies, in that order.
            base.FrameworkInitialize();
            SetStringResourcePointer(scanning_scanningmethods_scanningserveractions_aspx.@__stringResource, 0);
            this.__BuildControlTree(this);
            // The dependencies read in the constructor are attached to each instance here.
            this.AddWrappedFileDependencies(scanning_scanningmethods_scanningserveractions_aspx.@__fileDependencies);
            // Request validation is switched on for this page's form, query string and cookie
            // values before they are read.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            // This fixed value identifies the page type's layout. It is compared, not computed.
            return -2002967905;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            // Requests go straight to the base Page handler, which runs the page life cycle.
            base.ProcessRequest(context);
        }

        #region Inline Html and ASP.NET controls

        /// <summary>
        /// Set on first construction, so the static resources below are loaded only once per page
        /// type.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the page's markup resource. The constructor reads it once, and FrameworkInitialize
        /// passes it to SetStringResourcePointer for each instance.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Holds the wrapped dependency list built from the .aspx and .cs paths.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Builds the FileText upload box and stores it in the page's FileText field before
        /// returning it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.FileUpload __BuildControlFileText()
        {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            this.FileText = @__ctrl;
            // ApplyStyleSheetSkin applies the page's theme skin to the control, if the page has
            // one.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileText";
            @__ctrl.Attributes.Add("size", "35");
            // An explicit name attribute of FileText is added on top of the id.
            @__ctrl.Attributes.Add("name", "FileText");
            return @__ctrl;
        }

        /// <summary>
        /// Builds the Upload button, which the upload form places in its hidden div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnOK()
        {
            global::System.Web.UI.WebControls.Button @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnOK = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK";
            @__ctrl.Text = "Upload";
            @__ctrl.Attributes.Add("class", "btn");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmUploadScanningText()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.frmUploadScanningText = @__ctrl;
            @__ctrl.ID = "frmUploadScanningText";
            // The browser sends file contents only with multipart/form-data, which is why Enctype
            // is set alongside Method.
            @__ctrl.Method = "post";
            @__ctrl.Name = "frmUploadScanningText";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";

            // FileText is added before btnOK, which gives them indices 0 and 1 inside the form.
            System.Web.UI.WebControls.FileUpload @__control12 = this.__BuildControlFileText();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__control12);

            System.Web.UI.WebControls.Button @__control13 = this.__BuildControlbtnOK();
            @__parser.AddParsedSubObject(@__control13);
            @__ctrl.SetRenderMethodDelegate(this.__RenderfrmUploadScanningText);
            return @__ctrl;
        }


        /// <summary>
        /// Builds the exclude box of Form4, 200px wide, with the classes required and netbios.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlexclude()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.exclude = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "exclude";
            @__ctrl.Attributes.Add("name", "exclude");
            @__ctrl.CssClass = "required netbios";
            @__ctrl.Attributes.Add("style", "width: 200px");
            return @__ctrl;
        }

        /// <summary>
        /// Form4 has no render method, so its three children render in order: the opening literal,
        /// the exclude box and the resource literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm4()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.Form4 = @__ctrl;
            @__ctrl.ID = "Form4";

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
      
    <table>
        <tr>
            <td><label for=""exclude"">Computer Netbios Name :</label></td>
            <td>"));

            System.Web.UI.WebControls.TextBox @__control14 = this.__BuildControlexclude();
            @__parser.AddParsedSubObject(@__control14);
            // 1208 + 270 = 1478, so this literal starts right after the upload form's first slice.
            // It ends at 1894, where Form6's first slice starts.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(1478, 416, true));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.FileUpload __BuildControlFileUpload()
        {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            this.FileUpload = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileUpload";
            @__ctrl.Attributes.Add("size", "35");
            // Only .csv files are offered in the browser's file picker. The server does not
            // enforce this here.
            @__ctrl.Attributes.Add("accept", ".csv");
            return @__ctrl;
        }

        /// <summary>
        /// Like Form4, importForm has no render method, so its literal, its FileUpload control and
        /// the closing literal with the iframe render in order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlimportForm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.importForm = @__ctrl;
            @__ctrl.ID = "importForm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            // The import posts into the zero-size upload_target iframe, so the pop-up stays open
            // while the file is processed.
            @__ctrl.Target = "upload_target";

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
       <div>
           <table>
               <tr>
                   <td style=""padding-right:10px;""><label>Import File (CSV) </label></td>
                   <td>"));

            System.Web.UI.WebControls.FileUpload @__control15 = this.__BuildControlFileUpload();
            @__parser.AddParsedSubObject(@__control15);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"</td>
               </tr>
               <iframe id=""upload_target"" name=""upload_target"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
           </table>
       </div>  
   "));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the excludewindows box of Form6, which posts under the name excludewindows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlexcludewindows()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.excludewindows = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "excludewindows";
            @__ctrl.Attributes.Add("name", "excludewindows");
            @__ctrl.CssClass = "required targetadd netbios";
            @__ctrl.Attributes.Add("style", "width: 254px");
            return @__ctrl;
        }

        /// <summary>
        /// Form6 holds one child control and hands all of its markup to __RenderForm6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm6()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.Form6 = @__ctrl;
            @__ctrl.ID = "Form6";

            System.Web.UI.WebControls.TextBox @__control16 = this.__BuildControlexcludewindows();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__control16);
            @__ctrl.SetRenderMethodDelegate(this.__RenderForm6);
            return @__ctrl;
        }

        /// <summary>
        /// The builders that follow create the add-target form's controls. Each one stores its
        /// control in the page field of the same name, applies the theme skin, and sets the
        /// control's id, classes and width.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlTarget()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.Target = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required";
            @__ctrl.ID = "Target";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDomDNS()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.DomDNS = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required dns";
            @__ctrl.ID = "DomDNS";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlAdsi()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.Adsi = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required adsi";
            @__ctrl.ID = "Adsi";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDomNetbios()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.DomNetbios = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required netbios";
            @__ctrl.ID = "DomNetbios";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlWorkgroupTxt()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.WorkgroupTxt = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required";
            @__ctrl.ID = "WorkgroupTxt";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtIpStart()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtIpStart = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtIpStart";
            @__ctrl.CssClass = "required ipv4 startip";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtIpend()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtIpend = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtIpend";
            @__ctrl.CssClass = "required ipv4 endip";
            @__ctrl.Attributes.Add("style", "width: 250px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtPingTimeout()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtPingTimeout = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required digits";
            @__ctrl.ID = "txtPingTimeout";
            @__ctrl.Text = "2";
            @__ctrl.Attributes.Add("style", "width:36px;");
            // MaxLength 2 with the "digits" class limits the ping time-out to 0–99 seconds. It
            // defaults to 2.
            @__ctrl.MaxLength = 2;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchPing()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chPing = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chPing";
            // chPing starts unchecked, so new IP ranges are pinged unless Don't ping is ticked.
            @__ctrl.Text = "Don't ping";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlsavePingedId()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.savePingedId = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "savePingedId";
            @__ctrl.Text = "Save pinged IP";
            // New IP ranges save pinged addresses unless the user unticks this box.
            @__ctrl.Checked = true;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchWindows()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chWindows = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chWindows";
            // chWindows, chNewWindowsOnly and chNoSSH all start unchecked.
            @__ctrl.Text = "Ignore Windows";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchNewWindowsOnly()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chNewWindowsOnly = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chNewWindowsOnly";
            @__ctrl.Text = "Scan New Windows Only";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchNoSSH()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chNoSSH = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chNoSSH";
            @__ctrl.Text = "No SSH";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlSSHPort()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SSHPort = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required digits";
            @__ctrl.ID = "SSHPort";
            // 22 is the standard SSH port and 5060 below is the standard SIP port.
            @__ctrl.Text = "22";
            @__ctrl.Attributes.Add("style", "width:30px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.TextBox __BuildControlSIPPort()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SIPPort = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required digits";
            @__ctrl.ID = "SIPPort";
            @__ctrl.Text = "5060";
            @__ctrl.Attributes.Add("style", "width:60px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchMon()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chMon = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // A new target is scheduled on all seven days until boxes are unticked.
            @__ctrl.Checked = true;
            @__ctrl.ID = "chMon";
            @__ctrl.Text = "Monday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchTue()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chTue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chTue";
            @__ctrl.Text = "Tuesday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchWed()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chWed = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chWed";
            @__ctrl.Text = "Wednesday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchThu()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chThu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chThu";
            @__ctrl.Text = "Thursday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchFri()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chFri = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chFri";
            @__ctrl.Text = "Friday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchSat()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chSat = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chSat";
            @__ctrl.Text = "Saturday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchSun()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chSun = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chSun";
            @__ctrl.Text = "Sunday";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtRecurr()
        {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            this.txtRecurr = @__ctrl;
            @__ctrl.ID = "txtRecurr";
            // Name is set alongside ID, so the field posts as txtRecurr.
            @__ctrl.Name = "txtRecurr";
            @__ctrl.Attributes.Add("class", "number");
            // The recurrence interval defaults to 1.
            @__ctrl.Value = "1";
            @__ctrl.Attributes.Add("style", "margin-left: 10px; width: 35px;");
            @__ctrl.Attributes.Add("autocomplete", "off");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlDNSCheck()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.DNSCheck = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "DNSCheck";
            // The posted field is named chDNSg rather than the control id.
            @__ctrl.Attributes.Add("name", "chDNSg");
            @__ctrl.Text = "Use DNS name";
            @__ctrl.Checked = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlenabledcheck()
        {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.enabledcheck = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // New targets start enabled.
            @__ctrl.Checked = true;
            @__ctrl.ID = "enabledcheck";
            @__ctrl.Text = "Enable";
            return @__ctrl;
        }

        /// <summary>
        /// The add order below sets the indices used by __Renderaddscanningtargetfrm. Moving a
        /// builder call shifts every later index there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControladdscanningtargetfrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.addscanningtargetfrm = @__ctrl;
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.ID = "addscanningtargetfrm";
            @__ctrl.Attributes.Add("style", "max-height: 550px; min-width: 500px;");

            // Target is added first, at index 0.
            System.Web.UI.WebControls.TextBox @__control17 = this.__BuildControlTarget();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__control17);

            System.Web.UI.WebControls.TextBox @__control18 = this.__BuildControlDomDNS();
            @__parser.AddParsedSubObject(@__control18);

            System.Web.UI.WebControls.TextBox @__control19 = this.__BuildControlAdsi();
            @__parser.AddParsedSubObject(@__control19);

            System.Web.UI.WebControls.TextBox @__control20 = this.__BuildControlDomNetbios();
            @__parser.AddParsedSubObject(@__control20);

            System.Web.UI.WebControls.TextBox @__control21 = this.__BuildControlWorkgroupTxt();
            @__parser.AddParsedSubObject(@__control21);

            System.Web.UI.WebControls.TextBox @__control22 = this.__BuildControltxtIpStart();
            @__parser.AddParsedSubObject(@__control22);

            System.Web.UI.WebControls.TextBox @__control23 = this.__BuildControltxtIpend();
            @__parser.AddParsedSubObject(@__control23);

            System.Web.UI.WebControls.TextBox @__control24 = this.__BuildControltxtPingTimeout();
            @__parser.AddParsedSubObject(@__control24);

            System.Web.UI.WebControls.CheckBox @__control25 = this.__BuildControlchPing();
            @__parser.AddParsedSubObject(@__control25);

            System.Web.UI.WebControls.CheckBox @__control26 = this.__BuildControlsavePingedId();
            @__parser.AddParsedSubObject(@__control26);

            System.Web.UI.WebControls.CheckBox @__control27 = this.__BuildControlchWindows();
            @__parser.AddParsedSubObject(@__control27);

            System.Web.UI.WebControls.CheckBox @__control28 = this.__BuildControlchNewWindowsOnly();
            @__parser.AddParsedSubObject(@__control28);

            System.Web.UI.WebControls.CheckBox @__control29 = this.__BuildControlchNoSSH();
            @__parser.AddParsedSubObject(@__control29);

            System.Web.UI.WebControls.TextBox @__control30 = this.__BuildControlSSHPort();
            @__parser.AddParsedSubObject(@__control30);

            System.Web.UI.WebControls.TextBox @__control31 = this.__BuildControlSIPPort();
            @__parser.AddParsedSubObject(@__control31);

            System.Web.UI.WebControls.CheckBox @__control32 = this.__BuildControlchMon();
            @__parser.AddParsedSubObject(@__control32);

            System.Web.UI.WebControls.CheckBox @__control33 = this.__BuildControlchTue();
            @__parser.AddParsedSubObject(@__control33);

            System.Web.UI.WebControls.CheckBox @__control34 = this.__BuildControlchWed();
            @__parser.AddParsedSubObject(@__control34);

            System.Web.UI.WebControls.CheckBox @__control35 = this.__BuildControlchThu();
            @__parser.AddParsedSubObject(@__control35);

            System.Web.UI.WebControls.CheckBox @__control36 = this.__BuildControlchFri();
            @__parser.AddParsedSubObject(@__control36);

            System.Web.UI.WebControls.CheckBox @__control37 = this.__BuildControlchSat();
            @__parser.AddParsedSubObject(@__control37);

            System.Web.UI.WebControls.CheckBox @__control38 = this.__BuildControlchSun();
            @__parser.AddParsedSubObject(@__control38);

            System.Web.UI.HtmlControls.HtmlInputText @__control39 = this.__BuildControltxtRecurr();
            @__parser.AddParsedSubObject(@__control39);

            System.Web.UI.WebControls.CheckBox @__control40 = this.__BuildControlDNSCheck();
            @__parser.AddParsedSubObject(@__control40);

            // enabledcheck is added last, at index 24, which is the highest index the render
            // method reads.
            System.Web.UI.WebControls.CheckBox @__control41 = this.__BuildControlenabledcheck();
            @__parser.AddParsedSubObject(@__control41);
            // The render method takes the place of default child rendering, so the 25 controls
            // appear only where that method places them.
            @__ctrl.SetRenderMethodDelegate(this.__Renderaddscanningtargetfrm);
            return @__ctrl;
        }

        /// <summary>
        /// The edit form has no child controls; all of its content comes from
        /// __RenderacteditscantargetFrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlacteditscantargetFrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.acteditscantargetFrm = @__ctrl;
            @__ctrl.ID = "acteditscantargetFrm";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(this.__RenderacteditscantargetFrm);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControl__control2()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            // This form has no ID, so the domain controller fields keep their plain names
            // (servername, id, dns, netbios) when posted.
            @__ctrl.SetRenderMethodDelegate(this.__Render__control2);
            return @__ctrl;
        }

        /// <summary>
        /// The edit-exclusion form also has no children and renders only through
        /// __RendereditExclusionfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControleditExclusionfrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.editExclusionfrm = @__ctrl;
            @__ctrl.ID = "editExclusionfrm";
            @__ctrl.SetRenderMethodDelegate(this.__RendereditExclusionfrm);
            return @__ctrl;
        }

        /// <summary>
        /// The delete form likewise renders only through __RenderdelExcludefrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControldelExcludefrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.delExcludefrm = @__ctrl;
            @__ctrl.ID = "delExcludefrm";
            @__ctrl.SetRenderMethodDelegate(this.__RenderdelExcludefrm);
            return @__ctrl;
        }

        #endregion
    }
}
