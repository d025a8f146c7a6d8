<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" CodeFile="LastScan.aspx.cs" Inherits="Asset_Performance_LastScan" %>
<%-- The line the performance tabs (Disks, Memory, Network, CPU) execute above their
     charts: the asset's last performance scan and its scan interval. --%>
<table width="100%" border="0" cellpadding="0" cellspacing="0" class="performanceLastScan">
    <tr>
        <td>Last performance scan: <span id="lastPerformanceScan"><%: LastScan.HasValue ? LastScan.Value.ToString(LS.User.Current().DateTimeFormat) : "-" %></span>
            <% if (IntervalText != "") { %>, scanned every <span id="performanceScanInterval"><%: IntervalText %></span><% } %></td>
    </tr>
</table>
