<%@ Page Language="C#" CodeFile="ScheduleActions.aspx.cs" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" Inherits="deployment_ScheduleActions"%>
<%-- The deployment schedules, from the fields its code-behind fills: the schedules with their package, time
     configuration, targets and last runs per server, and the form that saves one (posted back with "action":
     saveschedule, deleteschedule, runnow). --%>
<% if (!IsPostBack) { %>
<table id="deploymentSchedules" class="Table">
    <tr><th>Package</th><th>Schedule</th><th>Start</th><th>Interval (ticks)</th><th>Week days</th><th>Month days</th><th>Targets</th><th>Server</th><th>Run mode</th><th>Enabled</th><th>Last runs</th></tr>
    <% foreach (System.Data.DataRow s in Schedules.Rows) {
           int id = Convert.ToInt32(s["PackageScheduleID"]); %>
    <tr data-scheduleId="<%= id %>">
        <td><a href="?id=<%= id %>"><%= HttpUtility.HtmlEncode(s["PackageName"]) %></a></td>
        <td><%= HttpUtility.HtmlEncode(s["ScheduleName"]) %></td>
        <td><%= s["StartTime"] %></td>
        <td><%= s["Interval"] %></td>
        <td><%= s["WeekDays"] %></td>
        <td><%= s["MonthDays"] %></td>
        <td><%= Convert.ToInt32(s["LinkType"]) == 0 ? "Report " + HttpUtility.HtmlEncode(s["Reportquery"])
               : Convert.ToInt32(s["LinkType"]) == 1 ? "Asset group " + s["AssetGroupID"]
               : HttpUtility.HtmlEncode(string.Join(", ", SelectedAssets.ContainsKey(id) ? SelectedAssets[id] : new List<string>())) %></td>
        <td><%= HttpUtility.HtmlEncode(s["Executor"]) %></td>
        <td><%= s["RunMode"] %></td>
        <td><%= s["Enabled"] %></td>
        <td><% foreach (var e in Executions) { if (e.Key.StartsWith(id + "|")) { %><%= HttpUtility.HtmlEncode(e.Key.Substring(e.Key.IndexOf('|') + 1)) %>: <%= e.Value %><br /><% } } %></td>
    </tr>
    <% } %>
</table>

<form id="scheduleForm" method="post" action="ScheduleActions.aspx">
    <input type="hidden" name="__EVENTTARGET" value="" />
    <input type="hidden" name="action" value="saveschedule" />
    <input type="hidden" name="id" value="<%= CurrentSchedule == null ? "" : CurrentSchedule["PackageScheduleID"].ToString() %>" />
    <label>Package <select name="packageId">
        <% foreach (System.Data.DataRow p in Packages.Rows) { %>
        <option value="<%= p["PackageID"] %>"<%= CurrentSchedule != null && CurrentSchedule["PackageID"].ToString() == p["PackageID"].ToString() ? " selected" : "" %>><%= HttpUtility.HtmlEncode(p["PackageName"]) %></option>
        <% } %>
    </select></label>
    <label>Time configuration <select name="configId"><option value="">New</option>
        <% foreach (System.Data.DataRow c in Configs.Rows) { %>
        <option value="<%= c["ScheduleID"] %>"<%= CurrentConfig != null && CurrentConfig["ScheduleID"].ToString() == c["ScheduleID"].ToString() ? " selected" : "" %>><%= HttpUtility.HtmlEncode(c["ScheduleName"]) %></option>
        <% } %>
    </select></label>
    <label>Name <input type="text" name="scheduleName" /></label>
    <label>Start <input type="text" name="startTime" value="<%= DateTime.Now.ToString("yyyy-MM-dd HH:mm") %>" /></label>
    <label>Every (minutes) <input type="text" name="intervalMinutes" value="0" /></label>
    <label>Week days (bits, Sunday 1) <input type="text" name="weekDays" value="0" /></label>
    <label>Month days (bits, the 1st 1) <input type="text" name="monthDays" value="0" /></label>
    <label>Targets <select name="linkType">
        <option value="2">Assets</option><option value="1">Asset group</option><option value="0">Report</option>
    </select></label>
    <label>Assets <select name="assets" multiple="multiple">
        <% foreach (System.Data.DataRow a in Assets.Rows) { %>
        <option value="<%= a["AssetID"] %>"><%= HttpUtility.HtmlEncode(a["AssetName"]) %></option>
        <% } %>
    </select></label>
    <label>Asset group <select name="assetGroupId"><option value=""></option>
        <% foreach (System.Data.DataRow g in AssetGroups.Rows) { %>
        <option value="<%= g["AssetGroupID"] %>"><%= HttpUtility.HtmlEncode(g["AssetGroup"]) %></option>
        <% } %>
    </select></label>
    <label>Report <select name="reportquery"><option value=""></option>
        <% foreach (System.Data.DataRow r in Reports.Rows) { %>
        <option value="<%= HttpUtility.HtmlAttributeEncode(r["Reportquery"].ToString()) %>"><%= HttpUtility.HtmlEncode(r["Reporttitle"]) %></option>
        <% } %>
    </select></label>
    <label>Scanning server <select name="executor"><option value="">Any</option>
        <% foreach (System.Data.DataRow server in ScanningServers.Rows) { %>
        <option value="<%= HttpUtility.HtmlAttributeEncode(server["Servername"].ToString()) %>"><%= HttpUtility.HtmlEncode(server["Servername"]) %></option>
        <% } %>
    </select></label>
    <label>Run mode <select name="runMode"><option value="1">Service</option><option value="2">User account</option><option value="3">Logged-on user</option></select></label>
    <label>Enabled <select name="enabled"><option value="1">Yes</option><option value="0">No</option></select></label>
    <label>Deploy after scan <select name="deployAfterScan"><option value="0">No</option><option value="1">Yes</option></select></label>
    <input type="submit" value="Save" />
</form>
<p>Licensed assets: <%= licensedAssets %></p>
<% } %>
