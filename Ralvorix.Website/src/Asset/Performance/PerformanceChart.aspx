<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" CodeFile="PerformanceChart.aspx.cs" Inherits="Asset_Performance_PerformanceChart" %>
<%-- One chart of a performance tab (?assetId=&performanceMetricType=), executed once a
     metric: its name, a canvas for the page's chart script (js/performanceChart.js with Chart.js) and the chart's
     data (scans by identifier, the statistics and settings) in window.performanceCharts under the metric's number. --%>
<% if (Chart != null && Chart.Settings != null) { %>
<div class="performanceChart" id="performanceChart<%= (int)MetricType %>">
    <h3><%: Chart.Settings.ChartName %></h3>
    <canvas id="performanceChartCanvas<%= (int)MetricType %>"></canvas>
    <table class="performanceStatistics">
        <tr><th></th><th>Minimum</th><th>Maximum</th><th>95th percentile</th></tr>
        <% foreach (var statistics in Chart.Statistics) { %>
        <tr><td><%: statistics.Key %></td><td><%= statistics.Value.Minimum %></td><td><%= statistics.Value.Maximum %></td><td><%= statistics.Value.Percentile95 %></td></tr>
        <% } %>
    </table>
    <script type="text/javascript">
        window.performanceCharts = window.performanceCharts || {};
        window.performanceCharts[<%= (int)MetricType %>] = <%= Newtonsoft.Json.JsonConvert.SerializeObject(Chart) %>;
    </script>
</div>
<% } %>
