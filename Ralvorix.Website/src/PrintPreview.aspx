<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="PrintPreview" CodeFile="PrintPreview.aspx.cs" %>
<%-- The asset menu's print of a location (?type=location&assetid=, &basic=1 for the
     list without the map): the location's heading and the assets placed on it with their users; the map places
     each asset at its posX/posY. --%>
<!DOCTYPE html>
<html>
<head>
    <title>Print | <%: assetdata.Rows.Count > 0 ? assetdata.Rows[0]["AssetName"].ToString() : "" %></title>
</head>
<body onload="window.print();">
<% if (assetdata.Rows.Count > 0) { %>
    <h1><%: assetdata.Rows[0]["AssetName"] %></h1>
    <p><%: assetdata.Rows[0]["Description"] %></p>
<% } %>
<% if (Request["basic"] != "1") { %>
    <div id="locationmap" style="position: relative;">
    <% foreach (System.Data.DataRow child in childassets.Rows) { %>
        <div class="locationasset" style="position: absolute; left: <%= child["posX"] %>px; top: <%= child["posY"] %>px;">
            <img src="<%= LS.General.PathPrefix() %>images/<%: child["Icon"] %>" alt="" width="16" height="16" /> <%: child["AssetName"] %>
        </div>
    <% } %>
    </div>
<% } %>
    <table id="locationassets" cellspacing="0" cellpadding="2" border="0">
        <tr><th></th><th>Asset</th><th>User</th><th>Other users</th></tr>
    <% foreach (System.Data.DataRow child in childassets.Rows) { %>
        <tr>
            <td width="16"><img src="<%= LS.General.PathPrefix() %>images/<%: child["Icon"] %>" alt="" width="16" height="16" /></td>
            <td><%: child["AssetName"] %></td>
            <td><%: child["Username"].ToString() == "" ? "" : child["Displayname"].ToString() %></td>
            <td><%: string.Join(", ", ((System.Data.DataTable)child["relations"]).Rows.Cast<System.Data.DataRow>().Select(user => user["Displayname"].ToString())) %></td>
        </tr>
    <% } %>
    </table>
</body>
</html>
