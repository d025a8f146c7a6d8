<%@ Page Title="" Language="C#" MasterPageFile="~/deployment/Deployment.master" AutoEventWireup="true" CodeFile="deploymentSchedules.aspx.cs" Inherits="deployment_deploymentSchedules" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- From the fields LS.CF.DeploymentSchedules.Load fills: the deployment schedules, each
     opening its edit form (ScheduleActions.aspx?id=...) in a dialog. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Scheduled deployments | Deployment</title>
<script type="text/javascript">
    $(document).ready(function () {
        $("#navigationLeft a#deploymentschedules").addClass("active");
        $(document).on("click", "#deploymentSchedules a.edit", function (e) {
            e.preventDefault();
            StandardDialog(this.href, "[lost: edit schedule title]", function () { location.reload(); });
        });
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Scheduled deployments</h1>
<table id="deploymentSchedules" class="configtable">
    <thead><tr><th>Package</th><th>Schedule</th><th>Start</th><th>Targets</th><th>Server</th><th>Enabled</th><th>Last runs</th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow s in Schedules.Rows) {
           int id = Convert.ToInt32(s["PackageScheduleID"]); %>
    <tr data-scheduleId="<%= id %>">
        <td><a class="edit" href="<%= LS.General.PathPrefix() %>deployment/ScheduleActions.aspx?id=<%= id %>"><%: s["PackageName"] %></a></td>
        <td><%: s["ScheduleName"] %></td>
        <td><%: s["StartTime"] %></td>
        <td><%: Convert.ToInt32(s["LinkType"]) == 0 ? "Report " + s["Reportquery"] : Convert.ToInt32(s["LinkType"]) == 1 ? "Asset group " + s["AssetGroupID"]
               : string.Join(", ", SelectedAssets.ContainsKey(id) ? SelectedAssets[id] : new System.Collections.Generic.List<string>()) %></td>
        <td><%: s["Executor"] %></td>
        <td><%: s["Enabled"] %></td>
        <td><% foreach (var e in Executions) { if (e.Key.StartsWith(id + "|")) { %><%: e.Key.Substring(e.Key.IndexOf('|') + 1) %>: <%= e.Value %><br /><% } } %></td>
    </tr>
    <% } %>
    </tbody>
</table>
</asp:Content>
