/*
 * Renders one page of a scan server's scanning targets as a filterable, sortable, paged HTML table
 * fragment. OnLoad reads the paging and filter values from the request. It then runs two queries
 * with the same parameter list and scan-option flags: one returns the rows for this page, which
 * are copied into Targets, and one returns the total, which goes into amount. Render writes a
 * jQuery script for focus and paging, then the heading and filter rows, then one row per target.
 * Each row is built by a per-type method from shared cell helpers, so every handled type emits the
 * same fourteen columns as the headings. OnLoad must run before Render, because Render only reads
 * the fields that OnLoad fills.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using Ralvorix.FeatureToggles;
using Newtonsoft.Json.Linq;
using LS.Enums;

public partial class Scanning_ScanningMethods_ScanningTargets : Page
{
	/// <summary>
	/// Rows for the current page, filled by OnLoad from the first query and walked by Render, so
	/// OnLoad must populate it before rendering.
	/// </summary>
	protected DataTable Targets;
	/// <summary>
	/// selected is the number of the filter input (scanningtargetfilter1 to 4) whose focus the
	/// paging script restores; amount is the total row count from the count query, 0 when that
	/// query returns no rows.
	/// </summary>
	protected int selected, amount;
	/// <summary>
	/// page is the zero-based page index; enabled and type hold the filter selections used to mark
	/// the matching option as selected, with -1 as the value of each "All" option.
	/// </summary>
	protected int page, enabled, type;
	/// <summary>
	/// target and description are filter texts after URL decoding and JavaScript string encoding;
	/// Scanserver is the raw server name, HTML-encoded or URL-encoded at each point where it is
	/// written out.
	/// </summary>
	protected string target, description, Scanserver;

	/// <summary>
	/// Relative path that some rows pass to DetailsLink instead of the PathPrefix-based expand
	/// image DetailsLink uses when given null.
	/// </summary>
	private const string RelativeExpandImage = "../../images/expand.gif";

	/// <summary>
	/// Opening markup: cell styles, the table and the heading row. Headings with a rel value of 1
	/// to 6 are the clickable sort columns. The fourteen headings fix the column order that the
	/// filter row and every row writer follow.
	/// </summary>
	private const string TableStart = @"
<style type=""text/css"">
    .Description {
        max-width: 500px;
        overflow: hidden;
        text-overflow: ellipsis;
    }

    .gray {
        color: #a4a4a4;
    }

    .deprecationWarningIcon {
        position: absolute;
        right: 0;
    }
</style>

<table id=""actaddscanningtarget"" cellspacing=""0"" cellpadding=""0"" class=""configtable"" style=""*table-layout: fixed;"">
    <thead>
        <tr class=""targetssortrow"">
            <th style=""*width:100px;"">Quick scan</th>
            <th class=""dummy""></th>
            <th class=""dummy""></th>
            <th style=""*width:50px; cursor: pointer;"" rel=""1"">Enabled</th>
            <th style=""*width:20px;"">&nbsp;</th>
            <th style=""*width:150px; cursor: pointer;"" rel=""2"">Scan type</th>
            <th style=""*width:150px; cursor: pointer;"" rel=""3"">Target</th>
            <th width=""150"" style=""cursor: pointer;"" rel=""4"">Description</th>
            <th style=""*width:200px;"">Schedule</th>
            <th style=""*width:250px;"">Options</th>
            <th style=""*width:100px; cursor: pointer;"" rel=""5"">Last scan</th>
            <th width=""16""></th>
            <th width=""16""></th>
            <th style=""cursor: pointer;"" rel=""6"">Error</th>
        </tr>
";

    /// <summary>
    /// Runs before Render in the page lifecycle and fills every field Render reads. Both queries
    /// get the same parameters and filter flags, so the total counts the same filtered targets;
    /// only the order value and the query type differ.
    /// </summary>
    protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// get filter values
		page = Convert.ToInt32(Request["scanningtargets-page"]);
		// Decoded text is JavaScript-string-encoded here; WriteTableHead HTML-encodes it again
		// when placing it in the input value attributes.
		target = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlDecode(Request["filter3scanningtarget"]));
		description = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlDecode(Request["filter4scanningtarget"]));
		// Convert.ToInt32 turns a missing parameter (null) into 0 and throws FormatException on
		// non-numeric text, so these request values must be integers or absent.
		type = Convert.ToInt32(Request["filter2scanningtarget"]);
		enabled = Convert.ToInt32(Request["filter1scanningtarget"]);
		selected = Convert.ToInt32(Request["selected"]);

		// Kept unencoded for the query parameter; the rendering helpers encode it for HTML or URLs
		// wherever it is output.
		Scanserver = Request["Scanservername"];
		LS.SQL sql = new LS.SQL();
		//First query filtered
		sql.AddParam("@Scanservername", Scanserver);
		// Same zero-based index that WritePagingScript multiplies by 100 to label the rows shown.
		sql.AddParam("@page", page);
		// Sort order for the visible rows: by scanning target, then Enabled descending, then
		// unique info.
		sql.AddParam("@order", "ScanningTarget, Enabled desc, UniqueInfo");
		sql.AddParam("@searchstring", "");

		// Every scan-option flag starts as an empty string, and FilterSqlStatement then adds "1"
		// for each flag whose request switch is on. This list must stay identical to the one
		// before the count query so that both queries select the same targets.
		sql.AddParam("@scRadar", "");
		sql.AddParam("@scActive", "");
		sql.AddParam("@scSnmpvarbind", "");
		sql.AddParam("@scSnmpsnap", "");
		sql.AddParam("@scShare", "");
		sql.AddParam("@scWmiperformance", "");
		sql.AddParam("@scPorts", "");
		sql.AddParam("@scCred", "");
		sql.AddParam("@scNslookup", "");
		sql.AddParam("@scLocal", "");
		sql.AddParam("@scClvinfo", "");
		sql.AddParam("@scChkHostRunning", "");
		sql.AddParam("@scFileVersions", "");
		sql.AddParam("@scFileList", "");
		sql.AddParam("@scFileSearch", "");
		sql.AddParam("@scIpList", "");

		sql.AddParam("@scWinTags", "");
		sql.AddParam("@scLinTags", "");

		sql.AddParam("@scWinSnmppoll", "");
		sql.AddParam("@scLinSnmppoll", "");

		// Runs after the defaults, so a switched-on flag gets a second AddParam call with "1".
		sql = FilterSqlStatement(sql, Request);

		// First query: the target rows for this page.
		sql.Query(QueryType.Web50getscanningtargets);
		// DataTable.Copy creates a separate table holding the structure and rows, so Targets stays
		// independent of sql.Result once the same sql object runs the count query.
		Targets = sql.Result.Copy();

		//Second query for total
		sql.AddParam("@Scanservername", Scanserver);
		// Second query repeats the same filters so the total matches the rows being paged.
		sql.AddParam("@page", page);
		// Only the count is read from this result, so no ordering is passed.
		sql.AddParam("@order", "");
		sql.AddParam("@searchstring", "");

		sql.AddParam("@scRadar", "");
		sql.AddParam("@scActive", "");
		sql.AddParam("@scSnmpvarbind", "");
		sql.AddParam("@scSnmpsnap", "");
		sql.AddParam("@scShare",  "");
		sql.AddParam("@scWmiperformance", "");
		sql.AddParam("@scPorts", "");
		sql.AddParam("@scCred", "");
		sql.AddParam("@scNslookup", "");
		sql.AddParam("@scLocal", "");
		sql.AddParam("@scClvinfo", "");
		sql.AddParam("@scChkHostRunning", "");
		sql.AddParam("@scFileVersions", "");
		sql.AddParam("@scFileList", "");
		sql.AddParam("@scFileSearch", "");
		sql.AddParam("@scIpList", "");

		sql.AddParam("@scWinTags", "");
		sql.AddParam("@scLinTags", "");

		sql.AddParam("@scWinSnmppoll", "");
		sql.AddParam("@scLinSnmppoll", "");

		sql = FilterSqlStatement(sql, Request);

		// Count query; the first row of its result carries the total in the amount column.
		sql.Query(QueryType.Web50getcountscanningtargets);
		// An empty result yields 0, which also hides the paging text in WritePagingScript because
		// 0 is below 101.
		amount = sql.Result.Rows.Count == 0 ? 0 : (int)sql.Result.Rows[0]["amount"];
	}

	/// <summary>
	/// Writes the whole response directly without calling base.Render, so only these writer calls
	/// produce output. Order matters: the script, then the heading rows that open tbody, then one
	/// row per target, then the tags that close tbody and the table.
	/// </summary>
	protected override void Render(HtmlTextWriter writer)
	{
		WritePagingScript(writer);
		WriteTableHead(writer);
		// Rows appear in the order the first query returned them.
		foreach (DataRow row in Targets.Rows)
		{
			WriteTargetRow(writer, row);
		}
		writer.Write("\r\n    </tbody>\r\n</table>\n");
	}

	/// <summary>
	/// Emits a document-ready script that refocuses the last used filter input with the caret at
	/// its end. The script also updates the previous and next controls and the "x - y of n shown"
	/// text from page, the row count and amount.
	/// </summary>
	private void WritePagingScript(HtmlTextWriter writer)
	{
		// jQuery selector built from selected; for example, selected 3 gives
		// $('#scanningtargetfilter3'), the Target text box.
		string filter = "$('#scanningtargetfilter" + selected + "')";
		// Last row number shown, taking 100 rows per page: page 2 with 37 rows gives 237, so the
		// text reads "201 - 237 of N shown".
		int lastShown = page * 100 + Targets.Rows.Count;

		writer.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n");
		writer.Write("        " + filter + ".focus();\r\n");
		// Guards the caret code against the selector matching no element.
		writer.Write("        if (" + filter + ".get(0) != undefined) {\r\n");
		writer.Write("            if (" + filter + ".get(0).setSelectionRange) {\r\n");
		// Doubling the length gives an offset past the end; the browser clamps setSelectionRange
		// to the value length, which leaves the caret after the last character.
		writer.Write("                var len = " + filter + ".val().length * 2;\r\n");
		writer.Write("                " + filter + ".get(0).setSelectionRange(len, len);\r\n");
		writer.Write("            } else {\r\n");
		// Browsers without setSelectionRange get the value reassigned to itself instead, which
		// moves the caret to the end.
		writer.Write("                " + filter + ".val(" + filter + ".val());\r\n");
		writer.Write("            }\r\n        }\r\n\r\n");
		// The previous-page control shows only from the second page (page 1) on.
		writer.Write(page > 0
			? "        $('.prevtargetpage').removeClass('notshown');\r\n"
			: "        $('.prevtargetpage').addClass('notshown');\r\n");
		writer.Write("        $('.targetsshown').html('" + (page * 100 + 1) + " - " + lastShown + " of " + amount + " shown');\r\n");
		// A next page exists while the total exceeds the last row shown: amount 250 with lastShown
		// 200 shows the control, and amount 200 hides it.
		writer.Write(amount > lastShown
			? "        $('.nexttargettpage').removeClass('notshown');\r\n"
			: "        $('.nexttargettpage').addClass('notshown');\r\n");
		// With 100 or fewer targets everything fits on one page, so the whole paging area is
		// hidden.
		writer.Write(amount < 101
			? "        $('.targetsshown').parent().hide();\r\n"
			: "        $('.targetsshown').parent().show();\r\n");
		writer.Write("    });\r\n    \r\n</script>\r\n");
	}

	/// <summary>
	/// Writes TableStart and then a second heading row of filter controls, with one cell per column
	/// so it lines up under the fourteen headings. It ends by opening tbody, which Render closes.
	/// </summary>
	private void WriteTableHead(HtmlTextWriter writer)
	{
		writer.Write(TableStart);
		writer.Write("        <tr>\r\n            <th></th>\r\n            <th class=\"dummy\"></th>\r\n            <th class=\"dummy\"></th>\r\n            <th>\r\n");
		writer.Write("                <select id=\"scanningtargetfilter1\" rel=\"1\">\r\n");
		// Selected marks the option matching the enabled filter; -1 stands for all rows.
		writer.Write("                    <option value=\"-1\" " + Selected(enabled == -1) + ">All</option>\r\n");
		writer.Write("                    <option value=\"1\" " + Selected(enabled == 1) + ">Enabled</option>\r\n");
		writer.Write("                    <option value=\"0\" " + Selected(enabled == 0) + ">Disabled</option>\r\n");
		writer.Write("                </select>\r\n            </th>\r\n            <th>&nbsp;</th>\r\n            <th>\r\n");
		writer.Write("                <select id=\"scanningtargetfilter2\" rel=\"2\">\r\n");
		// The "All" option has no Selected check; when no other option matches, the browser shows
		// the first option, which is this one.
		writer.Write("                    <option value=\"-1\">All</option>\r\n");
		// Type options in label order; each option's value is the enum's integer, which is
		// compared with type to mark the selected one.
		WriteTypeOption(writer, ScanningTargetType.AdComputerPath, "ou.gif", "Active Directory Computer Path");
		WriteTypeOption(writer, ScanningTargetType.ActiveScanning, "domain.gif", "Active Directory Domain");
		WriteTypeOption(writer, ScanningTargetType.EventlogAdPath, "event.png", "Active Directory Path(Eventlog only)");
		WriteTypeOption(writer, ScanningTargetType.AdUserPath, "user.png", "Active Directory User/Group Path");
		WriteTypeOption(writer, ScanningTargetType.AirWatch, "AirWatch16.png", "AirWatch");
		WriteTypeOption(writer, ScanningTargetType.AssetType, "hub_16.png", "Asset Types");
		WriteTypeOption(writer, ScanningTargetType.AwsRegion, "aws16.png", "AWS Regions");
		WriteTypeOption(writer, ScanningTargetType.Azure, "azure16.png", "Azure");
		WriteTypeOption(writer, ScanningTargetType.ChromeOs, "ChromeOs16.png", "Chrome OS");
		WriteTypeOption(writer, ScanningTargetType.Intune, "intune16.png", "Intune");
		WriteTypeOption(writer, ScanningTargetType.IntuneV2, "intune16.png", "Intune");
		WriteTypeOption(writer, ScanningTargetType.IpRange, "network.gif", "IP Ranges");
		WriteTypeOption(writer, ScanningTargetType.Office365, "office365_16.png", "Office 365");
		WriteTypeOption(writer, ScanningTargetType.Office365V2, "office365_16.png", "Microsoft 365");
		WriteTypeOption(writer, ScanningTargetType.AssetReport, "report.png", "Reports");
		WriteTypeOption(writer, ScanningTargetType.Sccm, "sccm16.png", "SCCM");
		WriteTypeOption(writer, ScanningTargetType.WindowsComputer, "cok.png", "Windows Computers");
		WriteTypeOption(writer, ScanningTargetType.EventlogComputer, "event.png", "Windows Computers (Eventlog only)");
		WriteTypeOption(writer, ScanningTargetType.Workgroup, "workgroup.png", "Workgroups");
		writer.Write("                </select>\r\n            </th>\r\n");
		// The filter text, JavaScript-encoded in OnLoad, is HTML-encoded here for the attribute;
		// the input's rel matches the rel 3 of the Target heading.
		writer.Write("            <th><input type=\"text\"  id=\"scanningtargetfilter3\" class=\"filtercol\" value=\"" + Html(target) + "\" rel=\"3\"/></th>\r\n");
		writer.Write("            <th width=\"150\"><input type=\"text\"  id=\"scanningtargetfilter4\" class=\"filtercol\" value=\"" + Html(description) + "\" rel=\"4\"/></th>\r\n");
		// Six empty cells fill the Schedule through Error columns.
		writer.Write("            <th></th>\r\n            <th></th>\r\n            <th></th>\r\n            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n            <th></th>\r\n");
		writer.Write("        </tr>\r\n    </thead>\r\n    <tbody>");
	}

	/// <summary>
	/// Writes one type option; the integer enum value is both the option value and the number
	/// compared with type, and the icon image sits inside the option element.
	/// </summary>
	private void WriteTypeOption(HtmlTextWriter writer, ScanningTargetType value, string icon, string label)
	{
		writer.Write("                    <option value=\"" + Html((int)value) + "\" " + Selected(type == (int)value)
			+ "><img align=\"absbottom\" alt=\"\" src=\"" + ImagePath(icon) + "\" width=\"16\" height=\"16\"/>" + Html(label) + "</option>\r\n");
	}

	/// <summary>
	/// Writes one table row: an opening tr tagged by target type, then the type-specific cells
	/// (thirteen for each type the switch handles), then the error cell as the fourteenth column. A
	/// type the switch does not handle gets only the error cell.
	/// </summary>
	private void WriteTargetRow(HtmlTextWriter writer, DataRow row)
	{
		// The Targettype column is cast straight to the enum; the same raw value goes into rel for
		// client scripts.
		ScanningTargetType targetType = (ScanningTargetType)row["Targettype"];

		// data-cy carries the lower-case enum name, for example target-type-iprange.
		writer.Write("\r\n                <tr data-cy=\"target-type-" + targetType.ToString().ToLower() + "\" rel=\"" + row["Targettype"] + "\" ");
		// Row classes group the asset-based, Windows computer and user path rows for client code;
		// other types get no class attribute.
		if (targetType == ScanningTargetType.AssetGroup || targetType == ScanningTargetType.AssetType || targetType == ScanningTargetType.AssetReport)
		{
			writer.Write("class=\"assetgroups\"");
		}
		else if (targetType == ScanningTargetType.WindowsComputer)
		{
			writer.Write("class=\"computerscanning\"");
		}
		else if (targetType == ScanningTargetType.AdUserPath)
		{
			writer.Write("class=\"eventlogscanning\"");
		}
		// Rows whose type is in FeatureGatedTargets get a tinted background when LsLicense reports
		// no access to features.
		if (!LsLicense.HasAccessToFeatures() && FeatureGatedTargets.Contains(targetType))
		{
			writer.Write("style=\"background-color: #B5CCD6;\"");
		}
		// Closes the tr start tag after the optional class and style attributes.
		writer.Write(">\r\n");

		// Each case writes the cells from Quick scan through the delete link in the heading's
		// column order.
		switch (targetType)
		{
			case ScanningTargetType.ActiveScanning:
				WriteActiveScanningCells(writer, row);
				break;
			case ScanningTargetType.Workgroup:
				WriteWorkgroupCells(writer, row);
				break;
			case ScanningTargetType.IpRange:
				WriteIpRangeCells(writer, row);
				break;
			case ScanningTargetType.AssetGroup:
				WriteAssetGroupTargetCells(writer, row);
				break;
			case ScanningTargetType.AssetType:
				WriteAssetTypeCells(writer, row);
				break;
			case ScanningTargetType.AssetReport:
				WriteAssetReportCells(writer, row);
				break;
			case ScanningTargetType.WindowsComputer:
			case ScanningTargetType.AdComputerPath:
				WriteAdComputerCells(writer, row);
				break;
			case ScanningTargetType.AdUserPath:
				WriteAdUserPathCells(writer, row);
				break;
			case ScanningTargetType.EventlogComputer:
			case ScanningTargetType.EventlogAdPath:
				WriteEventlogCells(writer, row);
				break;
			case ScanningTargetType.AwsRegion:
				WriteAwsRegionCells(writer, row);
				break;
			case ScanningTargetType.Office365V2:
				// These cases share WriteCloudTargetCells and differ only in the scan-now cell
				// classes, the id column used as unique info, the icon, and the schedule link's
				// query and class.
				WriteCloudTargetCells(writer, row, "class=\"lock office365v2now scannowtd\" ", "ScheduleID", "office365_16.png",
					"type=office365V2&amp;at=1&amp;scanningtargetid=" + Html(row["ScheduleID"]), "ShowOffice365V2Schedule");
				break;
			case ScanningTargetType.Office365:
				WriteOffice365Cells(writer, row);
				break;
			case ScanningTargetType.Azure:
				WriteAzureCells(writer, row);
				break;
			case ScanningTargetType.AzureAd:
				WriteAzureAdCells(writer, row);
				break;
			case ScanningTargetType.Intune:
				WriteIntuneCells(writer, row);
				break;
			case ScanningTargetType.IntuneV2:
				WriteCloudTargetCells(writer, row, "class=\"lock intunev2now scannowtd\" ", "ScheduleID", "intune16.png",
					"type=intunev2&amp;at=1&amp;scanningtargetid=" + Html(row["ScheduleID"]), "ShowIntuneV2Schedule");
				break;
			case ScanningTargetType.ChromeOs:
				// These two cases key on TargetId, while the other shared cases use a schedule id
				// column.
				WriteCloudTargetCells(writer, row, "class=\"lock scannowtd chromeosnow\" ", "TargetId", "ChromeOs16.png",
					"type=chromeos&amp;at=1&amp;targetId=" + Html(row["TargetId"]), "ShowChromeOsSchedule");
				break;
			case ScanningTargetType.AirWatch:
				WriteCloudTargetCells(writer, row, "class=\"lock scannowtd airwatchnow\" ", "TargetId", "AirWatch16.png",
					"type=airwatch&amp;at=1&amp;targetId=" + Html(row["TargetId"]), "ShowAirWatchSchedule");
				break;
			case ScanningTargetType.Sccm:
				WriteCloudTargetCells(writer, row, "class=\"lock sccmnow scannowtd\" ", "ScheduleId", "Sccm16.png",
					"type=sccm&amp;at=1&amp;targetId=" + Html(row["ScheduleId"]), "ShowSccmSchedule");
				break;
		}

		// Written after the switch, so every row ends with the Error column.
		writer.Write("\r\n                    <td class=\"lock errortext\" style=\"color:red;padding: 0;\">");
		// Empty error text leaves the cell empty; otherwise the text is HTML-encoded and followed
		// by a space.
		if (row["ErrorText"].ToString() != "")
		{
			writer.Write(Html(row["ErrorText"].ToString()) + " ");
		}
		writer.Write("</td>\r\n                </tr>\r\n        ");
	}

	/// <summary>
	/// Row for an active scanning domain. Its unique info joins the URL-encoded domain name, the
	/// NetBIOS name and AsDomainId with "|||"; for example, corp.local, CORP and 7 give
	/// corp.local|||CORP|||7.
	/// </summary>
	private void WriteActiveScanningCells(HtmlTextWriter writer, DataRow row)
	{
		string domain = row["Domainname"].ToString();
		string netbios = row["Netbiosname"].ToString();

		// Scan now passes AsDomainId alone as unique info, while the hidden cell and the edit link
		// use the three-part form.
		WriteScanNowCell(writer, row, "class=\"lock activescanningnow scannowtd\" width=\"100\"", row["AsDomainId"]);
		WriteHiddenCells(writer, Html(HttpUtility.UrlEncode(domain)) + "|||" + Html(HttpUtility.UrlEncode(netbios)) + "|||" + Html(row["AsDomainId"]));
		WriteEnabledCell(writer, row, "checkenabled activescanningenabled");
		WriteIconCell(writer, " class=\"lock\" ", "domain.gif");
		// The Target column shows the domain followed by the upper-cased NetBIOS name in
		// parentheses.
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(domain) + " (" + Html(netbios.ToUpperInvariant()) + ")", "");
		// This type has no schedule link; the Schedule column holds fixed text instead.
		writer.Write("<td class=\"lock\">Active scanning</td>");
		WriteLinkCell(writer, "height:100%; *width:250px;",
			DetailsLink("Scanning/ScanningMethods/ShowOptions.aspx?type=ActiveScanning&amp;servername=" + EncodedServer
				+ "&amp;Domain=" + Html(domain) + "|||" + Html(netbios) + "&amp;AsDomainId=" + Html(row["AsDomainId"]),
				"ShowIPOptions", "Show options", null), false);
		WriteLastScannedCell(writer, row, true);
		// The edit key uses the same three-part "|||" form as the hidden unique info cell.
		WriteEditCell(writer, row, HttpUtility.UrlEncode(domain) + "|||" + Html(HttpUtility.UrlEncode(netbios)) + "|||" + Html(row["AsDomainId"]));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for a workgroup. The workgroup name itself is the unique info for scan now and the
	/// hidden cell, and is URL-encoded for the edit link.
	/// </summary>
	private void WriteWorkgroupCells(HtmlTextWriter writer, DataRow row)
	{
		string workgroup = row["Workgroup"].ToString();

		WriteScanNowCell(writer, row, "class=\"lock workgroupnow scannowtd\" ", workgroup);
		WriteHiddenCells(writer, Html(workgroup));
		WriteEnabledCell(writer, row, "checkenabled workgroupscanningenabled");
		WriteIconCell(writer, "", "workgroup.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(workgroup), "");
		// Two cells fill the Schedule and Options columns: fixed text and an empty cell.
		writer.Write("<td class=\"lock\">Autoscan</td><td class=\"lock\"></td>");
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, HttpUtility.UrlEncode(workgroup));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for an IP range. "Ipstart-Ipend" serves as the hidden unique info and the edit key,
	/// while the Target column shows the range with a spaced dash.
	/// </summary>
	private void WriteIpRangeCells(HtmlTextWriter writer, DataRow row)
	{
		string range = Html(row["Ipstart"].ToString()) + "-" + Html(row["Ipend"].ToString());
		// A row whose color column is exactly #FF0000 counts as slow: its range is shown in red,
		// next to an info icon that carries the scantime value in rel.
		bool slowRange = row["color"].ToString() == "#FF0000";

		string targets = Html(row["Ipstart"].ToString()) + " - " + Html(row["Ipend"].ToString());
		if (slowRange)
		{
			targets = "<span class=\"backgrcolor\" style=\"color:#FF0000;float:left;\">" + targets
				+ "</span><img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;float:right;\" src=\"" + ImagePath("unknown16.png")
				+ "\" width=\"10\" height=\"10\" rel=\"EEstimate scanning time is " + Html(row["scantime"]) + "\"/> ";
		}

		// Shared query tail for the schedule and options links, keyed by server and IprangeID.
		string ids = "&amp;servername=" + EncodedServer + "&amp;IprangeID=" + Html(row["IprangeID"].ToString());

		// Scan now uses IprangeID rather than the range text.
		WriteScanNowCell(writer, row, "class=\"lock iprangenow scannowtd\" ", row["IprangeID"]);
		WriteHiddenCells(writer, range);
		WriteEnabledCell(writer, row, "checkenabled iprangescanningenabled");
		WriteIconCell(writer, "", "network.gif");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), targets, "");
		WriteLinkCell(writer, "height:100%;", DetailsLink("Scanning/ScanningMethods/ShowSchedule.aspx?type=IPrange" + ids, "ShowIPSchedule", "Show schedule", null), false);
		WriteLinkCell(writer, "height:100%; *width:250px;", DetailsLink("Scanning/ScanningMethods/ShowOptions.aspx?type=IPrange" + ids, "ShowIPOptions", "Show options", null), false);
		// false: the last scan time stays in the default color even when the row has error text.
		WriteLastScannedCell(writer, row, false);
		WriteEditCell(writer, row, range);
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for an asset group; the Target column links to a report of the group's assets, and the
	/// Dynamic column chooses which report.
	/// </summary>
	private void WriteAssetGroupTargetCells(HtmlTextWriter writer, DataRow row)
	{
		// Spaces become "+" so the title works as a query value; for example, "Lab PCs" gives
		// "Lab+PCs".
		string groupTitle = row["AssetGroup"].ToString().Replace(' ', '+');
		// Dynamic is cast to bool; dynamic groups open the dynamicGroup report, and static groups
		// open the asset group report titled "Assets in ...".
		string groupLink = (bool)row["Dynamic"]
			? General.PathPrefix() + "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + row["AssetGroupID"] + "&title=" + groupTitle
			: General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + row["AssetGroupID"] + "&title=Assets+in+" + groupTitle;

		WriteScanNowCell(writer, row, "class=\"lock assetgroupnow scannowtd\" ", row["AssetGroupScanID"]);
		WriteHiddenCells(writer, Html(row["AssetGroupScanID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled assetgroupscanningenabled");
		WriteIconCell(writer, " ", "tag_green.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()),
			"<a class=\"groupLink\" id=\"groupLink" + Html(row["AssetGroupID"].ToString()) + "\" href=\"" + Html(groupLink) + "\">" + Html(row["AssetGroup"].ToString()) + "</a>", "");
		// The remaining five cells are shared with asset type and report rows.
		WriteAssetGroupCells(writer, row);
	}

	/// <summary>
	/// Row for an asset type; the icon file name comes from the row, and the Target column links to
	/// a report of all assets of that type.
	/// </summary>
	private void WriteAssetTypeCells(HtmlTextWriter writer, DataRow row)
	{
		string typeName = row["AssetTypename"].ToString();

		WriteScanNowCell(writer, row, "class=\"lock assettypenow scannowtd\" ", row["AssetGroupScanID"]);
		WriteHiddenCells(writer, Html(row["AssetGroupScanID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled assettypescanningenabled");
		WriteIconCell(writer, " class=\"assettypeicon\"", Html(row["Icon"].ToString()));
		// For example, the type name "Web server" yields the title All+Web+server+assets.
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()),
			"<a class=\"typeLink\" id=\"typeLink" + Html(row["AssetType"].ToString()) + "\" href=\"" + General.PathPrefix()
				+ "Report/report.aspx?det=Web50getdevicebytype&title=All+" + Html(typeName.Replace(' ', '+')) + "+assets&@devicetype=" + Html(row["AssetType"].ToString())
				+ "\">" + Html(typeName) + "</a>", "");
		WriteAssetGroupCells(writer, row);
	}

	/// <summary>
	/// Row for a report target; the Report value is both the link id suffix and the det query
	/// value.
	/// </summary>
	private void WriteAssetReportCells(HtmlTextWriter writer, DataRow row)
	{
		string report = row["Report"].ToString();
		string reportTitle = row["ReportTitle"].ToString();

		WriteScanNowCell(writer, row, "class=\"lock assetreportnow scannowtd\" ", row["AssetGroupScanID"]);
		WriteHiddenCells(writer, Html(row["AssetGroupScanID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled assetreportscanningenabled");
		WriteIconCell(writer, " ", "report.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()),
			"<a class=\"reportLink\" id=\"reportLink" + Html(report) + "\" href=\"" + General.PathPrefix()
				+ "Report/report.aspx?det=" + Html(report) + "&title=" + Html(reportTitle.Replace(' ', '+')) + "\">" + Html(reportTitle) + "</a>", "");
		WriteAssetGroupCells(writer, row);
	}

	/// <summary>
	/// Writes schedule and options links keyed by AssetGroupScanID and AssetGroupID, then the last
	/// scan, edit and delete cells. The callers have already written the first eight columns.
	/// </summary>
	private void WriteAssetGroupCells(HtmlTextWriter writer, DataRow row)
	{
		string ids = "&amp;at=1&amp;AssetGroupScanID=" + Html(row["AssetGroupScanID"].ToString()) + "&amp;AssetGroupID=" + Html(row["AssetGroupID"].ToString());

		WriteLinkCell(writer, "height:100%;", DetailsLink("Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup" + ids, "ShowAssetGroupSchedule", "Show schedule", null), true);
		WriteLinkCell(writer, "height:100%; *width:250px;", DetailsLink("Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup" + ids, "ShowAssetGroupOptions", "Show options", null), true);
		// Asset-based rows never turn the last scan time red on error.
		WriteLastScannedCell(writer, row, false);
		WriteEditCell(writer, row, Html(row["AssetGroupScanID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for a Windows computer or a computer path target. A Scantype of "1" selects the computer
	/// variant's classes and icon; any other value selects the path variant.
	/// </summary>
	private void WriteAdComputerCells(HtmlTextWriter writer, DataRow row)
	{
		bool computer = row["Scantype"].ToString() == "1";

		WriteScanNowCell(writer, row, computer ? "class=\"lock windowscomputernow scannowtd\" " : "class=\"lock adcomputerpathnow scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled " + (computer ? "windowscomputerscanningenabled" : "adcomputerpathscanningenabled"));
		WriteIconCell(writer, " ", computer ? "cok.png" : "ou.gif");
		// The Target column shows Scantarget with the upper-cased NetBIOS name.
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), ScanTargetWithNetbios(row), "");
		// The schedule link uses the relative expand image; the Options column stays empty.
		WriteScheduleCell(writer, "type=Adsischedule&amp;at=1&amp;ScheduleID=" + Html(row["ScheduleID"]), "ShowAssetGroupSchedule", RelativeExpandImage);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for a user path target, with the same layout as the computer rows but a userschedule
	/// link and one fixed class set.
	/// </summary>
	private void WriteAdUserPathCells(HtmlTextWriter writer, DataRow row)
	{
		WriteScanNowCell(writer, row, "class=\"lock aduserpathnow scannowtd userscanning\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled aduserpathscanningenabled");
		WriteIconCell(writer, "", "user.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), ScanTargetWithNetbios(row), "");
		WriteScheduleCell(writer, "type=userschedule&amp;at=1&amp;ScheduleID=" + Html(row["ScheduleID"]), "ShowAssetGroupSchedule", null);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for event log targets. Scantype "1" changes only the enabled checkbox class; the
	/// scan-now class is the same for both variants.
	/// </summary>
	private void WriteEventlogCells(HtmlTextWriter writer, DataRow row)
	{
		bool computer = row["Scantype"].ToString() == "1";

		WriteScanNowCell(writer, row, "class=\"lock eventlogadpathnow scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled " + (computer ? "eventlogcomputerscanningenabled" : "eventlogadpathscanningenabled"));
		WriteIconCell(writer, "", "event.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), ScanTargetWithNetbios(row), "");
		WriteScheduleCell(writer, "type=EventlogScan&amp;at=1&amp;ScheduleID=" + Html(row["ScheduleID"]), "ShowAssetGroupSchedule", null);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for a region target; the checkbox gets only the base checkenabled class, and the icon
	/// file name comes from the Icon column.
	/// </summary>
	private void WriteAwsRegionCells(HtmlTextWriter writer, DataRow row)
	{
		WriteScanNowCell(writer, row, "class=\"lock scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled");
		WriteIconCell(writer, " class=\"awsicon\"", Html(row["Icon"]));
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(row["Scantarget"].ToString()), "");
		WriteScheduleCell(writer, "type=awsregion&amp;at=1&amp;scanningregionid=" + Html(row["ScheduleID"]), "ShowAwsSchedule", null);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Row for a deprecated type: the enabled checkbox is disabled and carries a warning balloon,
	/// and the name, target and description cells get the gray class.
	/// </summary>
	private void WriteOffice365Cells(HtmlTextWriter writer, DataRow row)
	{
		WriteScanNowCell(writer, row, "class=\"lock office65now scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteDeprecatedEnabledCell(writer,
			"1The Office 365 credential authentication method has changed.\r\n                                        All Office 365 scanning targets <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>"
			+ Html("Microsoft 365") + "</strong> scanning targets using the <strong>Microsoft Cloud Service</strong> credentials instead.");
		WriteIconCell(writer, "", "office365_16.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(row["Scantarget"].ToString()), " gray");
		WriteScheduleCell(writer, "type=office365&amp;at=1&amp;scanningtargetid=" + Html(row["ScheduleID"]), "ShowOffice365Schedule", null);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// The schedule and options links are keyed by TargetId, while the scan now, hidden and edit
	/// cells use ScheduleID.
	/// </summary>
	private void WriteAzureCells(HtmlTextWriter writer, DataRow row)
	{
		WriteScanNowCell(writer, row, "class=\"lock azurenow scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled");
		WriteIconCell(writer, "", "azure16.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(row["ScanTarget"].ToString()), "");
		WriteScheduleCell(writer, "type=azure&amp;at=1&amp;targetId=" + Html(row["TargetId"]), "ShowAzureSchedule", null);
		WriteLinkCell(writer, "height:100%; *width:250px;",
			DetailsLink("Scanning/ScanningMethods/ShowOptions.aspx?type=azure&amp;targetId=" + row["TargetId"], "ShowIPOptions", "Show options", RelativeExpandImage), false);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// The icon file name comes from ScanningTargetTypeMethods.GetIcon, and the Options column is
	/// an empty cell written inline.
	/// </summary>
	private void WriteAzureAdCells(HtmlTextWriter writer, DataRow row)
	{
		WriteScanNowCell(writer, row, "class=\"lock azureadnow scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["ScheduleID"].ToString()));
		WriteEnabledCell(writer, row, "checkenabled");
		WriteIconCell(writer, "", Html(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.AzureAd)));
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(row["ScanTarget"].ToString()), "");
		WriteScheduleCell(writer, "type=azureAd&amp;at=1&amp;scanningtargetid=" + Html(row["ScheduleID"]), "ShowAzureAdSchedule", null);
		writer.Write("<td class=\"lock\" style=\"height:100%; *width:250px;\"></td>");
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["ScheduleID"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Deprecated variant: the unique info and edit key come from TargetId while scan now uses
	/// ScheduleID, and " v1" is appended to the stnm name.
	/// </summary>
	private void WriteIntuneCells(HtmlTextWriter writer, DataRow row)
	{
		WriteScanNowCell(writer, row, "class=\"lock intunenow scannowtd\" ", row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row["TargetId"].ToString()));
		WriteDeprecatedEnabledCell(writer,
			"1The Intune credential authentication method has changed.\r\n                                        All Intune scanning targets <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>Intune</strong> scanning targets using the <strong>Microsoft Cloud Service</strong> credentials instead.");
		WriteIconCell(writer, "", "intune16.png");
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()) + " v1", Html(row["ScanTarget"].ToString()), " gray");
		WriteScheduleCell(writer, "type=intune&amp;at=1&amp;targetId=" + Html(row["TargetId"]), "ShowIntuneSchedule", null);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		WriteEditCell(writer, row, Html(row["TargetId"].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// Shared row layout for several types. scanNowAttributes sets the first cell's classes,
	/// idColumn picks the column used as unique info and edit key, icon is the image file, and
	/// scheduleQuery and scheduleClass build the schedule link.
	/// </summary>
	private void WriteCloudTargetCells(HtmlTextWriter writer, DataRow row, string scanNowAttributes, string idColumn, string icon, string scheduleQuery, string scheduleClass)
	{
		// Scan now takes the ScheduleID column whatever idColumn is.
		WriteScanNowCell(writer, row, scanNowAttributes, row["ScheduleID"]);
		WriteHiddenCells(writer, Html(row[idColumn].ToString()));
		WriteEnabledCell(writer, row, "checkenabled");
		WriteIconCell(writer, "", icon);
		WriteTargetCells(writer, row, Html(row["stnm"].ToString()), Html(row["ScanTarget"].ToString()), "");
		WriteScheduleCell(writer, scheduleQuery, scheduleClass, null);
		WriteEmptyCell(writer);
		WriteLastScannedCell(writer, row, true);
		// The "ScheduleId" spelling passed by one case is mapped to "ScheduleID"; other column
		// names pass through unchanged.
		WriteEditCell(writer, row, Html(row[idColumn == "ScheduleId" ? "ScheduleID" : idColumn].ToString()));
		WriteDeleteCell(writer);
	}

	/// <summary>
	/// First column: a queue label when ScanNow is "1", otherwise a Scan now link to
	/// ScanningServerActions that carries the type, uniqueInfo and server. The link gets
	/// disabled="disabled" unless Enabled is "1".
	/// </summary>
	private void WriteScanNowCell(HtmlTextWriter writer, DataRow row, string cellAttributes, object uniqueInfo)
	{
		writer.Write("\r\n                                <td " + cellAttributes + ">");
		if (ConvertBoolean(row["ScanNow"].ToString()))
		{
			writer.Write("<span class=\"lastScan\" >In scanning queue</span>");
		}
		else
		{
			writer.Write("<a class=\"btn scannow scanbtn\" href=\"" + General.PathPrefix()
				+ "Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=" + Html(row["Targettype"])
				+ "&amp;UniqueInfo=" + Html(uniqueInfo) + "&amp;Servername=" + EncodedServer + "\" " + ConvertDisabled(row["Enabled"].ToString())
				+ "><img src=\"" + ImagePath("scannow.png") + "\" width=\"10\" height=\"10\" />Scan now</a>");
		}
		writer.Write("</td>\r\n");
	}

	/// <summary>
	/// The two columns under the dummy headings: the server name and the unique info, marked by
	/// axis names. uniqueInfoHtml is written as given, so callers encode it first.
	/// </summary>
	private void WriteHiddenCells(HtmlTextWriter writer, string uniqueInfoHtml)
	{
		writer.Write("                                <td class=\"dummy\" axis=\"ScanServer\" >" + Html(Scanserver) + "</td>\r\n");
		writer.Write("                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">" + uniqueInfoHtml + "</td>\r\n");
	}

	/// <summary>
	/// The box is checked when Enabled is "1"; checkboxClass distinguishes the target types for
	/// client code.
	/// </summary>
	private void WriteEnabledCell(HtmlTextWriter writer, DataRow row, string checkboxClass)
	{
		writer.Write("                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"" + checkboxClass
			+ "\" name=\"chkEnabled\" " + ConvertChecked(row["Enabled"].ToString()) + " /></td>\r\n");
	}

	/// <summary>
	/// Enabled column for deprecated types: the checkbox is disabled and unchecked. balloonText
	/// goes into rel without encoding, so it can carry markup such as strong tags.
	/// </summary>
	private void WriteDeprecatedEnabledCell(HtmlTextWriter writer, string balloonText)
	{
		writer.Write("                                <td style=\"text-align: center\">\r\n"
			+ "                                    <div class=\"display-flex position-relative\">\r\n"
			+ "                                        <input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\" disabled />\r\n"
			+ "                                        <img alt=\"\" src=\"" + ImagePath("warning-orange16.png")
			+ "\" width=\"14\" height=\"14\" class=\"deprecationWarningIcon infoImageBalloon\" rel=\"" + balloonText + "\"/>\r\n"
			+ "                                    </div>\r\n"
			+ "                                </td>\r\n");
	}

	/// <summary>
	/// cellAttributes is inserted directly after "td", so a non-empty value must start with a
	/// space.
	/// </summary>
	private void WriteIconCell(HtmlTextWriter writer, string cellAttributes, string image)
	{
		writer.Write("                                <td" + cellAttributes + "><img src=\"" + ImagePath(image) + "\" width=\"16\" height=\"16\" /></td>\r\n");
	}

	/// <summary>
	/// Writes the name, target and description columns. nameHtml and targetsHtml must be encoded by
	/// the caller, while Description is encoded here. extraClass needs a leading space, as in "
	/// gray".
	/// </summary>
	private void WriteTargetCells(HtmlTextWriter writer, DataRow row, string nameHtml, string targetsHtml, string extraClass)
	{
		writer.Write("                                <td class=\"lock" + extraClass + "\" axis=\"TargetName\">" + nameHtml + "</td>\r\n");
		writer.Write("                                <td class=\"lock Targets" + extraClass + "\">" + targetsHtml + "</td>\r\n");
		writer.Write("                                <td class=\"lock Description" + extraClass + "\">" + Html(row["Description"].ToString()) + "</td>\r\n");
	}

	/// <summary>
	/// For example, Scantarget "OU=Lab" and NetBIOS name "corp" give "OU=Lab (CORP)", each part
	/// HTML-encoded.
	/// </summary>
	private string ScanTargetWithNetbios(DataRow row)
	{
		return Html(row["Scantarget"].ToString()) + " (" + Html(row["Netbiosname"].ToString().ToUpperInvariant()) + ")";
	}

	/// <summary>
	/// Builds a details link under PathPrefix; a null expandImage falls back to the prefixed
	/// images/expand.gif.
	/// </summary>
	private string DetailsLink(string url, string linkClass, string label, string expandImage)
	{
		return "<a href=\"" + General.PathPrefix() + url + "\" class=\"" + linkClass + " showdetails\"><img width=\"9\" height=\"9\" src=\""
			+ (expandImage ?? ImagePath("expand.gif")) + "\" style=\"padding-top:1px\"/>&nbsp;" + label + "</a>";
	}

	/// <summary>
	/// inSpan wraps the link in a lock span; the IP range links and several options links pass
	/// false.
	/// </summary>
	private void WriteLinkCell(HtmlTextWriter writer, string cellStyle, string link, bool inSpan)
	{
		writer.Write("                                <td class=\"lock\" style=\"" + cellStyle + "\">"
			+ (inSpan ? "<span class=\"lock\">" + link + "</span>" : link) + "</td>\r\n");
	}

	private void WriteScheduleCell(HtmlTextWriter writer, string query, string linkClass, string expandImage)
	{
		WriteLinkCell(writer, "height:100%;", DetailsLink("Scanning/ScanningMethods/ShowSchedule.aspx?" + query, linkClass, "Show schedule", expandImage), true);
	}

	/// <summary>
	/// Placeholder for a column the type does not use, keeping the row at fourteen columns.
	/// </summary>
	private void WriteEmptyCell(HtmlTextWriter writer)
	{
		writer.Write("                                <td class=\"lock\">&nbsp;</td>\r\n");
	}

	/// <summary>
	/// Last scan column; markError turns the text red when ErrorText is non-empty. A LastScanned
	/// value that is not a DateTime, such as DBNull, leaves the span empty. Otherwise the cell
	/// shows the date in the current user's DateFormat plus the 24-hour HH:mm time.
	/// </summary>
	private void WriteLastScannedCell(HtmlTextWriter writer, DataRow row, bool markError)
	{
		writer.Write("                                <td class=\"lock lastscanned\"><span class=\"lastScan\" ");
		if (markError && row["ErrorText"].ToString() != "")
		{
			writer.Write("style=\"color:red;\"");
		}
		writer.Write(">");
		if (row["LastScanned"] is DateTime)
		{
			DateTime lastScanned = (DateTime)row["LastScanned"];
			writer.Write(Html(lastScanned.ToString(LS.User.Current().DateFormat) + " " + lastScanned.ToString("HH:mm")));
		}
		writer.Write("</span></td>\r\n");
	}

	/// <summary>
	/// Edit link to ScanningServerActions with action actEditScanTarget; uniqueInfoHtml is inserted
	/// as given, so callers pass it already encoded.
	/// </summary>
	private void WriteEditCell(HtmlTextWriter writer, DataRow row, string uniqueInfoHtml)
	{
		writer.Write("                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"" + General.PathPrefix()
			+ "Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=" + Html(row["Targettype"])
			+ "&UniqueInfo=" + uniqueInfoHtml + "&amp;Servername=" + EncodedServer
			+ "\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\"><img src=\"" + ImagePath("edit.png") + "\" /></a></td>\r\n");
	}

	/// <summary>
	/// The delete link carries no target id; only its class and rel identify the action.
	/// </summary>
	private void WriteDeleteCell(HtmlTextWriter writer)
	{
		writer.Write("                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" class=\"table-action-deletelink\"><img src=\""
			+ ImagePath("delete16.png") + "\" /></a></td>");
	}

	/// <summary>
	/// URL-encoded server name for query strings, recomputed on each read.
	/// </summary>
	private string EncodedServer
	{
		get { return HttpUtility.UrlEncode(Scanserver); }
	}

	/// <summary>
	/// Image URL under the application's PathPrefix; for example, "edit.png" becomes PathPrefix
	/// plus "images/edit.png".
	/// </summary>
	private static string ImagePath(string image)
	{
		return General.PathPrefix() + "images/" + image;
	}

	/// <summary>
	/// HTML-encodes any value through its string form; DBNull gives an empty string because its
	/// ToString is empty.
	/// </summary>
	private static string Html(object value)
	{
		return HttpUtility.HtmlEncode(value);
	}

	private static string Selected(bool isSelected)
	{
		return isSelected ? "selected=\"selected\"" : "";
	}

	/// <summary>
	/// Adds extra filters to the SQL as specified in the request parameters.
	/// </summary>
	/// <param name="sql">Works on original SQL parameters.</param>
	/// <param name="request">Request object that needs to be inspected.</param>
	/// <returns>The alteres sql object with new filters.</returns>
	private LS.SQL FilterSqlStatement(LS.SQL sql, HttpRequest request)
	{
		//we'll use "" as representative for NULLS. 
		//NULL values will give trouble filtering on something.

		if (ConvertBoolean(request["runRadar"]))
		{
			// A request switch counts as on only when its value is exactly "1", as ConvertBoolean
			// decides.
			sql.AddParam("@scRadar", "1");
		}
		if (ConvertBoolean(request["runActivescanning"]))
		{
			sql.AddParam("@scActive", "1");
		}
		// One switch can set several flags: runSnmppoll turns on both the varbind and snap flags.
		if (ConvertBoolean(request["runSnmppoll"]))
		{
			sql.AddParam("@scSnmpvarbind", "1");
			sql.AddParam("@scSnmpsnap", "1");
		}
		if (ConvertBoolean(request["runFile"]))
		{
			sql.AddParam("@scFileVersions", "1");
			sql.AddParam("@scFileList", "1");
			sql.AddParam("@scFileSearch", "1");

		}
		if (ConvertBoolean(request["runTag"]))
		{
			sql.AddParam("@scWinTags", "1");
			sql.AddParam("@scLinTags", "1");
		}
		if (ConvertBoolean(request["runPerformance"]))
		{
			sql.AddParam("@scWmiperformance", "1");
		}
		if (ConvertBoolean(request["runPorts"]))
		{
			sql.AddParam("@scPorts", "1");
		}
		if (ConvertBoolean(request["runProxy"]))
		{
			sql.AddParam("@scCred", "1");
		}
		if (ConvertBoolean(request["runNslookup"]))
		{
			sql.AddParam("@scNslookup", "1");
		}
		if (ConvertBoolean(request["runLocal"]))
		{
			sql.AddParam("@scLocal", "1");
		}
		if (ConvertBoolean(request["runClvinfo"]))
		{
			sql.AddParam("@scClvinfo", "1");
		}
		if (ConvertBoolean(request["runIplist"]))
		{
			sql.AddParam("@scIpList", "1");
		}
		// This flag is set to "1" on every call, whatever the request holds.
		sql.AddParam("@scChkHostRunning", "1");
		// The runAdtool switch sets both Snmppoll flags.
		if (ConvertBoolean(request["runAdtool"]))
		{
			sql.AddParam("@scWinSnmppoll", "1");
			sql.AddParam("@scLinSnmppoll", "1");
		}

		// Filter on the request parameters, if any.
		return sql;
	}

	/// <summary>
	/// Checks wether or not the 'Quick Scan' button should be disabled for the target.
	/// Is scan target specific.
	/// </summary>
	/// <param name="enabled">1 if the item is enabled, 0 if disabled.</param>
	/// <returns>along the lines of 'disabled="disabled"', if the target is disabled.</returns>
	protected string ConvertDisabled(string enabled)
	{
		// Exact match on "1": "0", "true", an empty string or null all produce the disabled
		// attribute.
		return enabled == "1" ? "" : "disabled=\"disabled\"";
	}

	/// <summary>
	/// Checks wether or not the an item should be checked by default
	/// Is scan target specific.
	/// </summary>
	/// <param name="enabled">1 if item is enabled, 0 if not.</param>
	/// <returns>The target is enabled when the result is 'checked="checked"'.</returns>
	protected string ConvertChecked(string enabled)
	{
		// Only "1" checks the box; any other value leaves it unchecked.
		return enabled == "1" ? "checked=\"checked\"" : "";
	}

	/// <summary>
	/// Checks if the scan target has been marked as 'in scanning queue'.
	/// </summary>
	/// <param name="scannow"> A string that should represent an int.</param>
	/// <returns>if the scan target is queued for scanning or not.</returns>
	protected bool ConvertBoolean(string scannow)
	{
		// Only the exact string "1" is true; null, "0", "true" and "True" all give false.
		return scannow == "1" ? true : false;
	}
}
