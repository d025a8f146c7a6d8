<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Scanning_ScanningMethods_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%-- From the fields LS.CF.ScanningMethods.Load and LoadExclusions fill: the chosen scanning
     server's settings, its Active Directory filters and domain controllers and its exclusions. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Scanning targets (<%: scanserver %>) | Scanning</title>
<script type="text/javascript">
    $(document).ready(function () {
        $("#navigationLeft a#scanningtargets").addClass("active");
        $("#scanningtargetstblleft a").filter(function () { return $(this).text() === '<%: scanserver %>'; }).first().addClass("active");
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Scanning targets: <span id="scanserver"><%: scanserver %></span></h1>
<div id="licensedassets">[lost: licensed assets text] <%= licensedAssets %></div>
<% if (serverDetails.Rows.Count > 0) { DataRow server = serverDetails.Rows[0]; %>
<table class="configtable" id="serverdetails">
    <% foreach (DataColumn column in serverDetails.Columns) { %>
        <tr><td><%: column.ColumnName %></td><td><%: server[column] %></td></tr>
    <% } %>
</table>
<% } %>
<h2>OU filter</h2>
<table class="configtable" id="oufilter">
    <% foreach (DataRow row in oUfilter.Rows) { %><tr id="<%= row["AsOuId"] %>"><td><%: row["OU"] %></td><td><%: row["AsOUPath"] %></td></tr><% } %>
</table>
<h2>Site filter</h2>
<table class="configtable" id="sitefilter">
    <% foreach (DataRow row in sitefilter.Rows) { %><tr id="<%= row["AsSiteId"] %>"><td><%: row["Sitename"] %></td><td><%: row["Domain"] %></td></tr><% } %>
</table>
<h2>Domain controllers</h2>
<table class="configtable" id="domaincontrollers">
    <% foreach (DataRow row in DomainControllers.Rows) { %><tr id="<%= row["DomainControllerID"] %>"><td><%: row["DomainNetbios"] %></td><td><%: row["DomainControllerDns"] %></td></tr><% } %>
</table>
<h2>IP address exclusions</h2>
<table class="configtable" id="ipexclude">
    <% foreach (DataRow row in ipExclude.Rows) { %><tr id="<%= row["IPExcludeId"] %>"><td><%: row["IPaddress"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Asset type exclusions</h2>
<table class="configtable" id="excludetype">
    <% foreach (DataRow row in ExcludeType.Rows) { %><tr id="<%= row["AssetType"] %>"><td><img src="<%= LS.General.PathPrefix() %>images/<%: row["AssetTypeIcon16"] %>" width="16" height="16" /> <%: row["AssetTypename"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Domain exclusions</h2>
<table class="configtable" id="excludedomain">
    <% foreach (DataRow row in ExcludeDomain.Rows) { %><tr id="<%= row["DomainExcludeID"] %>"><td><%: row["DomainName"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Do not scan</h2>
<table class="configtable" id="donotscan">
    <% foreach (DataRow row in Donotscan.Rows) { %><tr><td><%: row["AssetName"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Discarded event log entries</h2>
<table class="configtable" id="eventignore">
    <% foreach (DataRow row in EventIgnore.Rows) { %><tr><td><%: row["Eventcode"] %></td><td><%: row["Sourcename"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
</asp:Content>
