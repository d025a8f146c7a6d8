<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_ScanStatus" CodeFile="ScanStatus.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the fields its code-behind declares (no settings of its own). --%>
<% if (serverdown) { %>
<div class="widgeterror">[lost: Scan server unavailable]</div>
<% } %>
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in DsScanqueue.Rows) { %>
    <tr>
        <td><%: r["Servername"] %></td>
        <td><%: r["Scantarget"] %></td>
        <td><%: r["Type"] %></td>
    </tr>
<% } %>
</table>
<% if (DsScanqueue.Rows.Count == 0) { %>
<div class="widgetinfo">[lost: The scan queue is empty.]</div>
<% } %>
<% if (totalsize > 0) { %>
<div class="diskbar"><div class="<%= barcolor == "" ? "diskgreen" : barcolor %>" style="width: <%= barsize %>px">&nbsp;</div></div>
<div>[lost: Database size] <%= used %> / <%= totalsize %> MB (<%= free %> MB [lost: free])</div>
<% } else if (used > 0) { %>
<div>[lost: Database size] <%= used %> MB</div>
<% } %>
<% if (showSizeWarning) { %>
<div class="widgeterror">[lost: The database is almost full.]</div>
<% } %>
<% if (assetRecommedation) { %>
<div class="widgetinfo">[lost: Over 1000 assets: move to SQL Server.]</div>
<% } %>
