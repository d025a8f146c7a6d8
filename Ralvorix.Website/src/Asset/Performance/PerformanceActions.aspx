<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" CodeFile="PerformanceActions.aspx.cs" Inherits="Asset_Performance_PerformanceActions" %>
<%-- The performance charts' interval (POST ?action=SetChartInterval with the chart's
     MetricType number and its chartInterval; PageBase answers the POST with its JSON). --%>
<form method="post" action="PerformanceActions.aspx?action=SetChartInterval">
    <select name="MetricType">
    <% foreach (LS.Enums.PerformanceMetricType metric in Enum.GetValues(typeof(LS.Enums.PerformanceMetricType)).Cast<LS.Enums.PerformanceMetricType>().Distinct()) { if (metric == LS.Enums.PerformanceMetricType.None) continue; %>
        <option value="<%= (ulong)metric %>" <%= Request["MetricType"] == ((ulong)metric).ToString() ? "selected=\"selected\"" : "" %>><%: metric %></option>
    <% } %>
    </select>
    <input type="number" name="chartInterval" min="1" value="<%: Request["chartInterval"] %>" />
    <input type="submit" value="Save" />
</form>
