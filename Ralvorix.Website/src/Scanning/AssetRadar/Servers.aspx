<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Servers.aspx.cs" Inherits="Scanning_AssetRadar_Servers" %>
<%-- The scanning servers' Asset Radar state (Servers, from tsysASServers); without a licence that opens the features
     the licence notice is shown instead. --%>
<% if (Licence == null || !Licence.HasAccessToFeatures()) { %>
<div class="licensewarning">[lost: Asset Radar licence notice]</div>
<% } else { %>
<table id="assetradarservers" class="normal" cellspacing="0" cellpadding="2">
    <thead><tr><th>Scanning server</th><th>Version</th><th>Asset Radar</th><th>Compatible</th><th>Last checked</th><th>ERSPAN</th><th>UDP tunnel</th><th>DHCP relay</th></tr></thead>
    <tbody>
    <% foreach (var server in Servers) { %>
        <tr data-server="<%: server.Servername %>">
            <td><%: server.Servername %></td>
            <td><%: server.Version %></td>
            <td><%: server.IsEnabled ? "On (mode " + server.Mode + ")" : "Off" %><%: server.InstallDriverNow ? " (installing the driver)" : "" %></td>
            <td><%: server.CheckCompatibilityNow ? "Checking..." : server.IsCompatible ? "Yes" : "No" %></td>
            <td><%: server.CompatibleLastScanned.HasValue ? server.CompatibleLastScanned.Value.ToString("yyyy-MM-dd HH:mm") : "" %></td>
            <td><%: server.SupportErspan ? "Yes" : "No" %></td>
            <td><%: server.SupportUdpTunnel ? "Yes" : "No" %></td>
            <td><%: server.SupportDhcpRelay ? "Yes" : "No" %></td>
        </tr>
    <% } %>
    </tbody>
</table>
<% } %>
