<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" CodeFile="PerformanceLastScans.aspx.cs" Inherits="Scanning_PerformanceScanning_PerformanceLastScans" %>
<%-- A performance target's last scans (?id=), which its row's "Show last scans" opens:
     each scan server's last scan and error. --%>
<table class="lastScansTable">
<% foreach (var scan in Scans) { %>
    <tr><td><%: scan.ScanServer %></td><td><%: scan.Lastscanned.HasValue ? scan.Lastscanned.Value.ToString(LS.User.Current().DateTimeFormat) : "-" %></td><td class="rred"><%: scan.ErrorText %></td></tr>
<% } %>
</table>
