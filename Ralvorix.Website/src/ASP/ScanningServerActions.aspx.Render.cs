/*
 * Writes the body of the add or edit dialog for one scanning target as raw HTML. It picks which
 * rows to fill, and with what values, from the request's numeric type and from the row the page
 * keeps in CurrentInformation. The type is parsed once into ScanningTargetType for enum tests, but
 * many branches still compare the raw Request["type"] string, so both forms must refer to the same
 * code. Values from CurrentInformation and the lookup tables are HTML-encoded before they are
 * written. Hidden UniqueInformation inputs carry the key that the Add and Edit actions read back,
 * and two local functions emit the repeated credential row and the seven weekday rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.AWS;

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, IHttpHandler
    {
        /// <summary>
        /// Renders straight into writer instead of building server controls; parameterContainer is
        /// only touched in the type 12 branch, where its first two child controls are rendered in
        /// place. Most rows are written for every type and carry a CSS class naming the types they
        /// belong to. The branches below mostly decide which of those rows get an input cell or a
        /// prefilled value.
        /// </summary>
        private void __RenderacteditscantargetFrm(HtmlTextWriter writer, Control parameterContainer)
        {
            writer.Write("\r\n        ");
            // int.Parse throws when the type parameter is missing or not numeric, so for such a
            // request the render stops after only the leading whitespace has been written.
            var scanningTargetType = (ScanningTargetType)int.Parse(Request["type"]);
            // Targets of these two types are shown with the enabled checkbox unchecked and
            // disabled, plus a warning icon beside it, near the end of the method.
            var deprecatedTypes = new List<ScanningTargetType> { ScanningTargetType.Office365, ScanningTargetType.Intune };
            bool isDeprecated = deprecatedTypes.Contains(scanningTargetType);
            string pathPrefix = LS.General.PathPrefix();
            // pathPrefix is written raw only in the deprecation icon and in the Server.Execute
            // call at the end; every other src and href attribute uses this encoded copy.
            string encodedPrefix = HttpUtility.HtmlEncode(pathPrefix);

            // Writes one read-only credential row: an icon for credentialType, the stored
            // credential name from Credname and an edit link that opens the credentials page in a
            // new tab. withSpacer prepends an empty row; only the v2 and EntraUsers cases in the
            // switch below ask for it. It captures writer and encodedPrefix from the enclosing
            // method, so it must only be called while this render is running.
            void WriteCredentialRow(CredentialType credentialType, bool withSpacer)
            {
                if (withSpacer)
                {
                    writer.Write("\r\n                <tr>\r\n                    <td>&nbsp;</td>\r\n                    <td></td>\r\n                </tr>");
                }
                writer.Write("\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                writer.Write(encodedPrefix);
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(CredentialTypeMethods.GetIcon(credentialType)));
                writer.Write("\" align=\"absbottom\"/>\r\n                        ");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                writer.Write("\r\n                        <a href=\"");
                writer.Write(encodedPrefix);
                writer.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }

            // Only some of the tables loaded into CurrentInformation have a Recurring column, and
            // DataRow's indexer throws ArgumentException for an unknown column name, so the column
            // is checked first. When the stored value is True, every weekday checkbox is rendered
            // disabled.
            bool recurringLocked = CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True";

            // Writes one weekday row: a checkbox named ch plus dayKey and a time box named txt
            // plus dayKey. dayNumber picks the stored columns, so WriteScheduleDay("Wed",
            // "Wednesday", 3, ...) writes chWed and txtWed and reads Day3 and Day3Time.
            // timeCellOpen and timeCellClose only wrap the time input's cell, and the calls below
            // differ in whitespace alone.
            void WriteScheduleDay(string dayKey, string dayName, int dayNumber, string timeCellOpen, string timeCellClose)
            {
                writer.Write("\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"ch" + dayKey + "\" type=\"checkbox\" ");
                if (recurringLocked)
                {
                    writer.Write("disabled=\"disabled\"");
                }
                writer.Write(" name=\"ch" + dayKey + "\" ");
                // A bool column's string form is True when set; False or DBNull leaves the box
                // unchecked. Nothing is prefilled unless IsShowScheduleAll is set.
                if (IsShowScheduleAll && CurrentInformation["Day" + dayNumber].ToString() == "True")
                {
                    writer.Write(" checked=\"checked\" ");
                }
                writer.Write("/>\r\n                    <label for=\"ch" + dayKey + "\">" + dayName + "</label>\r\n                </td>\r\n                " + timeCellOpen + "<input type=\"text\" style=\"width: 60px;\" id=\"txt" + dayKey + "\" name=\"txt" + dayKey + "\" class=\"time\" value=\"");
                if (IsShowScheduleAll)
                {
                    // The stored value is parsed and cut down to 24-hour HH:mm, so a value whose
                    // time part is 14:30:00 shows as 14:30. DBNull turns into an empty string,
                    // which DateTime.Parse rejects with a FormatException, so IsShowScheduleAll
                    // must only be set when every DayNTime column holds a time.
                    writer.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day" + dayNumber + "Time"].ToString()).ToString("HH:mm")));
                }
                writer.Write(timeCellClose + "\r\n            </tr>");
            }

            // The warning icon in this header starts hidden through the unlimitedassetswarning and
            // hide classes, the same classes as the FeatureError table written at the very end.
            writer.Write("\r\n        <table style=\"width:500px\">\r\n            <tr>\r\n                <td style=\"width:175px;\">\r\n                    <span style=\"margin-bottom: 10px;\">Target type:\r\n                        <img class=\"unlimitedassetswarning hide\" alt=\"\" src=\"");
            writer.Write(encodedPrefix);
            writer.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/>\r\n                    </span>\r\n                </td>\r\n                <td>\r\n                    <div id=\"EditType\" style=\"float:left;\">\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
            writer.Write(encodedPrefix);
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(scanningTargetType)));
            writer.Write("\" align=\"absbottom\"/>\r\n                        <span>");
            // The caption is the enum's description from EnumExtension.GetDescription, the same
            // text the deprecation warning reuses.
            writer.Write(HttpUtility.HtmlEncode(EnumExtension.GetDescription<ScanningTargetType>(scanningTargetType)));
            // The hidden ScanningTarget input is always written with value 1, whatever the type.
            // The Target row then writes three label cells, Target, Target name and Subscription
            // ID, for every type, each tagged with the classes of the types it belongs to; the
            // input cell that follows depends on the type code.
            writer.Write("</span>\r\n                    </div>\r\n                    <input type=\"hidden\" id=\"hiddenTarget\" name=\"ScanningTarget\" value=\"1\" />\r\n                    &nbsp;<img align=\"absbottom\" class=\"ActiveScanning infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 6px;float:left;margin-left:10px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"LRalvorix will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.\">\r\n                </td>\r\n            </tr>\r\n            <tr><td> &nbsp;</td><td></td></tr>\r\n            <tr class=\"ActiveScanning\">\r\n            <tr class=\"ActiveScanning\"><td> &nbsp;</td><td></td></tr>\r\n            <tr class=\"Target azureSubscription office365v2info intunev2info azureadinfo\">\r\n                <td class=\"Target\"><label>Target: </label></td>\r\n                <td class=\"office365v2info intunev2info azureadinfo\"><label>Target name: </label></td>\r\n                <td class=\"azureSubscription\"><label>Subscription ID: </label></td>\r\n               ");

            // Types 7 and 10 edit the target in a field named target, filled from Scantarget; for
            // type 10, Add and Edit trim and upper-case it before saving.
            if (Request["type"] == "7" || Request["type"] == "10")
            {
                writer.Write("<td>\r\n                   <input type=\"text\" class=\"required\" name=\"target\" style=\"width: 250px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
                writer.Write("\"  />\r\n                    ");
                // Only type 7 also carries its schedule id here as UniqueInformation; Add and Edit
                // for type 7 answer invalidTarget when that value is posted empty, and Edit sends
                // it as @SearchID.
                if (Request["type"] == "7")
                {
                    writer.Write("\r\n                        <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                    writer.Write("\" />\r\n                    ");
                }
                writer.Write("\r\n                </td>\r\n                ");
            }
            // Types 14, 19, 20 and 21 use a field named Target, prefilled from the Name column;
            // Add and Edit pass it to BaseScanning as mainScanParameter.
            if (Request["type"] == "19" || Request["type"] == "20" || Request["type"] == "14" || Request["type"] == "21")
            {
                writer.Write("<td>\r\n                    <input type=\"text\" class=\"required\" name=\"Target\" style=\"width: 250px;\" data-cy=\"txt-target-name\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Name"]));
                writer.Write("\"  />\r\n                </td>\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n            <tr class=\"DomainAS\">\r\n                <td><label>Domain DNS name: </label></td>\r\n                ");
            // For type 1 the DNS name is editable, and a hidden UniqueInformation joins it with
            // the upper-cased NetBIOS name, e.g. Domainname corp.local and Netbiosname corp give
            // corp.local(CORP). That combined key is what the duplicate check in Add and Edit
            // compares.
            if (Request["type"] == "1")
            {
                writer.Write("\r\n                <td><input type=\"text\" class=\"required dns\" name=\"DomDNS\" style=\"width: 250px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
                writer.Write("\"/></td>\r\n                <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
                writer.Write("(");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"].ToString().ToUpper()));
                writer.Write(")\" />\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n            <tr class=\"AdsiPath\">\r\n                <td><label >Adsi Path: </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required adsi\" name=\"adsi\" style=\"width: 250px;\" value=\"");
            // The ADSI path is prefilled from Scantarget only for types 8, 9 and 11; every other
            // type gets the input written empty.
            if (Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "11")
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
            }
            writer.Write("\" />&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"/images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local\"><br class=\"clear\" />\r\n                ");
            // Type 8 keeps its schedule id as UniqueInformation inside this cell.
            if (Request["type"] == "8")
            {
                writer.Write("\r\n                        <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                writer.Write("\" />\r\n                    ");
            }
            writer.Write("\r\n                </td>\r\n            </tr>\r\n            \r\n            <tr class=\"DomainNetbios\">\r\n                <td><label>Domain");
            // The label reads Domain/Workgroup (Netbios) for types 7 and 10 and Domain (Netbios)
            // for all others. The type is parsed again here; the parse at the top has already
            // succeeded by this point.
            if (int.Parse(Request["type"]) == 7 || int.Parse(Request["type"]) == 10)
            {
                writer.Write("/Workgroup");
            }
            writer.Write(" (Netbios): </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required netbios\" name=\"Netbiosdomain\" style=\"width: 250px;\" value=\"");
            // The NetBIOS value comes from Netbiosdomain for types 7 through 11 and from
            // Netbiosname for type 1; any other type gets an empty field.
            if (Request["type"] == "8" || Request["type"] == "7" || Request["type"] == "9" || Request["type"] == "10" || Request["type"] == "11")
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosdomain"]));
            }
            else if (Request["type"] == "1")
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"]));
            }
            writer.Write("\"/>\r\n                    ");
            // Types 10 and 11 put their schedule id into UniqueInformation here; Edit sends it as
            // @SearchID for type 10 and as @ScheduleId to usp_GNScanSchedule_Update for type 11.
            if (Request["type"] == "10" || Request["type"] == "11")
            {
                writer.Write("\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                writer.Write("\" />\r\n                    ");
            }
            writer.Write("\r\n                </td>\r\n\r\n            </tr>\r\n            <tr class=\"Workgroup\">\r\n                <td><label >Workgroup: </label></td>\r\n                ");
            // For Workgroup targets the workgroup name is both the editable value and the
            // UniqueInformation key, so the duplicate check in Add and Edit runs against the name
            // itself.
            if (scanningTargetType == ScanningTargetType.Workgroup)
            {
                writer.Write("\r\n                <td><input type=\"text\" name=\"workgroup\" class=\"required\" style=\"width: 230px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
                writer.Write("\" /> <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
                writer.Write("\" /></td>\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n            <tr class=\"assetGroup\">\r\n                <td><label>Asset Group:  <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that only assets that <br/>are already in the group will be scanned \"></label></td>\r\n                ");
            // Asset group targets get a select of every group. This loop reads assetGroups, which
            // the page loads only for request type 4, so the enum value tested here and that type
            // code must name the same type, or the loop meets a null table.
            if (scanningTargetType == ScanningTargetType.AssetGroup)
            {
                writer.Write("\r\n                <td>\r\n                    <select id=\"assetGroupSelect\" name=\"assetGroupSelect\" style=\"width: 250px;\" class=\"selectp\">\r\n                        ");
                foreach (DataRow assetGroup in assetGroups.Rows)
                {
                    // Comparing the two boxed values with == would test object identity, so both
                    // sides are turned into strings first. A blank add-form row gives an empty
                    // string, which matches no group, so the browser's first option stays
                    // selected.
                    if (CurrentInformation["AssetGroupID"].ToString() == assetGroup["AssetGroupID"].ToString())
                    {
                        writer.Write("\r\n                            <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(assetGroup["AssetGroupID"]));
                        writer.Write("\"  selected >");
                        writer.Write(HttpUtility.HtmlEncode(assetGroup["AssetGroup"]));
                        writer.Write("</option>\r\n                        ");
                    }
                    else
                    {
                        writer.Write("\r\n                               <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(assetGroup["AssetGroupID"]));
                        writer.Write("\"   >");
                        writer.Write(HttpUtility.HtmlEncode(assetGroup["AssetGroup"]));
                        writer.Write("</option>\r\n                        ");
                    }
                }
                // Asset group, asset type and report targets all use AssetGroupScanID as their
                // hidden key; Edit passes it both as @AssetGroupScanID and as the schedule id
                // argument of DomainSchedule.
                writer.Write("   \r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                writer.Write("\" />\r\n                </td>\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n            <tr class=\"assetType\">\r\n                <td><label>Asset Type:  <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started\"></label></td>\r\n                ");
            // Asset type options use the AssetType name as their value, which Add and Edit pass on
            // unchanged as @AssetType.
            if (scanningTargetType == ScanningTargetType.AssetType)
            {
                writer.Write("\r\n                <td>\r\n                    \r\n                    <select id=\"assetType\" name=\"assetType\"  style=\"width: 250px;\"class=\"selectp\">\r\n                    ");
                foreach (DataRow assetType in AssetTypes.Rows)
                {
                    writer.Write("\r\n                        <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(assetType["AssetType"]));
                    writer.Write("\" ");
                    // Selection is by the stored AssetType string; a blank row from the add form
                    // matches nothing.
                    if (CurrentInformation["AssetType"].ToString() == assetType["AssetType"].ToString())
                    {
                        writer.Write("selected=\"selected\"");
                    }
                    // data-content holds a small HTML snippet in single quotes, the icon plus the
                    // encoded type name, for the styled select. The visible option text repeats
                    // the encoded name.
                    writer.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(encodedPrefix);
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(assetType["Icon"]));
                    writer.Write("'>&nbsp;<span>");
                    writer.Write(HttpUtility.HtmlEncode(assetType["AssetTypename"]));
                    writer.Write("</span>\">");
                    writer.Write(HttpUtility.HtmlEncode(assetType["AssetTypename"]));
                    writer.Write("</option>\r\n                    ");
                }
                writer.Write("\r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                writer.Write("\" />\r\n                </td>\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n            <tr class=\"assetReport\">\r\n                <td><label>Report: <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be <br/>scanned if they are already in this report\"></label></td>\r\n                ");
            if (scanningTargetType == ScanningTargetType.Report)
            {
                writer.Write("\r\n                <td>\r\n                    <select id=\"report\" name=\"report\"  style=\"width: 250px;\"class=\"selectp\">\r\n                        ");
                foreach (DataRow report in Reports.Rows)
                {
                    // Reports are matched and posted by their Reportquery value; ReportName is
                    // only the display text.
                    if (CurrentInformation["Report"].ToString() == report["Reportquery"].ToString())
                    {
                        writer.Write("\r\n                               <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(report["Reportquery"]));
                        writer.Write("\" selected>");
                        writer.Write(HttpUtility.HtmlEncode(report["ReportName"]));
                        writer.Write("</option>\r\n                        ");
                    }
                    else
                    {
                        writer.Write("\r\n                               <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(report["Reportquery"]));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(report["ReportName"]));
                        writer.Write("</option>\r\n                        ");
                    }
                }
                writer.Write("\r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                writer.Write("\" />\r\n                </td>\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n            ");

            // Type 12 gets its own credential block: either pick an existing credential or enter a
            // new name, access key and secret key, followed by a region select. AwsCredentials and
            // AwsRegions are filled by AddForm and EditForm only for type 12.
            if (Request["type"] == "12")
            {
                writer.Write("\r\n                <tr class=\"awsinfo\">\r\n                     <td style=\"vertical-align:top;\">\r\n                         <label>Credential:</label>\r\n                     </td>\r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\">\r\n                        ");
                // The container's first child is rendered before the Choose existing text and its
                // second child before the create-new text. The container must hold at least two
                // controls, or the ControlCollection indexer throws.
                parameterContainer.Controls[0].RenderControl(writer);
                writer.Write("Choose existing: \r\n                    </td>\r\n                    <td>\r\n                        <select id=\"awsCredential\" name=\"awsCredential\" style=\"width: 250px;\" class=\"selectp\">\r\n                                ");
                // Each credential becomes an option keyed by CredId, and the one equal to the
                // stored CredId is preselected; Add and Edit read the choice back as
                // awscredential.
                foreach (Credential credential in AwsCredentials)
                {
                    writer.Write("\r\n                                       <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(credential.CredId));
                    writer.Write("\" ");
                    if (CurrentInformation["CredId"].ToString() == credential.CredId.ToString())
                    {
                        writer.Write("selected=\"selected\"");
                    }
                    writer.Write(" >");
                    writer.Write(HttpUtility.HtmlEncode(credential.CredName));
                    writer.Write("</option>\r\n                                ");
                }
                writer.Write("\r\n                            </select>\r\r\n                    </td>                    \r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\" colspan=\"2\"> \r\n                        ");
                parameterContainer.Controls[1].RenderControl(writer);
                // The new-credential fields start disabled, and browsers do not submit disabled
                // inputs, so editcredname, editaccesskey and editsecretkey only reach Add or Edit
                // once they have been enabled on the page.
                writer.Write("Create a new AWS credential\r\n                    </td>                    \r\n                </tr>\r\n                <tr class=\"awsinfo awscredentials\">                    \r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td> &nbsp;</td>\r\r\n                    <td></td>\r\r\n                </tr>                \r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"credname\" style=\"margin-left: 15px;\">Name:</label>\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"editcredname\" name=\"editcredname\" style=\"width: 250px;\" maxlength=\"100\" disabled class=\"nospecialsigns\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"accesskey\" style=\"margin-left: 15px;\">Access Key:</label>                       \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"editaccesskey\" name=\"editaccesskey\" autocomplete=\"off\" style=\"width: 250px\" disabled class=\"usernamecheck\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"secretkey\" style=\"margin-left: 15px;\">Secret Key:</label>                        \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"password\" id=\"editsecretkey\" name=\"editsecretkey\" autocomplete=\"off\" style=\"width: 250px\" disabled/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\"><td> &nbsp;</td><td></td></tr>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n                <tr class=\"awsregions\">\r\n                    <td>AWS Region:</td>\r\n                    <td>\r\n                        <select id=\"awsregions\" name=\"awsregions\" style=\"width: 250px;\" class=\"selectp\">\r\n                            ");
                // Regions carry the same kind of icon snippet in data-content as the asset types;
                // the stored RegionId picks the selected option, and the value is posted as
                // awsregions.
                foreach (AwsRegion region in AwsRegions)
                {
                    writer.Write("\r\n                                <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(region.RegionId));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(encodedPrefix);
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(region.Icon));
                    writer.Write("'>&nbsp;<span>");
                    writer.Write(HttpUtility.HtmlEncode(region.Name));
                    writer.Write("</span>\" ");
                    if (CurrentInformation["RegionId"].ToString() == region.RegionId.ToString())
                    {
                        writer.Write("selected=\"selected\"");
                    }
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(region.Name));
                    writer.Write("</option>\r\n                            ");
                }
                writer.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");
            }

            // Credential rows by type. Office365, Intune, AirWatch and ChromeOs always show the
            // linked credential without a spacer. The v2 and EntraUsers types show it after a
            // spacer, and only when a credential name is stored. Types not listed here get no
            // credential row from this switch.
            switch (scanningTargetType)
            {
                case ScanningTargetType.Office365:
                    WriteCredentialRow(CredentialType.Office365, false);
                    break;
                case ScanningTargetType.Intune:
                    WriteCredentialRow(CredentialType.Intune, false);
                    break;
                case ScanningTargetType.AirWatch:
                    WriteCredentialRow(CredentialType.AirWatch, false);
                    break;
                case ScanningTargetType.ChromeOs:
                    WriteCredentialRow(CredentialType.ChromeOs, false);
                    break;
                case ScanningTargetType.Office365v2:
                case ScanningTargetType.IntuneV2:
                    // DBNull turns into an empty string, so a target without a joined credential
                    // name skips the row entirely.
                    if (!string.IsNullOrWhiteSpace(CurrentInformation["Credname"].ToString()))
                    {
                        WriteCredentialRow(CredentialType.MicrosoftCloudServices, true);
                    }
                    break;
                case ScanningTargetType.EntraUsers:
                    if (!string.IsNullOrWhiteSpace(CurrentInformation["Credname"].ToString()))
                    {
                        WriteCredentialRow(CredentialType.EntraId, true);
                    }
                    break;
                // SCCM writes the same kind of credential row inline, then a server input named
                // sccmserver prefilled from the Name column.
                case ScanningTargetType.Sccm:
                    writer.Write("\r\n            <tr>\r\n                <td>Credential:</td>\r\n                <td>\r\n                    <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                    writer.Write(encodedPrefix);
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(CredentialTypeMethods.GetIcon(CredentialType.Sccm)));
                    writer.Write("\" align=\"absbottom\"/>\r\n                    ");
                    writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                    writer.Write("\r\n                    <a href=\"");
                    writer.Write(encodedPrefix);
                    writer.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"sccm\">\r\n                <td><label >SCCM Server: </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required sccm\" name=\"sccmserver\" style=\"width: 250px;\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Name"]));
                    writer.Write("\" />&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"/images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<FQDN, Computer Name or IP address\"><br class=\"clear\" />\r\n                </td>\r\n            </tr>\r\n        ");
                    break;
            }

            writer.Write("\r\n            <tr style=\"position:relative;\"><td>&nbsp;</td><td><div style=\"\" id=\"scanTimeEdit\"></div></td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP Start: </label></td>\r\n                ");
            // IP start is filled only when the enum says IPaddress, while IP end, ping timeout and
            // the flags further down test the raw type string 3.
            if (scanningTargetType == ScanningTargetType.IPaddress)
            {
                writer.Write("\r\n                <td><input type=\"text\" name=\"IpStart\" id=\"IpstartEdit\"  style=\"width: 250px;\" class=\"required ipv4 startip\" value=\"");
                // The start address is trimmed for display only.
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpStart"].ToString().Trim()));
                writer.Write("\"  /></td>\r\n                <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpStart"]));
                writer.Write("-");
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
                writer.Write("\" style=\"width: 230px;\"/>\r\n                ");
            }
            writer.Write("\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP End: </label></td>\r\n                <td><input type=\"text\" id=\"IpendEdit\" name=\"Ipend\" style=\"width: 250px;\" class=\"required ipv4 endip\" value=\"");
            if (Request["type"] == "3")
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
            }
            writer.Write("\"/></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>Ping Time-out: </label></td>\r\n                <td><input type=\"text\" class=\"required digits\" name=\"PingTimeout\" id=\"PingTimeoutEdit\" value=\"");
            if (Request["type"] == "3")
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["PingTimeout"]));
            }
            // The description row is written for every type, prefilled from the Description
            // column, with a 1000 character limit on the textarea.
            writer.Write("\" style=\"width:55px;\" MaxLength=\"5\" /><label style=\"padding: 3px;\">seconds</label></td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n                <td style=\"vertical-align: top\">Target description: </td>\r\n                <td><textarea id=\"description\" name=\"Description\" style=\"width: 250px;height: 100px;\" class=\"nospecialsigns\" maxlength=\"1000\">");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Description"]));
            writer.Write("</textarea></td>\r\n            </tr>\r\n\r\n            ");

            // AdDomain targets get three extra settings: the check interval in minutes, then the
            // minimum and maximum time between scans of one asset, each split into hours and days.
            if (scanningTargetType == ScanningTargetType.AdDomain)
            {
                writer.Write("\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td style=\"vertical-align: top\"><label style=\"width: 225px;\">Check Interval:</label></td>\r\n                                <td>\r\n                                    <input id=\"intervalRescanSpn\" name=\"intervalRescanSpn\" class=\"spinner\" min=\"15\" max=\"240\" style=\"height: 15px;\" value=\"");
                // Stored seconds become whole minutes by integer division, e.g. 900 gives 15 and
                // 899 gives 14; the spinner itself allows 15 to 240.
                writer.Write(HttpUtility.HtmlEncode(LS.Utils.FixDbNull<int>(CurrentInformation["IntervalInSeconds"]) / 60));
                writer.Write("\"/><label style=\"margin-top: 3px;\">&nbsp;Min(s)</label><strong id=\"domainAsIntervalError\" style=\"color: red; margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Min.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    ");
                // The stored minimum is wrapped in a TimeSpan so that only its Days and Hours
                // parts are shown. For example, 93600 seconds shows as 1 day and 2 hours, and 5400
                // seconds shows as 1 hour with the remaining 30 minutes dropped.
                var minRescan = new TimeSpan(0, 0, LS.Utils.FixDbNull<int>(CurrentInformation["MinRescanTimeInSeconds"]));
                writer.Write("\r\n                                    <input id=\"minHourRescanSpn\" name=\"minHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" style=\"height: 15px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(minRescan.Hours));
                writer.Write("\"/><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"minDayRescanSpn\" name=\"minDayRescanSpn\" class=\"spinner\" min=\"0\" style=\"height: 15px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(minRescan.Days));
                writer.Write("\"/><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"minRescanError\" style=\"color: red; margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Max.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    ");
                // The maximum is split the same way; its hour spinner stops at 24 and its day
                // spinner has no upper limit.
                var maxRescan = new TimeSpan(0, 0, LS.Utils.FixDbNull<int>(CurrentInformation["MaxRescanTimeInSeconds"]));
                writer.Write("\r\n                                    <input id=\"maxHourRescanSpn\" name=\"maxHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" style=\"height: 15px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(maxRescan.Hours));
                writer.Write("\"/><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"maxDayRescanSpn\" name=\"maxDayRescanSpn\" class=\"spinner\" min=\"0\" style=\"height: 15px;\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(maxRescan.Days));
                writer.Write("\"/><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"maxRescanError\" style=\"color: red; margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            ");
            }

            // The ping flags and port values below are prefilled only for type 3; for every other
            // type the boxes start unchecked and the ports empty.
            bool isIpRange = Request["type"] == "3";

            writer.Write("\r\n\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chPing\" id=\"chPingId\" ");
            // Flags are bit columns compared by their string form True; DontPing feeds the Don't
            // ping box.
            if (isIpRange && CurrentInformation["DontPing"].ToString() == "True")
            {
                writer.Write(" checked=\"checked\" ");
            }
            writer.Write(" />\r\n                    <label for=\"dntpingchk\">Don't ping</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"savePingedId\" id=\"chSavePingedId\" \r\n                    ");
            if (isIpRange && CurrentInformation["SavePingedIP"].ToString() == "True")
            {
                writer.Write(" \r\n                                checked=\"checked\"\r\n                          ");
            }
            writer.Write("/>\r\n                    <label for=\"SavePing\">Save pinged IP</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chWindows\" id=\"chWindowsId\" ");
            if (isIpRange && CurrentInformation["IPIgnoreWindows"].ToString() == "True")
            {
                writer.Write(" checked=\"checked\" ");
            }
            writer.Write("/>\r\n                    <label for=\"IgnWindows\">Ignore Windows</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chNewWindowsOnly\" id=\"chNewWindowsOnlyId\" ");
            if (isIpRange && CurrentInformation["IPIgnoreKnownWindows"].ToString() == "True")
            {
                writer.Write(" checked=\"checked\" ");
            }
            writer.Write("/>\r\n                    <label for=\"NewWindows\">Scan New Windows Only</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chNoSSH\"  ");
            if (isIpRange && CurrentInformation["NoSSH"].ToString() == "True")
            {
                writer.Write(" checked=\"checked\" ");
            }
            writer.Write(" />\r\n                    <label for=\"noSSH\"> No SSH</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SSH port: </label></td>\r\n                <td><input type=\"text\"  class=\"required digits\" name=\"SSHport\" value=\"");
            // SSH and SIP ports are shown as stored; Add and Edit pass SSHport and SIPport on as
            // quoted strings to the IP procedures.
            if (isIpRange)
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["SSHport"]));
            }
            writer.Write("\"  style=\"width:30px;\" /></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SIP port: </label></td>\r\n                <td><input type=\"text\"  class=\"required digits\" name=\"SIPport\" value=\"");
            if (isIpRange)
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["SIPport"]));
            }
            writer.Write("\"  style=\"width:60px;\" /></td>\r\n            </tr>\r\n            ");

            // AdDomain targets list their stored OU and site filters, one text input with a delete
            // link each, plus buttons to add more. OUFilters and SiteFilters are loaded only by
            // EditForm for type 1.
            if (scanningTargetType == ScanningTargetType.AdDomain)
            {
                writer.Write("\r\n                <tr><td><a title=\"OU filter\" class=\"btn AddForm AddOUFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add OU Filter</a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 8px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add OU filters, Ralvorix will only scan the specified OUs and any sub-OUs contained.<br/> Format example: OU=vista,OU=windows,DC=ralvorix,DC=local\"></td></tr>\r\n            \r\n                ");
                foreach (DataRow ouFilter in OUFilters.Rows)
                {
                    writer.Write("\r\n                    <tr ><td>OU Filter</td><td><input type=\"text\" name=\"OUFilter\" style=\"width: 230px;\" class=\"OUFilter nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(ouFilter["OU"]));
                    writer.Write("\"/>&nbsp;<a href=\"#\" class=\"deleteinputfieldrow\"><img src=\"../../images/delete16.png\"/></a></td></tr>\r\n                ");
                }
                writer.Write("\r\n\r\n                <tr><td><a title=\"Site filter\" class=\"btn AddForm AddSiteFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Site Filter</a></td></tr>\r\n            \r\n                ");
                foreach (DataRow siteFilter in SiteFilters.Rows)
                {
                    writer.Write("\r\n                    <tr><td>Site Filter</td><td><input type=\"text\" name=\"SiteFilter\" style=\"width: 230px;\" class=\"SiteFilter nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(siteFilter["Sitename"]));
                    writer.Write("\"/> <a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>\r\n                ");
                }
                // These dummy rows hold inputs named ous and sites. Add splits those two fields on
                // the #;# separator to rebuild the filter lists, so combined values must be posted
                // with that separator.
                writer.Write("\r\n\r\n                <tr class=\"dummy\" axis=\"ouvalues\"><td><input type=\"text\" name=\"ous\" /></td></tr>\r\n                <tr class=\"dummy\" axis=\"sitevalues\"><td><input type=\"text\" name=\"sites\" /></td></tr>\r\n            ");
            }
            // AzureSubscription targets list their stored resource group names as editable rows,
            // with resourcegroups as the matching dummy input.
            if (scanningTargetType == ScanningTargetType.AzureSubscription)
            {
                writer.Write("\r\n                <tr class=\"azureResourceGroup\">\r\n                    <td style=\"white-space: nowrap\">\r\n                        <a title=\"Resource group filter\" class=\"btn AddForm AddResourceGroupFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Resource Group Filter</a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonsubscriptionfilter\"  style=\"cursor: help; margin-bottom: 8px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add resource group name filters, Ralvorix will only scan the specified resource groups and its resources.\">\r\n                    </td>\r\n                </tr>\r\n                \r\n                ");
                // ResourceGroupFilter is built by AddForm for types 14, 19 and 20 and by EditForm
                // for type 14; its Filters supply one row per stored name.
                foreach (string resourceGroup in ResourceGroupFilter.Filters)
                {
                    writer.Write("\r\n                    <tr>\r\n                        <td>Resource Group Filter</td>\r\n                        <td><input type=\"text\" name=\"ResourceGroupFilter\" style=\"width: 230px;\" class=\"ResourceGroupFilter nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(resourceGroup));
                    writer.Write("\"/>&nbsp;<a href=\"#\" class=\"deleteinputfieldrow\"><img src=\"../../images/delete16.png\"/></a></td>\r\n                    </tr>\r\n                ");
                }
                writer.Write("\r\n            \r\n                <tr class=\"dummy\" axis=\"resourcegroupvalues\"><td><input type=\"text\" name=\"resourcegroups\"/></td></tr>\r\n                <tr><td><div style=\"margin-bottom: 5px\"></div></td></tr>\r\n            ");
            }

            // The schedule table has one row per weekday, Monday first, and each call below passes
            // the dayKey and dayNumber that WriteScheduleDay turns into field and column names.
            writer.Write("\r\n        </table>\r\n    \r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"Schedule\">\r\n        <tr><td>Target schedule:</td></tr>\r\n            <tr><td>&nbsp;</td></tr>");
            WriteScheduleDay("Mon", "Monday", 1, "<td> ", "\"  />\r\n                </td>");
            WriteScheduleDay("Tue", "Tuesday", 2, "<td> ", "\" />\r\n                </td>");
            WriteScheduleDay("Wed", "Wednesday", 3, "<td>", "\" /></td>");
            WriteScheduleDay("Thu", "Thursday", 4, "<td>", "\" /></td>");
            WriteScheduleDay("Fri", "Friday", 5, "<td>", "\" /></td>");
            WriteScheduleDay("Sat", "Saturday", 6, "<td>", "\" /></td>");
            WriteScheduleDay("Sun", "Sunday", 7, "<td>", "\" /></td>");

            // Types 10 and 11 keep their recurrence in EveryX and EveryXValue instead of WaitTime
            // and Minutes, and they get no recurring checkbox.
            bool isOuBased = Request["type"] == "10" || Request["type"] == "11";

            writer.Write("\r\n        </table>\r\n        \r\n        <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n            <tr>\r\n                <td style=\"width: 300px;\">\r\n                    ");
            // Without the checkbox, a type 10 or 11 form never posts chRecurring; Add for type 10
            // turns recurrence on by itself when EveryXValue is posted.
            if (!isOuBased)
            {
                writer.Write(" \r\n                        <input type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\" style=\"margin-left: 1px;\"  ");
                if (IsShowScheduleRecurring && CurrentInformation["Recurring"].ToString() == "True")
                {
                    writer.Write(" checked=\"checked\" ");
                }
                writer.Write("/>\r\n                    ");
            }
            writer.Write("\r\n                    <label for=\"chRecurring\">Recurring every</label>\r\n                    <input type=\"text\" name=\"txtRecurr\" class=\"number\" min=\"1\" value=\"");
            // The interval comes from WaitTime when recurring data is shown, else from EveryXValue
            // for types 10 and 11, else it stays empty.
            if (IsShowScheduleRecurring)
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["WaitTime"]));
            }
            else if (isOuBased)
            {
                writer.Write(HttpUtility.HtmlEncode(CurrentInformation["EveryXValue"]));
            }
            writer.Write("\" style=\"float:left;margin-left: 10px; width: 35px;\" autocomplete=\"off\"/>\r\n                    <select style=\" width: 77px; margin-left: 10px;\" name=\"minhourip\">\r\n                        <option value=\"Minutes\" ");
            // With IsShowScheduleRecurring set, exactly one unit is marked: Minutes when the
            // Minutes flag is true, Hours otherwise. For types 10 and 11, EveryX decides, with M
            // for Minutes and H for Hours. Otherwise neither is marked and the browser shows the
            // first option. Edit for type 11 maps a posted Minutes to 1 and Hour to 0.
            if (IsShowScheduleRecurring)
            {
                if (LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"]))
                {
                    writer.Write(" selected=\"selected\" ");
                }
            }
            else if (isOuBased)
            {
                if (CurrentInformation["EveryX"].ToString() == "M")
                {
                    writer.Write(" selected=\"selected\" ");
                }
            }
            writer.Write(">Minutes</option>\r\n                        <option value=\"Hour\" ");
            if (IsShowScheduleRecurring)
            {
                if (!LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"]))
                {
                    writer.Write(" selected=\"selected\" ");
                }
            }
            else if (isOuBased)
            {
                if (CurrentInformation["EveryX"].ToString() == "H")
                {
                    writer.Write(" selected=\"selected\" ");
                }
            }
            writer.Write(">Hours</option>\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n\r\n        <table style=\"margin-left: -3px; margin-top: 5px;\" class=\"checkboxedend\">\r\n            <tr class=\"assetCollection\">\r\n                <td><input type=\"checkbox\"  name=\"chDNSg\"  ");
            // Use DNS name is prefilled only for types 4, 5 and 6, from the DNS column.
            if (Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6")
            {
                if (CurrentInformation["DNS"].ToString() == "True")
                {
                    writer.Write(" checked=\"checked\" ");
                }
            }
            writer.Write("/>\r\n                    <label>Use DNS name</label>\r\n                </td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            <tr class=\"enabled\">\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"enabled\" name=\"enabled\" ");
            // A deprecated type is never shown as enabled. Its checkbox is also disabled, and
            // browsers do not submit disabled inputs, so saving such a target posts no Enabled
            // value and Add and Edit treat the target as off.
            if (!isDeprecated && CurrentInformation["Enabled"].ToString() == "True")
            {
                writer.Write(" checked=\"checked\" ");
            }
            if (isDeprecated)
            {
                writer.Write(" disabled=\"disabled\" ");
            }
            writer.Write(" />\r\n                    <label for=\"enabled\">Enable this scanning target</label>\r\n                    ");
            if (isDeprecated)
            {
                // The encoded enum description is inserted three times into the warning's tooltip
                // text.
                string typeDescription = HttpUtility.HtmlEncode(EnumExtension.GetDescription<ScanningTargetType>(scanningTargetType));
                writer.Write("\r\n                    <img alt=\"\" src=\"");
                writer.Write(pathPrefix);
                writer.Write("images/warning-orange16.png\" width=\"14\" height=\"14\" class=\"verySmallLeftMargin infoImageBalloon\" rel=\"1The ");
                writer.Write(typeDescription);
                writer.Write(" credential authentication method has changed.\r\n                    All ");
                writer.Write(typeDescription);
                writer.Write(" scanning targets <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>");
                writer.Write(typeDescription);
                writer.Write(" V2</strong> scanning targets using the <strong>Microsoft Cloud Service</strong> credentials instead.\"/>\r\n                    ");
            }
            writer.Write("\r\n                </td>\r\n                <td>&nbsp;</td>\r\n            </tr>\n            <tr class=\"Workgroup\">\n                <td><p style=\"margin-left: 3px; margin-top: 10px; color: red;\">This scanning target has been deprecated. <a href=\"https://docs.example/knowledgebase/scanning-with-workgroup-scanning/\" target=\"_blank\">Read more</a></p></td>\n                <td>&nbsp;</td>\r\n            </tr>\r\n        </table>\r\n\r\n        <table class=\"unlimitedassetswarning hide\">\r\n            <tr>\r\n                <td colspan=\"3\">\r\n                    ");
            // Server.Execute runs FeatureError.aspx with feature=13 and writes that page's output
            // into the response at this point. The table around it starts hidden through the same
            // unlimitedassetswarning and hide classes as the header icon.
            Server.Execute(pathPrefix + "FeatureError.aspx?feature=" + 13);
            writer.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
    }
}
