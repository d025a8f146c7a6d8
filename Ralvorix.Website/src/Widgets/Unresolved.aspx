<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Unresolved" CodeFile="Unresolved.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves which overdue times to list (initial response, resolution) and the height. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <label><input type="checkbox" id="initial" runat="server" /> [lost: initial response]</label>
    <label><input type="checkbox" id="resolved" runat="server" /> [lost: resolution]</label>
    <input type="text" id="widgetheight" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<div class="slatickets" style="height: <%: widgetheight.Value %>px; overflow: auto">
<table cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in tickets.Rows) { %>
    <tr><td><a href="<%= LS.General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%: r["ticketid"] %>"><%: r["subject"] %></a></td><td><%: r["slaname"] %></td><td><%: r["slatime"] %></td></tr>
<% } %>
</table>
</div>
