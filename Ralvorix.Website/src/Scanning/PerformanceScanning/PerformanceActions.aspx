<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" CodeFile="PerformanceActions.aspx.cs" Inherits="Scanning_PerformanceScanning_PerformanceActions" %>
<%-- The performance target dialog (GET ?action=AddPerformanceTarget or
     EditPerformanceTarget&TargetId=, which fill PerformanceTarget, Reports and AssetGroups); the form posts the fields
     FillPerformanceTarget reads to the matching action (PageBase answers the POST with its JSON). --%>
<% if (PerformanceTarget != null) { %>
<form method="post" action="PerformanceActions.aspx?action=<%= PerformanceTarget.Id == 0 ? "AddPerformanceTarget" : "EditPerformanceTarget" %>">
    <input type="hidden" name="Id" value="<%= PerformanceTarget.Id == 0 ? "" : PerformanceTarget.Id.ToString() %>" />
    <table>
        <tr><td>Name</td><td><input type="text" name="Name" value="<%: PerformanceTarget.Name %>" style="width: 270px;" /></td></tr>
        <tr><td>Interval</td><td><input type="number" name="IntervalHours" min="0" value="<%= PerformanceTarget.Interval / 60 %>" style="width: 50px;" /> hours
            <input type="number" name="IntervalMin" min="0" max="59" value="<%= PerformanceTarget.Interval % 60 %>" style="width: 50px;" /> min</td></tr>
        <tr><td>Target</td><td>
            <label><input type="radio" name="targetGroupType" value="<%= (int)LS.Enums.TargetGroupType.AssetGroup %>" <%= PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.AssetGroup ? "checked=\"checked\"" : "" %> /> Asset Group</label>
            <select name="assetGroup">
                <% foreach (var group in AssetGroups) { %>
                <option value="<%= group.AssetGroupId %>" <%= PerformanceTarget.AssetGroupId == group.AssetGroupId ? "selected=\"selected\"" : "" %>><%: group.Name %></option>
                <% } %>
            </select><br />
            <label><input type="radio" name="targetGroupType" value="<%= (int)LS.Enums.TargetGroupType.Report %>" <%= PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.Report ? "checked=\"checked\"" : "" %> /> Report</label>
            <select name="reportQuery">
                <% foreach (var report in Reports) { %>
                <option value="<%: report.Reportquery %>" <%= PerformanceTarget.ReportQuery == report.Reportquery ? "selected=\"selected\"" : "" %>><%: report.ReportTitle %></option>
                <% } %>
            </select><br />
            <label><input type="radio" name="targetGroupType" value="<%= (int)LS.Enums.TargetGroupType.AssetSelection %>" <%= PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.AssetSelection ? "checked=\"checked\"" : "" %> /> Asset Selection</label>
            <input type="text" name="assets" value="<%: string.Join(",", PerformanceTarget.Assets.Select(asset => asset.AssetId)) %>" placeholder="AssetIDs" />
        </td></tr>
    </table>
    <span class="verror"></span>
    <input type="submit" value="Save" />
</form>
<% } %>
