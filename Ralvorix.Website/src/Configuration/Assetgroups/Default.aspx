<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="configuration_Assetgroups_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%-- From the fields LS.CF.AssetGroups.Load fills: the asset groups (static, dynamic,
     built-in) with their asset counts, a static group's add-assets form (AssetgroupsJson.aspx?action=addassets), and the IP range locations. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Asset groups | Configuration</title>
<script type="text/javascript">
    $(document).ready(function () { $("#navigationLeft a#assetgroups").addClass("active"); });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<% string json = LS.General.PathPrefix() + "configuration/Assetgroups/AssetgroupsJson.aspx"; %>
<h1>Asset groups</h1>
<% foreach (var group in new[] { new { Id = "assetgroups", Title = "Static groups", Rows = Assetgroups }, new { Id = "assetgroupsdynamic", Title = "Dynamic groups", Rows = AssetgroupsDynamic }, new { Id = "assetstandardgroups", Title = "Built-in groups", Rows = AssetStandardGroups } }) { %>
<h2><%: group.Title %></h2>
<table class="configtable" id="<%= group.Id %>">
    <thead><tr><th>Group</th><th>Assets</th><th></th></tr></thead>
    <tbody>
    <% foreach (DataRow row in group.Rows.Rows) { %>
        <tr id="<%= row["AssetGroupID"] %>"><td axis="AssetGroup"><%: row["AssetGroup"] %></td><td axis="NumberOfAssets"><%= row["NumberOfAssets"] %></td>
            <td><% if (group.Id == "assetgroups") { %><a href="<%= json %>?action=addassets&amp;groupid=<%= row["AssetGroupID"] %>" class="addassets">[lost: add assets text]</a><% } %></td></tr>
    <% } %>
    </tbody>
</table>
<% } %>
<h2>IP range locations</h2>
<table class="configtable" id="iprangelocations">
    <thead><tr><th>Location</th><th>Start</th><th>End</th></tr></thead>
    <tbody>
    <% foreach (DataRow row in IprangeLocations.Rows) { %>
        <tr id="<%= row["LocationID"] %>"><td axis="IPLocation"><%: row["IPLocation"] %></td><td axis="Realstart"><%: row["realstart"] %></td><td axis="Realend"><%: row["realend"] %></td></tr>
    <% } %>
    </tbody>
</table>
</asp:Content>
